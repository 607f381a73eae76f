using Nova.Monitoring.Common;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>One fault or alarm count of a screen, as the monitor program reports it.</summary>
    public class MonitorErrInfo
    {
        /// <summary>Screen the entry belongs to.</summary>
        public string DisplayName { get; set; }

        /// <summary>View of the monitor program that shows the entry (its number is handed back on a click).</summary>
        public MonitorDisplayType Type { get; set; }

        /// <summary>Name of the monitored item, as the monitor program words it.</summary>
        public string TypeName { get; set; }

        /// <summary>Number of faulty or alarming items.</summary>
        public int Count { get; set; }
    }
}
