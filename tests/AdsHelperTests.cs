/*
 * Tests the ads helper in a fresh SceneTest scene with every stub network filled, judging it by
 * the lines that the stubs and the analytics component print. Each test sends Start itself,
 * because the networks are set up there, and then steers the helper with NoFill flags, state and
 * config. Time.time is set by hand to move past the start delays and the shared interstitial
 * throttle.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using UnityEngine;
using Xunit;

public class AdsHelperTests : SceneTest
{
    /// <summary>
    /// Counts SignalRewardedAdFinished dispatches; xUnit builds a new test object for each test, so
    /// the count starts at zero every time.
    /// </summary>
    private int m_Rewards;

    public AdsHelperTests()
    {
        Program.Ads.SignalRewardedAdFinished.AddListener(() => m_Rewards++);
        // Every gate open, AdMob first.
        State.SessionCounter = 1;
        State.CurrentLevel.LevelID = 20;
        Config.StartFromSession = 1;
        Config.StartFromSessionBanner = 1;
        Config.DelayOnStart = 5;
        Config.DelayOnStartBanner = 5;
        Config.InterestialAdmobShare = 1;
        Config.VideoUnityShare = 1;
        Time.time = 10;
    }

    [Fact]
    public void StartLoadsEveryNetwork()
    {
        Assert.Same(Program.Ads, AdsHelper.Instance);
        Program.SendToScene("Start");

        string printed = Printed();
        Assert.Contains("StartApp initialised", printed);
        Assert.Contains("AppTracker session started", printed);
        Assert.Contains("AppTracker module cached: inapp", printed);
        Assert.True(Program.Ads.IsAdColonyVideo1Loaded() && Program.Ads.IsAdColonyVideo2Loaded() && Program.Ads.IsAdColonyVideo3Loaded() && Program.Ads.IsAdColonyVideo4Loaded());
        Assert.True(Program.Ads.ShowStartAppInterestialIsLoaded());
        // The close handler loads the next AdMob interstitial.
        Assert.True(Program.Ads.ShowAdMobInterestialIsLoaded());
        // Asked twice so that a second ad must be ready; the stub raises OnAdClosed inside Show.
        Assert.True(Program.Ads.ShowAdMobInterestialIsLoaded());
    }

    [Fact]
    public void RewardedVideoFinishedGivesTheReward()
    {
        Program.SendToScene("Start");
        // VideoUnityShare 1 against AdColony's default 0 puts Unity Ads first; the stub reports
        // Finished at once, which gives the one reward.
        Program.Ads.ShowRewardedVideoWithShare();

        Assert.Contains("Unity Ads video shown", Printed());
        Assert.Equal(1, m_Rewards);
    }

    [Fact]
    public void RewardedVideoFallsBackAndRewardsOnlySuccess()
    {
        // With Unity Ads unfilled, the call falls back to AdColony, whose stub reports a finished,
        // rewarded view.
        UnityEngine.Advertisements.Advertisement.NoFill = true;
        Program.SendToScene("Start");
        Assert.False(Program.Ads.IsUnityVideoReady());
        Program.Ads.ShowRewardedVideoWithShare();
        Assert.Contains("AdColony video shown", Printed());
        Assert.Equal(1, m_Rewards);

        // A failed AdColony result and Skipped or Failed Unity results must add no reward;
        // SendMessage reaches the non-public HandleShowResult and passes the result as its only
        // argument.
        AdColony.OnV4VCResult(false, "YOUR_ADCOLONY_ZONE_ID_1", 0);
        Program.Ads.SendMessage("HandleShowResult", UnityEngine.Advertisements.ShowResult.Skipped);
        Program.Ads.SendMessage("HandleShowResult", UnityEngine.Advertisements.ShowResult.Failed);
        Assert.Equal(1, m_Rewards);

        // AdColony first, with nothing loaded.
        Config.VideoUnityShare = 0;
        Config.VideoAdColonyShare = 1;
        AdColony.NoFill = true;
        UnityEngine.Advertisements.Advertisement.NoFill = false;
        // Running Start again reconfigures AdColony while NoFill is set, which leaves every zone
        // empty.
        Program.SendToScene("Start");
        Assert.False(Program.Ads.IsAdColonyVideo1Loaded());
        Program.Ads.ShowRewardedVideoWithShare();
        Assert.Contains("Unity Ads video shown", Printed());
        Assert.Equal(2, m_Rewards);

        UnityEngine.Advertisements.Advertisement.NoFill = true;
        Program.Ads.ShowRewardedVideoWithShare();
        Assert.Equal(2, m_Rewards);
    }

    [Fact]
    public void InterstitialShowsAndLogs()
    {
        Program.SendToScene("Start");
        Program.Ads.ShowInterestialOnPosition();

        string printed = Printed();
        Assert.Contains("AdMob interstitial shown", printed);
        // Each analytics line reads category, action, label and value; one show is logged under
        // the session count and again under all sessions.
        Assert.Contains("ADS - interestial | session : 1 | AdMob - show | 1", printed);
        Assert.Contains("ADS - interestial | all sessions | AdMob - show | 1", printed);
    }

    [Fact]
    public void InterstitialGates()
    {
        Program.SendToScene("Start");
        // Drops what Start printed, so the check below sees only the gated calls.
        Printed();
        // Each of the three calls is blocked by one gate alone: the remove_ads purchase, a session
        // count below StartFromSession, and time 4 before the 5-second start delay.
        State.ProductOwnedIdList.Add("remove_ads");
        Program.Ads.ShowInterestialOnPosition();
        State.ProductOwnedIdList.Clear();
        State.SessionCounter = 0;
        Program.Ads.ShowInterestialOnPosition();
        State.SessionCounter = 1;
        Time.time = 4;
        Program.Ads.ShowInterestialOnPosition();
        Assert.Equal("", Printed());

        // One throttle for all positions, each with its own interval.
        Config.InterestialDelay = 60;
        Config.InterestialBackButonDelay = 30;
        Config.InterestialExitDelay = 0;
        string[] positions = { AdsHelper.POSITION_INTERESTIAL_BASIC, AdsHelper.POSITION_INTERESTIAL_BACKBUTTON, AdsHelper.POSITION_INTERESTIAL_EXIT_GAME, AdsHelper.POSITION_INTERESTIAL_BACKBUTTON, AdsHelper.POSITION_INTERESTIAL_BASIC };
        float[] times = { 10, 20, 20, 50, 60 };
        // At 10 basic shows and stamps 10; at 20 the back button needs 30 seconds since 10 and is
        // refused; at 20 exit needs 0 and shows, stamping 20; at 50 the back button has its 30; at
        // 60 basic needs 60 since 50.
        bool[] shown = { true, false, true, true, false };
        for (int i = 0; i < positions.Length; i++)
        {
            Time.time = times[i];
            Program.Ads.ShowInterestialOnPosition(positions[i]);
            Assert.Equal(shown[i], Printed().Contains("interstitial shown"));
        }
    }

    [Fact]
    public void InterstitialFallsBackAndDropsTheThrottleWhenNothingShows()
    {
        // The stub's reachability follows the host's network, so the expected labels carry the
        // offline suffix when the host has none.
        string offline = InternetChecker.Instance.IsInternetAvailable ? "" : " - offline";
        GoogleMobileAds.Api.InterstitialAd.NoFill = true;
        State.SessionCounter = 21;
        Config.InterestialDelay = 60;
        Program.SendToScene("Start");
        Program.Ads.ShowInterestialOnPosition();
        string printed = Printed();
        Assert.Contains("all sessions | AdMob - nemam reklamu" + offline + " | 1", printed);
        Assert.Contains("session :  > 20 | StarApp - show | 1", printed);
        Assert.Contains("all sessions | StarApp - show | 1", printed);

        // StartApp first, then neither has an ad: the next call is not throttled.
        Time.time = 70;
        Config.InterestialAdmobShare = 0;
        Config.InterestialStartupShare = 1;
        StartApp.StartAppWrapper.NoFill = true;
        Program.Ads.ShowStartAppInterestialIsLoaded();
        Printed();
        // If a failed attempt stamped the throttle, the second pass at the same time 70 would
        // print nothing and fail.
        for (int i = 0; i < 2; i++)
        {
            Program.Ads.ShowInterestialOnPosition();
            printed = Printed();
            Assert.Contains("all sessions | StarApp - nemam reklamu" + offline + " | 1", printed);
            Assert.Contains("session :  > 20 | nemam reklamu" + offline + " | 1", printed);
            Assert.Contains("all sessions | AdMob - nemam reklamu" + offline + " | 1", printed);
        }
    }

    [Fact]
    public void InterstitialUpToLevel15TriesStartAppFirstWhenAdMobShareIsOne()
    {
        // InterestialDelay keeps its default of 0, so all twenty calls at time 10 pass the
        // throttle, and twenty tries make a stray AdMob pick likely to show.
        State.CurrentLevel.LevelID = 15;
        Config.InterestialStartupShare = 1;
        Program.SendToScene("Start");
        for (int i = 0; i < 20; i++)
        {
            Program.Ads.ShowInterestialOnPosition();
            Assert.Contains("StartApp interstitial shown", Printed());
        }
    }

    [Fact]
    public void BannerShowsHidesAndIsMadeAgainAfterDestroy()
    {
        Program.SendToScene("Start");
        Program.Ads.ShowBanner();
        string printed = Printed();
        Assert.Contains("AdMob banner loaded", printed);
        Assert.Contains("AdMob banner shown", printed);

        Program.Ads.HideBanner();
        Assert.Contains("AdMob banner hidden", Printed());
        Program.Ads.DestroyBanner();
        Assert.Contains("AdMob banner destroyed", Printed());
        Program.Ads.ShowBanner();
        printed = Printed();
        Assert.Contains("AdMob banner loaded", printed);
        Assert.Contains("AdMob banner shown", printed);
    }

    [Fact]
    public void BannerGates()
    {
        Program.SendToScene("Start");
        Printed();
        // Each ShowBanner here is blocked by one gate: the purchase, OnlyNewUsertBanner without
        // NewUserTagForBanner, then a session count below StartFromSessionBanner.
        State.ProductOwnedIdList.Add("remove_ads");
        Program.Ads.ShowBanner();
        State.ProductOwnedIdList.Clear();
        Config.OnlyNewUsertBanner = true;
        Program.Ads.ShowBanner();
        State.NewUserTagForBanner = true;
        State.SessionCounter = 0;
        Program.Ads.ShowBanner();
        State.SessionCounter = 1;
        // The delay counts from Awake.
        Time.time = 100;
        Program.Ads.SendMessage("Awake");
        // 104 is 4 seconds after this Awake, one short of DelayOnStartBanner; 105 meets it.
        Time.time = 104;
        Program.Ads.ShowBanner();
        Assert.Equal("", Printed());

        Time.time = 105;
        Program.Ads.ShowBanner();
        Assert.Contains("AdMob banner shown", Printed());
    }

    // Makes banners until one of the wanted kind comes up, and gives its size.
    private int NewBannerSize(bool smart)
    {
        for (int i = 0; i < 1000; i++)
        {
            // Destroying first makes BannerSize build a new banner; this Printed call drops the
            // destroy line so only BannerSize's output is checked, and 0 after 1000 tries fails
            // the asserts.
            Program.Ads.DestroyBanner();
            Printed();
            int size = Program.Ads.BannerSize();
            if (Printed().Contains("SMART") == smart)
            {
                return size;
            }
        }
        return 0;
    }

    [Fact]
    public void BannerSizeByKindAndScreenHeight()
    {
        // 400 dpi is a scale of 2.5, which Unity rounds to 2.
        Screen.dpi = 400;
        Screen.height = 800;
        Assert.Equal(120, NewBannerSize(false));
        Assert.Equal(64, NewBannerSize(true));
        // Reuses the smart banner made last, since nothing destroys it; 1440 and 1441 sit on
        // either side of the height at which its size steps from 100 to 180.
        Screen.height = 1440;
        Assert.Equal(100, Program.Ads.BannerSize());
        Screen.height = 1441;
        Assert.Equal(180, Program.Ads.BannerSize());
    }

    [Fact]
    public void SanceInTime()
    {
        Randomizer randomizer = Randomizer.Instance();
        // Starting at time 10: a is new and gets stamped; again at 10 it is within 10 seconds; b
        // is new; c has chance 0; at 20, 10 seconds have passed for a; after the remove, a counts
        // as new.
        Assert.True(randomizer.SanceInTime("a", 10, 1));
        Assert.False(randomizer.SanceInTime("a", 10, 1));
        Assert.True(randomizer.SanceInTime("b", 10, 1));
        Assert.False(randomizer.SanceInTime("c", 10, 0));
        Time.time = 20;
        Assert.True(randomizer.SanceInTime("a", 10, 1));
        randomizer.SanceInTimeRemove("a");
        Assert.True(randomizer.SanceInTime("a", 10, 1));
    }
}
