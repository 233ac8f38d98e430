// Stand-in for Unity Ads (UnityEngine.Advertisements), not the ad service: no ad is ever ready
// unless a test readies one, and then Show reports the result that test chose.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static ShowResult? readyAd;
        public static bool isInitialized { get; private set; }
        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady(string zoneId) => readyAd.HasValue;

        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result = readyAd.Value;
            readyAd = null;
            options.resultCallback?.Invoke(result);
        }

        /// <summary>Test side, not Unity API: readies one ad that ends with the given result.</summary>
        public static void ReadyAdForTest(ShowResult result) => readyAd = result;
    }
}
