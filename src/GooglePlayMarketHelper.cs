using UnityEngine;

public class GooglePlayMarketHelper
{
    public static void ShowAppProductDetailPage()
    {
        // Works only in an Android player, since the AndroidJava classes need the Android runtime.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        string pkgName = currentActivity.Call<string>("getPackageName");
        ShowAppProductDetailPageWithPackageName(pkgName);
    }

    public static void ShowAppProductDetailPageWithPackageName(string pkgName)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>
            ("parse", "market://details?id=" + pkgName);
        intent.Call<AndroidJavaObject>("setData", uri);
        currentActivity.Call("startActivity", intent);
    }
}
