/*
 * Combines AdMob, Unity Ads, Vungle and the in-game LocalAd into one source of video and
 * interstitial ads. Start subscribes to each network's callbacks and OnDestroy removes them; those
 * callbacks become the hub's own ready, started, rewarded, shown and closed events, with the
 * network component or SDK object passed as adSender. PlayRewardAdVideo and PlayNormalAdVideo try
 * the three video networks in random rotation, and the normal path falls back to a LocalAd panel
 * and is rate-limited by normalVideoAdIntervalSec.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Advertisements;

public class InsertTypeAdHub : MonoBehaviour {

    public int normalVideoAdIntervalSec;
    /// <summary>
    /// Local clock ticks of the last successful normal video; 0 means none yet, so the first call
    /// is never blocked by the interval.
    /// </summary>
    long lastPresentVideoAdTicks;

    public delegate void OnInsertTypeAdShown (InsertTypeAdHub sender, object adSender);
    public event OnInsertTypeAdShown onInsertTypeAdShown;
    public delegate void OnInsertTypeAdClosed (InsertTypeAdHub sender, object adSender);
    public event OnInsertTypeAdClosed onInsertTypeAdClosed;

    public delegate void OnVideoAdReadyToPlay(InsertTypeAdHub sender, object adSender);
    public delegate void OnVideoAdRewarded(InsertTypeAdHub sender, object adSender);
    public delegate void OnVideoAdClosed(InsertTypeAdHub sender, object adSender);
    public delegate void OnVideoAdStarted(InsertTypeAdHub sender, object adSender);

    public event OnVideoAdReadyToPlay onVideoAdReadyToPlay;
    public event OnVideoAdRewarded onVideoAdRewarded;
    public event OnVideoAdClosed onVideoAdClosed;
    public event OnVideoAdStarted onVideoAdStarted;

    /// <summary>
    /// True if any network has a video ready, checked in the order AdMob rewarded video, Unity Ads
    /// default placement, then any Vungle placement.
    /// </summary>
    public bool IsVideoLoaded
    {
        get {
            var ad = AdManagerExtensionAdMob.GetAdmob (AdManager.Instance);
            if (ad != null) {
                if (ad.rewardBasedVideo != null && ad.rewardBasedVideo.IsLoaded ()) {
                    return true;
                }
            }
            if (Advertisement.IsReady ())
            {
                return true;
            }

            var vungle = AdManagerExtensionVungle.GetVungle (AdManager.Instance);
            if (vungle != null)
            {
                if (vungle.HasPlayableAd)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Raises the video-specific close event before the general insert close event, so listeners of
    /// both hear about the same ad.
    /// </summary>
    void RaiseVideoAdCloseEvent (object adSender)
    {
        if (onVideoAdClosed != null) {
            onVideoAdClosed (this, adSender);
        }
        if (onInsertTypeAdClosed != null) {
            onInsertTypeAdClosed (this, adSender);
        }
    }

    void Start ()
    {
        // Subscriptions happen in Start, so the ad components on AdManager must already exist for
        // InitAdmob and InitVungle to find them; InitLocalAd subscribes regardless.
        lastPresentVideoAdTicks = 0L;

        InitAdmob ();
        InitVungle ();
        InitLocalAd ();
    }

    void OnDestroy ()
    {
        // Unsubscribing matters for the static Vungle and LocalAd events, which would otherwise
        // keep calling into this destroyed hub.
        DeinitAdmob ();
        DeinitVungle ();
        DeinitLocalAd ();
    }

    #region Vungle
    void InitVungle ()
    {
        var vungle = AdManagerExtensionVungle.GetVungle (AdManager.Instance);
        if (vungle != null) {
            // Handlers are added only when a VungleScript component exists; DeinitVungle removes
            // them regardless, which C# ignores if they were never added.
            Vungle.onAdFinishedEvent += Vungle_onAdFinishedEvent;
            Vungle.adPlayableEvent += Vungle_adPlayableEvent;
        }
    }

    void DeinitVungle ()
    {
        Vungle.onAdFinishedEvent -= Vungle_onAdFinishedEvent;
        Vungle.adPlayableEvent -= Vungle_adPlayableEvent;
    }

    void Vungle_adPlayableEvent (string placementID, bool playable)
    {
        try {
            // Only becoming playable is forwarded; a placement turning unplayable raises nothing.
            if (playable) {
                if (onVideoAdReadyToPlay != null) {
                    onVideoAdReadyToPlay (this, AdManagerExtensionVungle.GetVungle (AdManager.Instance));
                }
            }
        } catch (System.Exception ex)
        {
            Debug.Log (ex.Message);
        }
    }

    void Vungle_onAdFinishedEvent (string placementID, AdFinishedEventArgs arg2)
    {
        try {
            var vungle = AdManagerExtensionVungle.GetVungle (AdManager.Instance);
            // A completed view earns the reward; the close events are raised either way.
            if (arg2.IsCompletedView) {
                if (onVideoAdRewarded != null) {
                    onVideoAdRewarded (this, vungle);
                }
            }
            RaiseVideoAdCloseEvent (vungle);
        } catch(System.Exception ex) {
            Debug.Log (ex.Message);
        }
    }
    #endregion

    #region Admob
    void InitAdmob ()
    {
        var ad = AdManagerExtensionAdMob.GetAdmob (AdManager.Instance);
        if (ad != null) {
            // AdMobScript's interstitial events map to the hub's shown and closed events, while
            // the rewarded video handlers attach directly to the SDK's shared RewardBasedVideoAd.
            ad.onAdmobInterstitialClosed += AdmobInterstitialClosed;
            ad.onAdmobInterstitialWillShow += AdmobInterstitialWillShow;
            if (ad.rewardBasedVideo != null) {
                ad.rewardBasedVideo.OnAdLoaded += Admob_rewardBasedVideo_OnAdLoaded;
                ad.rewardBasedVideo.OnAdClosed += Admob_rewardBasedVideo_OnAdClosed;
                ad.rewardBasedVideo.OnAdRewarded += Admob_rewardBasedVideo_OnAdRewarded;
            }
        }
    }

    void DeinitAdmob ()
    {
        var ad = AdManagerExtensionAdMob.GetAdmob (AdManager.Instance);
        if (ad != null) {
            ad.onAdmobInterstitialClosed -= AdmobInterstitialClosed;
            ad.onAdmobInterstitialWillShow -= AdmobInterstitialWillShow;
            if (ad.rewardBasedVideo != null) {
                ad.rewardBasedVideo.OnAdLoaded -= Admob_rewardBasedVideo_OnAdLoaded;
                ad.rewardBasedVideo.OnAdClosed -= Admob_rewardBasedVideo_OnAdClosed;
                ad.rewardBasedVideo.OnAdRewarded -= Admob_rewardBasedVideo_OnAdRewarded;
            }
        }
    }

    void AdmobInterstitialWillShow ()
    {
        if (onInsertTypeAdShown != null) {
            onInsertTypeAdShown (this, AdManagerExtensionAdMob.GetAdmob (AdManager.Instance));
        }
    }
        
    void AdmobInterstitialClosed ()
    {
        if (onInsertTypeAdClosed != null) {
            onInsertTypeAdClosed (this, AdManagerExtensionAdMob.GetAdmob (AdManager.Instance));
        }
    }

    void Admob_rewardBasedVideo_OnAdRewarded (object sender, GoogleMobileAds.Api.Reward e)
    {
        if (onVideoAdRewarded != null) {
            // adSender here is the SDK object that raised the reward, not the AdMobScript
            // component.
            onVideoAdRewarded (this, sender);
        }
    }

    void Admob_rewardBasedVideo_OnAdClosed (object sender, System.EventArgs e)
    {
        RaiseVideoAdCloseEvent (sender);
    }

    void Admob_rewardBasedVideo_OnAdLoaded (object sender, System.EventArgs e)
    {
        if (onVideoAdReadyToPlay != null) {
            onVideoAdReadyToPlay (this, sender);
        }
    }
    #endregion

    #region public functions

    delegate bool PlayAdDelegate ();

    /// <summary>
    /// Builds one play attempt per network, each true only if it started an ad. !isReward is passed
    /// as cancelIfIsNoAdVersion, so rewarded videos still play in the no-ad version while normal
    /// ones are suppressed.
    /// </summary>
    PlayAdDelegate[] GetPlayVideoAdDelegates (bool isReward)
    {
        PlayAdDelegate playAdmob = delegate() {
            return AdManagerExtensionAdMob.ShowAdmobRewardVideoAd (AdManager.Instance, !isReward);
        };
        PlayAdDelegate playUnity = delegate() {
            return PlayUnityAd (isReward);
        };
        PlayAdDelegate playVungle = delegate() {
            var config = AdManagerExtensionVungle.GetVungle (AdManager.Instance).Config;
            // Picks the reward or normal Vungle placement; ShowVungleVideoAd tries it first and
            // falls back to any playable one.
            string placement = isReward ? config.rewardVideoAdPlacement : config.normalVideoAdPlacement;
            return AdManagerExtensionVungle.ShowVungleVideoAd (AdManager.Instance, placement, !isReward);
        };
        return new PlayAdDelegate[] { playAdmob, playUnity, playVungle };
    }

    bool PlayRandomVideoAd (bool isReward)
    {
        PlayAdDelegate[] delegates = GetPlayVideoAdDelegates (isReward);
        // Rotation from a random start: with three delegates and randomStartIndex 2 the order is
        // Vungle, AdMob, Unity, stopping at the first that starts.
        int randomStartIndex = UnityEngine.Random.Range (0, delegates.Length);
        for (int i = 0; i < delegates.Length; i++) {
            int index = (randomStartIndex + i) % delegates.Length;
            PlayAdDelegate del = delegates [index];
            if (del ()) {
                // Both started and shown events carry the hub itself as adSender, and subscriber
                // exceptions are logged so the method still returns true.
                if (onVideoAdStarted != null) {
                    try {
                        onVideoAdStarted (this, this);
                    } catch(Exception ex) {
                        Debug.LogException (ex);
                    }
                }
                if (onInsertTypeAdShown != null) {
                    try {
                        onInsertTypeAdShown (this, this);
                    } catch(Exception ex) {
                        Debug.LogException (ex);
                    }
                }
                return true;
            }
        }
        return false;
    }

    public bool PlayRewardAdVideo ()
    {
        return PlayRandomVideoAd (true);
    }

    bool PlayUnityAd (bool reward)
    {
        ShowOptions options = new ShowOptions {
            resultCallback = result => {
                var unityAds = AdManager.Instance.GetComponent<UnityAds> ();
                switch (result)
                {
                    case ShowResult.Finished:
                        Debug.Log ("Ad Finished. Rewarding player...");
                        if (onVideoAdRewarded != null) {
                            onVideoAdRewarded (this, unityAds);
                        }
                        RaiseVideoAdCloseEvent (unityAds);
                        break;
                    case ShowResult.Skipped:
                        Debug.Log ("Ad skipped. Son, I am dissapointed in you");
                        RaiseVideoAdCloseEvent (unityAds);
                        break;
                    case ShowResult.Failed:
                        Debug.Log ("I swear this has never happened to me before");
                        RaiseVideoAdCloseEvent (unityAds);
                        break;
                }
            }
        };
        // !reward as cancelIfIsNoAdVersion, matching the other networks: rewarded Unity videos
        // ignore the no-ad flag.
        return AdManagerExtensionUnityAds.ShowUnityVideoAd (AdManager.Instance, reward, options, !reward);
    }

    public bool PlayNormalAdVideo (bool cancelInDelayInterval = true, bool cancelIfNoAdVersion = true)
    {
        if (cancelInDelayInterval) {
            // Example: normalVideoAdIntervalSec 30 and last success at T; a call at T+10s finds
            // T+30s > T+10s and returns false.
            if (lastPresentVideoAdTicks + TimeSpan.FromSeconds (normalVideoAdIntervalSec).Ticks > DateTime.Now.Ticks) {
                return false;
            }
        }
        if (cancelIfNoAdVersion && AdManager.IsNoAdVersion) {
            return false;
        }

        bool success = PlayRandomVideoAd (false);
        if (!success) {
            // LocalAd fallback runs only when no network started a video; it always honours the
            // no-ad flag, even when cancelIfNoAdVersion is false, and on success the AdMob banner
            // is destroyed.
            success = AdManagerExtensionLocalAd.ShowLocalAd (AdManager.Instance, true);
            if (success) {
                AdManagerExtensionAdMob.CloseAdmobBanner (AdManager.Instance);
            }
        }

        if (success) {
            // Set for a network video or a LocalAd panel alike, so either one starts the interval.
            lastPresentVideoAdTicks = DateTime.Now.Ticks;
        }
        return success;
    }
    #endregion

    #region LocalAd
    void InitLocalAd ()
    {
        // LocalAd raises static events, so this hub hears close and reward from any LocalAd panel,
        // whoever opened it.
        LocalAd.onAdClosed += OnLocalAdClosed;
        LocalAd.onAdReward += OnLocalAdRewarded;
    }

    void OnLocalAdClosed ()
    {
        RaiseVideoAdCloseEvent (AdManagerExtensionLocalAd.GetLocalAd (AdManager.Instance));
    }

    void DeinitLocalAd ()
    {
        LocalAd.onAdClosed -= OnLocalAdClosed;
        LocalAd.onAdReward -= OnLocalAdRewarded;
    }

    void OnLocalAdRewarded ()
    {
        if (onVideoAdRewarded != null) {
            onVideoAdRewarded (this, AdManagerExtensionLocalAd.GetLocalAd (AdManager.Instance));
        }
    }
    #endregion
}
