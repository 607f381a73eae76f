namespace SyveTra.GigabitSystem.MonitorClientManager
{
    /// <summary>How often and how persistently the device collects monitoring data.</summary>
    public class AcquisitionConfigInfo
    {
        /// <summary>Seconds between two collections.</summary>
        public int DataPeriod { get; set; }

        public bool IsAutoRefresh { get; set; }

        public int RetryCount { get; set; }
    }
}
