namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Upper limits of the receiving card's parameters.</summary>
    public static class MaxValue
    {
        /// <summary>Most scan lines of the new scan-sequence format (one byte a line at 0x1C000100).</summary>
        public const int MAX_SCAN_NEW = 128;
    }
}
