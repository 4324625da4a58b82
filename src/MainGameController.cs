/*
 * Runs a session around the GameController singleton: Start shows only the home panel, selects the
 * first level and subscribes to player events. PreparePlayer replaces the player and sets the
 * block value cap from its health; when the player is ready, it sets gravity and starts the
 * followers. Every two seconds it checks whether the player has passed the level distance and
 * moves to the next level. When the state becomes Over, it stores a new best score, reports it,
 * loads the ranking, and shows the game-over panel three seconds later.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using IndigoBunting.SocialSharing;
using UnityEngine.SceneManagement;
using I2.Loc;

public class MainGameController : MonoBehaviour
{
    public static string DreamloTopScoreLeaderboardId = "YOUR_DREAMLO_LEADERBOARD_ID";
    public static string TopScoreLeaderboardId = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";

    public TargetFollow[] playerFollower;

    public GameObject playerPrefab;
    GameItemGenerator blockGenerator;

    public GameOverPanel gameOverPanel;
    public GameHUD gameHUD;
    public SkyBallzPanel skyBallzPanel;
    public HomePanel homePanel;
    LevelConfig levelConfig;

    public Vector3 playerGravity = Vector3.down * 20;

    public int BestScoreRecord
    {
        get { return PlayerSettingRW.getPlayerIntValue("BestScoreRecord", 0); }
        // Only raises the stored best; lower or equal values are ignored.
        set
        {
            if(value > BestScoreRecord)
            {
                PlayerSettingRW.setPlayerValue("BestScoreRecord", value);
            }
        }
    }
    /// <summary>
    /// 0 until the ranking loads, then the rank, or -100 if loading fails; GameOverPanel polls it.
    /// </summary>
    public int BestScoreRanking { get; private set; }

    void Start ()
    {
        gameHUD.gameObject.SetActive(false);
        gameOverPanel.gameObject.SetActive(false);
        skyBallzPanel.gameObject.SetActive(false);
        homePanel.gameObject.SetActive(true);
        levelConfig = GetComponent<LevelConfig>();
        Level.currentLevel = levelConfig.levels[0];
        BestScoreRanking = 0;
        GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;
        GameController.Instance.onPlayerReady += GameController_Instance_onPlayerReady;

        blockGenerator = Object.FindObjectOfType<GameItemGenerator>();
    }

    void Update()
    {
        TrySwitchLevel();
    }

    float levTimer;
    void TrySwitchLevel()
    {
        // A negative timer means the last level was reached and checks have stopped.
        if (levTimer < 0) return;
        levTimer += Time.deltaTime;
        if (levTimer >= 2f)
        {
            levTimer = 0f;
            var pm = GameController.Instance.player.GetComponent<PlayerMovement>();
            // For example, with levelDistance 500 and a distance of 510, the level moves to
            // levels[levelIndex + 1]. At the last level the timer goes to -1 instead.
            if (Level.currentLevel.levelDistance < pm.Distance)
            {
                if (Level.currentLevel.levelIndex + 1 >= levelConfig.levels.Length)
                {
                    levTimer = -1;
                    return;
                }
                Level.currentLevel = levelConfig.levels[Level.currentLevel.levelIndex + 1];
            }
        }
    }

    public void PreparePlayer(GameObject newPlayerPrefab = null)
    {
        if (newPlayerPrefab != null)
        {
            playerPrefab = newPlayerPrefab;
        }
        if (GameController.Instance.player != null)
        {
            // Any existing player is destroyed first, so only the new one is registered.
            Destroy(GameController.Instance.player.gameObject);
        }
        var player = Instantiate(playerPrefab).GetComponent<PlayerBase>();
        // Blocks never spawn above the player's starting health.
        Level.maxBlockValue = player.GetComponent<PlayerHealth>().health;
        GameController.Instance.RegistPlayer(player);
    }

    private void GameController_Instance_onPlayerReady(GameController sender, PlayerBase player)
    {
        Physics.gravity = playerGravity;
        foreach(var a in playerFollower)
        {
            a.StartFollow(player.transform);
        }

    }

    void OnDestroy()
    {
        if (GameController.Instance != null)
        {
            // Removes both handlers so GameController events no longer reach this destroyed
            // controller.
            GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
            GameController.Instance.onPlayerReady -= GameController_Instance_onPlayerReady;
        }
    }

    private void GameController_Instance_onGameStateChanged(GameController sender, GameController.GameState oldState, GameController.GameState currentState)
    {
        if (currentState == GameController.GameState.Over)
        {
            var newRecord = false;
            // Compared before assigning, because the setter itself compares against the stored
            // record.
            if (gameHUD.Score > BestScoreRecord)
            {
                BestScoreRecord = gameHUD.Score;
                newRecord = true;
            }
            // Reporting and ranking run only with an active social platform; the panel is shown
            // either way.
            if (Social.Active != null)
            {
                if (newRecord)
                {
                    DreamloSocialPlatform.Instance.ReportScore(gameHUD.Score, DreamloTopScoreLeaderboardId, null);
                    Social.Active.ReportScore(gameHUD.Score, TopScoreLeaderboardId, (bool suc) =>
                    {
                        // The ranking is loaded after the report completes, so it can include the
                        // new score.
                        LoadRanking();
                    });
                }
                else
                {
                    LoadRanking();
                }
            }
            this.DelayInvoke(3f, () =>
            {
                gameOverPanel.ShowPanel(newRecord);
            });
        }
    }

    private void LoadRanking()
    {
        ISocialPlatform platform = null;
        string leaderboardId = TopScoreLeaderboardId;
        platform = DreamloSocialPlatform.Instance;
        leaderboardId = DreamloTopScoreLeaderboardId;
        if (platform != null)
        {
            var lb = platform.CreateLeaderboard();
            lb.id = leaderboardId;
            // Filtering to the local user is what lets localUserScore be read after loading.
            lb.SetUserFilter(new string[] { platform.localUser.id });
            lb.timeScope = TimeScope.AllTime;
            lb.LoadScores(suc =>
            {
                BestScoreRanking = suc ? lb.localUserScore.rank : -100;
            });
        }
    }

    public void Play()
    {
        gameHUD.gameObject.SetActive(true);
        GameController.Instance.StartGame();
    }
}
