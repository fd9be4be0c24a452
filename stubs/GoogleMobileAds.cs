// Stand-in for the Google Mobile Ads (AdMob) Unity plug-in: nothing goes to a network. A load gives an ad
// unless NoFill is set; showing uses it up and prints a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is ignored here; the real builder records it on the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize IABBanner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize { IsSmartBanner = true };

        public bool IsSmartBanner { get; private set; }
    }

    public enum AdPosition
    {
        BottomRight
    }

    public class InterstitialAd
    {
        public static bool NoFill;

        public event EventHandler<EventArgs> OnAdClosed;

        private string m_UnitId;
        private bool m_Loaded;

        public InterstitialAd(string unitId)
        {
            m_UnitId = unitId;
        }

        public void LoadAd(AdRequest request)
        {
            // The load completes at once here; the real plug-in loads asynchronously and reports
            // the outcome through events.
            m_Loaded = !NoFill;
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        // The player closes the ad as soon as it is shown.
        public void Show()
        {
            if (!m_Loaded)
            {
                return;
            }
            m_Loaded = false;
            Debug.Log("AdMob interstitial shown: " + m_UnitId);
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }

    public class BannerView
    {
        private string m_UnitId;
        private AdSize m_Size;

        public BannerView(string unitId, AdSize size, AdPosition position)
        {
            m_UnitId = unitId;
            m_Size = size;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob banner loaded: " + m_UnitId);
        }

        public void Show()
        {
            Debug.Log("AdMob banner shown: " + m_UnitId);
        }

        public void Hide()
        {
            Debug.Log("AdMob banner hidden: " + m_UnitId);
        }

        public void Destroy()
        {
            Debug.Log("AdMob banner destroyed: " + m_UnitId);
        }

        public AdSize Size()
        {
            return m_Size;
        }
    }
}
