/*
 * Implements Unity's ISocialPlatform over Game4399Bridge for the web build. Authenticate
 * subscribes to the bridge events and reports success at once. ReportScore stores its callback and
 * sends the score to the page, and the bridge's answer later completes that callback once.
 * ShowLeaderboardUI opens LeaderboardPanel4399, localUser returns a shared Social4399User, and the
 * other members throw NotImplementedException.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class Social4399Platform : MonoBehaviour, ISocialPlatform
{
    /// <summary>
    /// Shared by all instances of the platform.
    /// </summary>
    static Social4399User local4399User = new Social4399User();

    /// <summary>
    /// Holds at most one pending callback; a second ReportScore before the answer replaces the
    /// first.
    /// </summary>
    Action<bool> reportScoreCallback;

    void Awake()
    {
        
    }

    public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
    {
        throw new NotImplementedException();
    }

    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        throw new NotImplementedException();
    }

    public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
    {
        throw new NotImplementedException();
    }

    public void LoadAchievements(Action<IAchievement[]> callback)
    {
        throw new NotImplementedException();
    }

    public IAchievement CreateAchievement()
    {
        throw new NotImplementedException();
    }
    

    public void ReportScore(long score, string board, Action<bool> callback)
    {
        reportScoreCallback = callback;
        // The callback completes only if Authenticate has already subscribed this platform to the
        // bridge's report event.
        Game4399Bridge.Report4399Score(true, score); 
    }

    public void LoadScores(string leaderboardID, Action<IScore[]> callback)
    {
        throw new NotImplementedException();
    }

    public ILeaderboard CreateLeaderboard()
    {
        throw new NotImplementedException();
    }

    public void ShowAchievementsUI()
    {
        throw new NotImplementedException();
    }

    public void ShowLeaderboardUI()
    {
        LeaderboardPanel4399.ShowLeaderboardPanel();
    }

    public void Authenticate(ILocalUser user, Action<bool> callback)
    {
        // Repeated calls add duplicate handlers; the report handler copes with this because it
        // clears the pending callback before invoking it.
        Game4399Bridge.getRankingCallback += Game4399Bridge_getRankingCallback;

        Game4399Bridge.reportScoreCallback += Game4399Bridge_reportScoreCallback;

        if (callback != null)
        {
            callback.Invoke(true);
        }
    }

    

    private void Game4399Bridge_reportScoreCallback(bool suc, Game4399Bridge.ReportScoreResult result)
    {
        if (reportScoreCallback != null)
        {
            // Clearing before invoking makes each report complete once and lets the callback start
            // a new report without that report's callback being wiped.
            var cb = reportScoreCallback;
            reportScoreCallback = null;

            cb(suc);
        }
    }

    private void Game4399Bridge_getRankingCallback(bool suc, Game4399Bridge.GetRankResult result)
    {
        
    }

    /// <summary>
    /// Same as the one-argument form, but also passes a fixed message.
    /// </summary>
    public void Authenticate(ILocalUser user, Action<bool, string> callback)
    {
        Game4399Bridge.getRankingCallback += Game4399Bridge_getRankingCallback;

        Game4399Bridge.reportScoreCallback += Game4399Bridge_reportScoreCallback;

        if (callback != null)
        {
            callback.Invoke(true, "Hello");
        }
    }

    public ILocalUser localUser
    {
        get
        {
            return local4399User;
        }
    }

    public void LoadFriends(ILocalUser user, Action<bool> callback)
    {
        throw new NotImplementedException();
    }

    public void LoadScores(ILeaderboard board, Action<bool> callback)
    {
        throw new NotImplementedException();
    }

    public bool GetLoading(ILeaderboard board)
    {
        throw new NotImplementedException();
    }
}
