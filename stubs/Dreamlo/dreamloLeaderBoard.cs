// Stand-in for the dreamlo leaderboard client and its server: each player's best score per public code, kept in
// dreamlo.json in the data folder; answers arrive on a later frame.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Each Store reads the whole file and writes it back, and LoadScores clears the previous result,
/// so both array getters give null until the queued read has run.
/// </summary>
public class dreamloLeaderBoard : MonoBehaviour
{
    public struct Score
    {
        public string playerName;
        public int score;
        public int seconds;
        public string shortText;
    }

    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public string publicCode = "";

    Score[] loaded;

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
        string code = publicCode;
        Engine.Later(() => loaded = Board(Server(), code).OrderByDescending(s => s.score).ToArray());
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

    static string FilePath => Path.Combine(Application.persistentDataPath, "dreamlo.json");

    static Dictionary<string, List<Score>> Server()
    {
        return File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, List<Score>>>(File.ReadAllText(FilePath), options)
            : new Dictionary<string, List<Score>>();
    }

    // The server keeps one entry per player: the best score with its time, and the short text of the latest report.
    static void Store(string publicCode, string playerName, int score, int seconds, string shortText)
    {
        var server = Server();
        List<Score> board = Board(server, publicCode);
        int index = board.FindIndex(s => s.playerName == playerName);
        if (index < 0)
        {
            board.Add(new Score { playerName = playerName, score = score, seconds = seconds, shortText = shortText });
        }
        else
        {
            Score entry = board[index];
            if (score > entry.score)
            {
                entry.score = score;
                entry.seconds = seconds;
            }
            entry.shortText = shortText;
            board[index] = entry;
        }
        File.WriteAllText(FilePath, JsonSerializer.Serialize(server, options));
    }

    static List<Score> Board(Dictionary<string, List<Score>> server, string publicCode)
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
