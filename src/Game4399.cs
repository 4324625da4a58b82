/*
 * Holds the leaderboard prefab that LeaderboardPanel4399 uses. On Start it marks AdManager as the
 * no-ad version while the current time is earlier than a configured date string.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;
using System;

public class Game4399 : MonoBehaviour {
    public static Game4399 Instance { get; private set; }

    public GameObject leaderBoardPrefab;
    public Canvas panelRootCanvas;
    public string noAdVersionLimitDateString;

    /// <summary>
    /// An empty string yields DateTime.MinValue, which no time can be earlier than, so the no-ad
    /// flag stays unset; a string that DateTime.Parse cannot read throws in Start.
    /// </summary>
    DateTime noAdVersionLimit
    {
        get
        {
            if (string.IsNullOrEmpty(noAdVersionLimitDateString))
            {
                return DateTime.MinValue;
            }
            return DateTime.Parse(noAdVersionLimitDateString);
        }
    }

    void Awake()
    {
        Instance = this;
        Destroy(this.gameObject);
    }

    void Start()
    {
        if (DateTime.Now < noAdVersionLimit)
        {
            AdManager.IsNoAdVersion = true;
        }
    }
}
