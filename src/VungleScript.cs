using System;
using UnityEngine;
using UnityEngine.UI;

public class VungleScript : MonoBehaviour
{
    [System.Serializable]
    public class VungleConfig
    {
        public string appId = string.Empty;
        public string rewardVideoAdPlacement = string.Empty;
        public string normalVideoAdPlacement = string.Empty;
    }

    public VungleConfig iosConfig;
    public VungleConfig androidConfig;
    VungleConfig config;

    string[] placementIds;

    public VungleConfig Config
    {
        get
        {
            return config;
        }
    }

    void Start ()
    {
        InitConfig ();
        InitVungle ();
        LoadPlacements ();
    }

    void InitConfig ()
    {
        #if UNITY_IOS
        config = iosConfig;
        #else
        config = androidConfig;
        #endif
        placementIds = new string[] { config.rewardVideoAdPlacement, config.normalVideoAdPlacement };
    }

    void InitVungle ()
    {
        Vungle.init (config.appId, placementIds);
    }

    void LoadPlacements ()
    {
        foreach (var placement in placementIds)
        {
            Vungle.loadAd (placement);
        }
    }

    public bool IsAdPlayable (string placement)
    {
        return Vungle.isAdvertAvailable (placement);
    }

    public bool HasPlayableAd
    {
        get {
            foreach (var placementId in placementIds)
            {
                if (Vungle.isAdvertAvailable (placementId))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool PlayAd (string placement = null)
    {
        string playPlacementId = placement;
        if (string.IsNullOrEmpty (placement)) {
            foreach (var placementId in placementIds) {
                if (IsAdPlayable (placementId)) {
                    playPlacementId = placementId;
                    break;
                }
            }
        }

        if (!string.IsNullOrEmpty (playPlacementId)) {
            Vungle.playAd (playPlacementId);
            return true;
        }
        return false;
    }

    public bool PlayPreferAd (string preferredPlacementId)
    {
        if (IsAdPlayable (preferredPlacementId))
        {
            return PlayAd(preferredPlacementId);
        }
        return PlayAd();
    }
}
