/*
 * Implements Unity's ILeaderboard on top of DreamloSocialPlatform, using the dreamloLeaderBoard
 * publicCode as the board id and the fixed title "CLBTitle". LoadScores asks
 * DreamloSocialPlatform.Instance for the board's scores and reports false when none come back.
 * Otherwise it picks out the local user's score, by the first filtered id or else
 * DreamloSocialPlatform.playerId, and reports true. A user with no entry gets a placeholder score
 * with rank -2 that carries the id as its player name.
 */
using UnityEngine.SocialPlatforms;

public class DreamloLeaderBoard : ILeaderboard
{
    string[] userFilter;

    public DreamloLeaderBoard()
    {
    }

    public DreamloLeaderBoard(dreamloLeaderBoard board)
    {
        id = board.publicCode;
        title = "CLBTitle";
    }

    public string id { get; set; }

    public string title { get; private set; }

    public TimeScope timeScope { get; set; }

    public IScore localUserScore { get; private set; }

    public void SetUserFilter(string[] userIDs)
    {
        userFilter = userIDs;
    }

    public void LoadScores(System.Action<bool> callback)
    {
        DreamloSocialPlatform.Instance.LoadScores(id, (loadedScores) =>
        {
            if (loadedScores == null)
            {
                callback.Invoke(false);
                return;
            }
            localUserScore = FindUserScore(loadedScores, userFilter != null && userFilter.Length > 0 ? userFilter[0] : DreamloSocialPlatform.playerId);
            callback.Invoke(true);
        });
    }

    IScore FindUserScore(IScore[] scores, string userId)
    {
        foreach (var score in scores)
        {
            if (score.userID == userId)
            {
                return score;
            }
        }
        // -2: the user has no entry on this leaderboard.
        return new DreamloScore(id, new dreamloLeaderBoard.Score() { playerName = userId }, -2);
    }
}
