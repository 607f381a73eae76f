namespace Nova.SILayer.CommunicationProtocol
{
    /// <summary>
    /// Register blocks of a third-generation receiving (scan) card: the address of each block and
    /// the bytes it occupies. Each value is the one the program itself writes or reads at that
    /// block elsewhere: 028's literal addresses, 034's ConstValueReceiverCardAddress and 055's
    /// format-painter table (FormatPainter._registerAddrs and its length rules).
    /// Blocks no code of the program places (the older temperature correction coefficients,
    /// PAM/PWM tables, colour adjustment, auto frequency, peak gamma, IR cabinet configuration,
    /// the light-board flash topology, scanner info) get chosen addresses at the end of the table.
    /// </summary>
    public static class ThirdGenerationAddressMappingScanBoard
    {
        /// <summary>Capability block: 512 bytes at 0x02000000 (055; 028 copies the bin's 0x0200xxxx packages into 512 bytes).</summary>
        public const uint ScannerCapabilityParamAddr = 0x02000000;

        public const int ScannerCapabilityParamOccupancy = 512;

        /// <summary>Software space: 034's SoftWareSpaceAddr, 512 bytes (055; 028 wants exactly 512).</summary>
        public const uint SoftWareSpaceAddr = 0x06000200;

        public const int SoftWareSpaceOccupancy = 512;

        /// <summary>Chip register groups: 034's RegisterAddr (028 logs "读取1B000000寄存器").</summary>
        public const uint Register5359Addres = 0x1B000000;

        /// <summary>Module point table, two bytes a point (055: length = points × 2 at 0x03000000).</summary>
        public const uint ModuleRunLineTableAddr = 0x03000000;

        /// <summary>Scan-board run-line ("big") table (055: length from bytes 13, 31-32, 34 and 251 of 0x02000000).</summary>
        public const uint ScanBoardRunLineTableAddr = 0x04000000;

        /// <summary>Module scan sequence: bytes 256-383 of the 0x1C000000 block (028's file fallback).</summary>
        public const uint Module_ScanSequenceInfoAddr = 0x1C000100;

        public const int Module_ScanSequenceInfoOccupancy = 128;

        /// <summary>The scan CBB mode table kept as Address3720ffset1280Data: 0x37201280, 1024 bytes (055).</summary>
        public const uint ScanCbbModeAddr = 0x37201280;

        public const int NewOEHighTableOccupancy = 1024;

        /// <summary>Low-gray correction switch: byte 158 of the 0x02000400 block, written 0x05/0x00 (028).</summary>
        public const uint LowGrayCorrectEnAddr = 0x0200049E;

        public const int LowGrayCorrectEnOccupancy = 1;

        /// <summary>The 2038S blank-optimisation block kept as Address0E00Data: 0x0E000000, 256 bytes (055).</summary>
        public const uint Scanner_2038SBlankOptimizationLevelAddr1 = 0x0E000000;

        public const int Scanner_2038SBlankOptimizationLevelOccupancy = 256;

        /// <summary>Flash topology of modules without smart flash: 16-byte records written to 0x03005000 (028 SetFlashPackage), 2048 bytes (055).</summary>
        public const uint NoSmartModuleLightPlankFlashTopologyAddr = 0x03005000;

        public const int NoSmartModuleLightPlankFlashTopologyOccupancy = 2048;

        /// <summary>Cabinet information (weight, power, width, height): 16 bytes at 0x16000000, readable after 0xA5 to 0x0100009D (055).</summary>
        public const uint CabinetAddr = 0x16000000;

        public const int CabinetOccupancy = 16;

        /// <summary>
        /// Precise gray-scale coefficients of each colour: the base table (2048 bytes, the
        /// coefficients from byte 512 on) and its extension (the first 512 bytes), where 063's
        /// ImageEngineHelper writes them; ReadScanBoardParamHelper.MergeGrayData puts the
        /// extension first again.
        /// </summary>
        public const uint RGrayScaleCoefAddr = 0x21000000;

        public const uint GGrayScaleCoefAddr = 0x22000000;

        public const uint BGrayScaleCoefAddr = 0x23000000;

        public const int RGrayScaleCoefOccupancy = 2048;

        public const int GGrayScaleCoefOccupancy = 2048;

        public const int BGrayScaleCoefOccupancy = 2048;

        public const uint RGrayScaleCoefExtendAddr = 0x21000800;

        public const uint GGrayScaleCoefExtendAddr = 0x22000800;

        public const uint BGrayScaleCoefExtendAddr = 0x23000800;

        public const int GrayScaleCoefOccupancyExtendLen = 512;

        /// <summary>Temperature calibration (cabinet data, 86 bytes as SendDataToTemp builds it) at 0x45000200 (028 writes it there).</summary>
        public const uint TemperatureCalibrationInfoNewAddr = 0x45000200;

        public const int TemperatureCalibrationInfoNewOccupancy = 86;

        /// <summary>Its prediction (division) table: 256 16-bit entries at 0x45000000 (028 writes it there).</summary>
        public const uint TemperatureCalibrationInfoNewRamAddr = 0x45000000;

        public const int TemperatureCalibrationInfoNewRamOccupancy = 512;

        // Blocks that no line of the repository places (all below but the IR cabinet block, which
        // 073/055 place at 0x03004000): each address is CHOSEN, one top
        // byte of its own in the 0x51-0x5A range that no code of the program uses (the device
        // stand-in stores whatever is written there); each length is chosen to hold what its
        // reader parses.

        /// <summary>Older temperature correction coefficients (ReceiverCard.TempCalibrationInfo.Data). Chosen address.</summary>
        public const uint TemptureCorrectCoefAddr = 0x51000000;

        public const int TemptureCorrectCoefOccupancy = 4096;

        /// <summary>Auto-frequency (refresh-rate adaptation) table; its length comes from the card's row/column count. Chosen address.</summary>
        public const uint NewAutoFrequencyAddr = 0x52000000;

        /// <summary>Gray-extend part of the auto-frequency table. Chosen address.</summary>
        public const uint NewAutoFrequencyExtendGrayAddr = 0x52800000;

        /// <summary>MG2.0 coefficients of the frequency space (FreqSpaceExtendMGCoef). Chosen address.</summary>
        public const uint AutoFrequencyMG20CoefExtendAddr = 0x55000000;

        public const int AutoFrequencyMG20CoefExtendOccupany = 4096;

        /// <summary>PAM look-up tables per colour and common. Chosen addresses.</summary>
        public const uint PAMLUT_RAddr = 0x53000000;

        public const int PAMLUT_ROccupancy = 1024;

        public const uint PAMLUT_GAddr = 0x53100000;

        public const int PAMLUT_GOccupancy = 1024;

        public const uint PAMLUT_BAddr = 0x53200000;

        public const int PAMLUT_BOccupancy = 1024;

        public const uint PAMLUTAddr = 0x53300000;

        public const int PAMLUTOccupancy = 1024;

        /// <summary>PWM look-up tables (common, odd and even rows). Chosen addresses.</summary>
        public const uint PWMLUTAddr = 0x54000000;

        public const int PWMLUTOccupancy = 1024;

        public const uint OddPWMLUTAddr = 0x54100000;

        public const int OddPWMLUTOccupancy = 1024;

        public const uint EvenPWMLUTAddr = 0x54200000;

        public const int EvenPWMLUTOccupancy = 1024;

        /// <summary>Peak-brightness calibration gain (bytes 0-1: gain × 16384, little endian). Chosen address.</summary>
        public const uint PeakCaliGammaAddr = 0x56000000;

        public const int PeakCaliGammaOccupy = 256;

        /// <summary>Irregular-cabinet configuration: the cabinet as UTF-8 XML at 0x03004000 (CustomTransform.LoadIrCabinetPropFromData), 4096 bytes (055).</summary>
        public const uint ScannerIrCanbinetCfgAddr = 0x03004000;

        public const int ScannerIrCanbinetCfgOccupancy = 4096;

        /// <summary>Light-board flash topology (ModuleFlashInfo.BytesToLightPlankFlashTopology: 3-byte header, 13-byte records). Chosen address.</summary>
        public const uint LightPlankFlashTopologyAddr = 0x58000000;

        public const int LightPlankFlashTopologyOccupancy = 2048;

        /// <summary>Colour adjustment (colour gamut) data. Chosen address.</summary>
        public const uint ColorAdjustDataAddr = 0x59000000;

        public const int ColorAdjustDataOccupancy = 512;

        /// <summary>Scanner information (bytes 0-1 the chip ID little endian, bytes 6-9 the firmware version). Chosen address.</summary>
        public const uint ScannerInfoAddr = 0x5A000000;

        /// <summary>Length of the LS chips' PM data. Chosen length.</summary>
        public const int LSChipPMDataOccupancy = 2048;
    }
}
