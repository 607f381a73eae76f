using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.SystemConfig
{
    /// <summary>
    /// Shared state of the PingBoss (cloud) windows: the proxy they use to change the device's
    /// settings (its on/off schedule), and the language the main window shows.
    /// </summary>
    public static class PingBossHelper
    {
        /// <summary>The main window's device-service proxy; null until it has one.</summary>
        public static LCTServerMessageProxy DeviceProxy { get; set; }

        /// <summary>The culture folder name (under Lang) the cloud windows take their texts from.</summary>
        public static string LanguageFlag { get; private set; } = "zh-CN";

        /// <summary>Follows the main window's language; an empty flag keeps the current one.</summary>
        public static void UpdateLanguage(string langFlag)
        {
            if (!string.IsNullOrEmpty(langFlag))
            {
                LanguageFlag = langFlag;
            }
        }
    }
}
