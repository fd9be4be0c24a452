namespace Assets.Main.src.app.model.server
{
    /// <summary>
    /// Holds the config that the game's server sends.
    /// </summary>
    public class ServerModel
    {
        public static ServerModel Instance = new ServerModel();

        public ServerConfig CurrentServerConfig = new ServerConfig();
    }

    public class ServerConfig
    {
        public ServerAdsConfig ServerAdsConfig = new ServerAdsConfig();
    }

    public class ServerAdsConfig
    {
        // Relative weights for picking the network that is tried first.
        public int VideoUnityShare;
        public int VideoAdColonyShare;
        public int InterestialAdmobShare;
        public int InterestialStartupShare;

        public int StartFromSession;
        public int StartFromSessionBanner;

        // Seconds
        public float DelayOnStart;
        public float DelayOnStartBanner;
        public float InterestialDelay;
        public float InterestialBackButonDelay;
        public float InterestialExitDelay;

        public bool OnlyNewUsertBanner;
    }
}
