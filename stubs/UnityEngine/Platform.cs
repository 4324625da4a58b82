// Stand-in for the game engine's platform services (UnityEngine): screen, application, saved preferences, device info, JSON, web and clipboard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Screen
    {
        // Host settings.
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "ballgame");

        // Host setting; the folder is made when first asked for.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        // Host hook: plays the web page that answers ExternalCall (the page calls back with SendMessage).
        public static Action<string, object[]> WebPage;

        /// <summary>
        /// Only logs the address, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
            args = args ?? new object[0];
            var parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                object a = args[i];
                parts[i] = a is string s ? "\"" + s + "\"" : (a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture));
            }
            Debug.Log("ExternalCall: " + functionName + "(" + string.Join(", ", parts) + ")");
            WebPage?.Invoke(functionName, args);
        }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        static Store store;
        static string storeFolder;

        static PlayerPrefs()
        {
            Engine.Resetting += () =>
            {
                store = null;
                storeFolder = null;
            };
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        static Store Current
        {
            get
            {
                string folder = Application.persistentDataPath;
                if (store == null || storeFolder != folder)
                {
                    storeFolder = folder;
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : null;
                    store = store ?? new Store();
                }
                return store;
            }
        }

        static void Write()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Current, options));
        }

        static void Remove(Store s, string key)
        {
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
        }

        static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
        {
            T v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        /// <summary>
        /// Every change rewrites prefs.json at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            Remove(Current, key);
            values[key] = value;
            Write();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(Current.ints, key, defaultValue);

        public static void SetInt(string key, int value) => Set(Current.ints, key, value);

        public static float GetFloat(string key, float defaultValue = 0f) => Get(Current.floats, key, defaultValue);

        public static void SetFloat(string key, float value) => Set(Current.floats, key, value);

        public static string GetString(string key, string defaultValue = "") => Get(Current.strings, key, defaultValue);

        public static void SetString(string key, string value) => Set(Current.strings, key, value);
    }

    public static class SystemInfo
    {
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;

        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Substring(0, 32).ToLowerInvariant();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            // System.Text.Json also fills public properties and accepts top-level arrays, which
            // Unity's JsonUtility does not.
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class WWW
    {
        public WWW(string url)
        {
        }
    }

    public static class GUIUtility
    {
        static GUIUtility()
        {
            Engine.Resetting += () => systemCopyBuffer = "";
        }

        /// <summary>
        /// Kept in memory and emptied on engine reset rather than using the system clipboard as
        /// Unity does.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
    }
}
