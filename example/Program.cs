// Plays Unity's part for the game's scripts: builds the scene, sends Awake, Start and Update as the engine
// does, forwards a click and calls AdsHelper as the game's screens do.
using System;
using Assets.Main.src.app;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.screens.dailyBonus;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Acts as the engine host for both the example run and the tests, which rebuild and drive the same
/// static scene through BuildScene and SendToScene.
/// </summary>
public static class Program
{
    public static AdsHelper Ads;
    public static BonusButtonScript BonusButton;
    public static GameObject DailyBonusPopup;

    private static MonoBehaviour[] m_Scene;

    // The objects of the game's scene.
    public static void BuildScene()
    {
        // ScreenHolder.ShowScreen opens a screen only when its name equals the requested one
        // exactly, so this name must match the request; starting inactive lets activeSelf show
        // whether the click opened it.
        DailyBonusPopup = new GameObject("DailyBonusEndlesPopup");
        DailyBonusPopup.SetActive(false);
        Ads = new AdsHelper();
        BonusButton = new BonusButtonScript { BonusButton = new Button(), TimerText = new Text() };
        // SendToScene walks this array in order, so each message reaches these components in this
        // order; Main sends Awake to all of them before Start reaches any.
        m_Scene = new MonoBehaviour[]
        {
            new MainContext { GoogleAnalyticsV3 = new GoogleAnalyticsV3() },
            new SoundModel { ButtonClick = new AudioClip { name = "ButtonClick" } },
            new ScreenHolder { Screens = new[] { DailyBonusPopup } },
            new BonusControllerScript(),
            Ads,
            BonusButton
        };
    }

    public static void SendToScene(string message)
    {
        foreach (MonoBehaviour component in m_Scene)
        {
            // The stub's SendMessage skips a component that has no method of that name.
            component.SendMessage(message);
        }
    }

    static void Main()
    {
        // What the device and the game's server would set.
        Screen.height = 1920;
        Screen.dpi = 480;
        // A reference into ServerModel.Instance, so these assignments change the shared config,
        // not a copy.
        ServerAdsConfig config = ServerModel.Instance.CurrentServerConfig.ServerAdsConfig;
        config.VideoUnityShare = 3;
        config.VideoAdColonyShare = 1;
        config.InterestialAdmobShare = 70;
        config.InterestialStartupShare = 30;
        config.StartFromSession = 2;
        config.StartFromSessionBanner = 2;
        config.DelayOnStart = 5;
        config.DelayOnStartBanner = 5;
        config.InterestialDelay = 60;
        config.InterestialBackButonDelay = 30;
        config.InterestialExitDelay = 0;
        GameState state = GameModel.Instance._GameState;
        state.SessionCounter = 3;
        state.CurrentLevel.LevelID = 20;
        // 90061.5 seconds is one day, one hour, one minute and 1.5 seconds; the tests expect the
        // timer text 01:01:01 for it.
        state.NextDailyBonusTime = DateTime.UtcNow.AddSeconds(90061.5);

        BuildScene();
        SendToScene("Awake");
        SendToScene("Start");
        // Ten frames of one second leave Time.time at 10, past the 5-second start delays counted
        // from Awake at time 0.
        for (int frame = 0; frame < 10; frame++)
        {
            Time.time += 1;
            SendToScene("Update");
        }
        Console.WriteLine("Bonus timer: " + BonusButton.TimerText.text);

        BonusButton.BonusButton.onClick.Invoke();
        Console.WriteLine("Daily bonus popup open: " + DailyBonusPopup.activeSelf);

        // The bonus is now due, for which the tests expect the timer text COLLECT.
        state.NextDailyBonusTime = DateTime.UtcNow;
        SendToScene("Update");
        Console.WriteLine("Bonus timer once due: " + BonusButton.TimerText.text);

        // All three calls happen at time 10 against one shared throttle, with the delays 60, 30
        // and 0 set above, as InterstitialGates checks; if the basic ad shows, the back-button
        // call is refused and the exit call is not.
        foreach (string position in new[] { AdsHelper.POSITION_INTERESTIAL_BASIC, AdsHelper.POSITION_INTERESTIAL_BACKBUTTON, AdsHelper.POSITION_INTERESTIAL_EXIT_GAME })
        {
            Console.WriteLine("Interstitial at " + position + ":");
            Ads.ShowInterestialOnPosition(position);
        }

        // Runs once for each rewarded view reported as finished.
        Ads.SignalRewardedAdFinished.AddListener(() => Console.WriteLine("Reward given"));
        Console.WriteLine("AdColony zones ready: " + Ads.IsAdColonyVideo1Loaded() + ", " + Ads.IsAdColonyVideo2Loaded() + ", " + Ads.IsAdColonyVideo3Loaded() + ", " + Ads.IsAdColonyVideo4Loaded() + "; Unity video ready: " + Ads.IsUnityVideoReady());
        Ads.ShowRewardedVideoWithShare();

        Ads.ShowBanner();
        Console.WriteLine("Banner size: " + Ads.BannerSize());
        Ads.HideBanner();
        Ads.DestroyBanner();
    }
}
