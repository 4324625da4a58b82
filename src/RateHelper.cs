using UnityEngine;

public class RateHelper
{
    public static string iOSAppId;

    public static void OpenRatePage()
    {
        #if UNITY_IOS
        Application.OpenURL("itms-apps://itunes.apple.com/app/id" + iOSAppId);
        #else
        GooglePlayMarketHelper.ShowAppProductDetailPage();
        #endif
    }

    public static void TryShowRateAlert(string message)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        if (currentActivity.Call<bool>("showConfirmDialog", message))
        {
            OpenRatePage();
        }
    }
}
