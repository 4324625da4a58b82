/*
 * Start menu that prepares the default player, shows the menu buttons and a banner ad, then hands
 * over to MainGameController.Play and destroys itself. When the static autoStart flag is set, the
 * buttons are hidden and the game starts after half a second. The flag is cleared so only one
 * start is automatic. The first game of the first launch shows the tips panel first and starts
 * play when it closes.
 */
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using I2.Loc;

public class HomePanel : MonoBehaviour {
    
    public static bool autoStart;

    public GameObject tipsPanelPrefab;
    public SkyBallzPanel skyBallzPanel;
    public GameObject startButton;
    public GameObject topButtons;
    public GameObject bottomButtons;
    public GameObject ballzButton;
    /// <summary>
    /// Static, so it counts games across scene reloads within one app session.
    /// </summary>
    public static int startedGames = 0;

    public int BallzBadgeNumber
    {
        get
        {
            return PlayerSettingRW.getPlayerIntValue("HomeBallzBadge", 0);
        }
        set
        {
            PlayerSettingRW.setPlayerValue("HomeBallzBadge", value);
            var badge = ballzButton.transform.Find("Badge");
            if (value > 0)
            {
                badge.gameObject.SetActive(true);
                badge.Find("Text").GetComponent<Text>().text = value.ToString();
            }
            else
            {
                badge.gameObject.SetActive(false);
            }
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Self-assignment runs the setter, so the badge reflects the stored count at startup.
        BallzBadgeNumber = BallzBadgeNumber;
        startButton.SetActive(!autoStart);
        topButtons.SetActive(!autoStart);
        bottomButtons.SetActive(!autoStart);
        MainGameController mainGame = GameController.Instance.GetComponent<MainGameController>();
        mainGame.gameHUD.gameObject.SetActive(false);
        if (autoStart)
        {
            // Prepared immediately so a player exists when StartGame runs half a second later;
            // StartGame does nothing while the player is null.
            mainGame.PreparePlayer(null);
            this.DelayInvoke(0.5f, () =>
            {
                StartGame();
            });
        }
        else
        {
            this.DelayInvoke(0.2f, () =>
            {
                mainGame.PreparePlayer(null);
                AdManagerExtensionAdMob.ShowAdmobBanner(AdManager.Instance, GoogleMobileAds.Api.AdPosition.Bottom);
            });
        }

        autoStart = false;
    }

    public void StartGame()
    {
        if (GameController.Instance.player != null)
        {
            startedGames++;
            enabled = false;
            Destroy(gameObject);
            // Tips appear only before the first game of the first launch.
            if (startedGames == 1&& GameInfo.LaunchTimes == 1)
            {
                TipsPanel.GetPanel(tipsPanelPrefab, GameObject.FindObjectOfType<Canvas>()).ShowPanel(() =>
                {
                    GameController.Instance.GetComponent<MainGameController>().Play();
                });
            }
            else
            {
                GameController.Instance.GetComponent<MainGameController>().Play();
            }
            AdManagerExtensionAdMob.CloseAdmobBanner(AdManager.Instance);
        }
    }

    public void OnClickBallz()
    {
        // The menu hides while the panel is open, and the close callback shows it again.
        this.gameObject.SetActive(false);
        skyBallzPanel.ShowPanel(()=>
        {
            this.gameObject.SetActive(true);
        });
    }
}
