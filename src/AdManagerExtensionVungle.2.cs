public static class AdManagerExtensionVungle
{
    public static VungleScript GetVungle(this AdManager admanager)
    {
        if (admanager == null)
        {
            return null;
        }

        return admanager.GetComponent<VungleScript>();
    }

    public static bool ShowVungleVideoAd(this AdManager admanager, string placement = null, bool cancelIfIsNoAdVersion = true)
    {
        if (admanager == null || (cancelIfIsNoAdVersion && AdManager.IsNoAdVersion))
        {
            return false;
        }
        VungleScript vungle = admanager.GetComponent<VungleScript>();
        if (vungle != null)
        {
            return vungle.PlayAd(placement);
        }
        return false;
    }
}
