namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// Cabinet information of a receiving card's 0x02 block.
    /// </summary>
    public class Scanboard02Info
    {
        /// <summary>Whether the cabinet is an irregular (5G) one.</summary>
        public bool IsIrRegularNew { get; set; }

        // Fields of the 0x02 block kept as read (register tables, switches, bad-point data) and the
        // CBB display data; ReceiverCardOperate writes them back at the same offsets.
        public bool ABCDRollOver { get; set; }
        public byte[] BadPointData { get; set; }
        public ushort[] DataTimeClkOutNumReg { get; set; }
        public ushort[] DataTimeCntNumReg { get; set; }
        public ushort[] DataTimeTotalUnitNumReg { get; set; }
        public byte DrivedDclkModeContinuation { get; set; }
        public byte DriverDclkMode { get; set; }
        public short[] FifthConfigRegister { get; set; }
        public short[] FirstConfigRegister { get; set; }
        public byte FistLineGclkAdjustPara { get; set; }
        public short[] ForthConfigRegister { get; set; }
        public bool GroupExchangeEn { get; set; }
        public bool ISSymmetricalOutputMode { get; set; }
        public bool IsCommonStarSwipPoint { get; set; }
        public bool IsIrRegular { get; set; }
        public bool IsStarSwipPoint { get; set; }
        public byte LEDCheckCfgNum { get; set; }
        public byte LineBias { get; set; }
        public ushort[] OeTimeCntNumReg { get; set; }
        public ushort[] OeTimeDecodeStartPosiReg { get; set; }
        public ushort[] OeTimeRowHighNumReg { get; set; }
        public ushort[] OeTimeRowStartPosiReg { get; set; }
        public ushort[] OeTimeTotalUnitNumReg { get; set; }
        public byte[] OutDecodeReg { get; set; }
        public byte RegCfgMode { get; set; }
        public byte RotationDegree { get; set; }
        public byte ScanSequenceAdjustEn { get; set; }
        public Nova.DMLayer.Common.ModuleScreenDriverType ScreenDriveType { get; set; }
        public short[] SecondConfigRegister { get; set; }
        public byte[] SendDataDisplay { get; set; }
        public short[] SixthConfigRegister { get; set; }
        public short[] ThirdConfigRegister { get; set; }
        public bool TranEnCntValid { get; set; }
    
        /// <summary>CBB block sent while bad points are detected (a plug-in's SetRegisterBadPoint builds it).</summary>
        public byte[] SendDataBadPoint { get; set; }

        /// <summary>CBB block sent at power-on (latch/power registers; a plug-in's SetRegisterBadPoint builds it).</summary>
        public byte[] SendDataPowerOn { get; set; }
}
}
