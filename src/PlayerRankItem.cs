/*
 * Fills one leaderboard row from a RankEntry: rank, name and formatted score become text. When the
 * player has an image, it becomes a sprite covering the whole texture with a centered pivot;
 * otherwise the previous sprite stays. The self marker shows only for the user's own record.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerRankItem : MonoBehaviour
{
    public Text rankText;
    public Text nameText;
    public Text scoreText;
    public Image image;
    public GameObject selfMark;

    public void SetEntry(CustomLeaderboardPanel.RankEntry entry)
    {
        rankText.text = entry.playerScore.rank.ToString();
        nameText.text = entry.player.userName;
        scoreText.text = entry.playerScore.formattedValue;
        var texture = entry.player.image;
        if (texture != null)
        {
            image.sprite = Sprite.Create(texture,
                new Rect(0, 0, texture.width, texture.height),
                Vector2.one * 0.5f);
            image.preserveAspect = true;
        }
        selfMark.SetActive(entry.isSelfRecord);
    }
}
