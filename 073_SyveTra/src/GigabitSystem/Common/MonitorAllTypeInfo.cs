using System.Collections.Generic;
using Nova.Monitoring.Common;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Which kinds of monitoring the monitor program refreshed (the panel lists only these).</summary>
    public class MonitorAllTypeInfo
    {
        public List<MonitorDisplayType> RefreshTypes { get; set; } = new List<MonitorDisplayType>();
    }
}
