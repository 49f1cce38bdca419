/*
 * Stand-in for the ad service (UnityEngine.Advertisements), written for this project. There is no
 * ad network here, so every rewarded video answers Failed, like a store that is never paid. Only
 * the tests, which see the internal answer, may set it to Finished.
 */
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
        internal static ShowResult answer = ShowResult.Failed;

        public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(answer);
    }
}
