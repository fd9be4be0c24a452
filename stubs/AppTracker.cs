// Stand-in for the AppTracker Android plug-in: nothing goes to a network; each call prints a line.
using UnityEngine;

namespace AppTrackerUnitySDK
{
    public static class AppTrackerAndroid
    {
        public static void startSession(string apiKey, bool registerEvents)
        {
            Debug.Log("AppTracker session started");
        }

        public static void loadModuleToCache(string module)
        {
            Debug.Log("AppTracker module cached: " + module);
        }
    }
}
