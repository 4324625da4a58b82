// Stand-in for the Google Mobile Ads package: the SDK entry point and the ad request, size and position types.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Initialize only logs the app id, and the request, size and position types keep their
    /// settings just to print them; a request copies the builder's lists, so later builder calls
    /// leave it unchanged.
    /// </summary>
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("AdMob initialised: " + appId);
        }
    }

    public enum Gender { Unknown }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        readonly List<string> testDevices;
        readonly List<string> keywords;
        readonly Gender? gender;

        AdRequest(Builder builder)
        {
            testDevices = new List<string>(builder.testDevices);
            keywords = new List<string>(builder.keywords);
            gender = builder.gender;
        }

        public override string ToString()
        {
            return "keywords [" + string.Join(", ", keywords) + "], test devices [" + string.Join(", ", testDevices) + "], gender " + (gender.HasValue ? gender.Value.ToString() : "unset");
        }

        public class Builder
        {
            internal readonly List<string> testDevices = new List<string>();
            internal readonly List<string> keywords = new List<string>();
            internal Gender? gender;

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                this.gender = gender;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(this);
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(true);

        readonly int width;
        readonly int height;
        readonly bool smart;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        AdSize(bool smart)
        {
            this.smart = smart;
        }

        public override string ToString()
        {
            return smart ? "smart banner" : width + "x" + height;
        }
    }

    public class Reward : System.EventArgs
    {
    }
}
