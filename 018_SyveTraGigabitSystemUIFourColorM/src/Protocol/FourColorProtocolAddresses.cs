/*
 * Central table of register addresses, lengths and command byte values for the four-color scanner
 * protocol. Values declared const are fixed at compile time and copied into the code that uses
 * them, while the static properties are evaluated on each access. The flash topology and
 * brightness entries come from TGDataManager's scanner address mapping, not fixed numbers.
 */
using TGDataManager = LCT.DataManager.TGDataManager;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol
{
    public static class FourColorProtocolAddresses
    {
        /// <summary>
        /// Byte written to the multi-batch switch register; FourColorHwClient reads only this value
        /// back as on.
        /// </summary>
        public const byte SwitchOnValue = 0x55;
        public const byte SwitchOffValue = 0x00;

        /// <summary>
        /// Matrix operation order byte.
        /// </summary>
        public const byte OperOrderUndo = 0x00;
        /// <summary>
        /// Order values go into byte 0 of the operation payload built by BuildOperPayload.
        /// </summary>
        public const byte OperOrderSave = 0x01;
        public const byte OperOrderReset = 0x02;
        public const byte OperOrderErase = 0x03;
        public const byte OperOrderApply = 0x04;

        /// <summary>Color mask byte.</summary>
        public const byte OperColorMaskAll = 0xFF;
        /// <summary>
        /// Mask values go into the last byte of the operation payload; OperColorMaskAll is the
        /// default for the overloads that take no mask.
        /// </summary>
        public const byte OperColorMaskRed = 0x00;
        public const byte OperColorMaskGreen = 0x01;
        public const byte OperColorMaskBlue = 0x02;
        public const byte OperColorMaskWhite = 0x06;

        /// <summary>Hardware screen-display flag.</summary>
        public const uint HwScreenDisplayAddr = 0x12010000;
        public const int HwScreenDisplayFlagLength = 1;

        public static uint MultiBatchSwitchAddr => 0x020004F5;
        public static int MultiBatchSwitchLength => 1;

        public static uint CabinetOverwriteAddr => 0x020000E0;
        /// <summary>
        /// Matches the three bytes produced by CabinetOverwriteInfo.ToBytes.
        /// </summary>
        public static int CabinetOverwriteLength => 3;

        public static uint FlashTopologyAddr => TGDataManager.AddressMappingScanner.Scanner_LightPlankFlashTopologyAddr;
        public static int FlashTopologyLength => TGDataManager.AddressMappingScanner.Scanner_LightPlankFlashTopologyAddr_length;

        /// <summary>Batch coefficient address (0x46000000).</summary>
        public static uint BatchCoefficientAddr => 0x46000000;
        /// <summary>Batch coefficient data length (42 bytes per module).</summary>
        public static int BatchCoefficientLength => 42;

        /// <summary>RGBW adjust command address.</summary>
        public static uint MultiMatrixAdjustCmdAddr => 0x010000E4;
        /// <summary>Matrix operation command address.</summary>
        public static uint MultiMatrixOperCmdAddr => 0x010000E5;

        /// <summary>Brightness address.</summary>
        public static uint BrightnessAddr => TGDataManager.AddressMappingScanner.Scanner_Brightness;
        /// <summary>Brightness data length.</summary>
        public static int BrightnessLength => TGDataManager.AddressMappingScanner.Scanner_Brightness_length;
    }
}
