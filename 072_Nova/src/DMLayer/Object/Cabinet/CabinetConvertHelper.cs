using Nova.DMLayer.Common;

namespace Nova.DMLayer.Object.Cabinet
{
    /// <summary>
    /// Conversions between a cabinet and the receiving-card data; RecviverCardReadParam carries the
    /// raw blocks read back from a receiving card.
    /// </summary>
    public static class CabinetConvertHelper
    {
        /// <summary>Raw data blocks read from a receiving card, one array per address area.</summary>
        public class RecviverCardReadParam
        {
            /// <summary>Chip register groups (8 bytes each: R, G, B, VR little-endian words).</summary>
            public byte[] ChipRegGoupsData { get; set; }

            /// <summary>capability block, 512 bytes at 0x02000000</summary>
            public byte[] Address200Data { get; set; }

            /// <summary>768 bytes at 0x02000400</summary>
            public byte[] Address200Offset400Data { get; set; }

            /// <summary>scan CBB mode table at 0x37201280</summary>
            public byte[] Address3720ffset1280Data { get; set; }

            /// <summary>2038S blank-optimisation block at 0x0E000000</summary>
            public byte[] Address0E00Data { get; set; }

            /// <summary>software space, 512 bytes at 0x06000200</summary>
            public byte[] SoftWareSpaceData { get; set; }

            /// <summary>program version block (chip id in bytes 0-1, version in bytes 6-9)</summary>
            public byte[] ProgramVerData { get; set; }

            /// <summary>cabinet information at 0x16000000</summary>
            public byte[] CabinetInfomation { get; set; }

            /// <summary>irregular-cabinet configuration</summary>
            public byte[] IrCabinetData { get; set; }

            /// <summary>module point table, two bytes a point (0x03000000)</summary>
            public byte[] ModulePointTable { get; set; }

            /// <summary>scan-board run-line (big) table (0x04000000)</summary>
            public byte[] ScanBDPointTable { get; set; }

            /// <summary>module scan sequence, 128 bytes</summary>
            public byte[] ModuleScanSequence { get; set; }

            /// <summary>data-group swap info: bytes 183-215 of the capability block</summary>
            public byte[] GroupSwapInfoData { get; set; }

            /// <summary>auto-frequency table</summary>
            public byte[] ChipAutoAdjustRefreshData { get; set; }

            /// <summary>auto-frequency gray-extend table</summary>
            public byte[] ChipAutoAdjustRefreshGrayExtendData { get; set; }

            /// <summary>MG20 coefficient extension of the auto frequency</summary>
            public byte[] FreqSpaceExtendMGCoef { get; set; }

            /// <summary>colour adjustment (gamut) data</summary>
            public byte[] ColorGamutData { get; set; }

            /// <summary>gray-coefficient magnitudes (9 bytes)</summary>
            public byte[] Magnitude { get; set; }

            /// <summary>gray-coefficient compression factors</summary>
            public byte[] CoeffcientOfCompress { get; set; }

            /// <summary>red gray-scale coefficients (base table)</summary>
            public byte[] RPreciseGrayCoefData { get; set; }

            /// <summary>green gray-scale coefficients (base table)</summary>
            public byte[] GPreciseGrayCoefData { get; set; }

            /// <summary>blue gray-scale coefficients (base table)</summary>
            public byte[] BPreciseGrayCoefData { get; set; }

            /// <summary>red gray-scale coefficient extension (512 bytes)</summary>
            public byte[] RPreciseGrayCoefExtendData { get; set; }

            /// <summary>green gray-scale coefficient extension (512 bytes)</summary>
            public byte[] GPreciseGrayCoefExtendData { get; set; }

            /// <summary>blue gray-scale coefficient extension (512 bytes)</summary>
            public byte[] BPreciseGrayCoefExtendData { get; set; }

            /// <summary>temperature calibration</summary>
            public byte[] TempCalibrationNewData { get; set; }

            /// <summary>temperature calibration division LUT (RAM)</summary>
            public byte[] DivisionLutRAMNewData { get; set; }

            /// <summary>peak-brightness calibration gamma</summary>
            public byte[] PeakCaliGamma { get; set; }

            /// <summary>PAM table</summary>
            public byte[] PAMLUT { get; set; }

            /// <summary>red PAM table</summary>
            public byte[] PAMLUT_R { get; set; }

            /// <summary>green PAM table</summary>
            public byte[] PAMLUT_G { get; set; }

            /// <summary>blue PAM table</summary>
            public byte[] PAMLUT_B { get; set; }

            /// <summary>PWM table</summary>
            public byte[] PWMLUT { get; set; }

            /// <summary>odd PWM table</summary>
            public byte[] OddPWMLUT { get; set; }

            /// <summary>even PWM table</summary>
            public byte[] EvenPWMLUT { get; set; }

            /// <summary>LS chip PM data</summary>
            public byte[] LSChipPMData { get; set; }

            /// <summary>driver chip id: byte 12, or 0xFF + bytes 503-504</summary>
            public ushort DriverChipID { get; set; }

            /// <summary>low nibble of byte 103</summary>
            public byte DriverTypePro { get; set; }

            /// <summary>high nibble of byte 103</summary>
            public byte DecodeTypePro { get; set; }

            /// <summary>byte 15</summary>
            public byte DecodeType { get; set; }

            /// <summary>byte 130: auto-frequency table version</summary>
            public byte AutoFreVerion { get; set; }

            /// <summary>byte 27</summary>
            public ushort PhysicalDataGroupNum { get; set; }

            /// <summary>byte 34</summary>
            public ushort LogicalTotalDataGroupNum { get; set; }

            /// <summary>bytes 29-30</summary>
            public ushort TotalPointInTable { get; set; }

            /// <summary>bytes 31-32</summary>
            public ushort PointNumPerDrive { get; set; }

            /// <summary>byte 13</summary>
            public ushort ScanCount { get; set; }

            /// <summary>byte 16</summary>
            public ushort GroupNumInModule { get; set; }

            /// <summary>byte 36</summary>
            public ushort DExtendMode { get; set; }

            /// <summary>byte 21</summary>
            public byte ModuelCols { get; set; }

            /// <summary>byte 22</summary>
            public byte ModuelRows { get; set; }

            /// <summary>bytes 23-24</summary>
            public ushort CabinetWidth { get; set; }

            /// <summary>bytes 25-26</summary>
            public ushort CabinetHeight { get; set; }

            /// <summary>bit 0 of byte 33</summary>
            public bool IsIrregular { get; set; }

            /// <summary>doors of an irregular cabinet (byte 33 high nibble, byte 98 bit 0)</summary>
            public int DoorCount { get; set; }

            /// <summary>byte 251 bit 0 or bit 4</summary>
            public bool IsLargePayLoad { get; set; }

            /// <summary>whether the big table must be read</summary>
            public bool IsNeedReadScanBoardLineTable { get; set; }

            /// <summary>the driver chip's channel count</summary>
            public ushort ChipChannelCount { get; set; }

            /// <summary>how the module is driven</summary>
            public ModuleScreenDriverType ModuleScreenDriverType { get; set; }

            /// <summary>the driver chip's version</summary>
            public ChipManager.DirverChipVersion DriverChipVersion { get; set; }

            /// <summary>How the card's modules are cascaded (byte 0x1C of the 0x02 block).</summary>
            public SyveTra.GigabitSystem.Common.ModuleCascadeDiretion ModuleCasDiretion { get; set; }
        }

        /// <summary>Outputs of the driver chip the conversions of the card being read work with.</summary>
        public static int ChipChannelCount { get; set; }
    }
}
