namespace LCT.DataManager.TGDataManager
{
    /// <summary>
    /// Register addresses and lengths of the receiving (scan) card.
    /// </summary>
    public static class AddressMappingScanner
    {
        /// <summary>The card's 64-byte function table (version in bytes 0-1, then one flag a bit).</summary>
        public const uint ScannerFunctionTableAddr = 0x02000220;

        public const int ScannerFunctionLenth = 64;

        /// <summary>Calibration paint thresholds (bytes 332-339 of 0x02000400): four 16-bit values.</summary>
        public const int Scanner_CorrectPaintThresholdValueAddr_length = 8;

        /// <summary>The card's brightness, one byte 0-255: byte 1 of the 0x02000000 block, where 028 writes it (SendNomalBright).</summary>
        public const uint Scanner_Brightness = 0x02000001;

        public const int Scanner_Brightness_length = 1;

        /// <summary>
        /// The light-plank (module) flash topology block (see SyveTra.GigabitSystem.Common.FlashTopology;
        /// its common part: FlashPubTopology).
        /// </summary>
        public const uint Scanner_LightPlankFlashTopologyAddr = 0x03002000;

        public const int Scanner_LightPlankFlashTopologyAddr_length = 16;
    }
}
