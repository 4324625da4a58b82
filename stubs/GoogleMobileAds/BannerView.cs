// Stand-in for the Google Mobile Ads package: banner and native express views, shown and closed as log lines.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob banner shown: " + adUnitId + " (" + size + ") at " + position + ", " + request);
        }

        public void Destroy()
        {
            Debug.Log("AdMob banner closed: " + adUnitId);
        }
    }

    public class NativeExpressAdView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob native express ad shown: " + adUnitId + " (" + size + ") at " + position + ", " + request);
        }

        public void Destroy()
        {
            Debug.Log("AdMob native express ad closed: " + adUnitId);
        }
    }
}
