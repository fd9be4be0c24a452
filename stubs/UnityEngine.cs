// Stand-in for the Unity engine: only the members that the scripts and the example call. It runs no loop;
// the host sends Awake, Start and Update by name and sets Time.time, Screen.height and Screen.dpi.
using System;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        // Calls the method of that name on this component, public or not, as Unity sends its messages.
        public void SendMessage(string methodName, object value = null)
        {
            // Only this component is reached and a missing method is ignored; Unity sends to every
            // component on the GameObject and by default logs an error when none has the method.
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class AudioClip
    {
        public string name;
    }

    public static class Time
    {
        /// <summary>
        /// Settable here; Unity's Time.time is read-only.
        /// </summary>
        public static float time { get; set; }
    }

    public static class Random
    {
        private static readonly System.Random m_Random = new System.Random();

        public static float value
        {
            // Never returns 1 here, while Unity's Random.value can.
            get { return (float)m_Random.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return min >= max ? min : m_Random.Next(min, max);
        }
    }

    public static class Screen
    {
        public static int height { get; set; }
        public static float dpi { get; set; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Button
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Events.UnityAction m_Calls = delegate { };

            public void AddListener(Events.UnityAction call)
            {
                m_Calls += call;
            }

            public void Invoke()
            {
                m_Calls();
            }
        }
    }

    public class Text
    {
        public string text;
    }
}
