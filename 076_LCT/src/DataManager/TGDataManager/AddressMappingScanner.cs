using Nova.Equipment.Protocol.TGProtocol;

namespace LCT.DataManager.TGDataManager
{
    /// <summary>
    /// Register addresses and lengths of the receiving (scan) card. Callers name it
    /// TGDataManager.AddressMappingScanner (018, 055), so it lives beside MarsDataSend.
    /// </summary>
    public static class AddressMappingScanner
    {
        /// <summary>The card's 64-byte function table (version in bytes 0-1, then one flag a bit).</summary>
        public const uint ScannerFunctionTableAddr = 0x02000220;

        public const int ScannerFunctionLenth = 64;

        /// <summary>Global brightness of the card (one byte, 0-255), the register TGProtocolParser.SetGlobalBrightness writes.</summary>
        public const uint Scanner_Brightness = AddressMapping.GlobalBrightnessAddr;

        public const int Scanner_Brightness_length = 1;

        /// <summary>Correction paint thresholds: bytes 332-347 of the card's correction parameter block.</summary>
        public const int Scanner_CorrectPaintThresholdValueAddr_length = 16;

        /// <summary>Topology of the light planks (modules) as stored in the card's flash: 32 modules of 8 bytes.</summary>
        public const uint Scanner_LightPlankFlashTopologyAddr = 0x1E000000;

        public const int Scanner_LightPlankFlashTopologyAddr_length = 256;
    }
}
