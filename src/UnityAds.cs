using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{

    public string iosGameId;
    public string androidGameId;

    void Start ()
    {
        bool testMode = false;
        #if UNITY_IOS
        string gameId = iosGameId;
        #else
        string gameId = androidGameId;
        #endif
        Advertisement.Initialize(gameId, testMode);
    }

    public bool PlayUnityAd (bool reward, ShowOptions options)
    {
        string placementId = reward ? "rewardedVideo" : "video";
        if (Advertisement.IsReady (placementId))
        {
            Advertisement.Show (placementId, options);

            return true;
        }
        return false;
    }
}
