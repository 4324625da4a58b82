using UnityEngine.SocialPlatforms;

public class DreamloLeaderBoard : ILeaderboard
{
    string[] userFilter;

    public DreamloLeaderBoard()
    {
        scores = new IScore[0];
    }

    public DreamloLeaderBoard(dreamloLeaderBoard board) : this()
    {
        id = board.publicCode;
        title = "CLBTitle";
    }

    public string id { get; set; }

    public string title { get; private set; }

    public UserScope userScope { get; set; }

    public Range range { get; set; }

    public TimeScope timeScope { get; set; }

    public bool loading { get; private set; }

    public IScore localUserScore { get; private set; }

    public IScore[] scores { get; private set; }

    public uint maxRange
    {
        get
        {
            return (uint)scores.Length;
        }
    }

    public void SetUserFilter(string[] userIDs)
    {
        userFilter = userIDs;
    }

    public void LoadScores(System.Action<bool> callback)
    {
        loading = true;
        DreamloSocialPlatform.Instance.LoadScores(id, (loadedScores) =>
        {
            loading = false;
            if (loadedScores == null)
            {
                callback.Invoke(false);
                return;
            }
            scores = loadedScores;
            localUserScore = FindUserScore(userFilter != null && userFilter.Length > 0 ? userFilter[0] : DreamloSocialPlatform.playerId);
            callback.Invoke(true);
        });
    }

    IScore FindUserScore(string userId)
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
