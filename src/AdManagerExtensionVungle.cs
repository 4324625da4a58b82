/*
 * Extension methods that locate the VungleScript component on an AdManager and ask it to play a
 * video.
 */
using UnityEngine;

public static class AdManagerExtensionVungle
{
    public static VungleScript GetVungle(this AdManager admanager)
    {
        if (admanager == null) {
            return null;
        }
        return admanager.GetComponent<VungleScript>();
    }

    public static bool ShowVungleVideoAd (this AdManager admanager, string preferredPlacementId = null, bool cancelIfIsNoAdVersion = true)
    {
        if (admanager == null || (cancelIfIsNoAdVersion && AdManager.IsNoAdVersion))
        {
            return false;
        }

        var vungle = admanager.GetComponent<VungleScript> ();
        // PlayPreferAd falls back to any playable placement when the preferred one is not
        // available.
        return (vungle != null && vungle.PlayPreferAd (preferredPlacementId));
    }
}
