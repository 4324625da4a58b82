// Stand-in for the Unity Ads package: a video ad service that is ready once initialised and finishes each ad on a later frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        static Advertisement()
        {
            Engine.Resetting += () => initialized = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Unity Ads initialised: " + gameId + (testMode ? " (test mode)" : ""));
        }

        /// <summary>
        /// Any placementId gets the same answer here, true from Initialize on; Unity Ads tracks
        /// readiness per placement.
        /// </summary>
        public static bool IsReady(string placementId = null)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Unity Ads showing placement: " + placementId);
            Engine.Later(() =>
            {
                if (showOptions != null && showOptions.resultCallback != null)
                {
                    showOptions.resultCallback(result);
                }
            });
        }
    }
}
