// Stand-in for I2 Localization: the component that shows a term's translation in its object's Text.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        string term;

        public void SetTerm(string primary)
        {
            term = primary;
            OnLocalize();
        }

        internal void OnLocalize()
        {
            if (term == null)
            {
                return;
            }
            // Only Text is filled here; I2 Localization also fills other targets, TextMesh Pro
            // among them.
            Text label = GetComponent<Text>();
            if (label == null)
            {
                return;
            }
            string translation = LocalizationManager.GetTermTranslation(term);
            LocalizationParamsManager parameters = GetComponent<LocalizationParamsManager>();
            if (parameters != null)
            {
                translation = parameters.Fill(translation);
            }
            label.text = translation;
        }
    }
}
