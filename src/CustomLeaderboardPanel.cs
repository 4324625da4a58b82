/*
 * Shows a scrolling list of leaderboard entries produced by a loader that the caller supplies.
 * StartLoadRanking shows a loading tip and passes loadEntriesAction a completion callback. On
 * success the callback fills the scroll content with one prefab item per entry; otherwise it shows
 * a no-entry or failure tip. Awake looks up a ScrollRect and child objects named EditNameButton
 * and TipsText and uses editPlayerNamePanel, so it throws if any of these is absent.
 * SetLeaderboard supplies the player whose name the edit panel shows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using DG.Tweening;

public class CustomLeaderboardPanel : MonoBehaviour
{
    /// <summary>
    /// Row data handed to each PlayerRankItem through SetEntry.
    /// </summary>
    public class RankEntry
    {
        public IScore playerScore;
        public ILocalUser player;
        public bool isSelfRecord;
    }

    RankEntry[] entries;

    public GameObject itemPrefab;

    ScrollRect rankingScrollView;

    Text tipsText;

    /// <summary>
    /// The loader receives a callback that it must call with a success flag and the loaded entries;
    /// the panel itself fetches nothing.
    /// </summary>
    public Action<Action<bool, RankEntry[]>> loadEntriesAction;

    private ILeaderboard leaderboard;

    public ILocalUser player;

    public EditPlayerNamePanel editPlayerNamePanel;

    Button editPlayerNameButton;

    public bool AllowEditPlayerName
    {
        get
        {
            return editPlayerNameButton.gameObject.activeSelf;
        }
        set
        {
            editPlayerNameButton.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Row height is 72 when the screen is taller than it is wide, otherwise 128.
    /// </summary>
    float cellHeight
    {
        get
        {
            return (Screen.height > Screen.width) ? 72 : 128;
        }
    }

    private void Awake()
    {
        rankingScrollView = GetComponentInChildren<ScrollRect>();
        editPlayerNameButton = transform.Find("EditNameButton").GetComponent<Button>();
        tipsText = transform.Find("TipsText").GetComponent<Text>();

        // The list stays hidden until entries arrive.
        rankingScrollView.gameObject.SetActive(false);

        editPlayerNamePanel.ClosePanel();
    }

    void SetTitleLocalizaion(string term)
    {
        transform.Find("TitleText").GetComponent<Text>().SetLocalizedTerm(term);
    }

    void SetRankEntries(RankEntry[] entries)
    {
        this.entries = entries;
        UpdateEntryies();
    }

    void UpdateEntryies()
    {
        if (entries == null || entries.Length == 0)
        {
            rankingScrollView.gameObject.SetActive(false);
            return;
        }
        rankingScrollView.gameObject.SetActive(true);

        var rect = rankingScrollView.content.sizeDelta;
        // Content height is row height times entry count; for example, 10 entries in portrait give
        // 720.
        rect.Set(rect.x, cellHeight * entries.Length);
        rankingScrollView.content.sizeDelta = rect;
        for (int i = 0; i < entries.Length; i++)
        {
            var item = Instantiate(itemPrefab, rankingScrollView.content).GetComponent<PlayerRankItem>();

            var itemRect = item.transform.GetComponent<RectTransform>().localPosition;
            // Each item sits i rows below the top; for example, the third entry in landscape sits
            // at y = -256.
            itemRect.Set(itemRect.x, -1f * cellHeight * i, itemRect.z);
            item.transform.GetComponent<RectTransform>().localPosition = itemRect;

            item.SetEntry(entries[i]);
        }
    }

    public void OnClickEditPlayerName()
    {
        // Needs SetLeaderboard to have set player first.
        editPlayerNamePanel.ShowEditPlayername(player.userName);
    }

    public void OnClickClose()
    {
        // Deactivating hides the panel at once, while Destroy completes at the end of the frame.
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void StartLoadRanking()
    {
        tipsText.gameObject.SetActive(true);
        tipsText.SetLocalizedTerm("CLBLoading");
        if (loadEntriesAction != null)
        {
            loadEntriesAction(OnLoadRankingActionFinised);
        }
    }

    void OnLoadRankingActionFinised(bool suc, RankEntry[] entries)
    {
        // Unity reports a destroyed component as null here, so a result that arrives after the
        // panel closed is dropped.
        if (this == null)
        {
            return;
        }
        if (suc)
        {
            // Success with no entries keeps the tip visible with a no-entry message, and the list
            // stays hidden.
            if (entries == null || entries.Length == 0)
            {
                tipsText.SetLocalizedTerm("CLBNoRankingEntry");
            }
            else
            {
                SetRankEntries(entries);
                tipsText.gameObject.SetActive(false);
            }
        }
        else
        {
            tipsText.SetLocalizedTerm("CLBLoadingFailure");
        }
    }

    public void SetLeaderboard(ILeaderboard board, ILocalUser user)
    {
        this.leaderboard = board;
        this.player = user;
        // The title is used as a localization term; an empty title leaves the existing text.
        if (!string.IsNullOrEmpty(this.leaderboard.title))
        {
            SetTitleLocalizaion(this.leaderboard.title);
        }
    }
}
