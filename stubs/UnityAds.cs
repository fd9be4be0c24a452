// Stand-in for the Unity Ads plug-in: nothing goes to a network. A placement is ready unless NoFill is set;
// showing prints a line and reports a finished view.
using System;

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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool NoFill;

        public static bool IsReady(string placementId)
        {
            return !NoFill;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads video shown: " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
