// Stand-in for the game engine's social API (UnityEngine.SocialPlatforms and UnityEngine.Social): interfaces only, no platform of its own.
using System;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState
    {
        Online,
        Offline,
    }

    public enum TimeScope
    {
        AllTime,
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IScore
    {
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
        string id { get; set; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
        string title { get; }
    }

    public interface IAchievement
    {
    }

    public interface IAchievementDescription
    {
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static Social()
        {
            Engine.Resetting += () => Active = null;
        }

        /// <summary>
        /// Starts null and is cleared on each Engine reset, so localUser is null until a platform
        /// is set; Unity supplies a default platform instead.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser => Active?.localUser;
    }
}
