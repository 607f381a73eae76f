using System;
using Nova.Lct.Framework.Common.Config;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The cloud switches of the program, read by Init from the settings: "EnablePingBossTotal"
    /// (the cloud service's menus at all) and "PingBossPrivatizationSwitch" (a private cloud
    /// deployment). Missing or unreadable settings are off.
    /// </summary>
    public static class SystemConfigHelper
    {
        public static bool EnablePingBossTotal { get; set; }

        public static bool PingBossPrivatizationSwitch { get; set; }

        public static void Init()
        {
            EnablePingBossTotal = Read("EnablePingBossTotal");
            PingBossPrivatizationSwitch = Read("PingBossPrivatizationSwitch");
        }

        private static bool Read(string key)
        {
            try
            {
                return bool.TryParse(Config.GetSetting(key), out bool value) && value;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
