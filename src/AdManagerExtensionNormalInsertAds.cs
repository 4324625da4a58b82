/*
 * Decides from a shared call counter whether a normal insert ad is due and which network to try
 * first.
 */
using UnityEngine;

public static class AdManagerExtensionNormalInsertAds
{
    /// <summary>
    /// Static, so every AdManager shares one count; it starts at 1.
    /// </summary>
    private static int tryShowAdTimes = 1;

    public static int GetTryShowInsertAdTimes(this AdManager admanager)
    {
        return tryShowAdTimes;
    }

    public static int IncTryShowInsertAdTimes(this AdManager admanager)
    {
        return ++tryShowAdTimes;
    }

    public static bool ShowNormalInsertAd(this AdManager admanager, int videoIndex = 6, int interstitialIndex = 3)
    {
        if (admanager == null)
        {
            return false;
        }

        bool didPresent = false;
        // With the defaults 6 and 3: counts 1 and 2 just advance; at 3 the AdMob interstitial is
        // tried first, at 6 the hub video. A failed attempt leaves the count unchanged, so the
        // next call retries the same slot.
        if (tryShowAdTimes % videoIndex == 0)
        {
            didPresent = AdManager.Instance.GetInsertTypeAdHub().PlayNormalAdVideo()
                || AdManager.Instance.ShowAdmobInterstitialAd();

            if (didPresent)
            {
                tryShowAdTimes++;
            }
        }
        else if (tryShowAdTimes % interstitialIndex == 0)
        {
            didPresent = AdManager.Instance.ShowAdmobInterstitialAd()
                || AdManager.Instance.GetInsertTypeAdHub().PlayNormalAdVideo();
            if (didPresent)
            {
                tryShowAdTimes++;
            }
        }
        else
        {
            ++tryShowAdTimes;
        }
        return didPresent;
    }
}
