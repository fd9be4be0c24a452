/*
 * Scene component that publishes itself as Instance on Awake and opens screens from its list by
 * name.
 */
using UnityEngine;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Holds the scene's screens and opens them by name.
    /// </summary>
    public class ScreenHolder : MonoBehaviour
    {
        public static ScreenHolder Instance;

        public GameObject[] Screens;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Activates every screen whose name equals screenName exactly, so two screens with that
        /// name both open and an unknown name changes nothing.
        /// </summary>
        public void ShowScreen(string screenName, object[] parameters)
        {
            foreach (GameObject screen in Screens)
            {
                if (screen.name == screenName)
                {
                    screen.SetActive(true);
                }
            }
        }
    }
}
