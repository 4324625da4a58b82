// Stand-in for the Google Mobile Ads package: full-screen ads that load on a later frame and close on the frame after they show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An ad must load again after each Show, since showing clears the loaded flag; a Destroy
    /// before the queued load runs stops the load event, but not an already queued close.
    /// </summary>
    public abstract class FullScreenAd
    {
        protected string kind;
        protected string adUnitId;
        bool loaded;
        protected bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load()
        {
            Engine.Later(() =>
            {
                if (!destroyed)
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("AdMob " + kind + " not loaded: " + adUnitId);
                return;
            }
            loaded = false;
            Debug.Log("AdMob " + kind + " shown: " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Engine.Later(() =>
            {
                Closing();
                Debug.Log("AdMob " + kind + " closed: " + adUnitId);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        protected virtual void Closing()
        {
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId)
        {
            kind = "interstitial";
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }
}
