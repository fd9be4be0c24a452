/*
 * Reports whether the device has a network connection, read from Unity's reachability through a
 * shared instance.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public class InternetChecker
    {
        public static InternetChecker Instance = new InternetChecker();

        public bool IsInternetAvailable
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }
    }
}
