/*
 * Checks the ad manager against the stub ad networks through AdManager.Instance and its
 * insert-type ad hub. Most tests call StartGame, make ad calls, then advance frames with
 * Engine.RunFrames or Engine.Step so that work the stubs leave for later frames, such as Vungle's
 * finished callback, runs before the checks. Results are read from return values, from events
 * counted on the hub and from lines in Engine.Log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : GameTest
{
    static AdManager Ads => AdManager.Instance;

    /// <summary>
    /// Counts every log line that contains the text, so repeats are counted apart; Logged only says
    /// whether such a line appeared at all.
    /// </summary>
    static int Count(string part) => Engine.Log.FindAll(line => line.Contains(part)).Count;

    // Uses up or removes the video ads of every network but the one named.
    static void LeaveOnly(string network)
    {
        if (network != "AdMob") Ads.ShowAdmobRewardVideoAd();
        // Called twice because a call whose placement is used up plays another loaded one, as
        // VunglePrefersThePlacementElsePlaysAny shows, so a single call would leave an ad.
        if (network != "Vungle") { Ads.ShowVungleVideoAd(); Ads.ShowVungleVideoAd(); }
        if (network != "Unity") Object.Destroy(Ads.GetUnityAds());
        // Lets the work these calls leave for later frames finish before the test carries on.
        Engine.RunFrames(2);
    }

    [Fact]
    public void EachNetworkShowsItsAds()
    {
        StartGame();
        Ads.ShowAdmobBanner();
        Ads.CloseAdmobBanner();
        ShowResult? result = null;
        Assert.True(Ads.ShowAdmobInterstitialAd());
        Assert.True(Ads.ShowAdmobRewardVideoAd());
        // Rewarded Unity ad with a callback; the result it reports is stored in result and must be
        // Finished.
        Assert.True(Ads.ShowUnityVideoAd(true, new ShowOptions { resultCallback = r => result = r }));
        Assert.True(Ads.ShowUnityVideoAd(false, new ShowOptions()));
        Assert.True(Ads.ShowVungleVideoAd("VUNGLE_REWARD"));
        // Advances frames so that messages written on later frames are in the log when it is read.
        Engine.RunFrames(2);
        foreach (var line in new[] { "AdMob banner shown: admob-banner", "AdMob banner closed: admob-banner", "AdMob interstitial closed: admob-interstitial",
            "AdMob rewarded video closed: admob-reward", "Unity Ads showing placement: rewardedVideo", "Unity Ads showing placement: video", "Vungle playing ad: VUNGLE_REWARD" })
        {
            Assert.True(Logged(line), line);
        }
        Assert.Equal(ShowResult.Finished, result);
    }

    [Theory]
    [InlineData(60, false)]
    [InlineData(0, true)]
    public void ASecondAdWaitsForItsInterval(int seconds, bool secondShows)
    {
        StartGame();
        var hub = Ads.GetInsertTypeAdHub();
        Ads.GetAdmob().presentInterstitialDelaySec = seconds;
        hub.normalVideoAdIntervalSec = seconds;
        Assert.True(Ads.ShowAdmobInterstitialAd());
        Assert.True(hub.PlayNormalAdVideo());
        // Reloads the interstitial that the first show used up, so a failed second show comes from
        // the 60 s interval alone, and with 0 s it succeeds.
        Ads.GetAdmob().RequestInterstitial();
        Engine.RunFrames(2);
        Assert.Equal(secondShows, Ads.ShowAdmobInterstitialAd());
        Assert.Equal(secondShows, hub.PlayNormalAdVideo());
    }

    [Fact]
    public void TheKeptNoAdVersionBlocksAdsUnlessTheCallerSaysOtherwise()
    {
        // Set before StartGame so that the start-up banner is already held back.
        AdManager.IsNoAdVersion = true;
        StartGame();
        Assert.False(Logged("AdMob banner shown"));
        var hub = Ads.GetInsertTypeAdHub();
        Assert.Equal((false, false, false, false, false, false), (Ads.ShowAdmobInterstitialAd(), Ads.ShowAdmobRewardVideoAd(),
            Ads.ShowUnityVideoAd(false, new ShowOptions()), Ads.ShowVungleVideoAd(), Ads.ShowLocalAd(), hub.PlayNormalAdVideo()));
        // Passing false as the last argument lets each ad through despite the flag; the hub's
        // rewarded play takes no such argument and shows anyway.
        Assert.Equal((true, true, true, true, true, true), (Ads.ShowAdmobInterstitialAd(false), Ads.ShowAdmobRewardVideoAd(false),
            Ads.ShowUnityVideoAd(false, new ShowOptions(), false), Ads.ShowVungleVideoAd(null, false), Ads.ShowLocalAd(false), hub.PlayRewardAdVideo()));
        // Clearing the flag lets the next banner call show, so the flag is read at each call, not
        // only at start.
        AdManager.IsNoAdVersion = false;
        Ads.ShowAdmobBanner();
        Assert.True(Logged("AdMob banner shown"));
    }

    [Theory]
    [InlineData("AdMob", "rewarded video shown: admob-reward")]
    [InlineData("Unity", "placement: rewardedVideo")]
    [InlineData("Vungle", "Vungle playing ad: VUNGLE_REWARD")]
    public void TheHubPlaysARewardedVideoAndRaisesItsEvents(string network, string shown)
    {
        StartGame();
        // Spends or removes every other network's video, so the hub can only play the one named.
        LeaveOnly(network);
        var hub = Ads.GetInsertTypeAdHub();
        var events = new List<string>();
        hub.onVideoAdStarted += (s, a) => events.Add("started");
        hub.onInsertTypeAdShown += (s, a) => events.Add("shown");
        hub.onVideoAdRewarded += (s, a) => events.Add("rewarded");
        hub.onVideoAdClosed += (s, a) => events.Add("closed");
        hub.onVideoAdReadyToPlay += (s, a) => events.Add("ready");
        Assert.True(hub.PlayRewardAdVideo());
        Engine.RunFrames(2);
        // Reloads the AdMob rewarded video; after one more step the expected events end in
        // "ready", following "closed".
        Ads.GetAdmob().RequestRewardBasedVideo();
        Engine.Step();
        Assert.True(Logged(shown));
        Assert.Equal(new[] { "started", "shown", "rewarded", "closed", "ready" }, events);
    }

    [Fact]
    public void TheInsertAdCounterPicksTheAdByTry()
    {
        StartGame();
        int videos = 0;
        Ads.GetInsertTypeAdHub().onVideoAdStarted += (s, a) => videos++;
        string seen = "";
        var counts = new List<int>();
        for (int i = 0; i < 9; i++)
        {
            int before = videos, interstitials = Count("AdMob interstitial shown");
            bool shown = Ads.ShowNormalInsertAd();
            // Marks a try 'v' when a hub video started, 'i' when one more AdMob interstitial show
            // was logged and '-' when nothing showed; the return value must agree.
            seen += videos > before ? 'v' : Count("AdMob interstitial shown") > interstitials ? 'i' : '-';
            Assert.Equal(seen[i] != '-', shown);
            counts.Add(Ads.GetTryShowInsertAdTimes());
            Engine.RunFrames(2);
        }
        // The ninth try finds both ads in their intervals: the count stays.
        Assert.Equal("--i--v---", seen);
        // The count read after each try runs 2 to 9, so the interstitial comes at count 4 on the
        // third try and the video at count 7 on the sixth.
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 9 }, counts);
    }

    [Fact]
    public void NormalVideosFallBackToEachLocalAdOnce()
    {
        StartGame();
        var hub = Ads.GetInsertTypeAdHub();
        // A zero interval keeps time from holding back the second play.
        hub.normalVideoAdIntervalSec = 0;
        // No network has a video left, so every play has to fall back to a local ad.
        LeaveOnly("none");
        int rewarded = 0, closed = 0;
        hub.onVideoAdRewarded += (s, a) => rewarded++;
        hub.onInsertTypeAdClosed += (s, a) => closed++;
        for (int i = 0; i < 2; i++)
        {
            Assert.True(hub.PlayNormalAdVideo());
            Assert.NotNull(Host.Find("AdImage").GetComponent<UnityEngine.UI.Image>().sprite);
            Host.Click("AdButton");
            Engine.Step();
        }
        // Each local ad is used once, so with both gone a third play finds nothing.
        Assert.False(hub.PlayNormalAdVideo());
        Assert.True(Logged("AdMob banner closed"));
        Assert.True(Logged("VIEW market://details?id=com.example.othergame"));
        Assert.True(Logged("OpenURL: https://example.com/game"));
        // Both clicks count as rewarded and as closed.
        Assert.Equal((2, 2), (rewarded, closed));
    }

    [Fact]
    public void ClosingALocalAdPanelOnlyClosesIt()
    {
        StartGame();
        var hub = Ads.GetInsertTypeAdHub();
        int rewarded = 0, closed = 0;
        hub.onVideoAdRewarded += (s, a) => rewarded++;
        hub.onInsertTypeAdClosed += (s, a) => closed++;
        Assert.True(Ads.ShowLocalAd());
        Host.Click("CloseButton");
        Engine.Step();
        // The cloned panel is gone after one step.
        Assert.Null(Host.Find("LocalAdPanel(Clone)"));
        // Closing raises only the closed event: no reward is given, and no link is opened.
        Assert.Equal((0, 1), (rewarded, closed));
        Assert.False(Logged("OpenURL") || Logged("startActivity"));
    }

    [Fact]
    public void VunglePrefersThePlacementElsePlaysAny()
    {
        StartGame();
        Assert.True(Ads.ShowVungleVideoAd("VUNGLE_NORMAL"));
        Assert.True(Ads.ShowVungleVideoAd("VUNGLE_NORMAL"));
        // No frame runs between the calls, so the stub cannot have reloaded VUNGLE_NORMAL, and the
        // second call has to fall back to the other loaded placement.
        Assert.Equal(new[] { "Vungle playing ad: VUNGLE_NORMAL", "Vungle playing ad: VUNGLE_REWARD" }, Engine.Log.FindAll(l => l.StartsWith("Vungle playing")));
    }
}
