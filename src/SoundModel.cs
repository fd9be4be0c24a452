/*
 * Scene component that publishes itself as Instance on Awake and holds the button-click clip.
 */
using UnityEngine;

namespace Assets.Main.src.app.model
{
    public class SoundModel : MonoBehaviour
    {
        public static SoundModel Instance;

        public AudioClip ButtonClick;

        void Awake()
        {
            Instance = this;
        }
    }
}
