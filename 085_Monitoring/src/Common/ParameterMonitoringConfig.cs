using System.Collections.Generic;

namespace Monitoring.Common
{
    /// <summary>How one parameter (temperature, voltage, fan…) of the cards is monitored.</summary>
    public class ParameterMonitoringConfig
    {
        /// <summary>Parameter kind, as the monitor program numbers it.</summary>
        public int Type { get; set; }

        public int ConfigMode { get; set; }

        public bool MonitoringEnable { get; set; }

        public int GeneralExtendedConfig { get; set; }

        public int ReservedConfig { get; set; }

        public List<ParameterExtendedConfig> ExtendedConfig { get; set; }
    }
}
