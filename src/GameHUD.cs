/*
 * Holds the running score for one game and mirrors it into the child ScoreText label; AddScore(0)
 * in Start only draws the initial zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHUD : MonoBehaviour {
    Text scoreText;
    
    public int Score { get; private set; }

    void Start()
    {
        Score = 0;
        scoreText = gameObject.transform.Find("ScoreText").GetComponent<Text>();
        AddScore(0);
    }

    internal void AddScore(int scoreAddition)
    {
        Score += scoreAddition;
        scoreText.text = Score.ToString();
    }
}
