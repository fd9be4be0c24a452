using System;
using System.IO;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.server;
using UnityEngine;
using Xunit;

// The game's models and the stand-ins are static, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a new game state, server config and scene, awakened at time 0 with every ad network filled,
// and reads what the scene prints.
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter m_Out = Console.Out;
    private readonly StringWriter m_Printed = new StringWriter();
    protected readonly GameState State;
    protected readonly ServerAdsConfig Config;

    protected SceneTest()
    {
        Console.SetOut(m_Printed);
        GameModel.Instance = new GameModel();
        ServerModel.Instance = new ServerModel();
        State = GameModel.Instance._GameState;
        Config = ServerModel.Instance.CurrentServerConfig.ServerAdsConfig;
        GoogleMobileAds.Api.InterstitialAd.NoFill = false;
        StartApp.StartAppWrapper.NoFill = false;
        AdColony.NoFill = false;
        UnityEngine.Advertisements.Advertisement.NoFill = false;
        Randomizer.Instance().SanceInTimeRemove("interestial");
        Time.time = 0;
        Program.BuildScene();
        Program.SendToScene("Awake");
    }

    // What was printed since the last call.
    protected string Printed()
    {
        string printed = m_Printed.ToString();
        m_Printed.GetStringBuilder().Clear();
        return printed;
    }

    public void Dispose()
    {
        Console.SetOut(m_Out);
    }
}
