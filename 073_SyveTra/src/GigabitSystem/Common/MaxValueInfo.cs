namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Sizes of a receiving card's parameter blocks as the chip data classes name them.</summary>
    public static class MaxValueInfo
    {
        /// <summary>Length of the 0x02000000 parameter table.</summary>
        public const int MAX_PARAMETER_TABLE_LEN = ScanBoardProperty.STANDARD_BLOCK_LENGTH;
    }
}
