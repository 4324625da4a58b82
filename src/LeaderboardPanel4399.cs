/*
 * Text panel that lists rankings from the web host. On Start it subscribes to
 * Game4399Bridge.getRankingCallback and requests ranks; when the answer arrives it unsubscribes
 * and writes one line per entry, or a failure or empty message. ShowLeaderboardPanel creates the
 * panel from Game4399.Instance's prefab under a Canvas it finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardPanel4399 : MonoBehaviour
{
    public Text rankListText;

    void Start()
    {
        rankListText.text = "Loading...";
        GetRanking();
    }

    void GetRanking()
    {
        Game4399Bridge.getRankingCallback += Game4399Bridge_getRankingCallback;

        Game4399Bridge.GetRank();
    }

    private void Game4399Bridge_getRankingCallback(bool suc, Game4399Bridge.GetRankResult result)
    {
        // Unsubscribing first handles one answer per request; OnDestroy removes the handler too,
        // in case the panel closes before the answer comes.
        Game4399Bridge.getRankingCallback -= Game4399Bridge_getRankingCallback;

        if (suc && result != null && result.data != null && result.data.Length > 0)
        {
            string text = string.Empty;
            foreach (var item in result.data)
            {
                // For example, score 1200 and rank 5 give "Score:1200,Rank:5".
                text += string.Format("Score:{0},Rank:{1}\n", item.score, item.rank);
            }
            rankListText.text = text;
        }
        else
        {
            if (!suc)
            {
                rankListText.text = "Fail To Load Data";
            }
            else
            {
                rankListText.text = "No Data";
            }

        }
    }

    void OnDestroy()
    {
        Game4399Bridge.getRankingCallback -= Game4399Bridge_getRankingCallback;
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }

    public void OnClickPanel()
    {

    }

    public static void ShowLeaderboardPanel()
    {
        // FindObjectOfType returns any active Canvas, which may not be panelRootCanvas.
        Canvas canvasRoot = FindObjectOfType<Canvas>();
        GameObject.Instantiate(Game4399.Instance.leaderBoardPrefab, canvasRoot.transform);
    }
}
