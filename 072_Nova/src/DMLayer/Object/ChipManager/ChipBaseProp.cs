namespace Nova.DMLayer.Object.ChipManager
{
    /// <summary>
    /// Basic properties of a driver chip, as its chip script's getBaseProp returns them (JSON).
    /// </summary>
    public class ChipBaseProp
    {
        /// <summary>Whether the chip's X-bit data counts as valid when its high bit is 0 (xBitHighValidEn 0).</summary>
        public bool HighOrLowEffective { get; set; }

        // Chip properties 028 writes into the card blocks and tests (register groups, CBB/MG2.0/P615 support).
        public byte CfgRegNum { get; set; }
        public int ChannelCnt { get; set; }
        public byte ChipFunction { get; set; }
        public byte DrivedDclkMode { get; set; }
        public byte DrivedDclkModeContinuation { get; set; }
        public byte DynamicBad { get; set; }
        public bool IsLSChip { get; set; }
        public bool IsLowGrayCorrection { get; set; }
        public bool IsXMChipFrequency { get; set; }
        public byte LacthEndMode { get; set; }
        public byte LatchCountMode { get; set; }
        public int OneGroupRegisterBytes { get; set; }
        public byte RegCfgMode { get; set; }
        public int RegGroupCnt { get; set; }
        public byte ShutterFit { get; set; }
        public bool SupportCbb { get; set; }
        public bool SupportMG2_0 { get; set; }
        public bool SupportP615 { get; set; }
        public bool SupportReset { get; set; }
    }
}
