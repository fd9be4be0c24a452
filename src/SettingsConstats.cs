/*
 * Holds the app version string as a compile-time constant.
 */
namespace Assets.Main.src.app.model
{
    public static class SettingsConstats
    {
        public const string APP_VERSION = "1.0";
    }
}
