// Stand-in for the Facebook SDK for Unity (Facebook.Unity) that FacebookManager calls: it initialises at once, is never logged in, and every login, request and API call comes back cancelled.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get { return null; } }
        public string TokenString { get; private set; }
    }

    public static class AppEventName
    {
        public const string CompletedRegistration = "fb_mobile_complete_registration";
        public const string CompletedTutorial = "fb_mobile_tutorial_completion";
    }

    sealed class CancelledResult : ILoginResult, IGraphResult, IAppRequestResult
    {
        public bool Cancelled { get { return true; } }
        public Texture2D Texture { get { return null; } }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return false; } }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Does nothing here, while the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            callback?.Invoke(new CancelledResult());
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            callback?.Invoke(new CancelledResult());
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            callback?.Invoke(new CancelledResult());
        }

        /// <summary>
        /// Drops the event here, while the SDK logs it to Facebook app events.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }
    }
}
