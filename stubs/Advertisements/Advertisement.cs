// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reached and
// no video plays. It is supported, initialized by Initialize, ready once initialized, and Show
// reports Finished to the options' callback at once, or the result a test set.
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
        /// <summary>Test hook: the result the next Show reports, then back to Finished.</summary>
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

        public static bool IsReady() { return isInitialized; }

        public static void Show(ShowOptions options)
        {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            Console.WriteLine("Advertisement.Show: no video here, reported " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
