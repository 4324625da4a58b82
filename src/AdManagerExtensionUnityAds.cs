/*
 * Extension methods that locate the UnityAds component on an AdManager and forward video requests
 * to it.
 */
using UnityEngine.Advertisements;

public static class AdManagerExtensionUnityAds
{
    public static UnityAds GetUnityAds (this AdManager admanager)
    {
        if (admanager == null) {
            return null;
        }
        return admanager.GetComponent<UnityAds> ();
    }

    public static bool ShowUnityVideoAd (this AdManager admanager, bool reward, ShowOptions options, bool cancelIfIsNoAdVersion = true)
    {
        if (admanager == null || (cancelIfIsNoAdVersion && AdManager.IsNoAdVersion))
        {
            return false;
        }
        var unityAds = admanager.GetComponent<UnityAds> ();
        // True only if the component exists and its placement was ready and shown.
        return (unityAds != null) && (unityAds.PlayUnityAd (reward, options));
    }
}
