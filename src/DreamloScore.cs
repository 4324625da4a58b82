/*
 * Presents a raw dreamlo score as Unity's IScore. The formatted value is the raw score as text,
 * the user id is the raw player name, and the rank is the one passed to the constructor.
 */
using UnityEngine.SocialPlatforms;

public class DreamloScore : IScore
{
    public dreamloLeaderBoard.Score RawScore { get; private set; }

    int scoreRank;

    public DreamloScore(string boardId, dreamloLeaderBoard.Score rawScore, int rank)
    {
        RawScore = rawScore;
        scoreRank = rank;
    }

    public string formattedValue
    {
        get
        {
            return RawScore.score.ToString();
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
}
