/*
 * Checks start-up: the loading scene with its preloads, counting launches, the rating prompt, the
 * home screen with its banner, the Ballz panel, the tips and the badge. Each test starts the
 * program through Host.Start on its own data folder, and StartGame on the same folder stands for a
 * later launch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheLoadingScreenFillsItsSliderPreloadsOnceAndOpensTheGame()
    {
        Host.Start(data);
        Engine.Step();
        var slider = Object.FindObjectOfType<Slider>();
        float last = 0;
        Assert.True(Engine.RunUntil(() =>
        {
            // The slider must never go back on any frame, and its last value must pass 0.9 by the
            // time MainGame opens.
            Assert.True(slider.value >= last);
            last = slider.value;
            return SceneManager.GetActiveScene().name == "MainGame";
        }, 600));
        Assert.True(last > 0.9f);
        // Exactly one AdMob start-up line is logged.
        Assert.Single(Engine.Log, line => line.StartsWith("AdMob initialised"));
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("New Instance Of"));
        // Each preloaded object exists as a prefab clone.
        foreach (var name in new[] { "AudioManager", "AdManager", "DreamloSocialPlatform", "Game", "DancingBallAppDelegate" })
        {
            Assert.NotNull(Host.Find(name + "(Clone)"));
        }
        Assert.True(AudioManager.Instance != null && AdManager.Instance != null && Game.Instance != null);
        Assert.True(Host.Find("HomePanel").activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachStartCountsALaunchAndTheFirstSetsUpTheGame()
    {
        StartGame();
        // The first start counts launch 1 and sets the first launch time to within a minute of
        // now.
        Assert.Equal(1, GameInfo.LaunchTimes);
        Assert.InRange((System.DateTime.Now - GameInfo.FirstLaunchDateTime).TotalSeconds, 0, 60);
        Assert.True(AudioManager.IsMusicOn && AudioManager.IsSoundOn && SocialPlatformCenter.IsAuthenticated);
        Assert.True(Logged("Analytics event: FirstLaunch"));
        // The second AudioSource on the audio manager is taken as the music source.
        var bgm = AudioManager.Instance.GetComponents<AudioSource>()[1];
        // Showing an interstitial mutes the music, and one step later the music is unmuted again.
        Assert.True(AdManager.Instance.ShowAdmobInterstitialAd());
        Assert.True(bgm.mute);
        Engine.Step();
        Assert.False(bgm.mute);
        // A second start on the same data folder counts launch 2, and the log has no FirstLaunch
        // event.
        StartGame();
        Assert.Equal(2, GameInfo.LaunchTimes);
        Assert.True(AudioManager.IsMusicOn && Logged("Social Login Success") && !Logged("FirstLaunch"));
    }

    [Theory]
    [InlineData(5, false)]
    [InlineData(6, true)]
    public void TheRatingPromptComesOnEverySixthLaunch(int launch, bool offered)
    {
        // The counter is set one below, so this start becomes launch number 5 or 6. The dialog and
        // the store link appear only on launch 6.
        GameInfo.LaunchTimes = launch - 1;
        StartGame();
        Assert.Equal(offered, Logged("showConfirmDialog(\"" + GameAppConfig.RateAlertMessage));
        Assert.Equal(offered, Logged("market://details?id=" + AndroidJavaObject.PackageName));
    }

    [Fact]
    public void TheHomeScreenShowsTheBannerOpensBallzAndStartsTheRoundAfterTheTips()
    {
        Host.Start(data);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainGame", 600));
        float shown = Time.time;
        Assert.True(Engine.RunUntil(() => GameController.Instance.player != null, 50));
        // The ball appears between 0.18 and 0.26 seconds after MainGame becomes active.
        Assert.InRange(Time.time - shown, 0.18f, 0.26f);
        Assert.True(Logged("AdMob banner shown"));
        // With no count stored, no badge is shown.
        Assert.Null(Host.Find("Badge"));
        Host.Click("BallzButton");
        Assert.True(Host.Find("HomePanel") == null && Host.Find("SkyBallzPanel") != null);
        Host.Click("HomeButton");
        Assert.True(Host.Find("HomePanel") != null && Host.Find("SkyBallzPanel") == null);
        Host.Click("StartButton");
        Engine.RunFrames(5);
        Assert.NotNull(Host.Find("TipsPanel(Clone)"));
        // Start only brings up the tips and closes the banner. The round reaches Gaming once Space
        // dismisses the tips.
        Assert.NotEqual(GameController.GameState.Gaming, GameController.Instance.State);
        Assert.True(Logged("AdMob banner closed"));
        Host.Press(KeyCode.Space);
        Assert.Equal(GameController.GameState.Gaming, GameController.Instance.State);
        Assert.Null(Host.Find("TipsPanel(Clone)"));
    }

    [Fact]
    public void TheBadgeShowsTheStoredCount()
    {
        // The stored count of 3 is shown as the badge's text.
        PlayerSettingRW.setPlayerValue("HomeBallzBadge", 3);
        StartGame();
        Assert.Equal("3", Host.Find("Badge").transform.Find("Text").GetComponent<Text>().text);
    }
}
