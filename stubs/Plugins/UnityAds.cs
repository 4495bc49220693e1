// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized while online; Show plays to the end at once.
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

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement.Initialize: " + gameId + " testMode=" + testMode);
            initialized = true;
        }

        public static bool IsReady(string placementId) { return initialized && Application.internetReachability != NetworkReachability.NotReachable; }

        /// <summary>
        /// Plays nothing and reports Finished at once, while Unity Ads reports the result when the
        /// ad closes.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: Unity Ads " + placementId);
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
