/*
 * Helpers for UI Text that use I2 Localization. They find the Localize and
 * LocalizationParamsManager components on the same GameObject, set a term and parameter values,
 * and return false without changing anything when a needed component is missing. A string
 * extension translates a term through LocalizationManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public static class I2LocalizationTextExtension
{
    public static Localize GetLocalize(this Text text)
    {
        return text.GetComponent<Localize>();
    }

    public static LocalizationParamsManager GetLocalizationParamsManager(this Text text)
    {
        return text.GetComponent<LocalizationParamsManager>();
    }

    public static bool SetLocalizedTerm(this Text text, string term)
    {
        var localize = GetLocalize(text);
        if (localize != null)
        {
            localize.SetTerm(term);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Needs both components. The term is set first, then each parameter value is converted with
    /// ToString, so a null value or a null dictionary throws.
    /// </summary>
    public static bool SetLocalizedTerm(this Text text, string term, IDictionary<string, object> parameters)
    {
        var localize = GetLocalize(text);
        var paramsManager = GetLocalizationParamsManager(text);
        if (localize != null && paramsManager != null)
        {
            localize.SetTerm(term);
            foreach (var kv in parameters)
            {
                paramsManager.SetParameterValue(kv.Key, kv.Value.ToString());
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Changes only one parameter and leaves the current term as it is.
    /// </summary>
    public static bool SetLocalizedParameter(this Text text, string parameterName, object parameterValue)
    {
        var paramsManager = GetLocalizationParamsManager(text);
        if (paramsManager != null)
        {
            paramsManager.SetParameterValue(parameterName, parameterValue.ToString());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Single-parameter shortcut. It wraps the pair in a one-entry dictionary, so it also needs
    /// both components.
    /// </summary>
    public static bool SetLocalizedTerm(this Text text, string term, string parameterName, object parameterValue)
    {
        var param = new Dictionary<string, object>();
        param[parameterName] = parameterValue;
        return SetLocalizedTerm(text, term, param);
    }
}

public static class I2LocalizationStringExtension
{
    public static string GetLocalizedString(this string str)
    {
        return LocalizationManager.GetTermTranslation(str);
    }
}
