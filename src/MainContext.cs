/*
 * Scene component that publishes itself as Instance on Awake and carries the analytics component
 * for other scripts.
 */
using UnityEngine;

namespace Assets.Main.src.app
{
    public class MainContext : MonoBehaviour
    {
        public static MainContext Instance;

        public GoogleAnalyticsV3 GoogleAnalyticsV3;

        void Awake()
        {
            Instance = this;
        }
    }
}
