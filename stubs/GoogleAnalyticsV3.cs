// Stand-in for the Google Analytics V3 plug-in's scene component: nothing goes to a network; each event is printed.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
    }
}
