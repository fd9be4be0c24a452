using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public class Randomizer
    {
        private static Randomizer m_Instance = new Randomizer();

        // Time.time of the last true answer, per id.
        private Dictionary<string, float> m_LastTimes = new Dictionary<string, float>();

        public static Randomizer Instance()
        {
            return m_Instance;
        }

        /// <summary>
        /// True when the id has no entry or its interval in seconds has passed since the entry, with the
        /// given chance (1 is always). A true answer stamps the entry with the current time.
        /// </summary>
        public bool SanceInTime(string id, float interval, float chance)
        {
            float lastTime;
            if (m_LastTimes.TryGetValue(id, out lastTime) && Time.time < lastTime + interval)
            {
                return false;
            }
            if (UnityEngine.Random.value > chance)
            {
                return false;
            }

            m_LastTimes[id] = Time.time;
            return true;
        }

        public void SanceInTimeRemove(string id)
        {
            m_LastTimes.Remove(id);
        }
    }
}
