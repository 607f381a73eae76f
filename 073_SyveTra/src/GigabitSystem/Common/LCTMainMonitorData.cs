using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The monitoring summary the monitor program sends to the main window (JSON through
    /// MonitorClient.GetErrorMonitorDataEvent), shown in the UC_ErrInfo panel.
    /// RefreshTypeInfo and ValidInfo arrive untyped and are read as MonitorAllTypeInfo and
    /// MonitorIsValidInfo by the receiver.
    /// </summary>
    public class LCTMainMonitorData
    {
        public List<MonitorErrInfo> FaultMonitorInfos { get; set; }

        public List<MonitorErrInfo> AlarmMonitorInfos { get; set; }

        public object RefreshTypeInfo { get; set; }

        public object ValidInfo { get; set; }

        /// <summary>Sending-card redundancy state per port name: true when the backup is in use.</summary>
        public Dictionary<string, bool> RedundantStateInfoDic { get; set; }
    }
}
