// Stand-in for I2 Localization: the component that fills {[name]} parameters in its object's translation.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Each set value refills the sibling Localize at once; a name set twice keeps the latest
    /// value.
    /// </summary>
    public class LocalizationParamsManager : MonoBehaviour
    {
        Dictionary<string, string> parameters;

        public void SetParameterValue(string ParamName, string ParamValue)
        {
            if (parameters == null)
            {
                parameters = new Dictionary<string, string>();
            }
            parameters[ParamName] = ParamValue;
            Localize localize = GetComponent<Localize>();
            if (localize != null)
            {
                localize.OnLocalize();
            }
        }

        internal string Fill(string text)
        {
            if (parameters == null || text == null)
            {
                return text;
            }
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                text = text.Replace("{[" + parameter.Key + "]}", parameter.Value);
            }
            return text;
        }
    }
}
