/*
 * Shows in-game promotional panels from a configured list of LocalAdEntry items. Start drops
 * entries listing neither Android nor GameTapTap and keeps one presented flag per remaining entry;
 * PlayAd picks an unshown entry, instantiates the panel prefab under the first Canvas found and
 * hands it the entry. Panels report closing through the static InvokeAdClose, which raises
 * class-wide reward and close events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class LocalAdEntry
{
    public enum Platform
    {
        iOS,
        Android,
        GooglePlay,
        Game4399,
        GameTapTap
    }

    public Texture2D adImage;
    public string url;
    public string appStoreId;
    public string androidPkgId;
    /// <summary>
    /// Defaults to iOS only, so an entry left at its default is removed by LocalAd's filter.
    /// </summary>
    public Platform[] supportedPlatforms = new Platform[]{
            Platform.iOS,
        };

    public bool IsSupportPlatform (Platform platform)
    {
        return supportedPlatforms.Contains (platform);
    }
}

public class LocalAd : MonoBehaviour
{
    public GameObject adPanelPrefab;
    public LocalAdEntry[] localAds;

    public delegate void OnAdClosed();
    public static event OnAdClosed onAdClosed;
    public delegate void OnAdReward();
    public static event OnAdClosed onAdReward;

    bool[] presented;

    void Start ()
    {
        RemoveUnsupportAds ();
        // Sized after filtering, so presented indices match the kept entries one to one.
        presented = new bool[localAds.Length];
        for (int i = 0; i < presented.Length; i++) {
            presented [i] = false;
        }
    }

    void RemoveUnsupportAds ()
    {
        List<LocalAdEntry> newAds = new List<LocalAdEntry> (localAds);
        List<LocalAdEntry> keepAds = new List<LocalAdEntry> ();
        foreach (var ad in newAds) {
            bool supported = false;
            // An entry is kept if it lists Android or GameTapTap; other platforms in its list do
            // not matter here.
            supported |= ad.IsSupportPlatform (LocalAdEntry.Platform.Android);
            supported |= ad.IsSupportPlatform (LocalAdEntry.Platform.GameTapTap);
            if (supported)
            {
                keepAds.Add (ad);
            }
        }
        localAds = keepAds.ToArray ();
    }

    public bool HasLocalAd
    {
        get {
            return localAds.Length > 0;
        }
    }

    public static void InvokeAdClose (bool clicked)
    {
        // A click raises the reward event before the close event.
        if (clicked)
        {
            if (onAdReward != null) {
                onAdReward ();
            }
        }
        if (onAdClosed != null) {
            onAdClosed ();
        }
    }

    public bool PlayAd (bool cancelIfIsNoAdVersion = true)
    {
        if (cancelIfIsNoAdVersion && AdManager.IsNoAdVersion) {
            return false;
        }

        if (adPanelPrefab != null && localAds.Length > 0) {
            Canvas canvasObj = FindObjectOfType<Canvas> ();
            if (canvasObj == null) {
                return false;
            }

            // Scans from a random start for the first entry not yet shown: with three entries,
            // start 1 and only entry 1 shown, index 2 is chosen.
            int randomStartIndex = UnityEngine.Random.Range (0, localAds.Length);
            for (int i = 0; i < localAds.Length; i++) {
                int index = (randomStartIndex + i) % localAds.Length;
                if (!presented [index]) {
                    randomStartIndex = index;
                    break;
                }
            }
            // Every entry has been shown once, so nothing more is played for the life of this
            // component.
            if (presented [randomStartIndex]) {
                return false;
            }
            LocalAdEntry adEntry = localAds [randomStartIndex];
            // Marked before the panel is built, so the entry is not offered again even if the
            // prefab lacks a LocalAdPanel.
            presented [randomStartIndex] = true;

            GameObject panelInstance = Instantiate<GameObject> (adPanelPrefab, canvasObj.transform);
            if (panelInstance == null) {
                return false;
            }

            LocalAdPanel localAdPanel = panelInstance.GetComponent<LocalAdPanel> ();
            if (localAdPanel == null) {
                Destroy (panelInstance);
            } else {
                return localAdPanel.ShowPanel (adEntry);
            }
        }
        return false;
    }
}
