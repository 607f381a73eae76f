using System;
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Builds the physical displays from the screens configured on each port and the combined
    /// (super) displays of the configuration file: the screens of one combined display make one
    /// physical display; every screen that no combined display holds is a physical display alone.
    /// </summary>
    public static class ConstructPhysicalDisplaynInfo
    {
        /// <summary>
        /// commPortLedDisplayDic: the screens of each port; supperDisplayList: the combined
        /// displays, whose screens name their sending card by port name or by its serial number;
        /// commPortSNDic: the serial number of the sending card on each port. A combined display
        /// none of whose screens is configured now is left out.
        /// </summary>
        public static List<PhysicalDisplayInfo> ConstructPhysicalDisplay(Dictionary<string, List<ILEDDisplayInfo>> commPortLedDisplayDic,
            List<SupperDisplayInfo> supperDisplayList, Dictionary<string, string> commPortSNDic)
        {
            List<PhysicalDisplayInfo> result = new List<PhysicalDisplayInfo>();
            if (commPortLedDisplayDic == null)
            {
                return result;
            }
            HashSet<string> used = new HashSet<string>();
            if (supperDisplayList != null)
            {
                foreach (SupperDisplayInfo super in supperDisplayList)
                {
                    if (super == null || super.LedScreenInfoList == null)
                    {
                        continue;
                    }
                    PhysicalDisplayInfo physical = new PhysicalDisplayInfo { ScreenCombineInfo = super, PhysicalScreenName = string.Empty };
                    foreach (OneScreenInfoOfSupperDisplay one in super.LedScreenInfoList)
                    {
                        string port = one == null ? null : FindPort(one.CommPortName, commPortLedDisplayDic, commPortSNDic);
                        if (port == null || one.ScreenIndex < 0 || one.ScreenIndex >= commPortLedDisplayDic[port].Count
                            || !used.Add(port + "#" + one.ScreenIndex))
                        {
                            continue;
                        }
                        Add(physical, port, commPortLedDisplayDic[port][one.ScreenIndex], one.ScreenIndex);
                    }
                    if (physical.LedInfoDic.Count > 0)
                    {
                        result.Add(physical);
                    }
                }
            }
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in commPortLedDisplayDic)
            {
                if (port.Value == null)
                {
                    continue;
                }
                for (int i = 0; i < port.Value.Count; i++)
                {
                    if (used.Contains(port.Key + "#" + i))
                    {
                        continue;
                    }
                    PhysicalDisplayInfo single = new PhysicalDisplayInfo { PhysicalScreenName = string.Empty };
                    Add(single, port.Key, port.Value[i], i);
                    result.Add(single);
                }
            }
            return result;
        }

        private static void Add(PhysicalDisplayInfo physical, string port, ILEDDisplayInfo screen, int index)
        {
            if (!physical.LedInfoDic.ContainsKey(port))
            {
                physical.LedInfoDic.Add(port, new List<ILEDDisplayInfo>());
                physical.CurConfigLedInfoIndexDic.Add(port, new List<int>());
            }
            physical.LedInfoDic[port].Add(screen);
            physical.CurConfigLedInfoIndexDic[port].Add(index);
        }

        /// <summary>The port a combined display's screen names, directly or by the serial number of its sending card; null when none is configured.</summary>
        private static string FindPort(string name, Dictionary<string, List<ILEDDisplayInfo>> commPortLedDisplayDic, Dictionary<string, string> commPortSNDic)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (commPortLedDisplayDic.ContainsKey(name))
            {
                return name;
            }
            if (commPortSNDic != null)
            {
                foreach (KeyValuePair<string, string> portSN in commPortSNDic)
                {
                    if (string.Equals(portSN.Value, name, StringComparison.OrdinalIgnoreCase) && commPortLedDisplayDic.ContainsKey(portSN.Key))
                    {
                        return portSN.Key;
                    }
                }
            }
            return null;
        }
    }
}
