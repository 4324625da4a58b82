/*
 * Tests the end of a round and the leaderboards. CrashToPanel plays a round into a block worth 15
 * while the ball holds 10, so the round ends with a score of 10 and the game-over panel opens. The
 * first tests check what the panel saves, reports, counts down and opens. The later tests drive
 * DreamloSocialPlatform's leaderboard panels and SocialPlatformCenter's routing directly. Web4399
 * fakes a web page by hooking Application.WebPage so that each outgoing call is answered at once
 * with a scripted reply.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameController.GameState;

public class GameOverTests : RoundTest
{
    static string Board => MainGameController.DreamloTopScoreLeaderboardId;
    static GameOverPanel Panel => Main.gameOverPanel;

    // A round that ends on a block of 15 with a score of 10 (the health it could take off), to the panel.
    GameOverPanel CrashToPanel()
    {
        Play();
        BlockAhead(15);
        // The round must end within 60 frames of the block being placed, because the block is only
        // 3 units ahead.
        Assert.True(Engine.RunUntil(() => GameState == State.Over, 60));
        Engine.RunFrames(140);
        // After 140 frames the panel must still be hidden and must then appear within 20 more
        // frames, which pins down the delay between the crash and the panel.
        Assert.False(Panel.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => Panel.gameObject.activeSelf, 20));
        Engine.RunFrames(10);
        return Panel;
    }

    /// <summary>
    /// The ranking area holds either a tip text or a rank text. Whichever is active is the line the
    /// player sees, so the theory below can check the tip, the rank number and the failure text
    /// through one helper.
    /// </summary>
    static string RankingLine(GameOverPanel panel) => panel.rankTipsText.gameObject.activeSelf ? panel.rankTipsText.text : panel.rankText.text;

    [Fact]
    public void ANewBestIsKeptReportedRankedAndShownThreeSecondsAfterTheEnd()
    {
        var panel = CrashToPanel();
        // No best score was stored before, so the round's 10 becomes the new record.
        Assert.Equal(10, PlayerSettingRW.getPlayerIntValue("BestScoreRecord", 0));
        Assert.True(Logged("Play Games score 10 reported"));
        // With a new record the score shows alone as "10", the new-record label is on and the mask
        // is off.
        Assert.Equal(("10", true, false), (panel.scoreText.text, panel.newRecordLabel.gameObject.activeSelf, panel.mask.gameObject.activeSelf));
        Assert.Equal("3", RankingLine(panel));
        // Each button is checked by its visible effect: a tips panel clone, a store link or share
        // text in the log, or a leaderboard panel.
        Host.Click("HelpButton");
        Assert.NotNull(Host.Find("TipsPanel(Clone)"));
        Host.Click("RateButton");
        Assert.True(Logged("market://details?id=" + AndroidJavaObject.PackageName));
        Host.Click("ShareButton");
        Assert.True(Logged(GameAppConfig.shareText));
        Host.Click("RankButton");
        Assert.NotNull(Object.FindObjectOfType<CustomLeaderboardPanel>());
        // The controller is kept before Replay. Unity's overloaded == reports a destroyed object
        // as null, so a later ended == null means this round's controller is gone.
        var ended = GameController.Instance;
        Host.Click("ReplayButton");
        // One step lets the destroy and the scene change happen. A Start button on screen then
        // means the replay went back to the home screen.
        Engine.Step();
        Assert.True(ended == null && Host.Find("StartButton") != null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithoutARecordThePanelCountsDownPastTheAdAndTheReplayStartsByItself()
    {
        // A stored best of 50 means the round's 10 is no record, so the score reads "10/50" and a
        // countdown is shown in place of the new-record label.
        PlayerSettingRW.setPlayerValue("BestScoreRecord", 50);
        // The try counter is bumped twice before the round, and this test then expects the
        // interstitial to be shown and closed while the countdown runs.
        AdManagerExtensionNormalInsertAds.IncTryShowInsertAdTimes(null);
        AdManagerExtensionNormalInsertAds.IncTryShowInsertAdTimes(null);
        var panel = CrashToPanel();
        Assert.Equal(("10/50", false, "3"), (panel.scoreText.text, panel.newRecordLabel.gameObject.activeSelf, panel.replayTimingText.text));
        Assert.Equal("You are not on the leaderboard yet", RankingLine(panel));
        var ended = GameController.Instance;
        // 175 frames take the countdown from "3" to "0", and the interstitial is closed along the
        // way.
        Engine.RunFrames(175);
        Assert.True(Logged("AdMob interstitial closed"));
        Assert.Equal("0", panel.replayTimingText.text);
        // When the countdown ends, the old controller is destroyed within 10 frames.
        Assert.True(Engine.RunUntil(() => ended == null, 10));
        Engine.RunFrames(20);
        // An automatic replay skips the home screen: the Start button and the top and bottom
        // button groups are absent.
        Assert.True(Host.Find("StartButton") == null && Host.Find("TopButtons") == null && Host.Find("BottomButtons") == null);
        // The new round is not yet playing right after the reload. It must reach Gaming on its own
        // within 10 frames, with no click.
        Assert.NotEqual(State.Gaming, GameState);
        Assert.True(Engine.RunUntil(() => GameState == State.Gaming, 10));
    }

    [Fact]
    public void ClickingThePanelStopsTheCountdown()
    {
        PlayerSettingRW.setPlayerValue("BestScoreRecord", 50);
        var panel = CrashToPanel();
        var ended = GameController.Instance;
        // Clicking the mask stops the countdown. After 300 frames the controller is still alive,
        // the replay image is shown and the countdown text is empty. A null text counts as empty
        // through the ?? operator.
        Host.Click("Mask");
        Engine.RunFrames(300);
        Assert.Equal((true, true, ""), (ended != null, panel.replayImage.gameObject.activeSelf, panel.replayTimingText.text ?? ""));
    }

    /// <summary>
    /// The cases cover each branch: 0 shows the loading tip, 9999 is printed as it is, 12345 is
    /// shortened to thousands with one decimal (12.3K), and a negative value shows the failure tip.
    /// </summary>
    [Theory]
    [InlineData(0, "Loading your ranking...")]
    [InlineData(9999, "9999")]
    [InlineData(12345, "12.3K")]
    [InlineData(-100, "Failed to get your ranking")]
    public void TheRankingLineShowsTheTipTheRankOrTheFailure(int ranking, string line)
    {
        StartGame();
        // BestScoreRanking is written by reflection on the live MainGameController, and ShowPanel
        // then builds the ranking line from it.
        typeof(MainGameController).GetProperty("BestScoreRanking").SetValue(Main, ranking);
        Panel.ShowPanel(false);
        Engine.RunFrames(30);
        Assert.Equal(line, RankingLine(Panel));
    }

    [Fact]
    public void TheLeaderboardListsTheRanksMarksTheOwnRowRenamesAndCloses()
    {
        StartGame();
        string id = DreamloSocialPlatform.playerId, name = DreamloSocialPlatform.playerName;
        // The player id is the device's unique identifier with a fixed prefix. The same id is
        // checked again after a restart below.
        Assert.Equal("TapTap_" + SystemInfo.deviceUniqueIdentifier, id);
        var dreamlo = DreamloSocialPlatform.Instance;
        // Reporting 20 puts the local player second in the list, between rows scored 42 and 17.
        dreamlo.ReportScore(20, Board, null);
        dreamlo.ShowLeaderboardUI(Board);
        var panel = Object.FindObjectOfType<CustomLeaderboardPanel>();
        // The default screen size gets the tall panel prefab. AnEmptyNameIsIgnoredOnTheWidePanel
        // gets the wide one at 1920x1080.
        Assert.Equal("CustomLeaderboardPanelTall(Clone)", panel.name);
        // Before any frame runs, the panel shows its loading tip.
        Assert.Equal("Loading ranking...", Host.Text("TipsText"));
        Engine.RunFrames(3);
        var rows = panel.GetComponentsInChildren<PlayerRankItem>();
        // Each row is rank, name, score and self mark. Only the local player's row has the mark.
        Assert.Equal(new[] { "1 Ava 42 False", "2 " + name + " 20 True", "3 Ben 17 False", "4 Cho 6 False" },
            rows.Select(r => $"{r.rankText.text} {r.nameText.text} {r.scoreText.text} {r.selfMark.activeSelf}"));
        // Each row's icon texture must be the image of the sub-platform entry for that row, in row
        // order.
        Assert.Equal(new[] { DreamloSocialPlatform.SubPlatform.GamePlay, DreamloSocialPlatform.SubPlatform.GameTapTap, DreamloSocialPlatform.SubPlatform.GameTapTap, DreamloSocialPlatform.SubPlatform.Default }
            .Select(p => dreamlo.GetPlatformEntry(p).image), rows.Select(r => r.image.sprite.texture));
        Host.Click("EditNameButton");
        Assert.Equal(name, panel.editPlayerNamePanel.nameInput.text);
        panel.editPlayerNamePanel.nameInput.text = "Zed";
        Host.Click("OKButton");
        Host.Click("CloseButton");
        // One step lets the closed panel be destroyed, so the Unity null check on panel succeeds.
        Engine.Step();
        Assert.True(panel == null);
        // Starting again from the same data folder shows the rename was stored: the id is
        // unchanged and the new name is loaded.
        StartGame();
        Assert.Equal((id, "Zed"), (DreamloSocialPlatform.playerId, DreamloSocialPlatform.playerName));
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(Board);
        Engine.RunFrames(3);
        // The rename leaves the scores and their order as they were.
        Assert.Equal(new[] { "42", "20", "17", "6" }, Object.FindObjectOfType<CustomLeaderboardPanel>().GetComponentsInChildren<PlayerRankItem>().Select(r => r.scoreText.text));
    }

    [Fact]
    public void ALeaderboardOpenedWhileTheScoresLoadShowsTheFailureTip()
    {
        StartGame();
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(Board);
        // A second open while the first is still loading ends with the failure tip once the frames
        // run.
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(Board);
        Engine.RunFrames(3);
        Assert.Equal("Failed to load the ranking", Host.Text("TipsText"));
    }

    [Fact]
    public void AnEmptyNameIsIgnoredOnTheWidePanel()
    {
        StartGame();
        string name = DreamloSocialPlatform.playerName;
        Screen.width = 1920;
        Screen.height = 1080;
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(Board);
        var panel = Object.FindObjectOfType<CustomLeaderboardPanel>();
        Assert.Equal("CustomLeaderboardPanelWide(Clone)", panel.name);
        Host.Click("EditNameButton");
        // An empty name is submitted, and the stored player name must stay unchanged.
        panel.editPlayerNamePanel.nameInput.text = "";
        Host.Click("OKButton");
        Assert.Equal(name, DreamloSocialPlatform.playerName);
    }

    [Fact]
    public void TheSocialCenterReachesTheActivePlatform()
    {
        StartGame();
        // After start-up the center is authenticated through the Play Games platform, so each show
        // call below is checked by its log line.
        Assert.True(SocialPlatformCenter.IsAuthenticated);
        SocialPlatformCenter.ShowLeaderboard();
        SocialPlatformCenter.ShowLeaderboard("top");
        SocialPlatformCenter.ShowAchievementsUI();
        Assert.True(Logged("Play Games leaderboards shown") && Logged("Play Games leaderboard shown: top") && Logged("Play Games achievements shown"));
        // Cached rankings are kept per board id, so "a" and "b" each read back their own value.
        SocialPlatformCenter.CachePlayerRanking("a", 3);
        SocialPlatformCenter.CachePlayerRanking("b", 7);
        Assert.Equal((3, 7), (SocialPlatformCenter.GetPlayerCachedRanking("a"), SocialPlatformCenter.GetPlayerCachedRanking("b")));
        // ActivateDreamlo makes the Dreamlo platform Social.Active, so the same ShowLeaderboard
        // call now opens the custom panel and no longer logs a Play Games line.
        SocialPlatformCenter.Instance.ActivateDreamlo();
        Assert.Same(DreamloSocialPlatform.Instance, Social.Active);
        SocialPlatformCenter.ShowLeaderboard(Board);
        Assert.NotNull(Object.FindObjectOfType<CustomLeaderboardPanel>());
    }

    // The 4399 objects on one object, and a page that answers reportScore and getRank with these replies.
    static (bool? reported, string listed) Web4399(string reportReply, string rankReply)
    {
        new GameObject("Canvas").AddComponent<Canvas>();
        var page = new GameObject("Game4399");
        // The hook is set before any component is added, so calls made while authenticating,
        // reporting and showing are answered at once by SendMessage to the page object.
        Application.WebPage = (function, args) =>
        {
            if (function == "reportScore") page.SendMessage("FromH5ReportScoreCallback", reportReply);
            if (function == "getRank") page.SendMessage("FromH5GetRankCallback", rankReply);
        };
        var prefab = Engine.NewPrefab("LeaderboardPanel4399");
        // The prefab gets a RankList text child, and the leaderboard panel writes its list into
        // that text.
        var list = GameScenes.Child(prefab, "RankList").AddComponent<UnityEngine.UI.Text>();
        prefab.AddComponent<LeaderboardPanel4399>().rankListText = list;
        page.AddComponent<Game4399>().leaderBoardPrefab = prefab;
        page.AddComponent<Game4399Bridge>();
        var platform = page.AddComponent<Social4399Platform>();
        platform.Authenticate(platform.localUser, (bool ok) => { });
        // reported stays null unless the report callback fires, so a missing callback shows up as
        // null in the result.
        bool? reported = null;
        platform.ReportScore(50, "board", ok => reported = ok);
        platform.ShowLeaderboardUI();
        var panel = Object.FindObjectOfType<LeaderboardPanel4399>();
        // One step lets the spawned panel fill its list before the hook is cleared and the text is
        // read.
        Engine.Step();
        Application.WebPage = null;
        return (reported, panel.rankListText.text);
    }

    [Fact]
    public void The4399PageReportsTheScoreAndListsTheRanks()
    {
        // Code 10000 is the success reply. Each rank entry becomes one "Score:x,Rank:y" line
        // ending in a newline, and the report callback gets true.
        var result = Web4399("{\"code\":10000,\"data\":{\"rank\":2,\"score\":50}}", "{\"code\":10000,\"data\":[{\"rank\":1,\"score\":90},{\"rank\":2,\"score\":50}]}");
        Assert.Equal((true, "Score:90,Rank:1\nScore:50,Rank:2\n"), result);
        Assert.True(Logged("ExternalCall: reportScore(50)") && Logged("ExternalCall: getRank()"));
    }

    /// <summary>
    /// Any other code or an empty reply fails both calls. A success code with an empty data array
    /// lists "No Data" in place of the failure text.
    /// </summary>
    [Theory]
    [InlineData("{\"code\":10001}", "{\"code\":10001}", "Fail To Load Data")]
    [InlineData("", "", "Fail To Load Data")]
    [InlineData("{\"code\":10001}", "{\"code\":10000,\"data\":[]}", "No Data")]
    public void The4399PageFailsOnOtherCodesAndEmptyReplies(string reportReply, string rankReply, string listed)
    {
        Assert.Equal((false, listed), Web4399(reportReply, rankReply));
    }
}
