// Stand-in for the StartApp Unity plug-in: nothing goes to a network. A load gives an ad unless NoFill is
// set; showing uses it up and prints a line.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static bool NoFill;

        private static bool m_Loaded;

        public static void init()
        {
            Debug.Log("StartApp initialised");
        }

        public static void loadAd()
        {
            m_Loaded = !NoFill;
        }

        public static bool showAd()
        {
            if (!m_Loaded)
            {
                return false;
            }
            m_Loaded = false;
            Debug.Log("StartApp interstitial shown");
            return true;
        }
    }
}
