/*
 * Extension methods on AdManager that find its AdMobScript component and forward banner,
 * interstitial and rewarded video requests, doing nothing or returning false when the manager or
 * component is missing.
 */
using GoogleMobileAds.Api;

public static class AdManagerExtensionAdMob
{
    public static AdMobScript GetAdmob (this AdManager admanager)
    {
        if (admanager == null) {
            return null;
        }
        return admanager.GetComponent<AdMobScript> ();
    }

    public static void ShowAdmobBanner (this AdManager admanager, AdPosition position = AdPosition.Bottom)
    {
        // Delegates to the overload below with a smart banner size, so the null and no-ad checks
        // are shared.
        admanager.ShowAdmobBanner (AdSize.SmartBanner, position);
    }

    public static void ShowAdmobBanner (this AdManager admanager, AdSize size, AdPosition position = AdPosition.Bottom)
    {
        if (admanager == null) {
            return;
        }
        // Banners have no override flag: in the no-ad version this method never requests one.
        if (AdManager.IsNoAdVersion) {
            return;
        }
        var admob = admanager.GetComponent<AdMobScript> ();
        if (admob != null) {
            admob.RequestBanner (size, position);
        }
    }

    public static void CloseAdmobBanner (this AdManager admanager)
    {
        if (admanager == null) {
            return;
        }
        var admob = admanager.GetComponent<AdMobScript> ();
        if (admob != null && admob.bannerView != null) {
            admob.bannerView.Destroy ();
        }
    }

    public static bool ShowAdmobRewardVideoAd (this AdManager admanager, bool cancelIfIsNoAdVersion = true)
    {
        // Passing false for cancelIfIsNoAdVersion lets the video play even when the no-ad flag is
        // set.
        if (admanager == null || (cancelIfIsNoAdVersion && AdManager.IsNoAdVersion)) {
            return false;
        }
        var admob = admanager.GetComponent<AdMobScript> ();
        return (admob != null && admob.ShowRewardBasedVideo ());
    }

    public static bool ShowAdmobInterstitialAd (this AdManager admanager, bool cancelIfIsNoAdVersion = true)
    {
        if (admanager == null || (cancelIfIsNoAdVersion && AdManager.IsNoAdVersion)) {
            return false;
        }
        var admob = admanager.GetComponent<AdMobScript> ();
        // True only when the component exists and ShowInterstitial actually presented an ad, which
        // also depends on its time throttle and load state.
        return (admob != null && admob.ShowInterstitial ());
    }
}
