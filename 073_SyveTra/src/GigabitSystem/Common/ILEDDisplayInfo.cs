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

        /// <summary>Size of the box from the top-left corner to the far edges of every place, empty places included.</summary>
        Size GetScreenSize();

        /// <summary>Size of the box around the cabinets only (empty places, sender byte.MaxValue, left out).</summary>
        Size GetScreenSizeNoBlank();

        /// <summary>Index of the first place in chain order (sb = that place), or -1 when there is none.</summary>
        int GetFirstScanBoardInList(out ScanBoardRegionInfo sb);

        /// <summary>Index of the place after index (sb = that place), or -1 after the last.</summary>
        int GetNextScanBoardInList(int index, out ScanBoardRegionInfo sb);

        /// <summary>Identity of the screen, kept across reloads so a restored configuration is matched to the screen on site.</summary>
        string UUID { get; set; }

        /// <summary>Virtual-pixel mode of the screen's modules (VirtualModeType.None for real pixels).</summary>
        VirtualModeType VirtualMode { get; set; }
    }
}
