using System;
using UnityEngine;

public class DancingBallAppDelegate : BTGameDelegate {
	protected override void OnFirstLaunch()
	{
		new WWW("www.google.com");
		// These toggles run only once, on the very first launch.
		AudioManager.ToggleMusic();
		AudioManager.ToogleSound();

		AnalyticsHelper.LogEvent("FirstLaunch");
	}

	protected override void OnGameWillLaunch()
	{
        RateHelper.iOSAppId = "YOUR_IOS_APP_ID";
		Debug.Log (String.Format ("Screen:{0}x{1}", Screen.width, Screen.height));

		SocialPlatformGamePlayExtension.ActivateGoogleGamePlay (SocialPlatformCenter.Instance);
		SocialPlatformCenter.SignIn ();
	}

	protected override void OnGameDidLaunched()
	{
        // Offers the rating prompt when the launch count is a multiple of six (6, 12, 18…).
        if(GameInfo.LaunchTimes % 6 == 0)
        {
            RateHelper.TryShowRateAlert(GameAppConfig.RateAlertMessage);
        }

		// Background music is muted while an interstitial ad is on screen and unmuted when it
		// closes.
		AdManagerExtensionInsertTypeAdHub.GetInsertTypeAdHub(AdManager.Instance).onInsertTypeAdShown += delegate(InsertTypeAdHub sender, object adSender) {
			AudioManager.MuteBGM ();
		};
		AdManagerExtensionInsertTypeAdHub.GetInsertTypeAdHub(AdManager.Instance).onInsertTypeAdClosed += delegate(InsertTypeAdHub sender, object adSender) {
			AudioManager.UnmuteBGM ();
		};
	}
}
