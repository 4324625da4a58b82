// Stand-in for the Firebase Analytics package: each event becomes a log line.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("Analytics event: " + name);
        }
    }
}
