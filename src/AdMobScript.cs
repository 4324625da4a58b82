/*
 * Wraps the Google Mobile Ads API: Start initialises the SDK and preloads a rewarded video and an
 * interstitial, after which AdManager extensions and InsertTypeAdHub request shows. Interstitial
 * opening and closing are re-published through this script's own events, and interstitial display
 * is throttled by a static timestamp.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

[System.Serializable]
public class AdmobConfig
{
    public string appId = string.Empty;
    public string interstitialPlacement = string.Empty;
    public string bannerAdPlacement = string.Empty;
    public string rewardVideoAdPlacement = string.Empty;
    public string expressNativeAdPlacement = string.Empty;
}

public class AdMobScript : MonoBehaviour {

    public AdmobConfig iosConfig;
    public AdmobConfig androidConfig;
    AdmobConfig admobConfig;

    public BannerView bannerView;
    public InterstitialAd interstitial;
    public NativeExpressAdView nativeExpressAdView;
    /// <summary>
    /// Returns the SDK's shared rewarded video object, so every instance of this script loads and
    /// shows the same ad.
    /// </summary>
    public RewardBasedVideoAd rewardBasedVideo
    {
        get {
            return RewardBasedVideoAd.Instance;
        }
    }

    public bool requestVideoAd = true;
    public bool requesetInterstitialAd = true;

    public delegate void OnAdmobInterstitialWillShow();
    public event OnAdmobInterstitialWillShow onAdmobInterstitialWillShow;
    public delegate void OnAdmobInterstitialClosed();
    public event OnAdmobInterstitialClosed onAdmobInterstitialClosed;

    void Start ()
    {
        // admobConfig is set from androidConfig here, so Init and every request method read the
        // Android placements.
        admobConfig = androidConfig;
        Init ();
        if (requestVideoAd) {
            RequestRewardBasedVideo ();
        }
        if (requesetInterstitialAd) {
            RequestInterstitial ();
        }
    }

    void Init ()
    {
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(admobConfig.appId);
        // Clears the throttle timestamp so the first interstitial after start is not blocked.
        lastPresentInterstitial = 0L;
    }

    AdRequest CreateAdRequest ()
    {
        // Every banner, interstitial, native and video request is built here with the same
        // simulator test device and keyword.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddKeyword("game")
            .SetGender(Gender.Unknown)
            .Build();
        return request;
    }

    public void RequestBanner (AdSize size, AdPosition positon)
    {
        // Destroying the previous view first keeps at most one banner view alive.
        if (bannerView != null) {
            bannerView.Destroy ();
        }

        bannerView = new BannerView(admobConfig.bannerAdPlacement, size, positon);
        bannerView.LoadAd (CreateAdRequest ());
    }

    public void RequestInterstitial()
    {
        if (interstitial != null) {
            interstitial.Destroy ();
        }
        interstitial = new InterstitialAd(admobConfig.interstitialPlacement);
        // Subscriber exceptions are logged rather than thrown back into the SDK callback, so one
        // failing listener does not disrupt the ad's event handling.
        interstitial.OnAdClosed += (object sender, System.EventArgs e) =>
        {
            if (onAdmobInterstitialClosed != null) {
                try
                {
                    onAdmobInterstitialClosed.Invoke ();
                }
                catch(Exception ex)
                {
                    Debug.LogException (ex);
                }
            }
        };
        interstitial.OnAdOpening += (object sender, System.EventArgs e) =>
        {
            if (onAdmobInterstitialWillShow != null) {
                try
                {
                    onAdmobInterstitialWillShow.Invoke ();
                }
                catch(Exception ex)
                {
                    Debug.LogException (ex);
                }
            }
        };
        interstitial.LoadAd(CreateAdRequest());
    }

    public void RequestNativeExpressAdView ()
    {
        if (nativeExpressAdView != null) {
            nativeExpressAdView.Destroy ();
        }

        // Fixed 320 by 150 size, placed at the top of the screen.
        AdSize adSize = new AdSize (320, 150);
        nativeExpressAdView = new NativeExpressAdView (admobConfig.expressNativeAdPlacement, adSize, GoogleMobileAds.Api.AdPosition.Top);
        nativeExpressAdView.LoadAd (CreateAdRequest ());
    }

    public void RequestRewardBasedVideo ()
    {
        rewardBasedVideo.LoadAd (CreateAdRequest (), admobConfig.rewardVideoAdPlacement);
    }

    /// <summary>
    /// Static and stored in DateTime ticks, so the throttle is shared by all instances until an
    /// Init resets it.
    /// </summary>
    public static long lastPresentInterstitial = 0;     // Ticks
    public int presentInterstitialDelaySec;
    public bool ShowInterstitial ()
    {
        // presentInterstitialDelaySec 秒之內只出現一次插頁式
        if (lastPresentInterstitial + TimeSpan.FromSeconds(presentInterstitialDelaySec).Ticks > DateTime.UtcNow.Ticks) {
            return false;
        }

        if (interstitial == null) {
            return false;
        }

        if (interstitial.IsLoaded()) {
            interstitial.Show();
            // Updated only when an ad was actually shown, so failed attempts do not restart the
            // delay.
            lastPresentInterstitial = DateTime.UtcNow.Ticks;
            return true;
        }
        return false;
    }

    public bool ShowRewardBasedVideo ()
    {
        if (rewardBasedVideo != null) {
            if (rewardBasedVideo.IsLoaded ()) {
                rewardBasedVideo.Show ();
                return true;
            }
        }
        print ("Reward based video ad is not ready yet");
        return false;
    }
}
