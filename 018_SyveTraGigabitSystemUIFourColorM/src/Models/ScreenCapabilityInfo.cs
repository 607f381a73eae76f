/*
 * Describes one selectable screen: port, index, name, four-color support, first scan board and
 * physical display. It counts as combined only when its physical display has combine info with at
 * least one screen.
 */
using SyveTra.GigabitSystem.Common;
using LCT.Utils.Models;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    public class ScreenCapabilityInfo
    {
        public string PortName { get; set; }
        public int ScreenIndex { get; set; }
        public string DisplayName { get; set; }
        public bool SupportsFourColor { get; set; }
        public ScanBoardPositionNew FirstScanBoard { get; set; }
        public PhysicalDisplayInfo PhysicalDisplay { get; set; }

        /// <summary>True if this screen is a combined screen (multi-port).</summary>
        public bool IsCombined => PhysicalDisplay != null
            && PhysicalDisplay.ScreenCombineInfo != null
            && PhysicalDisplay.ScreenCombineInfo.ScreenCount > 0;

        public bool IsComplex { get; set; }

        /// <summary>
        /// Four-color label when SupportsFourColor is true, three-color label otherwise.
        /// </summary>
        public string CapabilityText => SupportsFourColor ? "四色" : "三色";
    }
}
