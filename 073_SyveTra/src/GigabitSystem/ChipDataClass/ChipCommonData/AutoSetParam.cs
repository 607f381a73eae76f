using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipCommonData
{
    /// <summary>What the smart-setting wizard knows of the module, handed to the chip's ChipAutoSetFactoryBase.</summary>
    public class AutoSetParam
    {
        public ChipInfoBase ChipInfo { get; set; }

        public byte SerialColorNum { get; set; }

        public byte SerialDotsNumPerColor { get; set; }

        public byte PixColsInMod { get; set; }

        public byte PixRowsInMod { get; set; }

        public byte DataGroup { get; set; }

        public byte EnterRepeatTimes { get; set; }

        public byte ScannerLoadColumn { get; set; }

        public byte ScannerLoadRow { get; set; }

        public bool IsGhostSignalNegation { get; set; }

        public ScreenDriveType ScrDriveType { get; set; }

        public ScanType ScanType { get; set; }

        public OEPolarityType OEPolarityType { get; set; }

        public DecodeType DecodeType { get; set; }

        public ModuleCascadeDiretion ModCascadeType { get; set; }

        public DataGroupOutPutMode DataGroupOutPutType { get; set; }

        /// <summary>Full or short run of the wizard.</summary>
        public SmartSetRunMode SmartSetRunMode { get; set; }

        /// <summary>Run mode of the scan-type step.</summary>
        public SmartSetRunMode SmartSetMode { get; set; }

        public bool IsNornalModule { get; set; } = true;

        public byte DriverNumPerColor { get; set; } = 1;

        public byte AddrExtend { get; set; }

        /// <summary>Frame rate the capability is worked out for.</summary>
        public float FieldRate { get; set; }

        public int TotalPointInTable { get; set; }
    }
}
