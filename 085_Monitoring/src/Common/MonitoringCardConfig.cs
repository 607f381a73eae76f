using System.Collections.Generic;

namespace Monitoring.Common
{
    /// <summary>Monitoring settings of a screen's cards: hardware monitoring, smart modules and the parameter table.</summary>
    public class MonitoringCardConfig
    {
        public bool MonitoringEnable { get; set; }

        public bool SmartModuleEnable { get; set; }

        public List<ParameterMonitoringConfig> ParameterConfigTable { get; set; }
    }
}
