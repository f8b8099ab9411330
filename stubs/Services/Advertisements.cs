// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be had here: no ad
// is ready and Show reports Failed, unless a test's own call sets another answer.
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
        /// <summary>For tests only: whether an ad is ready and how showing it ends.</summary>
        public static bool TestReady;
        public static ShowResult TestResult = ShowResult.Failed;

        public static bool isInitialized => false;
        public static bool isSupported => false;
        public static bool testMode => false;

        public static bool IsReady(string placementId) => TestReady;

        public static void Show(string placementId, ShowOptions options)
        {
            options?.resultCallback?.Invoke(TestResult);
        }
    }
}
