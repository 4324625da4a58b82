/*
 * Static front for Unity's Social API. SignIn authenticates the active platform's local user and
 * stores the result in IsAuthenticated, and the Show methods forward to Social.Active. Showing a
 * board by id goes through an action that a platform extension registers with
 * SetShowLeaderboardWithIdAction. Cached ranks are kept in PlayerPrefs under per-player keys.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialPlatformCenter : MonoBehaviour
{
    public static bool IsAuthenticated { get; private set; }

    static bool isStartup;

    /// <summary>
    /// Searches the scene on every access. It logs a warning and returns null when no center
    /// exists.
    /// </summary>
    public static SocialPlatformCenter Instance
    {
        get
        {
            var center = FindObjectOfType<SocialPlatformCenter>();
            if (center == null)
            {
                Debug.LogWarning("No SocialPlatformCenter Integrated");
            }
            return center;
        }
    }

    private void Start()
    {
        if (isStartup)
        {
            return;
        }
        isStartup = true;
    }

    static event System.Action<bool> LoginEvent;

    public static void SignIn()
    {
        if (Social.localUser == null)
        {
            Debug.LogWarning("No Social Platform Activated");
            return;
        }

        Social.localUser.Authenticate((suc) =>
        {
            IsAuthenticated = suc;
            if (suc)
            {
                Debug.Log("Social Login Success");
            }
            else
            {
                Debug.Log("Social Login Failure");
            }
        });
    }

    public static void ShowLeaderboard()
    {
        Social.Active.ShowLeaderboardUI();
    }

    public static void ShowAchievementsUI()
    {
        Social.Active.ShowAchievementsUI();
    }

    /// <summary>
    /// Static, so it is shared by all instances; the platform registered last wins.
    /// </summary>
    static System.Action<string> showLeaderboardWithIdAction = null;
    public static void ShowLeaderboard(string leaderBoardId)
    {
        if (showLeaderboardWithIdAction == null)
        {
            Debug.Log("Unsupport Show Leaderboard With Id");
        }
        else
        {
            showLeaderboardWithIdAction(leaderBoardId);
        }
    }

    public void SetShowLeaderboardWithIdAction(System.Action<string> action)
    {
        showLeaderboardWithIdAction = action;
    }

    public static int GetPlayerCachedRanking(string leaderboardId)
    {
        // Returns 0 when no rank has been cached for this board.
        return PlayerPrefs.GetInt(PlayerSetting.GetPlayerSettingKey("Leaderboard_" + leaderboardId), 0);
    }

    public static void CachePlayerRanking(string leaderboardId, int rank)
    {
        PlayerPrefs.SetInt(PlayerSetting.GetPlayerSettingKey("Leaderboard_" + leaderboardId), rank);
    }

}
