// Stand-in for the Google Play Games package: a sign-in service whose local user signs in and whose scores are accepted.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// ReportScore always reports success at once without storing the score, and CreateLeaderboard
    /// gives null; Instance builds a default-configured platform when none exists, and the engine's
    /// reset drops it and turns debug logging off.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        static PlayGamesPlatform()
        {
            Engine.Resetting += () =>
            {
                instance = null;
                DebugLogEnabled = false;
            };
        }

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
                }
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Log("Play Games score " + score + " reported to " + board);
            if (callback != null)
            {
                callback(true);
            }
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games leaderboards shown");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Play Games leaderboard shown: " + leaderboardId);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements shown");
        }

        public ILeaderboard CreateLeaderboard()
        {
            return null;
        }

        internal static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Debug.Log(message);
            }
        }
    }
}
