// Stand-in for the Google Mobile Ads package: the rewarded video, which loads on a later frame and rewards and closes on the frame after it shows.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : FullScreenAd
    {
        static RewardBasedVideoAd instance;

        public event EventHandler<Reward> OnAdRewarded;

        static RewardBasedVideoAd()
        {
            Engine.Resetting += () => instance = null;
        }

        RewardBasedVideoAd()
        {
            kind = "rewarded video";
        }

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        protected override void Closing()
        {
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
