// Stand-in for the Vungle video ad package: placements load on a later frame and a played ad finishes on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    static readonly HashSet<string> placements = new HashSet<string>();
    static readonly HashSet<string> available = new HashSet<string>();

    public static event Action<string, bool> adPlayableEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    static Vungle()
    {
        Engine.Resetting += () =>
        {
            placements.Clear();
            available.Clear();
            adPlayableEvent = null;
            onAdFinishedEvent = null;
        };
    }

    public static void init(string appId, string[] placementIds)
    {
        foreach (string placement in placementIds)
        {
            if (!string.IsNullOrEmpty(placement))
            {
                placements.Add(placement);
            }
        }
        Debug.Log("Vungle initialised: " + appId);
    }

    public static void loadAd(string placementId)
    {
        if (placementId == null || !placements.Contains(placementId))
        {
            Debug.LogWarning("Vungle placement not initialised: " + placementId);
            return;
        }
        Engine.Later(() =>
        {
            available.Add(placementId);
            if (adPlayableEvent != null)
            {
                adPlayableEvent(placementId, true);
            }
        });
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return placementId != null && available.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        if (!isAdvertAvailable(placementId))
        {
            Debug.LogWarning("Vungle ad not available: " + placementId);
            return;
        }
        available.Remove(placementId);
        Debug.Log("Vungle playing ad: " + placementId);
        Engine.Later(() =>
        {
            if (onAdFinishedEvent != null)
            {
                // Always reports a completed view; the real SDK reports whether the ad was watched
                // through.
                onAdFinishedEvent(placementId, new AdFinishedEventArgs { IsCompletedView = true });
            }
        });
    }
}
