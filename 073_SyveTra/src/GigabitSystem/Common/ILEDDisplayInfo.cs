using System.Drawing;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>One LED screen driven by a sending card: its layout kind and its cabinets.</summary>
    public interface ILEDDisplayInfo
    {
        LEDDisplyType Type { get; }

        /// <summary>Number of cabinets (receiving cards) in the screen.</summary>
        int ScannerCount { get; }

        /// <summary>The cabinet at the given index, in chain order.</summary>
        ScanBoardRegionInfo this[int index] { get; }

        /// <summary>Top-left corner of the screen: the smallest X and Y of its cabinets.</summary>
        Point GetScreenPosition();
    }
}
