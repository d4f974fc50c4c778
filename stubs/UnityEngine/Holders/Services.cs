// Stand-in for Unity's services (UnityEngine.Analytics, UnityEngine.Advertisements, UnityEngine.Networking and
// WWW): Analytics prints each custom event; the ad service plays no ad and reports it finished at once; there is
// no network, so a web request completes at once with the error "no network".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction
    {
        public WWW(string url) { this.url = url; }
        public string url { get; }
        public bool isDone { get { return true; } }
        public string error { get { return "no network"; } }
        public override bool keepWaiting { get { return false; } }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null || eventData.Count == 0 ? "" : " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("Analytics: " + customEventName + data);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        /// <summary>
        /// Marks the service initialized at once and ignores gameId and testMode.
        /// </summary>
        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        /// <summary>
        /// Reports every placement ready, even before Initialize has been called.
        /// </summary>
        public static bool IsReady(string placementId = null) { return true; }
        public static void Show(string placementId = null, ShowOptions showOptions = null) { showOptions?.resultCallback?.Invoke(ShowResult.Finished); }
        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get { return ""; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get { return error != null; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }
        public AsyncOperation SendWebRequest() { isDone = true; error = "no network"; return new AsyncOperation(); }
        public void Dispose() { }
    }
}
