/*
 * Sets up Google Play Games with a default configuration and debug logging, registers its id-based
 * leaderboard display with SocialPlatformCenter, and activates it as Unity's social platform.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class SocialPlatformGamePlayExtension
{
    private static System.Action<string> showLeaderBoardWithId;
    public static void ActivateGoogleGamePlay(this SocialPlatformCenter center)
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
                .Builder()
                .Build();
        // The configuration is initialised before Activate is called.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;

        center.SetShowLeaderboardWithIdAction(ShowLeaderBoard);
        PlayGamesPlatform.Activate();
    }

    static void ShowLeaderBoard(string leaderBoardId)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
    }
}
