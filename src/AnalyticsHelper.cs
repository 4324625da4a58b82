/*
 * Sends a named event, with no parameters, to Firebase Analytics.
 */
using UnityEngine;

using Firebase.Analytics;

public class AnalyticsHelper : MonoBehaviour
{
	public static void LogEvent(string eventName)
	{
		FirebaseAnalytics.LogEvent(eventName);
	}
}
