using Monitoring.Common;

namespace SyveTra.GigabitSystem.MonitorClientManager
{
    /// <summary>Hardware monitoring settings the monitor program asks to be sent to the device SN.</summary>
    public class HWConfigInfo
    {
        public string SN { get; set; }

        public MonitoringCardConfig MonitoringCardConfig { get; set; }
    }
}
