// Stand-in for I2 Localization: term translations read from the Localization.csv that ships with the game.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> translations;

        public static string GetTermTranslation(string Term)
        {
            if (translations == null)
            {
                translations = Load();
            }
            string translation;
            if (Term != null && translations.TryGetValue(Term, out translation))
            {
                return translation;
            }
            return Term;
        }

        // One "Term,English text" per line; the text may hold commas, so only the first one splits.
        static Dictionary<string, string> Load()
        {
            var result = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, "Localization.csv");
            if (!File.Exists(path))
            {
                return result;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int comma = line.IndexOf(',');
                if (comma <= 0)
                {
                    continue;
                }
                result[line.Substring(0, comma).Trim()] = line.Substring(comma + 1);
            }
            return result;
        }
    }
}
