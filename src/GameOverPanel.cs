/*
 * Game-over screen that shows the score, then tries an interstitial ad after a short delay. For a
 * non-record run it counts down 3.8 seconds and reloads the scene with HomePanel.autoStart set, so
 * the next game starts directly. A shown ad disables the component, pausing the countdown, until
 * the ad hub reports the ad closed. It polls MainGameController.BestScoreRanking every half second
 * until a rank or a failure arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using IndigoBunting.SocialSharing;
using UnityEngine.SceneManagement;
using I2.Loc;

public class GameOverPanel : MonoBehaviour {

    /// <summary>
    /// Static, so the last ad time survives scene reloads; it starts at the time the class is first
    /// used.
    /// </summary>
    static System.DateTime adTime = System.DateTime.Now;
    public GameObject tipsPanelPrefab;
    public Button rankButton;
    public Button replayButton;
    public Button shareButton;
    public Button rateButton;

    public Text replayTimingText;
    public Image replayImage;
    public Text newRecordLabel;
    public Button mask;
    public Text rankTipsText;
    public Text rankText;
    public Text scoreText;

    /// <summary>
    /// Negative means no countdown is running.
    /// </summary>
    float replayTiming = -1;
    /// <summary>
    /// Counts up to 0.5 between polls and is set negative once polling is finished.
    /// </summary>
    float updateRankingTimer = 0.5f;

    void Update()
    {
        UpdateReplay();
        UpdateRanking();
    }

    void UpdateReplay()
    {
        if (replayTiming > 0)
        {
            replayTiming -= Time.deltaTime;
            if (replayTiming < 0)
            {
                // Tells the next HomePanel to skip the menu and start at once.
                HomePanel.autoStart = true;
                OnClickReplay();
            }
            else
            {
                // Truncates, so 3.8 shows 3 and the final second shows 0.
                replayTimingText.text = ((int)replayTiming).ToString();
            }
        }
        else
        {
            replayTimingText.text = null;
        }
    }

    private void OnInsertTypeAdClosed(InsertTypeAdHub sender, object adSender)
    {
        // The handler removes itself, so each shown ad triggers it once.
        AdManagerExtensionInsertTypeAdHub.GetInsertTypeAdHub(AdManager.Instance).onInsertTypeAdClosed -= OnInsertTypeAdClosed;
        if (replayTiming > 0)
        {
            // Resumes Update only while a countdown is pending; otherwise the panel stays
            // disabled.
            enabled = true;
        }
    }

    void TryShowAd()
    {
        AdManagerExtensionAdMob.ShowAdmobBanner(AdManager.Instance, GoogleMobileAds.Api.AdPosition.Bottom);
        bool fsok = false;
        // More than five minutes since the last shown ad uses the first argument pair, otherwise
        // the second.
        if(System.DateTime.Now-adTime> System.TimeSpan.FromMinutes(5))
        {
            fsok = AdManagerExtensionNormalInsertAds.ShowNormalInsertAd(AdManager.Instance, 1, 2);
        }
        else
        {
            fsok = AdManagerExtensionNormalInsertAds.ShowNormalInsertAd(AdManager.Instance, 6, 3);
        }
        if (fsok)
        {
            // Disabling pauses both the countdown and the ranking polling while the ad is up.
            enabled = false;
            adTime = System.DateTime.Now;
            AdManagerExtensionInsertTypeAdHub.GetInsertTypeAdHub(AdManager.Instance).onInsertTypeAdClosed += OnInsertTypeAdClosed;
        }
    }

    public void ShowPanel(bool newRecord)
    {
        var gameController = GameController.Instance.GetComponent<MainGameController>();
        gameController.gameHUD.gameObject.SetActive(false);
        if (newRecord)
        {
            scoreText.text = gameController.BestScoreRecord.ToString();
        }
        else
        {
            scoreText.text = string.Format("{0}/{1}", gameController.gameHUD.Score, gameController.BestScoreRecord);
        }
        newRecordLabel.gameObject.SetActive(newRecord);
        // A new record gets no automatic replay; it shows the replay image and no mask instead.
        replayTiming = newRecord ? -1 : 3.8f;
        replayTimingText.text = newRecord ? null : ((int)replayTiming).ToString();
        replayImage.gameObject.SetActive(newRecord);
        replayTimingText.text = null;
        enabled = true;
        gameObject.SetActive(true);
        mask.gameObject.SetActive(!newRecord);
        this.DelayInvoke(0.2f,()=>
        {
            TryShowAd();
        });
    }

    void UpdateRanking()
    {
        if (updateRankingTimer < 0)
        {
            return;
        }
        updateRankingTimer += Time.deltaTime;
        if (updateRankingTimer < 0.5f)
        {
            return;
        }
        updateRankingTimer = 0;
        var gameController = GameController.Instance.GetComponent<MainGameController>();
        var br = gameController.BestScoreRanking;
        // 0 means no result yet, so polling continues. A negative value is a failure: -2 shows the
        // out-of-leaderboard text, and any other negative shows the failure text. Both failures
        // end polling; a positive value is the rank.
        if (br == 0)
        {
            rankTipsText.SetLocalizedTerm("RankingTips");
            rankText.text = null;
        }
        else if (br < 0)
        {
            rankTipsText.SetLocalizedTerm(br == -2 ? "OutOfLeaderboard" : "RankingFailure");
            updateRankingTimer = -1f;
            rankText.text = null;
        }
        else
        {
            if(br>9999)
            {
                // Ranks above 9999 are shown in thousands with one decimal, e.g. 12345 becomes
                // 12.3K.
                rankText.text = string.Format("{0:F1}K", br / 1000f);
            }
            else rankText.text = br.ToString();
            rankTipsText.gameObject.SetActive(false);
            updateRankingTimer = -1f;
        }
    }

    public void OnClickRank()
    {
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(MainGameController.DreamloTopScoreLeaderboardId);
    }

    public void OnClickShare()
    {
        GetComponent<SocialSharing>().ShareScreenshot(GameAppConfig.shareText);
    }
    public void OnClickReplay()
    {
        // Reloading the scene resets all game state except static fields such as autoStart and
        // adTime.
        SceneManager.LoadScene(gameObject.scene.name);
    }

    public void OnClickRate()
    {
        RateHelper.OpenRatePage();
    }

    public void OnClickPanel()
    {
        // Tapping the panel cancels the automatic replay and stops Update, including ranking
        // polling.
        enabled = false;
        replayTiming = -1;
        replayImage.gameObject.SetActive(true);
        replayTimingText.text = null;
        mask.gameObject.SetActive(false);
    }

    public void OnClickHelp()
    {
        TipsPanel.GetPanel(tipsPanelPrefab, GameObject.FindObjectOfType<Canvas>()).ShowPanel();
    }
}
