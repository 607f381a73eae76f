namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A screen of equal cabinets in rows and columns; cabinets are stored row by row.</summary>
    public class SimpleLEDDisplayInfo : LEDDisplayInfo
    {
        public override LEDDisplyType Type
        {
            get { return LEDDisplyType.Simple; }
        }

        public int ScanBdRows { get; set; }

        public int ScanBdCols { get; set; }

        /// <summary>The cabinet at a column and row, or null outside the grid.</summary>
        public ScanBoardRegionInfo this[int col, int row]
        {
            get { return col < 0 || row < 0 || col >= ScanBdCols || row >= ScanBdRows ? null : this[row * ScanBdCols + col]; }
        }
    }
}
