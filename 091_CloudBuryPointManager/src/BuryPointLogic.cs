using System.Collections.Generic;

namespace CloudBuryPointManager
{
    /// <summary>Reports of the closing of the cloud windows.</summary>
    public static class BuryPointLogic
    {
        /// <summary>Reports the fixed-configuration window's use ("lct_fixed_config").</summary>
        public static bool CloseFixedConfig(FixedConfig config)
        {
            return config != null && ShenceDataReport.GetInstance().DataReport("lct_fixed_config", new List<object> { config });
        }
    }
}
