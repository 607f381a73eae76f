namespace Nova.Lct.Framework.Common.Config
{
    /// <summary>
    /// Settings of the PingBoss cloud service (NovaiCare). PingBossShow decides whether the main
    /// window and the configuration-mode dialog offer the cloud entries; it is the app setting
    /// "PingBossShow" (true or 1 shows them) and shows them when the setting is absent.
    /// </summary>
    public class PingBossConfig
    {
        private static readonly PingBossConfig _instance = new PingBossConfig();

        private PingBossConfig()
        {
        }

        public static PingBossConfig GetInstance
        {
            get { return _instance; }
        }

        public bool PingBossShow
        {
            get
            {
                string value = Config.GetSetting("PingBossShow");
                if (string.IsNullOrEmpty(value))
                {
                    return true;
                }
                bool show;
                return bool.TryParse(value, out show) ? show : value.Trim() == "1";
            }
        }
    }
}
