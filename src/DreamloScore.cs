using System;
using UnityEngine.SocialPlatforms;

public class DreamloScore : IScore
{
    public dreamloLeaderBoard.Score RawScore { get; private set; }

    int scoreRank;
    DateTime scoreDate;

    public DreamloScore(string boardId, dreamloLeaderBoard.Score rawScore, int rank)
    {
        leaderboardID = boardId;
        RawScore = rawScore;
        value = rawScore.score;
        scoreRank = rank;
        scoreDate = DateTime.Now;
    }

    public string leaderboardID { get; set; }

    public long value { get; set; }

    public DateTime date
    {
        get
        {
            return scoreDate;
        }
    }

    public string formattedValue
    {
        get
        {
            return value.ToString();
        }
    }

    public string userID
    {
        get
        {
            return RawScore.playerName;
        }
    }

    public int rank
    {
        get
        {
            return scoreRank;
        }
    }

    public void ReportScore(Action<bool> callback)
    {
        DreamloSocialPlatform.Instance.ReportScore(value, leaderboardID, callback);
    }
}
