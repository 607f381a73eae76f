using System;
using Nova.Lct.Framework.Common.Config;
using SyveTra.GigabitSystem.Log;

namespace CloudBuryPointManager
{
    /// <summary>Settings of the usage reports kept in the program's .exe.config (e.g. FirstLaunch).</summary>
    public static class ShenceDataHelper
    {
        /// <summary>Stores the setting; false (logged) when the configuration cannot be written.</summary>
        public static bool SetConfigValue(string key, string value)
        {
            try
            {
                Config.SetSetting(key, value);
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("ShenceDataHelper.SetConfigValue " + key + ": " + ex.Message);
                return false;
            }
        }
    }
}
