// Runs the game from the loading screen through one round, the game over panel and the
// leaderboard, playing the user's part. Usage: Example [data folder] [random seed]
using System;
using UnityEngine;

public static class Program
{
    static void Say(string line) => Console.WriteLine("[host] " + line);

    public static int Main(string[] args)
    {
        // The first argument picks the persistent data folder, defaulting to "data". Host.Start
        // registers the scenes and loads Entry, so it must precede the first Step.
        Host.Start(args.Length > 0 ? args[0] : "data");
        if (args.Length > 1)
        {
            // A second argument seeds both UnityEngine.Random and the steering generator, so one
            // seed repeats a run. int.Parse throws if that argument is not a number, and without
            // it steering is seeded from the tick count.
            UnityEngine.Random.InitState(int.Parse(args[1]));
        }
        var rng = new System.Random(args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount);

        Engine.Step();
        // If no Slider exists, the loop below still waits for MainGame but prints no progress.
        var slider = UnityEngine.Object.FindObjectOfType<UnityEngine.UI.Slider>();
        // Steps up to 1000 frames until MainGame is active, printing progress every 5th frame.
        for (int frame = 0; ActiveScene() != "MainGame" && frame < 1000; frame++)
        {
            if (frame % 5 == 0 && slider != null)
            {
                Say(string.Format("loading {0:F2}", slider.value));
            }
            Engine.Step();
        }
        Say("scene " + ActiveScene() + ", launch " + GameInfo.LaunchTimes + ", best score " + PlayerSettingRW.getPlayerIntValue("BestScoreRecord", 0));
        // Waits up to 100 frames for GameController to have a player before touching the home
        // screen.
        Engine.RunUntil(() => GameController.Instance.player != null, 100);
        Engine.RunFrames(5);
        Say("home screen: start button " + (Host.Find("StartButton") != null) + ", badge " + (Host.Find("Badge") != null));
        Host.Click("StartButton");
        Engine.Step();
        if (Host.Find("TipsPanel(Clone)") != null)
        {
            Say("tips panel shown; pressing a key");
            Host.Press(KeyCode.Space);
        }

        var controller = GameController.Instance;
        var hud = controller.GetComponent<MainGameController>().gameHUD;
        int lastScore = -1, lastHealth = -1;
        KeyCode? steer = null;
        // Plays until the state is Over or 30000 frames pass. Every 25 frames the held steer key
        // is released and A, D or nothing is picked with equal chance. Space is held on about one
        // frame in 60.
        for (int frame = 0; controller.State != GameController.GameState.Over && frame < 30000; frame++)
        {
            if (frame % 25 == 0)
            {
                if (steer != null)
                {
                    Input.SetKey(steer.Value, false);
                }
                steer = new KeyCode?[] { KeyCode.A, KeyCode.D, null }[rng.Next(3)];
                if (steer != null)
                {
                    Input.SetKey(steer.Value, true);
                }
            }
            Input.SetKey(KeyCode.Space, rng.Next(60) == 0);
            Engine.Step();
            var health = controller.player.GetComponent<PlayerHealth>().health;
            // Prints only when the score or health changes.
            if (hud.Score != lastScore || health != lastHealth)
            {
                lastScore = hud.Score;
                lastHealth = health;
                Say(string.Format("z {0:F0}  score {1}  health {2}  level {3}", controller.player.transform.position.z, lastScore, lastHealth, Level.currentLevel.levelIndex));
            }
        }
        // Releases the keys so none stays down while the panels run.
        Input.SetKey(KeyCode.Space, false);
        if (steer != null)
        {
            Input.SetKey(steer.Value, false);
        }
        Say("game over: state " + controller.State + ", score " + hud.Score);

        var panel = controller.GetComponent<MainGameController>().gameOverPanel;
        // Waits up to 400 frames for the panel to activate, then 30 more frames.
        Engine.RunUntil(() => panel.gameObject.activeSelf, 400);
        Engine.RunFrames(30);
        Say("game over panel: score " + panel.scoreText.text + ", new record " + panel.newRecordLabel.gameObject.activeSelf
            + ", countdown '" + panel.replayTimingText.text + "', ranking '" + (panel.rankTipsText.gameObject.activeSelf ? panel.rankTipsText.text : panel.rankText.text) + "'");
        if (panel.mask.gameObject.activeSelf)
        {
            Say("clicking the panel to stop the countdown");
            Host.Click("Mask");
        }
        // && binds tighter than ||, so this stops once the rank tips are hidden, or shown with
        // non-empty text that has no "...", or after 200 frames.
        Engine.RunUntil(() => !panel.rankTipsText.gameObject.activeSelf || panel.rankTipsText.text != "" && !panel.rankTipsText.text.Contains("..."), 200);
        Say("ranking line: '" + (panel.rankTipsText.gameObject.activeSelf ? panel.rankTipsText.text : panel.rankText.text) + "'");

        Host.Click("RankButton");
        Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<PlayerRankItem>() != null, 300);
        Engine.RunFrames(2);
        var board = UnityEngine.Object.FindObjectOfType<CustomLeaderboardPanel>();
        Say("leaderboard '" + board.transform.Find("TitleText").GetComponent<UnityEngine.UI.Text>().text + "'");
        foreach (var row in board.GetComponentsInChildren<PlayerRankItem>())
        {
            Say(string.Format("  #{0} {1} {2}{3}", row.rankText.text, row.nameText.text, row.scoreText.text, row.selfMark.activeSelf ? "  (you)" : ""));
        }
        Host.Click("CloseButton");
        Engine.RunFrames(2);
        Say("leaderboard closed: " + (UnityEngine.Object.FindObjectOfType<CustomLeaderboardPanel>() == null));
        Say("best score kept: " + controller.GetComponent<MainGameController>().BestScoreRecord + ", errors: " + Engine.Errors.Count);
        // The exit code is 0 only when the engine logged no errors.
        return Engine.Errors.Count == 0 ? 0 : 1;
    }

    static string ActiveScene() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
