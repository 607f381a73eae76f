namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Upper limits of the receiving card's parameters.</summary>
    public static class MaxValue
    {
        /// <summary>Most scan lines of the new scan-sequence format (one byte a line at 0x1C000100).</summary>
        public const int MAX_SCAN_NEW = 128;

        /// <summary>Most data groups of a receiving card (group order and swap tables).</summary>
        public const int MAX_SCANNER_DATAGROUP = 64;

        /// <summary>Bytes of a module point table read from 0x03000000 (512 points, two bytes each).</summary>
        public const int MAX_POINT_TABLE_LENGTH = 1024;

        /// <summary>Sub-field slots of a frame.</summary>
        public const int MAX_SUBFIELD = 16;
    }
}
