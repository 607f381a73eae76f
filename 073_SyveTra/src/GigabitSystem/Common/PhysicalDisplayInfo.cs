using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// One physical display: the screens it is made of, by port, and how they are combined.
    /// </summary>
    public class PhysicalDisplayInfo
    {
        /// <summary>The screens of each port (key: port name), in configuration order.</summary>
        public Dictionary<string, List<ILEDDisplayInfo>> LedInfoDic { get; set; } = new Dictionary<string, List<ILEDDisplayInfo>>();

        /// <summary>For each port, the configured screen index of each entry of <see cref="LedInfoDic"/>.</summary>
        public Dictionary<string, List<int>> CurConfigLedInfoIndexDic { get; set; } = new Dictionary<string, List<int>>();

        /// <summary>How the screens are combined; null for a display of one screen.</summary>
        public SupperDisplayInfo ScreenCombineInfo { get; set; }

        /// <summary>Name the user gave the combined (physical) screen; empty when none.</summary>
        public string PhysicalScreenName { get; set; }
    }
}
