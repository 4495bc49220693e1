// Stand-in for the Facebook SDK (Facebook.Unity): every call answers at once and prints what it was given.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }

    class Result : ILoginResult, IShareResult
    {
        public string Error { get; }
        public bool Cancelled { get; }
        public string RawResult { get; set; }
        public override string ToString() { return RawResult; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            Debug.Log("FB.Init");
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { Debug.Log("FB.ActivateApp"); }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB.LogAppEvent: " + logEvent + " value=" + valueToSum + " " + Show(parameters));
        }

        public static void LogPurchase(decimal logPurchase, string currency, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB.LogPurchase: " + logPurchase + " " + currency + " " + Show(parameters));
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Debug.Log("FB.LogInWithReadPermissions: " + (permissions == null ? "" : string.Join(", ", permissions.ToArray())));
            // This login succeeds at once with a fixed token and no error or cancel. The real SDK
            // shows a login dialog and answers later.
            if (callback != null) callback(new Result { RawResult = "{\"access_token\":\"local\"}" });
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("FB.ShareLink: " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
            // The share reports success at once without a dialog, unlike the real SDK.
            if (callback != null) callback(new Result { RawResult = "{\"postId\":\"local\"}" });
        }

        static string Show(Dictionary<string, object> parameters)
        {
            if (parameters == null) return "{}";
            return "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value).ToArray()) + "}";
        }
    }
}
