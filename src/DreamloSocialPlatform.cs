/*
 * Implements Unity's ISocialPlatform on top of the dreamloLeaderBoard components on the same
 * GameObject, keyed by their publicCode. One Instance is kept across scene loads. Start builds the
 * board tables and creates or restores a locally stored player id and name. LoadScores starts a
 * board fetch plus a coroutine that polls for results and turns them into ranked DreamloScore
 * objects; a per-board loading flag turns away overlapping requests. ShowCustomLeaderboard opens a
 * panel whose rows get an icon chosen from the prefix of each stored player id, and
 * SocialPlatformDreamloExtension registers the platform with SocialPlatformCenter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public partial class DreamloSocialPlatform : MonoBehaviour, ISocialPlatform
{
    /// <summary>
    /// Pairs a sub-platform with the icon shown beside leaderboard rows whose player id has that
    /// platform's prefix.
    /// </summary>
    [System.Serializable]
    public class SubPlatformImageEntry
    {
        public SubPlatform platform;
        public Texture2D image;
    }

    /// <summary>
    /// Sub-platforms recognised from player-id prefixes; ParsePlatform maps the prefix text TapTap
    /// to GameTapTap.
    /// </summary>
    public enum SubPlatform
    {
        Default = 0,
        Dreamlo = 1,
        GameCenter = 2,
        GamePlay = 3,
        GameTapTap = 4,
    }

    public GameObject leaderboardPanelPrefabTall;
    public GameObject leaderboardPanelPrefabWide;

    /// <summary>
    /// Local user built in Start from the stored id and name. It is also updated when the player
    /// renames in the panel.
    /// </summary>
    private DreamloUser dreamloUser;

    public SubPlatformImageEntry[] subPlatformImageEntries;

    /// <summary>
    /// Boards and in-flight flags keyed by publicCode. Both are filled in Start, so the board
    /// methods need Start to have run first.
    /// </summary>
    private Dictionary<string, dreamloLeaderBoard> leaderboards;
    private Dictionary<string, bool> leaderboardLoading;

    /// <summary>
    /// Picks the tall prefab when the screen is portrait (width below height) and the wide one
    /// otherwise, checked on every access.
    /// </summary>
    private GameObject leaderboardPanelPrefab
    {
        get { return Screen.width < Screen.height ? leaderboardPanelPrefabTall : leaderboardPanelPrefabWide; }
    }

    /// <summary>
    /// Set by the first instance to awake; any later copy destroys its own GameObject.
    /// </summary>
    public static DreamloSocialPlatform Instance { get; private set; }

    /// <summary>
    /// Stored through PlayerSettingRW. The setters are private, so only Start and the rename
    /// callback write these values.
    /// </summary>
    public static string playerId { get { return PlayerSettingRW.getPlayerString("DreamloPlayerId"); } private set { PlayerSettingRW.setPlayerValue("DreamloPlayerId", value); } }
    public static string playerName { get { return PlayerSettingRW.getPlayerString("DreamloPlayerName"); } private set { PlayerSettingRW.setPlayerValue("DreamloPlayerName", value); } }

    /// <summary>
    /// Uses the name of an authenticated user on the active social platform, otherwise the stored
    /// Dreamlo name. When this platform is active, its user always reports authenticated, so its
    /// playerName is used.
    /// </summary>
    public static string preferActiveSocialPlayerName
    {
        get
        {
            var social = Social.Active;
            if (social != null)
            {
                if (social.localUser.authenticated)
                {
                    return social.localUser.userName;
                }
            }
            return playerName;
        }
    }

    /// <summary>
    /// Unrecognised or empty prefixes map to Default. Example: "TapTap" gives GameTapTap.
    /// </summary>
    public static SubPlatform ParsePlatform(string name)
    {
        switch (name)
        {
            case "GameCenter": return SubPlatform.GameCenter;
            case "GamePlay": return SubPlatform.GamePlay;
            case "Dreamlo": return SubPlatform.Dreamlo;
            case "TapTap": return SubPlatform.GameTapTap;
            default: return SubPlatform.Default;
        }
    }

    /// <summary>
    /// Returns the first entry for the requested platform. Failing that, it returns the first
    /// Default entry seen during the scan, or null when neither exists.
    /// </summary>
    public SubPlatformImageEntry GetPlatformEntry(SubPlatform platform)
    {
        SubPlatformImageEntry defaultEntry = null;
        foreach (SubPlatformImageEntry entry in subPlatformImageEntries)
        {
            // Only the first Default entry is kept; later Default entries never replace it.
            if (defaultEntry == null && entry.platform == SubPlatform.Default)
            {
                defaultEntry = entry;
            }

            if (entry.platform == platform)
            {
                return entry;
            }
        }
        return defaultEntry;
    }

    public ILocalUser localUser
    {
        get
        {
            return dreamloUser;
        }
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

	void Start()
    {
        leaderboards = new Dictionary<string, dreamloLeaderBoard>();
        leaderboardLoading = new Dictionary<string, bool>();
        // Add throws on a repeated key, so each attached board needs a distinct publicCode.
        foreach (var board in GetComponents<dreamloLeaderBoard>())
        {
            leaderboards.Add(board.publicCode, board);
            leaderboardLoading.Add(board.publicCode, false);
        }

        // First run only. The id joins a TapTap prefix and the device identifier with an
        // underscore, and the name is Player followed by the whole Unix seconds.
        if (string.IsNullOrEmpty(playerId))
        {
            // The text before the first underscore later picks the row icon through ParsePlatform.
            playerId = string.Format("{0}_{1}", "TapTap", SystemInfo.deviceUniqueIdentifier);
            playerName = string.Format("Player{0}", (long)DateTimeUtil.UnixTimeSpan);
            Debug.Log("Dreamlo Player Name:" + playerName);
        }

        dreamloUser = new DreamloUser()
        {
            playerId = playerId,
            playerName = playerName
        };
    }

    /// <summary>
    /// Makes this the platform behind Unity's static Social API.
    /// </summary>
    public void Activate()
    {
        Social.Active = this;
    }

    /// <summary>
    /// There is no real sign-in: both Authenticate overloads report success at once.
    /// </summary>
    public void Authenticate(ILocalUser user, System.Action<bool> callback)
    {
        if (callback != null)
        {
            callback.Invoke(true);
        }
    }

    public void Authenticate(ILocalUser user, System.Action<bool, string> callback)
    {
        if (callback != null)
        {
            callback.Invoke(true, string.Empty);
        }
    }

    public ILeaderboard CreateLeaderboard()
    {
        return new DreamloLeaderBoard();
    }

    /// <summary>
    /// Reports whether a fetch for this board id is in progress; unknown ids count as not loading.
    /// </summary>
    public bool GetLoading(ILeaderboard board)
    {
        if (leaderboardLoading.ContainsKey(board.id))
        {
            return leaderboardLoading[board.id];
        }
        return false;
    }

    /// <summary>
    /// The callback gets null for an empty id or when a fetch is already running. An unknown
    /// non-empty id throws from the dictionary lookup.
    /// </summary>
    public void LoadScores(string leaderboardID, System.Action<IScore[]> callback)
    {
        if (string.IsNullOrEmpty(leaderboardID))
        {
            callback.Invoke(null);
            return;
        }

        var boardComponent = leaderboards[leaderboardID];
        // The loading flag makes a second request for the same board return null at once, until
        // the coroutine clears the flag.
        if (boardComponent != null && leaderboardLoading[leaderboardID] == false)
        {
            leaderboardLoading[leaderboardID] = true;
            boardComponent.LoadScores();

            StartCoroutine(CheckLoadingScores(boardComponent, callback));
        }
        else
        {
            if (callback != null)
            {
                callback.Invoke(null);
            }
        }
    }

    /// <summary>
    /// Polls each frame until the board's string results are non-null or about 5 seconds of frame
    /// time have passed. After a timeout it still converts whatever ToScoreArray returns, and
    /// passes an empty array when that is null.
    /// </summary>
    IEnumerator CheckLoadingScores(dreamloLeaderBoard board, System.Action<IScore[]> callback)
    {
        float timeout = 5f;
        while (board.ToStringArray() == null)
        {
            if (timeout <= 0)
            {
                break;
            }
            timeout -= Time.deltaTime;

            yield return null;
        }

        // Cleared before the callback runs, so the callback can start a new load.
        leaderboardLoading[board.publicCode] = false;

        if (callback != null)
        {
            var dreamloScores = board.ToScoreArray();
            if (dreamloScores != null)
            {
                var scores = new IScore[dreamloScores.Length];
                for (int i = 0; i < scores.Length; i++)
                {
                    // Ranks are 1-based array positions, so index 0 becomes rank 1.
                    scores[i] = new DreamloScore(board.publicCode, dreamloScores[i], i + 1);
                }
                callback.Invoke(scores);
            }
            else
            {
                callback.Invoke(new IScore[0]);
            }
        }
    }

    /// <summary>
    /// Wraps the array form. Success means the array was non-null, so an empty array after a
    /// timeout still counts as success.
    /// </summary>
    public void LoadScores(ILeaderboard board, System.Action<bool> callback)
    {
        LoadScores(board.id, (scores) =>
        {
            if (callback != null)
            {
                callback.Invoke(scores != null);
            }
        });
    }

    /// <summary>
    /// Sends the score cast to int, keyed by the stored player id, with the preferred display name.
    /// Success only means the board was found, and an unknown board name throws.
    /// </summary>
    public void ReportScore(long score, string board, System.Action<bool> callback)
    {
        var boardComponent = leaderboards[board];
        bool isReportSucceed = false;
        if (boardComponent != null)
        {
            boardComponent.AddScore(playerId, (int)score, 0, preferActiveSocialPlayerName);
            isReportSucceed = true;
        }

        if (callback != null)
        {
            callback.Invoke(isReportSucceed);
        }
    }

    /// <summary>
    /// Opens the panel for the first board in dictionary enumeration order and then stops. With no
    /// boards it does nothing.
    /// </summary>
    public void ShowLeaderboardUI()
    {
        if (leaderboards.Count > 0)
        {
            foreach (var kv in leaderboards)
            {
                ShowLeaderboardUI(kv.Key);
                return;
            }
        }
    }

    public void ShowLeaderboardUI(string board)
    {
        var boardComponent = leaderboards[board];
        ShowCustomLeaderboard(boardComponent);
    }

    void ShowCustomLeaderboard(dreamloLeaderBoard dlboard)
    {
        if (dlboard == null)
        {
            return;
        }
        // The panel is parented under the first Canvas that FindObjectOfType returns.
        var uiRoot = FindObjectOfType<Canvas>();
        var leaderboardPanel = Instantiate(leaderboardPanelPrefab, uiRoot.transform).GetComponent<CustomLeaderboardPanel>();
        // Empty names are ignored. A valid rename updates both the stored name and the live user.
        leaderboardPanel.editPlayerNamePanel.onPlayerNameChanged = (newName) =>
        {
            if (string.IsNullOrEmpty(newName) == false)
            {
                playerName = newName;
                dreamloUser.playerName = newName;
            }
        };
        // The panel calls this to fetch its rows. Each load goes through LoadScores, so it shares
        // that method's busy flag and timeout.
        leaderboardPanel.loadEntriesAction = (callback) =>
        {
            var boardId = dlboard.publicCode;
            LoadScores(boardId, (loadedScores) =>
            {
                if (loadedScores == null)
                {
                    callback.Invoke(false, null);
                    return;
                }
                List<CustomLeaderboardPanel.RankEntry> entries = new List<CustomLeaderboardPanel.RankEntry>();
                for (int i = 0; i < loadedScores.Length; i++)
                {
                    var loadedScore = (DreamloScore)loadedScores[i];
                    // The score's playerName field holds the player id. Example: TapTap_abc yields
                    // the prefix TapTap and the GameTapTap icon.
                    string playerIdPrefix = loadedScore.RawScore.playerName.Split('_')[0];
                    var platformEntry = GetPlatformEntry(ParsePlatform(playerIdPrefix));
                    // The player's own rows show the current local name rather than the row's
                    // shortText, so a rename appears at once.
                    bool isSelfRecord = loadedScore.RawScore.playerName == playerId;
                    var entry = new CustomLeaderboardPanel.RankEntry()
                    {
                        player = new DreamloUser()
                        {
                            playerId = loadedScore.RawScore.playerName,
                            playerName = isSelfRecord ? playerName : loadedScore.RawScore.shortText,
                            image = platformEntry.image
                        },
                        playerScore = loadedScore,
                        isSelfRecord = isSelfRecord
                    };
                    entries.Add(entry);
                }
                callback.Invoke(true, entries.ToArray());
            }
            );
        };
        leaderboardPanel.SetLeaderboard(new DreamloLeaderBoard(dlboard), localUser);
        leaderboardPanel.StartLoadRanking();
    }
}

/// <summary>
/// Connects Dreamlo to SocialPlatformCenter: id-based leaderboard requests go to the singleton,
/// which also becomes Social.Active. The singleton must already have awoken.
/// </summary>
public static class SocialPlatformDreamloExtension
{
    static System.Action<string> showLeaderBoardWithId;
    public static void ActivateDreamlo(this SocialPlatformCenter center)
    {
        center.SetShowLeaderboardWithIdAction(ShowLeaderBoard);
        DreamloSocialPlatform.Instance.Activate();
    }

    static void ShowLeaderBoard(string leaderboardID)
    {
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(leaderboardID);
    }
}
