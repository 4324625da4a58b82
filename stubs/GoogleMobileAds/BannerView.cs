// Stand-in for the Google Mobile Ads package: banner and native express views, shown and closed as log lines.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// LoadAd and Destroy only write log lines; the stub draws nothing and raises no ad events.
    /// </summary>
    public class BannerView
    {
        readonly string kind;
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : this("banner", adUnitId, adSize, position)
        {
        }

        protected BannerView(string kind, string adUnitId, AdSize adSize, AdPosition position)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob " + kind + " shown: " + adUnitId + " (" + size + ") at " + position + ", " + request);
        }

        public void Destroy()
        {
            Debug.Log("AdMob " + kind + " closed: " + adUnitId);
        }
    }

    public class NativeExpressAdView : BannerView
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base("native express ad", adUnitId, adSize, position)
        {
        }
    }
}
