// Stand-in for the ad service (not the real service): no network and no ad. Show answers Failed
// unless a test's own call set NextResult to another answer.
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
        /// <summary>The answer the next Show gives; only a test sets it.</summary>
        public static ShowResult NextResult = ShowResult.Failed;

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult r = NextResult;
            NextResult = ShowResult.Failed;
            if (options != null && options.resultCallback != null) options.resultCallback(r);
        }
    }
}
