using System.Collections.Generic;
using System.Drawing;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Common base of the screen layouts: keeps the cabinets in chain order.</summary>
    public abstract class LEDDisplayInfo : ILEDDisplayInfo
    {
        private List<ScanBoardRegionInfo> _scanBoardRegionInfoList = new List<ScanBoardRegionInfo>();

        public abstract LEDDisplyType Type { get; }

        public List<ScanBoardRegionInfo> ScanBoardRegionInfoList
        {
            get { return _scanBoardRegionInfoList; }
            set { _scanBoardRegionInfoList = value ?? new List<ScanBoardRegionInfo>(); }
        }

        public int ScannerCount
        {
            get { return _scanBoardRegionInfoList.Count; }
        }

        public ScanBoardRegionInfo this[int index]
        {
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
                x = any ? System.Math.Min(x, sb.X) : sb.X;
                y = any ? System.Math.Min(y, sb.Y) : sb.Y;
                any = true;
            }
            return new Point(x, y);
        }
    }
}
