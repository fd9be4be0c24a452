// Stand-in for the AdColony Unity plug-in: nothing goes to a network. Configure loads a video in each zone
// unless NoFill is set; showing one uses it up, prints a line and reports a finished, rewarded view.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public static bool NoFill;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;

    private static HashSet<string> m_LoadedZones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, string[] zoneIds)
    {
        m_LoadedZones = NoFill ? new HashSet<string>() : new HashSet<string>(zoneIds);
    }

    public static bool IsV4VCAvailable(string zoneId)
    {
        return m_LoadedZones.Contains(zoneId);
    }

    public static void ShowV4VC(bool popup, string zoneId)
    {
        if (!m_LoadedZones.Remove(zoneId))
        {
            return;
        }
        Debug.Log("AdColony video shown: " + zoneId);
        OnVideoFinished(true);
        OnV4VCResult(true, zoneId, 1);
    }
}
