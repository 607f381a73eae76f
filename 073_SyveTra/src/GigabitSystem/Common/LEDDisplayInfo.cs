/*
 * Keeps a screen's cabinets in one list in chain order and derives the screen's corner, size and a
 * walk over its places from that list. Null entries are skipped everywhere, while empty places
 * (sender byte.MaxValue) are skipped only by the corner and the no-blank size. Both sizes share
 * one bounding-box pass, and the first-place lookup is the next-place scan started at -1. Clone
 * copies the list deeply so a copy can be edited alone, and subclasses supply only Type.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Common base of the screen layouts: keeps the cabinets in chain order.</summary>
    public abstract class LEDDisplayInfo : ILEDDisplayInfo, System.ICloneable
    {
        private List<ScanBoardRegionInfo> _scanBoardRegionInfoList = new List<ScanBoardRegionInfo>();

        public abstract LEDDisplyType Type { get; }

        public List<ScanBoardRegionInfo> ScanBoardRegionInfoList
        {
            get { return _scanBoardRegionInfoList; }
            // Null becomes an empty list, so no other member has to check the list itself for
            // null.
            set { _scanBoardRegionInfoList = value ?? new List<ScanBoardRegionInfo>(); }
        }

        public int ScannerCount
        {
            get { return _scanBoardRegionInfoList.Count; }
        }

        public ScanBoardRegionInfo this[int index]
        {
            // An index outside the list gives null rather than an exception.
            get { return index >= 0 && index < _scanBoardRegionInfoList.Count ? _scanBoardRegionInfoList[index] : null; }
        }

        public Point GetScreenPosition()
        {
            bool any = false;
            int x = 0;
            int y = 0;
            foreach (ScanBoardRegionInfo sb in _scanBoardRegionInfoList)
            {
                // Empty places (sender byte.MaxValue) hold no cabinet and do not count.
                if (sb == null || sb.SenderIndex == byte.MaxValue)
                {
                    continue;
                }
                // The first counted cabinet seeds x and y, and later ones keep the minimum;
                // cabinets at (128,0) and (0,64) give (0,0), and no cabinet at all also gives
                // (0,0).
                x = any ? System.Math.Min(x, sb.X) : sb.X;
                y = any ? System.Math.Min(y, sb.Y) : sb.Y;
                any = true;
            }
            return new Point(x, y);
        }

        public Size GetScreenSize()
        {
            return GetBoundsSize(true);
        }

        public Size GetScreenSizeNoBlank()
        {
            return GetBoundsSize(false);
        }

        public int GetFirstScanBoardInList(out ScanBoardRegionInfo sb)
        {
            return GetNextScanBoardInList(-1, out sb);
        }

        public int GetNextScanBoardInList(int index, out ScanBoardRegionInfo sb)
        {
            // Max(0, index + 1) makes -1 or any lower index start at 0; null slots are skipped, so
            // the index returned can jump past them.
            for (int i = System.Math.Max(0, index + 1); i < _scanBoardRegionInfoList.Count; i++)
            {
                if (_scanBoardRegionInfoList[i] != null)
                {
                    sb = _scanBoardRegionInfoList[i];
                    return i;
                }
            }
            sb = null;
            return -1;
        }

        private Size GetBoundsSize(bool withBlank)
        {
            bool any = false;
            int left = 0, top = 0, right = 0, bottom = 0;
            foreach (ScanBoardRegionInfo sb in _scanBoardRegionInfoList)
            {
                if (sb == null || (!withBlank && sb.SenderIndex == byte.MaxValue))
                {
                    continue;
                }
                left = any ? System.Math.Min(left, sb.X) : sb.X;
                top = any ? System.Math.Min(top, sb.Y) : sb.Y;
                right = any ? System.Math.Max(right, sb.X + sb.Width) : sb.X + sb.Width;
                bottom = any ? System.Math.Max(bottom, sb.Y + sb.Height) : sb.Y + sb.Height;
                any = true;
            }
            // The size is far edge minus near edge, so two 64-wide cabinets at X 64 and 128 span
            // 192 - 64 = 128; nothing counted gives Size.Empty.
            return any ? new Size(right - left, bottom - top) : Size.Empty;
        }

        public string UUID { get; set; }

        public VirtualModeType VirtualMode { get; set; }

        /// <summary>A copy of the screen that shares nothing with it: every cabinet is cloned too.</summary>
        public object Clone()
        {
            LEDDisplayInfo copy = (LEDDisplayInfo)MemberwiseClone();
            // MemberwiseClone would share the list, so a new list of cloned cabinets replaces it;
            // null slots stay null to keep indices aligned.
            copy._scanBoardRegionInfoList = new List<ScanBoardRegionInfo>(_scanBoardRegionInfoList.Count);
            foreach (ScanBoardRegionInfo sb in _scanBoardRegionInfoList)
            {
                copy._scanBoardRegionInfoList.Add(sb == null ? null : (ScanBoardRegionInfo)sb.Clone());
            }
            return copy;
        }
    }
}
