// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): Initialize sets isInitialized; no ad is ever ready here;
// Show reports ShowResult.Failed to ShowOptions.resultCallback.
// Stand-in-only, for tests: Advertisement.TestOnlySetNextShowResult(result) makes the next Show report that result once;
// Advertisement.Shown lists the placements asked to show, in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool initialized;
        private static ShowResult? nextShowResult;

        // Stand-in-only: every placement Show was called with, in order.
        public static readonly List<string> Shown = new List<string>();

        public static bool isInitialized
        {
            get { return initialized; }
        }

        public static void Initialize(string gameId)
        {
            initialized = true;
            Debug.Log("Unity Ads: initialized with game id " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return false;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown.Add(placementId);
            ShowResult result = ShowResult.Failed;
            if (nextShowResult.HasValue)
            {
                result = nextShowResult.Value;
                nextShowResult = null;
            }
            Debug.Log("Unity Ads: " + placementId + " " + result);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }

        // Stand-in-only: a test's own call makes the next Show report this result (once), e.g. ShowResult.Finished.
        public static void TestOnlySetNextShowResult(ShowResult result)
        {
            nextShowResult = result;
        }
    }
}
