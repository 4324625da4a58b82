/*
 * Extension methods that fetch the LocalAd component from an AdManager and ask it to show a panel.
 */
using UnityEngine;
using UnityEngine.UI;

public static class AdManagerExtensionLocalAd
{
    public static LocalAd GetLocalAd (this AdManager admanager)
    {
        if (admanager == null) {
            return null;
        }
        return admanager.GetComponent<LocalAd> ();
    }

    public static bool ShowLocalAd (this AdManager admanager, bool cancelIfIsNoAdVersion = true)
    {
        if (admanager == null) {
            return false;
        }
        var localAd = admanager.GetComponent<LocalAd> ();
        // The no-ad check is left to LocalAd.PlayAd, which receives the flag unchanged.
        return (localAd != null) && (localAd.PlayAd (cancelIfIsNoAdVersion));
    }
}
