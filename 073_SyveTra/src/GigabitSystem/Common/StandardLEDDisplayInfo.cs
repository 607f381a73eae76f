namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A screen of cabinets in rows and columns whose sizes may differ; stored row by row.</summary>
    public class StandardLEDDisplayInfo : LEDDisplayInfo
    {
        public override LEDDisplyType Type
        {
            get { return LEDDisplyType.Standard; }
        }

        public int ScanBoardRows { get; set; }

        public int ScanBoardCols { get; set; }

        /// <summary>The cabinet at a column and row, or null outside the grid.</summary>
        public ScanBoardRegionInfo this[int col, int row]
        {
            get { return col < 0 || row < 0 || col >= ScanBoardCols || row >= ScanBoardRows ? null : this[row * ScanBoardCols + col]; }
        }
    }
}
