namespace ScanBoardAccessor.CommonMode
{
    /// <summary>
    /// Receiving-card function registers that ProtocolLibV3Command writes by name (cast to the
    /// packet's register address). Two are the addresses the code writes elsewhere for the same
    /// job; the others no line of the repository shows, so their addresses are CHOSEN in the
    /// 0x01000Bxx range of the command block, which no code uses (the device stand-in stores
    /// whatever is written).
    /// </summary>
    public enum DATA_FUNC_ID : uint
    {
        /// <summary>Register reset control: 0x01000090, where SendScanBord writes 1 with a 10 s timeout.</summary>
        IC_RESET_CTRL = 0x01000090,

        /// <summary>Factory-area request (0x05 erase, then 0x01/0x00 store): 0x01000011, where the solidify sequence writes 0x05 then 0x00 with the factory-area timings.</summary>
        IC_FACTORY_REQUEST = 0x01000011,

        /// <summary>Pre-processing of the data (1 opens and closes a mode sequence). Chosen address.</summary>
        IC_PRE_PROCESSING_DATA = 0x01000B00,

        /// <summary>Frame delay on/off. Chosen address.</summary>
        FUN_ICFRAMEDELAY = 0x01000B01,

        /// <summary>Colour management (ICC) on/off. Chosen address.</summary>
        FUN_SET_ICC = 0x01000B02,

        /// <summary>Chip MODE switch control (0x20 initialises it). Chosen address.</summary>
        IC_UPDATE_FPGA = 0x01000B03,

        /// <summary>The CBB display parameters (Scanboard02Info.SendDataDisplay). Chosen address.</summary>
        FUN_AMOLED_SET = 0x01000B04,
    }
}
