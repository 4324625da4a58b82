// Stand-in for the dreamlo leaderboard client and its server: each player's best score, kept in memory per public code; answers arrive on a later frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class dreamloLeaderBoard : MonoBehaviour
{
    public struct Score
    {
        public string playerName;
        public int score;
        public int seconds;
        public string shortText;
    }

    static readonly Dictionary<string, List<Score>> server = new Dictionary<string, List<Score>>();

    public string publicCode = "";

    Score[] loaded;
    int request;

    static dreamloLeaderBoard()
    {
        Engine.Resetting += server.Clear;
    }

    public static void SeedScore(string publicCode, string playerName, int score, int seconds, string shortText)
    {
        Store(publicCode, playerName, score, seconds, shortText);
    }

    public void AddScore(string playerName, int totalScore, int totalSeconds, string shortText)
    {
        Store(publicCode, playerName, totalScore, totalSeconds, shortText);
    }

    public void LoadScores()
    {
        loaded = null;
        int sent = ++request;
        string code = publicCode;
        Engine.Later(() =>
        {
            if (sent == request)
            {
                loaded = Board(code).OrderByDescending(s => s.score).ToArray();
            }
        });
    }

    public string[] ToStringArray()
    {
        if (loaded == null)
        {
            return null;
        }
        return loaded.Select(s => s.playerName + "|" + s.score + "|" + s.seconds + "|" + s.shortText).ToArray();
    }

    public Score[] ToScoreArray()
    {
        return loaded == null ? null : (Score[])loaded.Clone();
    }

    // The server keeps one entry per player: the best score with its time, and the short text of the latest report.
    static void Store(string publicCode, string playerName, int score, int seconds, string shortText)
    {
        List<Score> board = Board(publicCode);
        int index = board.FindIndex(s => s.playerName == playerName);
        if (index < 0)
        {
            board.Add(new Score { playerName = playerName, score = score, seconds = seconds, shortText = shortText });
            return;
        }
        Score entry = board[index];
        if (score > entry.score)
        {
            entry.score = score;
            entry.seconds = seconds;
        }
        entry.shortText = shortText;
        board[index] = entry;
    }

    static List<Score> Board(string publicCode)
    {
        string key = publicCode ?? "";
        List<Score> board;
        if (!server.TryGetValue(key, out board))
        {
            board = new List<Score>();
            server[key] = board;
        }
        return board;
    }
}
