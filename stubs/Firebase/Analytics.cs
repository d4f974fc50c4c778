// Stand-in for Firebase Analytics (Firebase.Analytics): each logged event is printed as one Debug line.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("Firebase Analytics: " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("Firebase Analytics: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
