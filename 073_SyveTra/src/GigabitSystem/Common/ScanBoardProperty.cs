using System;
using System.Linq;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.DataClass;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Every parameter of a receiving (scan) card: the standard module, the driver and decoder
    /// chip parts, gamma and calibration tables, irregular cabinet, flash topology and cabinet
    /// nameplate. FromArray decodes the card's 512-byte 0x02000000 block; the other blocks are
    /// filled in by the reader (ScanBoardFormatPainter). Saved as XML with the chip classes of
    /// ChipDataMaker.GetExtendPropertyTypeArr.
    /// </summary>
    [Serializable]
    public class ScanBoardProperty : ICloneable
    {
        /// <summary>Length of the 0x02000000 block.</summary>
        public const int STANDARD_BLOCK_LENGTH = 512;

        public string ProgramVersion { get; set; } = string.Empty;

        public LEDModuleProperty StandardLedModuleProp { get; set; } = new LEDModuleProperty();

        /// <summary>Driver-chip part; null for chips without a [NeedReflect] chip class.</summary>
        public ChipBaseExtendPropey ChipPropey { get; set; }

        /// <summary>Decoder-chip part; null for decode types without a [NeedReflect] decoder class.</summary>
        public DecodeChipParamBase DecodeChipParamExtendProp { get; set; }

        /// <summary>Refresh-rate adaptation of the chip (an IChipAutoAdjustRefreshRateConfig when it has one).</summary>
        [XmlIgnore]
        public object ChipAutoAdjustRefreshRateParam { get; set; }

        /// <summary>Driver function byte of the chip.</summary>
        public byte DriverFucntion { get; set; }

        /// <summary>Gamma of byte 0: 0xFF and 0xFE select a custom (TBS) gamma table.</summary>
        public byte GammaValue { get; set; }

        public byte[] RedGammaTable { get; set; } = new byte[512];
        public byte[] GreenGammaTable { get; set; } = new byte[512];
        public byte[] BlueGammaTable { get; set; } = new byte[512];

        /// <summary>Custom (TBS) gamma table of the card's video source.</summary>
        public byte[] NewGammaTable { get; set; } = new byte[0];

        /// <summary>OE (blanking) block 0x06000000.</summary>
        public byte[] OEData { get; set; } = new byte[0];

        public byte LowGrayXbitClose { get; set; }
        public byte LowGrayXbitOpen { get; set; }
        public byte LowPayXbitClose { get; set; }
        public byte LowPayXbitOpen { get; set; }

        /// <summary>Driver chips on a data line.</summary>
        public int ICNumber { get; set; }

        /// <summary>Whether the card drives 64 data groups (swap info from index 32 comes from 0x28000000).</summary>
        public bool Is64DataGroup { get; set; }

        /// <summary>Output order of the data groups.</summary>
        public byte[] GroupSwapInfo { get; set; } = new byte[MaxValue.MAX_SCANNER_DATAGROUP];

        /// <summary>Whether the cabinet is irregular (bit 0 of byte 33).</summary>
        public bool IsIrRegular { get; set; }

        /// <summary>Whether the scan starts at a swapped point (chip registers follow it).</summary>
        public bool IsStarSwipPoint { get; set; }

        /// <summary>Whether ghosting is cleared (chip registers follow it).</summary>
        public bool IsClearGhost { get; set; }

        /// <summary>MBI515x dead time (DhT).</summary>
        public int MBI515xDhT { get; set; }

        public CommonIrCabinetType CommonIrCabinetMode { get; set; }

        public IrRegularCabinetProperty IrCabinetProp { get; set; }

        /// <summary>Whether the scan sequence comes from the irregular cabinet's first module.</summary>
        public bool ScanSequenceAdjustEn { get; set; }

        public FlashTopology FlashPTopology { get; set; } = new FlashTopology();

        public byte BlankOptimizationLevel { get; set; }

        public ScanBoardCorrectParams ScanCorrectParams { get; set; } = new ScanBoardCorrectParams();

        public bool AutoHotCorrectLightUpload { get; set; }

        public byte WhiteBright { get; set; }

        /// <summary>High nibble of byte 252 of 0x02000400.</summary>
        public int WhiteBrightEx { get; set; }

        public byte OpenEMCFunValue1 { get; set; }
        public byte OpenEMCFunValue2 { get; set; }

        public bool IsCloseLcdBacklight { get; set; }

        public bool IsStartDoubleLock { get; set; }
        public int CurrentPosition { get; set; }
        public int CurrentPhase { get; set; }

        public bool MonitorGroupSwapEnable { get; set; }
        public byte[] MonitorGroupSwapInfo { get; set; } = new byte[0];

        public CabinetInfomation CabinetInfo { get; set; } = new CabinetInfomation();

        public LS9918Data LS9918Data { get; set; } = new LS9918Data();
        public LS9960Data LS9960Data { get; set; } = new LS9960Data();

        /// <summary>Frequency table header (0x02000800) of cabinet-tool chips.</summary>
        public byte[] AutobyteFrequency21 { get; set; } = new byte[0];

        /// <summary>Frequency parameters (0x37000000) of cabinet-tool chips.</summary>
        public byte[] Frequency21Param { get; set; } = new byte[0];


        // Display and timing settings of the card (the main window's defaults, the correction window).

        public byte Brightness { get; set; }

        public byte RedBright { get; set; }

        public byte GreenBright { get; set; }

        public byte BlueBright { get; set; }

        public byte VRedBright { get; set; }

        public byte CorrectionMode { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int ModuleCols { get; set; }

        public int ModuleRows { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int PhysicalDataGroupNum { get; set; }

        public int LogicalDataGroupNum { get; set; }

        public int PointNumberPerDriver { get; set; }

        public byte GrayDepth { get; set; }

        /// <summary>Refreshes per frame (a field: the capability classes compute it in place by ref).</summary>
        public int RefNumPerVs;

        public int BlankUnitNumPerScan { get; set; }

        public int RowChangePoint { get; set; }

        public int GclkNumPerScan { get; set; }

        public int LightTimeRatio { get; set; }

        public int ShiftUnitNum { get; set; }

        public int TotalUnitNum { get; set; }

        public int LightTime { get; set; }

        public byte DclkUnitCycle { get; set; }

        /// <summary>Current-gain steps of red, green, blue and virtual red (chips with current gain).</summary>
        public int RedGain { get; set; }

        public int GreenGain { get; set; }

        public int BlueGain { get; set; }

        public int VRedGain { get; set; }

        public byte DclkPhase { get; set; }

        public int DclkHigh { get; set; }

        public int CtrlEndPoint { get; set; }

        public byte DclkHighRatio { get; set; }

        public byte GCLKRate { get; set; }

        public int GCLKPhase { get; set; }

        public int GCLKDuty { get; set; }

        public int SubFields { get; set; }

        public int TotalGclkUnitNumPerScan { get; set; }

        public int LowGrayCompensation { get; set; }

        public int AddrExtend { get; set; }

        public bool IsLightFrom1stGray { get; set; }

        public bool ABCDRollOver { get; set; }

        public bool IsEnableCalibration { get; set; }

        public bool TwentyDataGroupEnable { get; set; }

        public bool GroupSwapEnable { get; set; }

        public bool IsChromaCorrentionLowGray { get; set; }

        public bool IsEnableBrightDarkLine { get; set; }

        public bool IsEnableTotalGrayScale { get; set; }

        public bool IsEnableBlueAndWhite { get; set; }

        public bool AutoCorrectLightUpload { get; set; }

        public ModuleCascadeDiretion ModCascadeType { get; set; }

        public GrayModeType GrayMode { get; set; }

        public GrayRealizeType GrayRealize { get; set; }

        public GhostRemoveModeType GhostRemoveType { get; set; }

        public CoefficientSourceType CoefSourceType { get; set; }

        public ShowTypeWhenPortDisconnected OfflineFrame { get; set; }

        public SmartSetMode SmartSetMode { get; set; }

        public LowGrayQueryMode LowGrayQuery { get; set; }

        /// <summary>Part of each sub-field.</summary>
        public byte[] SubFieldPart { get; set; } = new byte[MaxValue.MAX_SUBFIELD];

        /// <summary>Display colour matrix, 4 × 4 row by row.</summary>
        public int[] ColorMatrix { get; set; } = new int[16];

        /// <summary>Whether the program can configure the card's driver chip (ChipInherentProperty.IsSupport).</summary>
        [XmlIgnore]
        public bool IsSupportIC
        {
            get { return StandardLedModuleProp != null && ChipInherentProperty.IsSupport(StandardLedModuleProp.DriverChipType); }
        }

        /// <summary>
        /// A new chip property of the chip, from the [NeedReflect] chip classes; null when none
        /// serves it.
        /// </summary>
        public static ChipBaseExtendPropey GetChipPropeyByChipType(ChipType chipType)
        {
            return ChipDataMaker.Create<ChipBaseExtendPropey>(p => p.ChipType == chipType);
        }

        /// <summary>A new decoder part of the decode type, from the [NeedReflect] decoder classes; null when none serves it.</summary>
        public static DecodeChipParamBase GetDecodeChipParamByDecodeType(DecodeType decodeType)
        {
            return ChipDataMaker.Create<DecodeChipParamBase>(p => p.DecodeChipType == decodeType);
        }

        /// <summary>
        /// Decodes the 0x02000000 block: byte 0 gamma, 12 driver chip (0xFF: 0xFF plus bytes
        /// 503-504), 13 scan lines, 15 decode type, 29-30 points in the table, 33 bit 0 irregular
        /// cabinet, 92 and 223 colour codes, 103 driver and decode extensions; then the chip and
        /// decoder parts. False for a short block or an unknown decode type.
        /// </summary>
        public bool FromArray(byte[] data)
        {
            if (data == null || data.Length < STANDARD_BLOCK_LENGTH || !Enum.IsDefined(typeof(DecodeType), (int)data[15]))
            {
                return false;
            }
            StandardBlock = (byte[])data.Clone();
            LEDModuleProperty module = StandardLedModuleProp;
            GammaValue = data[0];
            int chipCode = data[12] < 0xFF ? data[12] : 0xFF + (data[503] | (data[504] << 8));
            ChipType named = typeof(ChipType).GetFields().Where(f => f.FieldType == typeof(ChipType))
                .Select(f => (ChipType)f.GetValue(null)).FirstOrDefault(c => c.ChipCode == chipCode);
            module.DriverChipType = new ChipType(chipCode, named != null && named.IsCabinetToolChip);
            module.ScanType = (ScanType)data[13];
            module.DecType = (DecodeType)data[15];
            module.TotalPointInTable = data[29] | (data[30] << 8);
            IsIrRegular = (data[33] & 0x01) == 0x01;
            for (int i = 0; i < 4; i++)
            {
                module.RGBCode[i] = (byte)((data[92] >> (i * 2)) & 0x03);
                module.SerialRGBCode[i] = (byte)((data[223] >> (i * 2)) & 0x03);
            }
            module.DriverTypePro = (byte)(data[103] & 0x0F);
            module.DecodeTypePro = (byte)((data[103] >> 4) & 0x0F);
            // The standard row address code: line i is addressed with i.
            for (int i = 0; i < module.ScanABCDCode.Length; i++)
            {
                module.ScanABCDCode[i] = i < (int)module.ScanType ? (byte)i : (byte)0;
            }

            ChipPropey = GetChipPropeyByChipType(module.DriverChipType);
            DecodeChipParamExtendProp = GetDecodeChipParamByDecodeType(module.DecType);
            return true;
        }

        /// <summary>The 0x02000000 block FromArray decoded: ToArray writes over a copy of it, so the bytes this class does not hold stay as the card had them.</summary>
        [XmlIgnore]
        public byte[] StandardBlock { get; set; }

        /// <summary>
        /// Encodes the 0x02000000 block, the inverse of FromArray over StandardBlock (a zero block
        /// when none was read); then the chip and decoder parts write their own bytes into it.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] data = new byte[STANDARD_BLOCK_LENGTH];
            if (StandardBlock != null)
            {
                Array.Copy(StandardBlock, data, Math.Min(StandardBlock.Length, STANDARD_BLOCK_LENGTH));
            }
            LEDModuleProperty module = StandardLedModuleProp;
            data[0] = GammaValue;
            int chipCode = module.DriverChipType.ChipCode;
            data[12] = (byte)Math.Min(chipCode, 0xFF);
            if (chipCode >= 0xFF)
            {
                data[503] = (byte)(chipCode - 0xFF);
                data[504] = (byte)((chipCode - 0xFF) >> 8);
            }
            data[13] = (byte)module.ScanType;
            data[15] = (byte)module.DecType;
            data[29] = (byte)module.TotalPointInTable;
            data[30] = (byte)(module.TotalPointInTable >> 8);
            data[33] = (byte)((data[33] & 0xFE) | (IsIrRegular ? 0x01 : 0x00));
            data[92] = 0;
            data[223] = 0;
            for (int i = 0; i < 4; i++)
            {
                data[92] |= (byte)((module.RGBCode[i] & 0x03) << (i * 2));
                data[223] |= (byte)((module.SerialRGBCode[i] & 0x03) << (i * 2));
            }
            data[103] = (byte)((module.DriverTypePro & 0x0F) | (module.DecodeTypePro << 4));
            ScanBoardProperty self = this;
            ChipPropey?.ToArray(self, ref data);
            DecodeChipParamExtendProp?.ToArray(self, ref data);
            return data;
        }

        /// <summary>Copies every value into des; arrays and parts are copied, not shared.</summary>
        public void CopyTo(ScanBoardProperty des)
        {
            des.ProgramVersion = ProgramVersion;
            des.StandardBlock = LEDModuleProperty.Copy(StandardBlock);
            des.StandardLedModuleProp = new LEDModuleProperty();
            StandardLedModuleProp.CopyTo(des.StandardLedModuleProp);
            des.ChipPropey = ChipPropey == null ? null : (ChipBaseExtendPropey)Activator.CreateInstance(ChipPropey.GetType());
            if (ChipPropey != null)
            {
                ChipPropey.CopyTo(des.ChipPropey);
            }
            des.DecodeChipParamExtendProp = DecodeChipParamExtendProp == null ? null : (DecodeChipParamBase)DecodeChipParamExtendProp.Clone();
            des.ChipAutoAdjustRefreshRateParam = ChipAutoAdjustRefreshRateParam;
            des.DriverFucntion = DriverFucntion;
            des.GammaValue = GammaValue;
            des.RedGammaTable = LEDModuleProperty.Copy(RedGammaTable);
            des.GreenGammaTable = LEDModuleProperty.Copy(GreenGammaTable);
            des.BlueGammaTable = LEDModuleProperty.Copy(BlueGammaTable);
            des.NewGammaTable = LEDModuleProperty.Copy(NewGammaTable);
            des.OEData = LEDModuleProperty.Copy(OEData);
            des.LowGrayXbitClose = LowGrayXbitClose;
            des.LowGrayXbitOpen = LowGrayXbitOpen;
            des.LowPayXbitClose = LowPayXbitClose;
            des.LowPayXbitOpen = LowPayXbitOpen;
            des.ICNumber = ICNumber;
            des.Is64DataGroup = Is64DataGroup;
            des.GroupSwapInfo = LEDModuleProperty.Copy(GroupSwapInfo);
            des.IsIrRegular = IsIrRegular;
            des.IsStarSwipPoint = IsStarSwipPoint;
            des.IsClearGhost = IsClearGhost;
            des.MBI515xDhT = MBI515xDhT;
            des.CommonIrCabinetMode = CommonIrCabinetMode;
            des.IrCabinetProp = IrCabinetProp;
            des.ScanSequenceAdjustEn = ScanSequenceAdjustEn;
            des.FlashPTopology = FlashPTopology;
            des.BlankOptimizationLevel = BlankOptimizationLevel;
            des.ScanCorrectParams = ScanCorrectParams;
            des.AutoHotCorrectLightUpload = AutoHotCorrectLightUpload;
            des.WhiteBright = WhiteBright;
            des.WhiteBrightEx = WhiteBrightEx;
            des.OpenEMCFunValue1 = OpenEMCFunValue1;
            des.OpenEMCFunValue2 = OpenEMCFunValue2;
            des.IsCloseLcdBacklight = IsCloseLcdBacklight;
            des.IsStartDoubleLock = IsStartDoubleLock;
            des.CurrentPosition = CurrentPosition;
            des.CurrentPhase = CurrentPhase;
            des.MonitorGroupSwapEnable = MonitorGroupSwapEnable;
            des.MonitorGroupSwapInfo = LEDModuleProperty.Copy(MonitorGroupSwapInfo);
            des.CabinetInfo = CabinetInfo;
            des.LS9918Data = (LS9918Data)LS9918Data.Clone();
            des.LS9960Data = (LS9960Data)LS9960Data.Clone();
            des.AutobyteFrequency21 = LEDModuleProperty.Copy(AutobyteFrequency21);
            des.Frequency21Param = LEDModuleProperty.Copy(Frequency21Param);
            des.Brightness = Brightness;
            des.RedBright = RedBright;
            des.GreenBright = GreenBright;
            des.BlueBright = BlueBright;
            des.VRedBright = VRedBright;
            des.CorrectionMode = CorrectionMode;
            des.Width = Width;
            des.Height = Height;
            des.ModuleCols = ModuleCols;
            des.ModuleRows = ModuleRows;
            des.X = X;
            des.Y = Y;
            des.PhysicalDataGroupNum = PhysicalDataGroupNum;
            des.LogicalDataGroupNum = LogicalDataGroupNum;
            des.PointNumberPerDriver = PointNumberPerDriver;
            des.GrayDepth = GrayDepth;
            des.RefNumPerVs = RefNumPerVs;
            des.BlankUnitNumPerScan = BlankUnitNumPerScan;
            des.RowChangePoint = RowChangePoint;
            des.GclkNumPerScan = GclkNumPerScan;
            des.LightTimeRatio = LightTimeRatio;
            des.ShiftUnitNum = ShiftUnitNum;
            des.TotalUnitNum = TotalUnitNum;
            des.LightTime = LightTime;
            des.DclkUnitCycle = DclkUnitCycle;
            des.RedGain = RedGain;
            des.GreenGain = GreenGain;
            des.BlueGain = BlueGain;
            des.VRedGain = VRedGain;
            des.DclkPhase = DclkPhase;
            des.DclkHigh = DclkHigh;
            des.CtrlEndPoint = CtrlEndPoint;
            des.DclkHighRatio = DclkHighRatio;
            des.GCLKRate = GCLKRate;
            des.GCLKPhase = GCLKPhase;
            des.GCLKDuty = GCLKDuty;
            des.SubFields = SubFields;
            des.TotalGclkUnitNumPerScan = TotalGclkUnitNumPerScan;
            des.LowGrayCompensation = LowGrayCompensation;
            des.AddrExtend = AddrExtend;
            des.IsLightFrom1stGray = IsLightFrom1stGray;
            des.ABCDRollOver = ABCDRollOver;
            des.IsEnableCalibration = IsEnableCalibration;
            des.TwentyDataGroupEnable = TwentyDataGroupEnable;
            des.GroupSwapEnable = GroupSwapEnable;
            des.IsChromaCorrentionLowGray = IsChromaCorrentionLowGray;
            des.IsEnableBrightDarkLine = IsEnableBrightDarkLine;
            des.IsEnableTotalGrayScale = IsEnableTotalGrayScale;
            des.IsEnableBlueAndWhite = IsEnableBlueAndWhite;
            des.AutoCorrectLightUpload = AutoCorrectLightUpload;
            des.ModCascadeType = ModCascadeType;
            des.GrayMode = GrayMode;
            des.GrayRealize = GrayRealize;
            des.GhostRemoveType = GhostRemoveType;
            des.CoefSourceType = CoefSourceType;
            des.OfflineFrame = OfflineFrame;
            des.SmartSetMode = SmartSetMode;
            des.LowGrayQuery = LowGrayQuery;
            des.SubFieldPart = LEDModuleProperty.Copy(SubFieldPart);
            des.ColorMatrix = ColorMatrix == null ? null : (int[])ColorMatrix.Clone();
            des.DecodeParamCBB = DecodeParamCBB;
            des.EliminateMode = EliminateMode;
            des.EliminatePotential = EliminatePotential;
            des.IsEnableTranCntNum = IsEnableTranCntNum;
            des.M1TranCntNum = M1TranCntNum;
            des.M2TranCntNum = M2TranCntNum;
            des.MaxGammaValue = MaxGammaValue;
            des.DrivedDclkMode = DrivedDclkMode;
            des.DrivedDclkModeContinuation = DrivedDclkModeContinuation;
            des.Enable18BitModel = Enable18BitModel;
            des.Enable22BitModel = Enable22BitModel;
            des.isSupportMulticolorGamma = isSupportMulticolorGamma;
            des.AshValue = AshValue;
            des.StepValue = StepValue;
            des.GclkFreqP = GclkFreqP;
            des.GclkFreqM = GclkFreqM;
            des.GclkFreqN = GclkFreqN;
            des.IsSymmetricalOutputMode = IsSymmetricalOutputMode;
            des.IsOpenClearBlankLine = IsOpenClearBlankLine;
            CopyDriverSettingsTo(des);
        }

        public object Clone()
        {
            ScanBoardProperty copy = new ScanBoardProperty();
            CopyTo(copy);
            return copy;
        }
    
        /// <summary>Timing and decode-RAM registers of the decoder chip (its GetDecodeRamTable fills them).</summary>
        public DecodeParamCBBInfo DecodeParamCBB { get; set; } = new DecodeParamCBBInfo();
    
        /// <summary>Ghost-elimination mode of the decoder (0-3, bits 3..2 of byte 398).</summary>
        public int EliminateMode { get; set; }

        /// <summary>Ghost-elimination potential of the decoder (0-3, bits 1..0 of byte 398).</summary>
        public int EliminatePotential { get; set; }
    
        /// <summary>Whether the card uses the transfer counts M1 and M2 of its PWM chip.</summary>
        public bool IsEnableTranCntNum { get; set; }

        public int M1TranCntNum { get; set; }

        public int M2TranCntNum { get; set; }

        /// <summary>Highest gamma value the chip's gray clocks allow (at most 16383).</summary>
        public int MaxGammaValue { get; set; }

        /// <summary>DCLK mode the driver chip needs, and whether it continues between scans.</summary>
        public byte DrivedDclkMode { get; set; }

        public byte DrivedDclkModeContinuation { get; set; }
    
        /// <summary>Whether the card shows 18-bit colour (two more gray bits).</summary>
        public bool Enable18BitModel { get; set; }

        public bool Enable22BitModel { get; set; }

        /// <summary>Whether the card takes separate green and blue gamma tables.</summary>
        public bool isSupportMulticolorGamma { get; set; }

        /// <summary>Gamma table start (the LS chips' gamma start value) and step.</summary>
        public int AshValue { get; set; }

        public int StepValue { get; set; }
    
        /// <summary>Gray-clock divider P, M, N of a PWM chip (gray clock = P / (M * N) of the base clock).</summary>
        public byte GclkFreqP { get; set; }

        public byte GclkFreqM { get; set; }

        public byte GclkFreqN { get; set; }
    
        /// <summary>Whether the card outputs the data symmetrically (the chain split in two halves).</summary>
        public bool IsSymmetricalOutputMode { get; set; }

        /// <summary>Whether blank-line clearing is on (shortens the wait at the frame's end).</summary>
        public bool IsOpenClearBlankLine { get; set; }

        /// <summary>Logical shift units of a driver chip (LS6850 takes the points per driver).</summary>
        public int LogicalShiftUnitNum { get; set; }

        // Decoder and driver-chip settings of the GS6112 panels and smart setting (029, 032).

        /// <summary>Line blanking voltage of the 9739 decoder (DecodeType.Render9739), 0-7.</summary>
        public byte LineBlankVoltage { get; set; }

        /// <summary>First scan rows of the 9739 decoder's two halves, 0-31.</summary>
        public byte StartScan1 { get; set; }

        public byte StartScan2 { get; set; }

        /// <summary>Times a serial decoder repeats each row address (CustomTransform.GetSerialDecodeDefalutBlankTime).</summary>
        public byte SerialDecodeRepeatTimes { get; set; }

        /// <summary>Not in the XML file: DataGroupOutPutMode names no value to write.</summary>
        [XmlIgnore]
        public DataGroupOutPutMode DataGroupOutPutType { get; set; }

        public bool IsGhostSignalNegation { get; set; }

        public bool IsCloseGhostSignal { get; set; }

        public bool IsReverseScanOutput { get; set; }

        public bool IsDExtendMode { get; set; }

        public bool Is24DataGroup { get; set; }

        public bool Is28DataGroup { get; set; }

        /// <summary>Gray enhancement of the MBI5042, MY9262 and MBI5166 driver chips.</summary>
        public bool Mbi5042GrayEnhanced { get; set; }

        public bool My9262GrayEnhanced { get; set; }

        public bool Mbi5166GrayEnhanced { get; set; }

        /// <summary>MBI515x delta time (DT), beside its dead time MBI515xDhT.</summary>
        public int MBI515xDeltaT { get; set; }

        /// <summary>Gray below which a colour is not corrected, and the attenuation of its correction.</summary>
        public ushort RedNoCorrectionThreshold { get; set; }

        public ushort GreenNoCorrectionThreshold { get; set; }

        public ushort BlueNoCorrectionThreshold { get; set; }

        public ushort VirRedNoCorrectionThreshold { get; set; }

        public ushort RedNoCorrectionAttenuation { get; set; }

        public ushort GreenNoCorrectionAttenuation { get; set; }

        public ushort BlueNoCorrectionAttenuation { get; set; }

        public ushort VirRedNoCorrectionAttenuation { get; set; }

        public RotateAngle CabinetRotateAngle { get; set; }

        /// <summary>Whether the TLC5958 exchange is on (GS6112 driver panel).</summary>
        public bool IsOpen5958Exchange { get; set; }

        public ChipOperatingMode OperatingMode { get; set; }

        public ChipCfgCurrentRisingTime CurrentRisingTime { get; set; }

        public ChipCfgCurrentRange CurrentRange { get; set; }

        public DriverCurrentSpeedType RedSpeedType { get; set; }

        public DriverCurrentSpeedType GreenSpeedType { get; set; }

        public DriverCurrentSpeedType BlueSpeedType { get; set; }

        /// <summary>First-scan enhancement and the compensation of the first and the other scans.</summary>
        public bool EnableEnhanceFirstScan { get; set; }

        public int FirstScanCompensation { get; set; }

        public int OtherScanCompenscation { get; set; }

        /// <summary>Low-gray (low ash) compensation and its two levels.</summary>
        public bool IsOpenLowAshCompensation { get; set; }

        public int LowAshCompensationOne { get; set; }

        public int LowAshCompensationTwo { get; set; }

        private void CopyDriverSettingsTo(ScanBoardProperty des)
        {
            des.LineBlankVoltage = LineBlankVoltage;
            des.StartScan1 = StartScan1;
            des.StartScan2 = StartScan2;
            des.SerialDecodeRepeatTimes = SerialDecodeRepeatTimes;
            des.DataGroupOutPutType = DataGroupOutPutType;
            des.IsGhostSignalNegation = IsGhostSignalNegation;
            des.IsCloseGhostSignal = IsCloseGhostSignal;
            des.IsReverseScanOutput = IsReverseScanOutput;
            des.IsDExtendMode = IsDExtendMode;
            des.Is24DataGroup = Is24DataGroup;
            des.Is28DataGroup = Is28DataGroup;
            des.Mbi5042GrayEnhanced = Mbi5042GrayEnhanced;
            des.My9262GrayEnhanced = My9262GrayEnhanced;
            des.Mbi5166GrayEnhanced = Mbi5166GrayEnhanced;
            des.MBI515xDeltaT = MBI515xDeltaT;
            des.RedNoCorrectionThreshold = RedNoCorrectionThreshold;
            des.GreenNoCorrectionThreshold = GreenNoCorrectionThreshold;
            des.BlueNoCorrectionThreshold = BlueNoCorrectionThreshold;
            des.VirRedNoCorrectionThreshold = VirRedNoCorrectionThreshold;
            des.RedNoCorrectionAttenuation = RedNoCorrectionAttenuation;
            des.GreenNoCorrectionAttenuation = GreenNoCorrectionAttenuation;
            des.BlueNoCorrectionAttenuation = BlueNoCorrectionAttenuation;
            des.VirRedNoCorrectionAttenuation = VirRedNoCorrectionAttenuation;
            des.CabinetRotateAngle = CabinetRotateAngle;
            des.IsOpen5958Exchange = IsOpen5958Exchange;
            des.OperatingMode = OperatingMode;
            des.CurrentRisingTime = CurrentRisingTime;
            des.CurrentRange = CurrentRange;
            des.RedSpeedType = RedSpeedType;
            des.GreenSpeedType = GreenSpeedType;
            des.BlueSpeedType = BlueSpeedType;
            des.EnableEnhanceFirstScan = EnableEnhanceFirstScan;
            des.FirstScanCompensation = FirstScanCompensation;
            des.OtherScanCompenscation = OtherScanCompenscation;
            des.IsOpenLowAshCompensation = IsOpenLowAshCompensation;
            des.LowAshCompensationOne = LowAshCompensationOne;
            des.LowAshCompensationTwo = LowAshCompensationTwo;
        }
    }
}
