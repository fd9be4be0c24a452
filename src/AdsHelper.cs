/*
 * Wraps several ad networks behind one MonoBehaviour: AdMob interstitials and banners, StartApp
 * interstitials, AdColony rewarded zones and Unity rewarded video. Awake publishes the instance
 * and records the start time. Start builds and preloads the AdMob interstitial and configures the
 * other SDKs, and the show methods expect it to have run. Interstitial and rewarded requests pick
 * a first network by a weighted random draw from server-provided shares, then fall back to the
 * other network when the first has nothing ready. Rewarded results from AdColony and Unity both
 * end in the same SignalRewardedAdFinished dispatch.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using GoogleMobileAds.Api;
using UnityEngine;
using System;
using Assets.Main.src.app.model.server;
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.components
{
    public class AdsHelper : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so other code reaches this component statically; it stays null until
        /// an instance has awoken, and a later instance replaces an earlier one.
        /// </summary>
        public static AdsHelper Instance;

        private InterstitialAd _admobInterestial = null;
        private BannerView m_Banner;
        /// <summary>
        /// Time.time at Awake. The banner start delay is measured from this value, while the
        /// interstitial start delay compares Time.time directly.
        /// </summary>
        private float m_InitTime = 0;

        /// <summary>
        /// Position keys for ShowInterestialOnPosition, each selecting its own cooldown value from
        /// the server ads config. A string not matching any of them skips the cooldown check
        /// entirely.
        /// </summary>
        public const string POSITION_INTERESTIAL_BASIC = "POSITION_INTERESTIAL_BASIC";
        public const string POSITION_INTERESTIAL_BACKBUTTON = "POSITION_INTERESTIAL_BACKBUTTON";
        public const string POSITION_INTERESTIAL_EXIT_GAME = "POSITION_INTERESTIAL_EXIT_GAME";

        /// <summary>
        /// All three positions pass this one key to Randomizer, and ShowInterestialWithShare
        /// removes it when neither network showed an ad.
        /// </summary>
        private const string INTERESTIAL_SANCE_IN_TIME_ID = "interestial";
        
        /// <summary>
        /// Dispatched on a successful AdColony V4VC result or a finished Unity video. Skipped or
        /// failed Unity videos dispatch nothing.
        /// </summary>
        public Signal SignalRewardedAdFinished = new Signal();

        void Awake()
        {
            Instance = this;

            m_InitTime = Time.time;
        }
        // Use this for initialization
        void Start()
        {           
            //AdMob interestial
            _admobInterestial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
            // Subscribed before the first load, so closing a shown ad triggers
            // HandleInterstitialClosed and a reload for the next show.
            _admobInterestial.OnAdClosed += HandleInterstitialClosed;
            LoadAdMobInterestial();

            //StartApp interestial
            StartApp.StartAppWrapper.init();
            // Preloads a StartApp ad. ShowStartAppInterestialIsLoaded requests another after every
            // show attempt.
            StartApp.StartAppWrapper.loadAd();

            //AdColony
            AdColony.OnVideoFinished = OnVideoFinished;
            // Only this result callback drives the reward, because OnVideoFinished has an empty
            // body.
            AdColony.OnV4VCResult = OnV4VCResult;
            // Registers the four zone ids that the IsAdColonyVideoNLoaded checks and
            // ShowRandomAdcolonyZone later query; a zone missing here cannot report ready.
            AdColony.Configure("version:" + SettingsConstats.APP_VERSION + ",store:google", "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID_1", "YOUR_ADCOLONY_ZONE_ID_2", "YOUR_ADCOLONY_ZONE_ID_3", "YOUR_ADCOLONY_ZONE_ID_4" });

            //AppTracker
            AppTrackerUnitySDK.AppTrackerAndroid.startSession("YOUR_APPTRACKER_API_KEY", true);
            AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("inapp");
        }

        //AdColony
        public bool IsAdColonyVideo1Loaded()
        {
            // Each of these four checks asks AdColony whether a V4VC video is ready in one of the
            // configured zones.
            return AdColony.IsV4VCAvailable("YOUR_ADCOLONY_ZONE_ID_1");
        }
        public bool IsAdColonyVideo2Loaded()
        {
            return AdColony.IsV4VCAvailable("YOUR_ADCOLONY_ZONE_ID_2");
        }
        public bool IsAdColonyVideo3Loaded()
        {
            return AdColony.IsV4VCAvailable("YOUR_ADCOLONY_ZONE_ID_3");
        }
        public bool IsAdColonyVideo4Loaded()
        {
            return AdColony.IsV4VCAvailable("YOUR_ADCOLONY_ZONE_ID_4");
        }

        /// <summary>
        /// Shows one AdColony video if any zone is ready and returns whether it did; callers use
        /// false to fall back to Unity video.
        /// </summary>
        public bool ShowAdColonyVideoIsLoaded()
        {
            return ShowRandomAdcolonyZone();
        }

        /// <summary>
        /// Picks a random starting zone and walks the four zones in cyclic order from it, so a
        /// ready zone is still used whichever draw comes up. Example: a draw of 2 checks zones 3,
        /// 4, 1, 2 in that order and shows the first one that is ready.
        /// </summary>
        private bool ShowRandomAdcolonyZone()
        {
            // The int overload excludes the upper bound, so the draw is 0 to 3, one case per zone.
            int startZone = UnityEngine.Random.Range(0, 4);

            switch (startZone)
            {
                case 0:
                    if (IsAdColonyVideo1Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_1");
                        return true;
                    }
                    else if (IsAdColonyVideo2Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_2");
                        return true;
                    }
                    else if (IsAdColonyVideo3Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_3");
                        return true;
                    }
                    else if (IsAdColonyVideo4Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_4");
                        return true;
                    }
                    break;
                case 1:
                    if (IsAdColonyVideo2Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_2");
                        return true;
                    }
                    else if (IsAdColonyVideo3Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_3");
                        return true;
                    }
                    else if (IsAdColonyVideo4Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_4");
                        return true;
                    }
                    else if (IsAdColonyVideo1Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_1");
                        return true;
                    }
                    break;
                case 2:
                    if (IsAdColonyVideo3Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_3");
                        return true;
                    }
                    else if (IsAdColonyVideo4Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_4");
                        return true;
                    }
                    else if (IsAdColonyVideo1Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_1");
                        return true;
                    }
                    else if (IsAdColonyVideo2Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_2");
                        return true;
                    }
                    break;
                case 3:
                    if (IsAdColonyVideo4Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_4");
                        return true;
                    }
                    else if (IsAdColonyVideo1Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_1");
                        return true;
                    }
                    else if (IsAdColonyVideo2Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_2");
                        return true;
                    }
                    else if (IsAdColonyVideo3Loaded())
                    {
                        AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID_3");
                        return true;
                    }
                    break;
            }

            // Reached only when all four checks in the chosen case report not ready.
            return false;
        }

        private void OnVideoFinished(bool ad_was_shown)
        {
        }
        /// <summary>
        /// Only success is acted on. The reward name and amount are dropped, so listeners of the
        /// signal get no zone or amount information.
        /// </summary>
        private void OnV4VCResult(bool success, string name, int amount)
        {

            if (success)
            {
                SignalRewardedAdFinished.Dispatch();
            }
        }
        //AdMob
        void HandleInterstitialClosed(object sender, EventArgs e)
        {
            // Reloads after a close so the next ShowAdMobInterestialIsLoaded finds a ready ad;
            // skipped when an ad is already loaded.
            if (!_admobInterestial.IsLoaded())
            {
                LoadAdMobInterestial();
            }
        }
        private AdRequest CreateAdRequest()
        {
            // A plain request with no test device, unlike the one built in RequestBanner.
            return new AdRequest.Builder().Build();
        }


        //ALL METHODS

        public void ShowRewardedVideoWithShare()
        {
            // Weighted draw over both shares. With a Unity share of 3 and an AdColony share of 1,
            // randSize is 4: results 0 to 2 (three in four) try Unity first and 3 tries AdColony
            // first.
            int randSize = ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.VideoUnityShare + ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.VideoAdColonyShare;
            int result = UnityEngine.Random.Range(0, randSize);

            if (result < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.VideoUnityShare)
            {
                // Falls back to the other network when the preferred one has no video ready. If
                // both fail, nothing is shown and no signal fires.
                if (!ShowUnityRewardedAdIsLoaded())
                {
                    ShowAdColonyVideoIsLoaded();
                }
            }
            else if (result >= ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.VideoUnityShare)
            {
                if (!ShowAdColonyVideoIsLoaded())
                {
                    ShowUnityRewardedAdIsLoaded();
                }
            }
        }
        //POSITION_INTERESTIAL_BASIC, POSITION_INTERESTIAL_BACKBUTTON, POSITION_INTERESTIAL_EXIT_GAME
        public void ShowInterestialOnPosition(string position = POSITION_INTERESTIAL_BASIC)
        {
            // Owning any product disables interstitials entirely.
            if (GameModel.Instance._GameState.ProductOwnedIdList.Count > 0)
            {
                return;
            }
            // No interstitials before the configured session number.
            if (GameModel.Instance._GameState.SessionCounter < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.StartFromSession)
            {
                return;
            }
            // Time.time counts from app start, so this delay is not offset by m_InitTime as the
            // banner delay is.
            if (Time.time < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.DelayOnStart)
            {
                return;
            }

            // Each position applies its own delay to the shared key, and a false SanceInTime
            // result cancels the show. A position outside these three cases goes straight to
            // ShowInterestialWithShare.
            switch (position)
            {
                case POSITION_INTERESTIAL_BASIC:
                    if (!Randomizer.Instance().SanceInTime(INTERESTIAL_SANCE_IN_TIME_ID, ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialDelay, 1))
                    {
                        return;
                    }
                    break;

                case POSITION_INTERESTIAL_BACKBUTTON:
                    if (!Randomizer.Instance().SanceInTime(INTERESTIAL_SANCE_IN_TIME_ID, ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialBackButonDelay, 1))
                    {
                        return;
                    }
                    break;

                case POSITION_INTERESTIAL_EXIT_GAME:
                    if (!Randomizer.Instance().SanceInTime(INTERESTIAL_SANCE_IN_TIME_ID, ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialExitDelay, 1))
                    {
                        return;
                    }
                    break;
            }

            ShowInterestialWithShare();
        }
        private void ShowInterestialWithShare()
        {
            // Same weighted choice as rewarded video, with the AdMob share as the lower band.
            int randSize = ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialAdmobShare + ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialStartupShare;

            if (randSize <= 0)
            {
                // When both shares are zero the range becomes 0 to 1, so the result is 0. Because
                // 0 is not below an AdMob share of 0, StartApp is then tried first.
                randSize = 1;
            }

            int result = UnityEngine.Random.Range(0, randSize);

            if (GameModel.Instance._GameState.CurrentLevel.LevelID <= 15)
            {
                // For level 15 and below the draw is forced to 1. AdMob goes first only if its
                // share is above 1; otherwise StartApp does.
                result = 1;
            }

            string sessionPar = "session";
            string sessionAll = "all sessions";
            // Sessions above 20 all share one analytics label.
            if (GameModel.Instance._GameState.SessionCounter <= 20)
            {
                sessionPar += " : " + GameModel.Instance._GameState.SessionCounter.ToString();
            }
            else
            {
                sessionPar += " :  > 20";
            }
            string category = "ADS - interestial";
            string internetAdd = "";
            // Appended to no-ad events so that offline misses are labelled separately in
            // analytics.
            if (!InternetChecker.Instance.IsInternetAvailable)
            {
                internetAdd = " - offline";
            }

            //admob or startapp
            if (result < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialAdmobShare)
            {
                //admob
                if (!ShowAdMobInterestialIsLoaded())
                {
                    // Per-network misses are logged under the all-sessions label. Only the final
                    // outcome, shown or no ad at all, is also logged under the per-session label.
                    MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "AdMob - nemam reklamu" + internetAdd, 1);

                    // The fallback call both tries and shows, so true means the StartApp ad is
                    // already on screen.
                    if (!ShowStartAppInterestialIsLoaded())
                    {
                        // The shared cooldown entry is cleared only when no ad was shown from
                        // either network.
                        Randomizer.Instance().SanceInTimeRemove(INTERESTIAL_SANCE_IN_TIME_ID);
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionPar, "nemam reklamu" + internetAdd, 1);
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "StarApp - nemam reklamu" + internetAdd, 1);
                    }
                    else
                    {
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionPar, "StarApp - show", 1);
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "StarApp - show", 1);
                        return;
                    }
                }
                else
                {
                    MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionPar, "AdMob - show", 1);
                    MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "AdMob - show", 1);
                    return;
                }
            }
            else if (result >= ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialAdmobShare)
            {
                //startapp
                if (!ShowStartAppInterestialIsLoaded())
                {
                    // Mirror of the AdMob-first branch with the network order swapped and the same
                    // logging pattern.
                    MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "StarApp - nemam reklamu" + internetAdd, 1);

                    if (!ShowAdMobInterestialIsLoaded())
                    {
                        Randomizer.Instance().SanceInTimeRemove(INTERESTIAL_SANCE_IN_TIME_ID);
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionPar, "nemam reklamu" + internetAdd, 1);
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "AdMob - nemam reklamu" + internetAdd, 1);
                    }
                    else
                    {
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionPar, "AdMob - show", 1);
                        MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "AdMob - show", 1);
                        return;
                    }
                }
                else
                {
                    MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionPar, "StarApp - show", 1);
                    MainContext.Instance.GoogleAnalyticsV3.LogEvent(category, sessionAll, "StarApp - show", 1);
                    return;
                }
            }
            return;
        }

        //StartApp
        public bool ShowStartAppInterestialIsLoaded()
        {
            // The show result is taken before loadAd, so a new StartApp ad is requested after
            // every attempt, whether it showed or not.
            bool status = StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
            return status;
        }
        //AdMob
        public bool ShowAdMobInterestialIsLoaded()
        {
            // A null ad is rebuilt, re-subscribed and loaded. The call still returns false,
            // because the ad it just requested is not loaded yet.
            if (_admobInterestial == null)
            {
                _admobInterestial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
                _admobInterestial.OnAdClosed += HandleInterstitialClosed;
                LoadAdMobInterestial();
                return false;
            }
            else
            {
                // An unloaded ad starts a new load and reports false, so callers fall back to the
                // other network.
                if (!_admobInterestial.IsLoaded())
                {
                    LoadAdMobInterestial();
                    return false;
                }
                else
                {
                    _admobInterestial.Show();
                    return true;
                }
            }
        }
        public void LoadAdMobInterestial()
        {
            // Needs _admobInterestial to be non-null; Start and ShowAdMobInterestialIsLoaded
            // create it before calling this.
            _admobInterestial.LoadAd(this.CreateAdRequest());
        }

        //Banners
        public void ShowBanner()
        {
            // Bails out early, before any banner is created, when purchases, the new-user setting,
            // the session threshold or the start delay rule banners out.
            if (!CanShowBanner())
            {
                return;
            }

            TryToInitBanner();

            // Random.value is in 0 to 1, so roughly one call in ten also requests a fresh ad;
            // otherwise the existing banner is reshown as loaded.
            if (UnityEngine.Random.value >= 0.9f)
            {
                RequestBanner();
            }

            m_Banner.Show();
        }
        /// <summary>
        /// Creates the banner once, until DestroyBanner clears it. About nine in ten get the IAB
        /// size and the rest a smart banner, and that choice then fixes what BannerSize reports.
        /// </summary>
        private void TryToInitBanner()
        {
            if (m_Banner != null)
            {
                return;
            }

            if (UnityEngine.Random.value >= 0.1f)
            {
                m_Banner = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.IABBanner, AdPosition.BottomRight);
            }
            else
            {
                m_Banner = new BannerView("YOUR_ADMOB_SMART_BANNER_UNIT_ID", AdSize.SmartBanner, AdPosition.BottomRight);
            }
            RequestBanner();
        }
        /// <summary>
        /// Returns the banner's height in pixels so layouts can reserve space. The density scale is
        /// dpi/160 rounded to a whole number. For example, at 480 dpi a smart banner on a 2000 px
        /// screen gives 50 × 3 = 150. This call also creates the banner if it does not exist yet.
        /// </summary>
        public int BannerSize()
        {
            TryToInitBanner();

            if (m_Banner.Size().IsSmartBanner)
            {
                // Smart banner heights step with screen height in density units: up to 400 gives
                // 32, up to 720 gives 50 and anything taller gives 90, each multiplied by the
                // scale.
                if (Screen.height <= 400 * Mathf.RoundToInt(Screen.dpi / 160f))
                {
                    return 32 * Mathf.RoundToInt(Screen.dpi / 160f);
                }
                else if (Screen.height <= 720 * Mathf.RoundToInt(Screen.dpi / 160f))
                {
                    return 50 * Mathf.RoundToInt(Screen.dpi / 160f);
                }
                else
                {
                    return 90 * Mathf.RoundToInt(Screen.dpi / 160f);
                }
            }
            else
            {
                // The IAB banner reports a fixed 60 before scaling.
                return 60 * Mathf.RoundToInt(Screen.dpi / 160f);
            }
        }

        /// <summary>
        /// True only when the banner is enabled and outside the save zone. ShowBanner checks this
        /// before any banner is built or shown.
        /// </summary>
        public bool CanShowBanner()
        {
            if (!IsBannerEnabled())
            {
                return false;
            }

            if (IsBannerSaveZone())
            {
                return false;
            }

            return true;
        }
        public bool IsBannerSaveZone()
        {
            // Banners use their own session threshold, separate from StartFromSession for
            // interstitials.
            if (GameModel.Instance._GameState.SessionCounter < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.StartFromSessionBanner)
            {
                return true;
            }

            // The delay counts from Awake, via m_InitTime.
            if (Time.time < m_InitTime + ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.DelayOnStartBanner)
            {
                return true;
            }

            return false;
        }
        public bool IsBannerEnabled()
        {
            if (GameModel.Instance._GameState.ProductOwnedIdList.Count > 0)
            {
                return false;
            }

            // When the server limits banners to new users, only users carrying the new-user tag
            // see them.
            if (ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.OnlyNewUsertBanner)
            {
				if (!GameModel.Instance._GameState.NewUserTagForBanner) 
				{
                    return false;
                }
            }

            return true;
        }
        //Hide banner without destroying it
        public void HideBanner()
        {
            // Keeps the loaded ad, so a later ShowBanner can reshow it without a new request.
            if(m_Banner != null)
            {
                m_Banner.Hide();
            }
        }
        //Destroy banner, so a new one gets created
        public void DestroyBanner()
        {
            if (m_Banner != null)
            {
                m_Banner.Destroy();
                // Clearing the field lets TryToInitBanner make a new banner next time, possibly of
                // the other size.
                m_Banner = null;
            }
        }
        private void RequestBanner()
        {
            // Banner requests register a test device, unlike the interstitial request from
            // CreateAdRequest.
            AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
            m_Banner.LoadAd(request);
        }
        //Unity advertisement
        public bool IsUnityVideoReady()
        {
            return UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo");
        }

        public bool ShowUnityRewardedAdIsLoaded()
        {
            // Show is attempted only when the placement is ready. The outcome arrives later in
            // HandleShowResult, not in this return value.
            if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {
                var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
                UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);

                return true;
            }
            else
            {
                return false;
            }
        }

        private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
        {
            // Only a finished video grants the reward; skipped and failed results do nothing.
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    SignalRewardedAdFinished.Dispatch();

                    break;

                case UnityEngine.Advertisements.ShowResult.Skipped:

                    break;
                case UnityEngine.Advertisements.ShowResult.Failed:


                    break;
            }
        }
    }
}
