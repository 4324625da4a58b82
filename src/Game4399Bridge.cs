/*
 * Connects Unity to the hosting web page. Static methods call the page's reportScore, getRank and
 * moreGame functions through Application.ExternalCall, and the page answers by messaging the
 * public FromH5 methods with JSON. Those methods parse the JSON with JsonUtility into the nested
 * result types and raise static events, treating code 10000 as success. Parse errors and missing
 * listeners are written to the browser console instead of thrown.
 */
using UnityEngine;
using AOT;
using System;

public class Game4399Bridge : MonoBehaviour
{
    public delegate void ReportScoreCallback(bool suc, ReportScoreResult result);
    /// <summary>
    /// Static, so Social4399Platform and LeaderboardPanel4399 can subscribe without a reference to
    /// the bridge object.
    /// </summary>
    public static event ReportScoreCallback reportScoreCallback;

    public delegate void GetRankingCallback(bool suc, GetRankResult result);
    public static event GetRankingCallback getRankingCallback;

    void Awake()
    {
        Destroy(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // Sends a greeting to the page's FromUnityMessage function.
        Application.ExternalCall("FromUnityMessage", "Hello H5, I am Unity!");
    }

    #region for js callback
    /// <summary>
    /// Invoked by name from the page. An empty json still raises the event, with false and a null
    /// result.
    /// </summary>
    public void FromH5ReportScoreCallback(string json)
    {
        if (reportScoreCallback != null)
        {
            ReportScoreResult rs = null;
            bool suc = false;
            try
            {
                if (!string.IsNullOrEmpty(json))
                {
                    rs = JsonUtility.FromJson<ReportScoreResult>(json);
                    // Only code 10000 counts as success, but any other code still passes the
                    // parsed result to listeners.
                    suc = (rs.code == 10000);
                }
                reportScoreCallback(suc, rs);

            }
            catch (Exception e)
            {
                // Catches exceptions from parsing and from listeners alike and writes them to the
                // console.
                Application.ExternalCall("console.log", e.Message);
            }
        }
        else
        {
            Application.ExternalCall("console.log", "null report score callback");
        }
    }
    /// <summary>
    /// Follows the same flow as the score report, but for rank lists.
    /// </summary>
    public void FromH5GetRankCallback(string json)
    {
        if (getRankingCallback != null)
        {
            GetRankResult rs = null;
            bool suc = false;
            try
            {
                if (!string.IsNullOrEmpty(json))
                {
                    rs = JsonUtility.FromJson<GetRankResult>(json);
                    suc = rs.code == 10000;
                }
                getRankingCallback(suc, rs);
            }
            catch (Exception e)
            {
                Application.ExternalCall("console.log", e.Message);
            }
        }
        else
        {
            Application.ExternalCall("console.log", "null get rank callback");
        }
    }

    public void FromH5Message(string message)
    {
        Debug.Log("From H5:" + message);
    }

    /// <summary>
    /// Field names must match the JSON keys, because JsonUtility maps fields by name.
    /// </summary>
    [Serializable]
    public class RankInfo
    {
        public int rank;
        public long score;
    }

    [Serializable]
    public class Game4399JsonParam
    {
        public int code;
        public string message;
    }

    [Serializable]
    public class ReportScoreResult : Game4399JsonParam
    {
        public RankInfo data;
    }

    [Serializable]
    public class GetRankResult : Game4399JsonParam
    {
        public RankInfo[] data;
    }
    #endregion

    #region for js calling
    /// <summary>
    /// The page's answer comes back through FromH5ReportScoreCallback.
    /// </summary>
    public static void Report4399Score(bool newRecord, long best)
    {
        Application.ExternalCall("reportScore", (int)best);
    }

    /// <summary>
    /// The page's answer comes back through FromH5GetRankCallback.
    /// </summary>
    public static void GetRank()
    {
        Application.ExternalCall("getRank");
    }

    public static void MoreGame()
    {
        Application.ExternalCall("moreGame");
    }
    #endregion
}
