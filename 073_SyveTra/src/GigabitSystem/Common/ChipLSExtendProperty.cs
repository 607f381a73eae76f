using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using Newtonsoft.Json;
using Common.Log;
using ChipCommon.Model.LSExtend;
using ChipCommon.Native;
using Nova.DMLayer.Common;
using SyveTra.GigabitSystem.ChipDataClass;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Driver-chip properties of the LS chips (LS9025, LS6850, LS6853, LS9001B): the screen parameters
    /// they keep in the native LS "6619" library (SDK), their PM/DM templates and gamma table. Written
    /// from 063's sibling ChipCommon.Model.LSExtend.ChipLSExtendProperty (the new stack's, over
    /// ConfigDll6619Sdk): the members the LS slices use, as 063 has them, over SDK. The library can't be
    /// had: its calls throw DllNotFoundException, which the members taken from 063 catch and log;
    /// ReadParamaters (as its LS9025 and LS6850 overrides) lets it through to the panel.
    /// </summary>
    [Serializable]
    public abstract class ChipLSExtendProperty : ChipBaseExtendPropey
    {
        /// <summary>Length of the chip's PM data read back from a module (4096 for the LS chips).</summary>
        public virtual int ReadPMDataLen
        {
            get { return 4096; }
        }

        /// <summary>Opens the chip's PM template for a data-combination type.</summary>
        public abstract StreamReader GetStreamReader(DecodeType decodeType);

        /// <summary>
        /// Loads the PM data into the library and reads the parameters back, as the LS9025 and LS6850
        /// classes do: the chip's template (two bytes a point, low first) on first load or when the held
        /// PM data is not valid, else the held data.
        /// </summary>
        public virtual void ReadParamaters(bool isFirstLoad, DecodeType decodeType)
        {
            SDK.iniDLL6619(0x22);
            LoadPmData(isFirstLoad, decodeType);
            Initailize(true);
        }

        /// <summary>As ReadParamaters, the chip's IP version given to the library first; the PM/DM sections and gamma table are rebuilt.</summary>
        public virtual unsafe void ReadParamaters(bool isFirstLoad, DecodeType decodeType, int chipIP)
        {
            SDK.iniDLL6619(0x22);
            int is3055 = 0;
            SDK.SetIPVersion(chipIP, &is3055);
            LoadPmData(isFirstLoad, decodeType);
            SetPMDMData();
            Initailize(true);
        }

        private unsafe void LoadPmData(bool isFirstLoad, DecodeType decodeType)
        {
            if (isFirstLoad || !PmDataIsValid(PmData))
            {
                string[] words;
                using (StreamReader reader = GetStreamReader(decodeType))
                {
                    words = reader.ReadToEnd().Trim().Replace("\r\n", "").Split(',');
                }
                PmData = new byte[Constants.DataLength * 2];
                for (int i = 0; i < Constants.DataLength; i++)
                {
                    int word = Convert.ToInt32(words[i], 16);
                    PmData[2 * i] = (byte)word;
                    PmData[2 * i + 1] = (byte)(word >> 8);
                }
            }
            byte[] buffer = (byte[])PmData.Clone();
            fixed (byte* p = &buffer[0])
            {
                SDK.loadConfigBuffer6619(p, Constants.DataLength * 2);
            }
        }

        /// <summary>Takes PM data read back from a module; the base chip takes none.</summary>
        public virtual bool FromLSChipPMDataBytes(byte[] data, DecodeType decodeType)
        {
            return false;
        }

        /// <summary>
        /// Gives the card the chip's gamma maximum and the gray depth it needs: the bits of
        /// GammaMaxValue / GammaShift, rounded up (as the LS6850 capability panel works it).
        /// </summary>
        public void SetGammaMaxAndGrayDepth(ScanBoardProperty scanProperty)
        {
            if (scanProperty == null || GammaShift <= 0)
            {
                return;
            }
            scanProperty.MaxGammaValue = GammaMaxValue;
            scanProperty.GrayDepth = (byte)Math.Ceiling(Math.Log(GammaMaxValue * 1.0 / GammaShift, 2.0));
        }

        /// <summary>
        /// 对象间数据复制
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool CopyTo(object obj)
		{
			// Returns false for null or for an object of another type. Otherwise it copies every
			// listed setting into the target and returns true. The target's arrays must be
			// non-null, since their lengths are read.
			bool result;
			if (obj == null)
			{
				result = false;
			}
			else if (!(obj is ChipLSExtendProperty))
			{
				result = false;
			}
			else
			{
				var chipLSExtendProperty = (ChipLSExtendProperty)obj;
				// Target arrays are reallocated only when they are shorter than the source. A
				// longer target array is kept, and bytes past the source length keep their old
				// values.
				if (chipLSExtendProperty.PmData.Length < PmData.Length)
				{
					chipLSExtendProperty.PmData = new byte[PmData.Length];
				}
				if (chipLSExtendProperty.DmFirstData.Length < DmFirstData.Length)
				{
					chipLSExtendProperty.DmFirstData = new byte[DmFirstData.Length];
				}
				if (chipLSExtendProperty.DmSecondData.Length < DmSecondData.Length)
				{
					chipLSExtendProperty.DmSecondData = new byte[DmSecondData.Length];
				}
				if (chipLSExtendProperty.DmThridData.Length < DmThridData.Length)
				{
					chipLSExtendProperty.DmThridData = new byte[DmThridData.Length];
				}
				if (chipLSExtendProperty.GammaTable.Length < GammaTable.Length)
				{
					chipLSExtendProperty.GammaTable = new byte[GammaTable.Length];
				}
				Array.Copy(PmData, chipLSExtendProperty.PmData, PmData.Length);
				Array.Copy(DmFirstData, chipLSExtendProperty.DmFirstData, DmFirstData.Length);
				Array.Copy(DmSecondData, chipLSExtendProperty.DmSecondData, DmSecondData.Length);
				// DmThridData is always replaced here, so afterwards its length equals the
				// source's. Any other reference to the target's previous array no longer sees
				// updates.
				chipLSExtendProperty.DmThridData = new byte[DmThridData.Length];
				Array.Copy(DmThridData, chipLSExtendProperty.DmThridData, DmThridData.Length);
				Array.Copy(GammaTable, 0, chipLSExtendProperty.GammaTable, 0, GammaTable.Length);
				int num;
				// OEData is never reallocated. Only the shorter of the two lengths is copied,
				// extra source bytes are dropped, and extra target bytes keep their old values.
				if (chipLSExtendProperty.OEData.Length > OEData.Length)
				{
					num = OEData.Length;
				}
				else
				{
					num = chipLSExtendProperty.OEData.Length;
				}
				Array.Copy(OEData, 0, chipLSExtendProperty.OEData, 0, num);
				chipLSExtendProperty.BitsNum = BitsNum;
				chipLSExtendProperty.SubFrameNum = SubFrameNum;
				chipLSExtendProperty.Factor = Factor;
				chipLSExtendProperty.FrequenceDivsion = FrequenceDivsion;
				chipLSExtendProperty.SelectRowSwitch = SelectRowSwitch;
				chipLSExtendProperty.SelectRowSwitchG = SelectRowSwitchG;
				chipLSExtendProperty.SelectRowSwitchB = SelectRowSwitchB;
				chipLSExtendProperty.Select32Port = Select32Port;
				chipLSExtendProperty.GearCurrent = GearCurrent;
				chipLSExtendProperty.FriedFreuquance = FriedFreuquance;
				chipLSExtendProperty.SystemClock = SystemClock;
				chipLSExtendProperty.ShiftClock = ShiftClock;
				chipLSExtendProperty.ShiftClockList = ShiftClockList;
				chipLSExtendProperty.StarRefreshRate = StarRefreshRate;
				chipLSExtendProperty.StarRefreshRateList = StarRefreshRateList;
				chipLSExtendProperty.MaxRefreshRate = MaxRefreshRate;
				chipLSExtendProperty.MaxRefreshRateList = MaxRefreshRateList;
				chipLSExtendProperty.HighNumber = HighNumber;
				chipLSExtendProperty.VoltageClamp = VoltageClamp;
				chipLSExtendProperty.VoltageClampEn = VoltageClampEn;
				chipLSExtendProperty.DisplayBitMode = DisplayBitMode;
				chipLSExtendProperty.HighNumberList = HighNumberList;
				chipLSExtendProperty.BrightnessEfficiency = BrightnessEfficiency;
				chipLSExtendProperty.ShiftLenth = ShiftLenth;
				chipLSExtendProperty.ScanType = ScanType;
				chipLSExtendProperty.GammaStartValue = GammaStartValue;
				chipLSExtendProperty.GammaMaxValue = GammaMaxValue;
				chipLSExtendProperty.GammaShift = GammaShift;
				chipLSExtendProperty.GammaValue = GammaValue;
				chipLSExtendProperty.ContrastValue = ContrastValue;
				chipLSExtendProperty.MaxBrightness = MaxBrightness;
				chipLSExtendProperty.RGBSeq = RGBSeq;
				chipLSExtendProperty.IsSimplyfy = IsSimplyfy;
				chipLSExtendProperty.CompensateValue = CompensateValue;
				chipLSExtendProperty.MinWidth = MinWidth;
				chipLSExtendProperty.OEHiLevel = OEHiLevel;
				chipLSExtendProperty.OELoLevel = OELoLevel;
				chipLSExtendProperty.ClockPhase = ClockPhase;
				chipLSExtendProperty.ShadowZone = ShadowZone;
				chipLSExtendProperty.ShadowZeroVal0 = ShadowZeroVal0;
				chipLSExtendProperty.ShadowZeroVal1 = ShadowZeroVal1;
				chipLSExtendProperty.ShadowZeroVal2 = ShadowZeroVal2;
				chipLSExtendProperty.ChannelNum = ChannelNum;
				chipLSExtendProperty.DryJointNum = DryJointNum;
				chipLSExtendProperty.RowShadow = RowShadow;
				chipLSExtendProperty.LineCharge = LineCharge;
				chipLSExtendProperty.ShadowThree = ShadowThree;
				chipLSExtendProperty.ErrorBegin = ErrorBegin;
				chipLSExtendProperty.IsNewPcbVersion = IsNewPcbVersion;
				chipLSExtendProperty.ModeValue = ModeValue;
				chipLSExtendProperty.ModeList = ModeList;
				chipLSExtendProperty.IsLineShadowOK = IsLineShadowOK;
				chipLSExtendProperty.IsRowSwitch = IsRowSwitch;
				chipLSExtendProperty.LowPowerMode = LowPowerMode;
				chipLSExtendProperty.FirstLineRed = FirstLineRed;
				chipLSExtendProperty.FirstLineGreen = FirstLineGreen;
				chipLSExtendProperty.FirstLineBlue = FirstLineBlue;
				chipLSExtendProperty.Flicker = Flicker;
				chipLSExtendProperty.CurrentRed = CurrentRed;
				chipLSExtendProperty.CurrentGreen = CurrentGreen;
				chipLSExtendProperty.CurrentBlue = CurrentBlue;
				chipLSExtendProperty.RDataPhase = RDataPhase;
				chipLSExtendProperty.GDataPhase = GDataPhase;
				chipLSExtendProperty.BDataPhase = BDataPhase;
				chipLSExtendProperty.PositiveScan = PositiveScan;
				chipLSExtendProperty.NegetiveScan = NegetiveScan;
				chipLSExtendProperty.HighFrequenceStatus = HighFrequenceStatus;
				chipLSExtendProperty.Mode9739 = Mode9739;
				chipLSExtendProperty.PassThroughMode = PassThroughMode;
				chipLSExtendProperty.FixValue = FixValue;
				chipLSExtendProperty.ROScale = ROScale;
				chipLSExtendProperty.ColEliminateUpPointOne = ColEliminateUpPointOne;
				chipLSExtendProperty.ColEliminateUpPointTwo = ColEliminateUpPointTwo;
				chipLSExtendProperty.ColEliminateUpPointThree = ColEliminateUpPointThree;
				chipLSExtendProperty.ColUpVoltageOne = ColUpVoltageOne;
				chipLSExtendProperty.ColUpVoltageTwo = ColUpVoltageTwo;
				chipLSExtendProperty.ColUpVoltageThree = ColUpVoltageThree;
				chipLSExtendProperty.CurrentThresholdVoltateOne = CurrentThresholdVoltateOne;
				chipLSExtendProperty.CurrentThresholdVoltateTwo = CurrentThresholdVoltateTwo;
				chipLSExtendProperty.CurrentThresholdVoltateThree = CurrentThresholdVoltateThree;
				chipLSExtendProperty.ColUpDriveOne = ColUpDriveOne;
				chipLSExtendProperty.ColUpDriveTwo = ColUpDriveTwo;
				chipLSExtendProperty.ColUpDriveThree = ColUpDriveThree;
				chipLSExtendProperty.ModePinControlOne = ModePinControlOne;
				chipLSExtendProperty.ModePinControlTwo = ModePinControlTwo;
				chipLSExtendProperty.ModePinControlThree = ModePinControlThree;
				chipLSExtendProperty.RowEliminateModeOne = RowEliminateModeOne;
				chipLSExtendProperty.RowEliminateModeTwo = RowEliminateModeTwo;
				chipLSExtendProperty.RowEliminateModeThree = RowEliminateModeThree;
				chipLSExtendProperty.RowDownVoltagePointOne = RowDownVoltagePointOne;
				chipLSExtendProperty.RowDownVoltagePointTwo = RowDownVoltagePointTwo;
				chipLSExtendProperty.RowDownVoltagePointThree = RowDownVoltagePointThree;
				chipLSExtendProperty.RowDownVoltageClampPointOne = RowDownVoltageClampPointOne;
				chipLSExtendProperty.RowDownVoltageClampPointTwo = RowDownVoltageClampPointTwo;
				chipLSExtendProperty.RowDownVoltageClampPointThree = RowDownVoltageClampPointThree;
				chipLSExtendProperty.StartColorOne = StartColorOne;
				chipLSExtendProperty.StartColorTwo = StartColorTwo;
				chipLSExtendProperty.StartColorThree = StartColorThree;
				chipLSExtendProperty.StartColorFour = StartColorFour;
				chipLSExtendProperty.StartScanOne = StartScanOne;
				chipLSExtendProperty.StartScanTwo = StartScanTwo;
				chipLSExtendProperty.StartScanThree = StartScanThree;
				chipLSExtendProperty.StartScanFour = StartScanFour;
				chipLSExtendProperty.DutyRation = DutyRation;
				chipLSExtendProperty.DutyRationList = DutyRationList;
				chipLSExtendProperty.RowMergeMode = RowMergeMode;
				chipLSExtendProperty.BankPreset = BankPreset;
				chipLSExtendProperty.BankPresetList = BankPresetList;
				chipLSExtendProperty.BankPresetStr = BankPresetStr;
				chipLSExtendProperty.RowBankVoltageRed = RowBankVoltageRed;
				chipLSExtendProperty.RowBankVoltageGreen = RowBankVoltageGreen;
				chipLSExtendProperty.RowBankVoltageBlue = RowBankVoltageBlue;
				chipLSExtendProperty.BackMode = BackMode;
				chipLSExtendProperty.LineClockPhase = LineClockPhase;
				chipLSExtendProperty.LineDutyCycle = LineDutyCycle;
				chipLSExtendProperty.LineOutPutDalay = LineOutPutDalay;
				chipLSExtendProperty.TotalNumber = TotalNumber;
				chipLSExtendProperty.LineDutyCycleList = LineDutyCycleList;
				chipLSExtendProperty.RowJiangPing = RowJiangPing;
				chipLSExtendProperty.CurFlashIndex = CurFlashIndex;
				chipLSExtendProperty.CurFlashTotal = CurFlashTotal;
				chipLSExtendProperty.CurLeakageIndex = CurLeakageIndex;
				chipLSExtendProperty.CurLeakageTotal = CurLeakageTotal;
				chipLSExtendProperty.CurGrayIndex = CurGrayIndex;
				chipLSExtendProperty.CurGrayTotal = CurGrayTotal;
				chipLSExtendProperty.Value3D = Value3D;
				chipLSExtendProperty.Value3DMax = Value3DMax;
				chipLSExtendProperty.RedJumpOne = RedJumpOne;
				chipLSExtendProperty.RedJumpTwo = RedJumpTwo;
				chipLSExtendProperty.RedJumpThree = RedJumpThree;
				chipLSExtendProperty.RedJumpFour = RedJumpFour;
				chipLSExtendProperty.RedJumpFive = RedJumpFive;
				chipLSExtendProperty.GreenJumpOne = GreenJumpOne;
				chipLSExtendProperty.GreenJumpTwo = GreenJumpTwo;
				chipLSExtendProperty.GreenJumpThree = GreenJumpThree;
				chipLSExtendProperty.GreenJumpFour = GreenJumpFour;
				chipLSExtendProperty.GreenJumpFive = GreenJumpFive;
				chipLSExtendProperty.BlueJumpOne = BlueJumpOne;
				chipLSExtendProperty.BlueJumpTwo = BlueJumpTwo;
				chipLSExtendProperty.BlueJumpThree = BlueJumpThree;
				chipLSExtendProperty.BlueJumpFour = BlueJumpFour;
				chipLSExtendProperty.BlueJumpFive = BlueJumpFive;
				chipLSExtendProperty.IsClickDetection = IsClickDetection;
				chipLSExtendProperty.ModuleSwitch = ModuleSwitch;
				chipLSExtendProperty.RedOpenDetection = RedOpenDetection;
				chipLSExtendProperty.GreenOpenDetection = GreenOpenDetection;
				chipLSExtendProperty.BlueOpenDetection = BlueOpenDetection;
				chipLSExtendProperty.PowerLazy1 = PowerLazy1;
				chipLSExtendProperty.PowerLazy2 = PowerLazy2;
				chipLSExtendProperty.DryJointEn = DryJointEn;
				chipLSExtendProperty.DryJointLevel = DryJointLevel;
				chipLSExtendProperty.RedLowGrayFirstLine = RedLowGrayFirstLine;
				chipLSExtendProperty.GreenLowGrayFirstLine = GreenLowGrayFirstLine;
				chipLSExtendProperty.BlueLowGrayFirstLine = BlueLowGrayFirstLine;
				chipLSExtendProperty.NoColUpVoltateR = NoColUpVoltateR;
				chipLSExtendProperty.NoColUpVoltateG = NoColUpVoltateG;
				chipLSExtendProperty.NoColUpVoltateB = NoColUpVoltateB;
				chipLSExtendProperty.LineNoiseCheck = LineNoiseCheck;
				chipLSExtendProperty.LineNoiseNum = LineNoiseNum;
				chipLSExtendProperty.LineNoiseLab = LineNoiseLab;
				chipLSExtendProperty.RedPresentGain = RedPresentGain;
				chipLSExtendProperty.GreenPresentGain = GreenPresentGain;
				chipLSExtendProperty.BluePresentGain = BluePresentGain;
				chipLSExtendProperty.PreParamEnable = PreParamEnable;
				chipLSExtendProperty.PreParamValue = PreParamValue;
				chipLSExtendProperty.IsLowPower = IsLowPower;
				chipLSExtendProperty.RedResistance = RedResistance;
				chipLSExtendProperty.GreenResistance = GreenResistance;
				chipLSExtendProperty.BlueResistance = BlueResistance;
				chipLSExtendProperty.Version16To16List = Version16To16List;
				chipLSExtendProperty.Version16To16 = Version16To16;
				chipLSExtendProperty.ICNumberOrder = ICNumberOrder;
				chipLSExtendProperty.UnitIcCount = UnitIcCount;
				chipLSExtendProperty.ConnnectUnitCount = ConnnectUnitCount;
				chipLSExtendProperty.DoubleClk = DoubleClk;
				chipLSExtendProperty.BrightMode = BrightMode;
				chipLSExtendProperty.ICNumber = ICNumber;
				chipLSExtendProperty.ICNumPerLine = ICNumPerLine;
				chipLSExtendProperty.ShiftLenth = ShiftLenth;
				chipLSExtendProperty.CorrectionState = CorrectionState;
				chipLSExtendProperty.TakePicturesOptimization = TakePicturesOptimization;
				chipLSExtendProperty.TimeDivisionOpenOne = TimeDivisionOpenOne;
				chipLSExtendProperty.TimeDivisionOpenTwo = TimeDivisionOpenTwo;
				chipLSExtendProperty.TimeDivisionOpenThree = TimeDivisionOpenThree;
				chipLSExtendProperty.LowGrayColorCompensationOne = LowGrayColorCompensationOne;
				chipLSExtendProperty.LowGrayColorCompensationTwo = LowGrayColorCompensationTwo;
				chipLSExtendProperty.LowGrayColorCompensationThree = LowGrayColorCompensationThree;
				chipLSExtendProperty.CalibrationcorrectionparametersOne = CalibrationcorrectionparametersOne;
				chipLSExtendProperty.CalibrationcorrectionparametersTwo = CalibrationcorrectionparametersTwo;
				chipLSExtendProperty.CalibrationcorrectionparametersThree = CalibrationcorrectionparametersThree;
				chipLSExtendProperty.CorrectionDispersionOne = CorrectionDispersionOne;
				chipLSExtendProperty.CorrectionDispersionTwo = CorrectionDispersionTwo;
				chipLSExtendProperty.CorrectionDispersionThree = CorrectionDispersionThree;
				chipLSExtendProperty.JumpGrayCompensationOne = JumpGrayCompensationOne;
				chipLSExtendProperty.JumpGrayCompensationTwo = JumpGrayCompensationTwo;
				chipLSExtendProperty.MidGrayColorCompensationOne = MidGrayColorCompensationOne;
                chipLSExtendProperty.GainStepEn = GainStepEn;
                chipLSExtendProperty.GainStepVal = GainStepVal;
                chipLSExtendProperty.GainEditEn = GainEditEn;
                chipLSExtendProperty.GainEditVal = GainEditVal;
				chipLSExtendProperty.MidGrayColorCompensationTwo = MidGrayColorCompensationTwo;
				chipLSExtendProperty.MidGrayColorCompensationThree = MidGrayColorCompensationThree;
				chipLSExtendProperty.HighGraySacleCompensationOne = HighGraySacleCompensationOne;
				chipLSExtendProperty.HighGraySacleCompensationTwo = HighGraySacleCompensationTwo;
				chipLSExtendProperty.HighGraySacleCompensationThree = HighGraySacleCompensationThree;
				chipLSExtendProperty.CaterpillarOptimizationOne = CaterpillarOptimizationOne;
				chipLSExtendProperty.CaterpillarOptimizationTwo = CaterpillarOptimizationTwo;
				chipLSExtendProperty.CaterpillarOptimizationThree = CaterpillarOptimizationThree;
				chipLSExtendProperty.CouplingOptimizationOneOne = CouplingOptimizationOneOne;
				chipLSExtendProperty.CouplingOptimizationOneTwo = CouplingOptimizationOneTwo;
				chipLSExtendProperty.CouplingOptimizationOneThree = CouplingOptimizationOneThree;
				chipLSExtendProperty.BlankingLevelOne = BlankingLevelOne;
				chipLSExtendProperty.BlankingLevelTwo = BlankingLevelTwo;
				chipLSExtendProperty.BlankingLevelThree = BlankingLevelThree;
				chipLSExtendProperty.VC1One = VC1One;
				chipLSExtendProperty.VC1Two = VC1Two;
				chipLSExtendProperty.VC1Three = VC1Three;
				chipLSExtendProperty.SlowOpen1One = SlowOpen1One;
				chipLSExtendProperty.SlowOpen1Two = SlowOpen1Two;
				chipLSExtendProperty.SlowOpen1Three = SlowOpen1Three;
				chipLSExtendProperty.SlowOpen2One = SlowOpen2One;
				chipLSExtendProperty.SlowOpen2Two = SlowOpen2Two;
				chipLSExtendProperty.SlowOpen2Three = SlowOpen2Three;
				chipLSExtendProperty.SlowOpen3One = SlowOpen3One;
				chipLSExtendProperty.SlowOpen3Two = SlowOpen3Two;
				chipLSExtendProperty.SlowOpen3Three = SlowOpen3Three;
				chipLSExtendProperty.LowAshClampSwitchR = LowAshClampSwitchR;
				chipLSExtendProperty.LowAshClampSwitchG = LowAshClampSwitchG;
				chipLSExtendProperty.LowAshClampSwitchB = LowAshClampSwitchB;
				chipLSExtendProperty.LowAshClampOpenPositionR = LowAshClampOpenPositionR;
				chipLSExtendProperty.LowAshClampOpenPositionG = LowAshClampOpenPositionG;
				chipLSExtendProperty.LowAshClampOpenPositionB = LowAshClampOpenPositionB;
				chipLSExtendProperty.LowAshClampClosePositionR = LowAshClampClosePositionR;
				chipLSExtendProperty.LowAshClampClosePositionG = LowAshClampClosePositionG;
				chipLSExtendProperty.LowAshClampClosePositionB = LowAshClampClosePositionB;
				chipLSExtendProperty.M_MREFR = M_MREFR;
				chipLSExtendProperty.M_MREFG = M_MREFG;
				chipLSExtendProperty.M_MREFB = M_MREFB;
				chipLSExtendProperty.SV_DETR = SV_DETR;
				chipLSExtendProperty.SV_DETG = SV_DETG;
				chipLSExtendProperty.SV_DETB = SV_DETB;
				chipLSExtendProperty.V_DET1_OPEN_R = V_DET1_OPEN_R;
				chipLSExtendProperty.V_DET1_OPEN_G = V_DET1_OPEN_G;
				chipLSExtendProperty.V_DET1_OPEN_B = V_DET1_OPEN_B;
				chipLSExtendProperty.V_DET2_OPEN_R = V_DET2_OPEN_R;
				chipLSExtendProperty.V_DET2_OPEN_G = V_DET2_OPEN_G;
				chipLSExtendProperty.V_DET2_OPEN_B = V_DET2_OPEN_B;
				chipLSExtendProperty.ColumnClampSwitchOne = ColumnClampSwitchOne;
				chipLSExtendProperty.ColumnClampSwitchTwo = ColumnClampSwitchTwo;
				chipLSExtendProperty.ColumnClampSwitchThree = ColumnClampSwitchThree;
				chipLSExtendProperty.ColumnBlankingModeOne = ColumnBlankingModeOne;
				chipLSExtendProperty.ColumnBlankingModeTwo = ColumnBlankingModeTwo;
				chipLSExtendProperty.ColumnBlankingModeThree = ColumnBlankingModeThree;
				chipLSExtendProperty.LineBlankingPotentialZero = LineBlankingPotentialZero;
				chipLSExtendProperty.LineBlankingPotentialOne = LineBlankingPotentialOne;
				chipLSExtendProperty.PowerOnCycle = PowerOnCycle;
				chipLSExtendProperty.PowerOnTimeA = PowerOnTimeA;
				chipLSExtendProperty.PowerOnTimeB = PowerOnTimeB;
				chipLSExtendProperty.PowerOnTimeC = PowerOnTimeC;
                chipLSExtendProperty.NoSkipPointsSwitch = NoSkipPointsSwitch;
				result = true;
			}
			return result;
		}


        /// <summary>
        /// Fetches nTotalByte generated parameter bytes from the native library, then takes
        /// nPara[tempCount] bytes starting at offset index. index plus that count must not exceed
        /// nTotalByte. nTotalByte must be at least 1, because the first element is pinned.
        /// </summary>
        public unsafe byte[] GetDataFrom9935IC(int[] nPara, int nTotalByte, int tempCount, int index, string filePath)
        {
            byte[] result = new byte[nPara[tempCount]];
            byte[] buffer = new byte[nTotalByte];
            fixed (byte* ptrBuffer = &buffer[0])
            {
                SDK.GetGenParamToBuf6619(ptrBuffer, nTotalByte);
            }
            // OpenOrCreate does not truncate the file. A shorter dump written over an older,
            // longer file leaves the old tail after the new lines.
            FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            StreamWriter writer = new StreamWriter(fileStream);
            StringBuilder builder = new StringBuilder();
            // wordIndex counts complete four-byte words, and each word lands at result offset 4 *
            // wordIndex.
            int wordIndex = 0;
            // Bytes are emitted only in complete groups of four. If nPara[tempCount] is not a
            // multiple of four, the last one to three bytes reach neither the file nor result, and
            // those result slots stay zero.
            for (int i = 0; i < nPara[tempCount]; i++)
            {
                // Each byte is prepended, so after four bytes the text holds them in reverse order
                // as one big-endian hex word. For example, buffer bytes 01 02 03 04 become
                // "04030201".
                builder.Insert(0, buffer[i + index].ToString("X2"));
                if ((i + 1) % 4 == 0)
                {
                    string word = builder.ToString();
                    if (4 * wordIndex + 3 < result.Length)
                    {
                        // The substrings are read back from the end, so result keeps the buffer's
                        // own byte order: "04030201" gives 01, 02, 03, 04 again. Only the file
                        // sees the reversed word.
                        result[4 * wordIndex] = Convert.ToByte(int.Parse(word.Substring(6, 2), NumberStyles.HexNumber));
                        result[4 * wordIndex + 1] = Convert.ToByte(int.Parse(word.Substring(4, 2), NumberStyles.HexNumber));
                        result[4 * wordIndex + 2] = Convert.ToByte(int.Parse(word.Substring(2, 2), NumberStyles.HexNumber));
                        result[4 * wordIndex + 3] = Convert.ToByte(int.Parse(word.Substring(0, 2), NumberStyles.HexNumber));
                    }
                    wordIndex++;
                    // Each word is written on its own line with a trailing comma, for example
                    // "04030201,".
                    builder.Append(",\r\n");
                    writer.Write(builder.ToString());
                    builder.Clear();
                }
            }
            writer.Close();
            fileStream.Close();
            return result;
        }


		[JsonIgnore]
		public float GammaValue
		{
			get
			{
				return this._gammaValue;
			}
			set
			{
				// The tenfold value is truncated toward zero, so the accepted range is 1.0 up to
				// just under 4.1. Anything else is replaced by 2.8 rather than rejected; for
				// example, 0.95 gives 9 and 4.2 gives 41, and both become 2.8.
				if ((int)(value * 10d) < 10 || (int)(value * 10d) > 40)
				{
                    this._gammaValue = 2.8f;
				}
				else
				{
					this._gammaValue = value;
				}
			}
		}


        [JsonIgnore]
        public bool CustomGammaFlag
        {
            get;
            set;
        }


        [JsonIgnore]
        public int GearCurrent
        {
            get;
            set;
        }


        [JsonIgnore]
        public bool IsSimplyfy
        {
            get;
            set;
        }


        [JsonIgnore]
        public int CurGrayIndex
        {
            get;
            set;
        }


        [JsonIgnore]
        public int CurGrayTotal
        {
            get;
            set;
        }


        [JsonIgnore]
        public int Value3D
        {
            get;
            set;
        }


        [JsonIgnore]
        public int Flicker
        {
            get;
            set;
        }


        [JsonIgnore]
        public int DoubleClk
        {
            get;
            set;
        }


        [JsonIgnore]
        public int BrightMode
        {
            get;
            set;
        }


        [JsonIgnore]
        public float CorrectionDispersionOne
        {
            get;
            set;
        }


        [JsonIgnore]
        public float CorrectionDispersionTwo
        {
            get;
            set;
        }


        [JsonIgnore]
        public float CorrectionDispersionThree
        {
            get;
            set;
        }


        [JsonIgnore]
        public float CalibrationcorrectionparametersOne
        {
            get;
            set;
        }


        [JsonIgnore]
        public float CalibrationcorrectionparametersTwo
        {
            get;
            set;
        }


        [JsonIgnore]
        public float CalibrationcorrectionparametersThree
        {
            get;
            set;
        }


        [JsonIgnore]
        public int NCoutCon
        {
            get;
            set;
        }


        [JsonIgnore]
        public int NLR
        {
            get;
            set;
        }


        [JsonIgnore]
        public int PowerOnTimeA
        {
            get;
            set;
        }


        [JsonIgnore]
        public int PowerOnTimeB
        {
            get;
            set;
        }


        [JsonIgnore]
        public int PowerOnTimeC
        {
            get;
            set;
        }


        [JsonIgnore]
        public int PowerOnCycle
        {
            get;
            set;
        }


        [JsonIgnore]
        public int ICNumber
        {
            get;
            set;
        }


        [JsonIgnore]
        public int ICNumPerLine
        {
            get;
            set;
        }


        /// <summary>
        /// Fixed at 256 here; derived types can override it.
        /// </summary>
        public virtual int GammaBufferLen
		{
			get
			{
				return 256;
			}
		}


		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int UpdateNovaPortPhase(int val)
		{
			int result;
			try
			{
				// The phase is only passed to the native library; no property of this object keeps
				// it.
				result = SDK.SetNovaPortPhase(val);
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateNovaPortPhase", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}


		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int UpdateCustomGamma(bool isCustomGamma)
		{
			int result;
			try
			{
				int isCustomGamma2 = 0;
                if (isCustomGamma)
				{
					isCustomGamma2 = 1;
				}
				// Only the native flag changes here; CustomGammaFlag is left as it is.
				int num = SDK.SetCustomGammaFlag(isCustomGamma2);
				result = num;
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateCustomGamma", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}


		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int UpdateShiftClock(double val)
		{
			int result;
			try
			{
				ShiftClock = val;
				int num = SDK.SetShiftClock6619(val);
				// A non-zero code means the clock was not accepted. In that case the dependent
				// values are not re-read, though ShiftClock already holds the new value.
				if (num != 0)
				{
					result = num;
				}
				else
				{
					GetThreePara();
					GetDefaultPhase9929Self();
					GetDefaultRowPhase9929Self();
					GetDutyRationSelf();
					GetRowDutyRationSelf();
					GetDefaultDeltaK9929Self();
					GetBrightUtilization6619Self();
                    string text = "";
                    if ((int)ChipType > 255)
                    {
                        text = ModuleChipTypeHelper.GetChipName(ChipType);
                    }
                    else
                    {
                        text = ModuleChipTypeHelper.GetChipName(ChipType).Split(new char[]
                        {
                            '_'
                        })[1];
                    }
                    if (SDKRelation.SetSystemClock6619MCup.Contains(text))
					{
						GetMCupSelf();
					}
					// Chips listed in GetOELevel also have their OE levels and row down time
					// re-read after a shift clock change.
					if (SDKRelation.GetOELevel.Contains(text))
					{
						GetOEHiLevelSelf();
						GetOELoLevelSelf();
                        GetRowDownTimeSelf();
					}
					result = num;
				}
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateShiftClock", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}


		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int UpdateClockPhase(int val)
		{
			int result;
			try
			{
				// As with the other setters, the property is updated before the native call and is
				// not restored on failure.
				ClockPhase = val;
				int num = SDK.SetClockPhase6619(val);
				result = num;
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateClockPhase", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}


         /// <summary>
         /// 设置IC总片数
         /// </summary>
         /// <param name="val">IC总片数</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public unsafe int SetICNumber(int val)
         {
             try
             {
                 // The chip count goes through the same SDK setter as the shift length, but
                 // without the multiple-of-16 rounding. ICNumber and ShiftLenth are not assigned
                 // here; GetICNumber reads them back.
                 int ret = SDK.SetShiftLen6619(val);

                 // The shift clock list is refreshed before the current shift clock is read, so
                 // the list is up to date by the time ShiftClock is set.
                 GetShiftClockListSelf();

                 // This stays 0.0 if the SDK does not write through the pointer.
                 double shiftclock = 0.0;
                 // The pointer targets a stack local, so it is valid for the whole native call and
                 // needs no pinning.
                 SDK.GetShiftClock6619(&shiftclock);
                 ShiftClock = shiftclock;
                GetThreePara();

                GetGammaMax6619Self();                
                GetContrastness6619Self();

                return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.SetICNumber", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 获取IC总片数
         /// </summary>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public unsafe int GetICNumber()
         {
             try
             {
                 int val = 0;
                 // The SDK keeps a single value here, so one read sets both ICNumber and
                 // ShiftLenth.
                 int ret = SDK.GetShiftLen6619(&val);
                 ICNumber = val;
                 ShiftLenth = val;

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.GetICNumber", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 设置每条线上IC片数
         /// </summary>
         /// <param name="val">每条线上IC片数</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public  int SetPerLineICNumber(int val)
         {
             try
             {
                 // As in most setters here, the property is assigned before the SDK call, so it
                 // keeps the requested value even when ret is nonzero.
                 ICNumPerLine = val;
                 int ret = SDK.SetICNumPerLine(val);

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.SetPerLineICNumber", ex);
                 return 1;
             }
         }


         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public unsafe int GetICNumPerLine()
         {
             try
             {
                 int val = 0;
                 int ret = SDK.GetICNumPerLine(&val);
                 ICNumPerLine = val;

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.GetICNumPerLine", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改最大刷新
         /// </summary>
         /// <param name="maxRefresh">最大刷新</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateMaxRefresh(int maxRefresh)
         {
             try
             {
                 // Unlike most setters, the SDK is called before the property is assigned, so an
                 // exception in this call leaves MaxRefreshRate unchanged.
                 int ret = SDK.SetRefreshRate6619(maxRefresh);
                 MaxRefreshRate = maxRefresh;
                 // The high-bit list is re-read from the new refresh rate before HighNumber is
                 // sent. Any adjustment the re-read makes to HighNumber therefore reaches the SDK.
                 // The return codes of the sends are ignored.
                 GetHighNumberListSelf();
                 SDK.SetHighBitsNum(HighNumber);

                 // The same order applies here: the start refresh list is refreshed first, then
                 // StarRefreshRate is sent.
                 GetStarRefreshRateListSelf();
                 SDK.SetStartRefreshRate(StarRefreshRate);

                 GetGammaParam();          

                string chipName = "";
                 // Chip type codes above 255 use the whole chip name as the lookup key. Codes up
                 // to 255 use only the second segment after splitting on '_', so "A_B_C" gives
                 // "B". A name without '_' throws here, after the refresh rate has already been
                 // sent, and the method returns 1.
                 if (ChipType > (ModuleChipType)255)
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType);
                 }
                 else
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                 }
                 // The extra re-reads run only for chips whose key appears in the matching
                 // SDKRelation set.
                 if (SDKRelation.SetSystemClock6619MCup.Contains(chipName))
                 {
                     GetMCupSelf();
                 }
                 if (SDKRelation.GetOELevel.Contains(chipName))
                 {
                     GetOEHiLevelSelf();
                     GetOELoLevelSelf();
                     GetRowDownTimeSelf();
                 }               
                 // CompensateValue is sent again under the new refresh rate and then read back, so
                 // the property holds whatever the SDK accepted.
                 SDK.SetDeltaK(CompensateValue);
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 GetControlInforSelf();
                 GetParaTableSelf();

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateMaxRefresh", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改最小脉宽
         /// </summary>
         /// <param name="val">最小脉宽</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateMinPlus(int val)
         {
             try
             {
                 // MinWidth is set before the SDK call and is not read back afterwards.
                 MinWidth = val;            
                 int ret = SDK.SetMinPulse(val);       

                 string chipName = "";
                 if (ChipType > (ModuleChipType)255)
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType);
                 }
                 else
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                 }
                 // Gamma and the fix value depend on the minimum pulse only for chips listed in
                 // SetMinPulseGamma. Delta K and brightness utilisation are re-read for every
                 // chip.
                 if (SDKRelation.SetMinPulseGamma.Contains(chipName))
                 {
                     GetGammaParam();
                     GetFixValueSelf();
                 }  
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateMinPlus", ex);
                 return 1;
             }
         }


        /// <summary>
        /// 修改Row非高电平
        /// </summary>
        /// <param name="val">Row非高电平</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateOEHiLevel(int val)
         {
             try
             {
                 OEHiLevel = val;
                 int ret = SDK.SetOEHiLevel(val);
                 GetColBankingTimeSelf();
                 GetRowDownTimeSelf();
                 GetColBankingWaitingTimeSelf();
                 GetColReleaseTimeSelf();
                 GetRowPhaseSelf();
                 GetFixValueSelf();
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 GetErrorBegin9929Self();
                 // The level is read back last, so OEHiLevel ends up holding the SDK's value
                 // rather than the requested one.
                 GetOEHiLevelSelf();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateOEHiLevel", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改Row高电平
         /// </summary>
         /// <param name="val">Row高电平</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateOELoLevel(int val)
         {
             try
             {
                 OELoLevel = val;
                 int ret = SDK.SetOELoLevel(val);

                 string chipName = "";
                 if (ChipType > (ModuleChipType)255)
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType);
                 }
                 else
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                 }
                 // The minimum pulse is re-read only for chips listed in SetOELoLevel.
                 if (SDKRelation.SetOELoLevel.Contains(chipName))
                 {
                     GetMinPulseSelf();
                 }

                 GetErrorSelf();
                 GetColBankingTimeSelf();
                 GetRowDownTimeSelf();
                 GetColBankingWaitingTimeSelf();
                 GetColReleaseTimeSelf();
                 GetFixValueSelf();
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 // Reading the level back last makes OELoLevel reflect the SDK's value, as in
                 // UpdateOEHiLevel.
                 GetOELoLevelSelf();

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateOELoLevel", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改八行屏蔽
         /// </summary>
         /// <param name="val">八行屏蔽</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowShadow(int val)
         {
             try
             {
                 RowShadow = val;
                 // RowShadow is written through the row-down-time setter. ShadowThree and
                 // ShadowZone below map to the column release time and the column banking waiting
                 // time in the same way.
                 int ret = SDK.SetRowDownTime(val);
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowShadow", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改三行屏蔽
         /// </summary>
         /// <param name="val">三行屏蔽</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateShadowThree(int val)
         {
             try
             {
                 ShadowThree = val;
                 int ret = SDK.SetColReleaseTime(val);
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateShadowThree", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改九行屏蔽
         /// </summary>
         /// <param name="val">九行屏蔽值</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateShadowZone(int val)
         {
             try
             {
                 ShadowZone = val;
                 int ret = SDK.SetColBankingWaitingTime(val);
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateShadowZone", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改行消隐模式
         /// </summary>
         /// <param name="val">行消隐模式</param>
         /// <returns>是否成功</returns>         
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowEliminateMode(int valOne,int valTwo,int valThree)
         {
             try
             {
                RowEliminateModeOne = valOne;
                RowEliminateModeTwo = valTwo;
                RowEliminateModeThree = valThree;
                 int ret = SDK.SetRowBankingMode(valOne, valTwo, valThree);
                 // The same SetBankPreset(null, 0) call follows each of the three three-value row
                 // setters. It runs even when ret is nonzero.
                 SetBankPreset(null,0);
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowEliminateMode", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改行电压下拉点
         /// </summary>
         /// <param name="valOne">行电压下拉点1</param>
         /// <param name="valTwo">行电压下拉点2</param>
         /// <param name="valThree">行电压下拉点3</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowDownVoltagePoint(int valOne, int valTwo, int valThree)
         {
             try
             {
                RowDownVoltagePointOne = valOne;
                RowDownVoltagePointTwo = valTwo;
                RowDownVoltagePointThree = valThree;
                 int ret = SDK.SetRowPullVoltage(valOne, valTwo, valThree);
                 SetBankPreset(null,0);
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowDownVoltagePoint", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改行电压钳位点
         /// </summary>
         /// <param name="valOne">钳位点1</param>
         /// <param name="valTwo">  钳位点2</param>
         /// <param name="valThree">钳位点3</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowDownVoltageClampPoint(int valOne, int valTwo, int valThree)
         {
             try
             {
                RowDownVoltageClampPointOne = valOne;
                RowDownVoltageClampPointTwo = valTwo;
                RowDownVoltageClampPointThree = valThree;
                 int ret = SDK.SetRowPullVoltageCut(valOne, valTwo, valThree);
                 SetBankPreset(null,0);
                                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowDownVoltageClampPoint", ex);
                 return 1;
             }
         }


        /// <summary>
        /// 修改首行偏差
        /// </summary>
        /// <param name="val">首行偏移量</param>
        /// <returns>是否成功 </returns>
        [HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
         public int UpdateFirstLine(int valR, int valG, int valB)
         {
             try
             {
                 FirstLineRed = valR;
                 FirstLineGreen = valG;
                 FirstLineBlue = valB;
                 // The three colour offsets are stored before the send. Gamma is re-read only for
                 // chips listed in SetFirstLine9929.
                 int ret = SDK.SetFirstLine9929(valR, valG, valB);
                 string chipName = "";
                if (ChipType > (ModuleChipType)255)
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType);
                 }
                 else
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                 }
                 if (SDKRelation.SetFirstLine9929.Contains(chipName))
                 {
                     GetGammaParam();
                 }
                 
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateFirstLine", ex);
                 return 1;
             }
         }



        /// <summary>
        /// 设置Gamma起点
        /// </summary>
        /// <param name="val">Gamma起点</param>
        /// <returns>是否成功 </returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateGammaStartValue(int val)
         {
             try
             {
                 GammaStartValue = val;
                 int ret = SDK.SetGammaStart6619(val);

                 // Contrast is re-read because it follows the gamma start. A change to the gamma
                 // step below triggers no re-read.
                 GetContrastness6619Self();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateGammaStartValue", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 设置Gamma间隔
         /// </summary>
         /// <param name="val">Gamma间隔</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateGammaLengthValue(int val)
         {
             try
             {
                 GammaShift = val;
                 int ret = SDK.SetGammaStep6619(val);


                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateGammaLengthValue", ex);
                 return 1;
             }
         }

         
         /// <summary>
         /// 设置Gamma参数
         /// </summary>
         /// <param name="val">Gamma参数</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateGammaPara(float val)
         {
             try
             {
                 GammaValue = val;
                 int ret = SDK.SetGammaPara(val);

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateGammaPara", ex);
                 return 1;
             }
         }


        /// <summary>
        /// 设置最大亮度
        /// </summary>
        /// <param name="val">最大亮度</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateMaxBright(int val)
         {
             try
             {
                 MaxBrightness = val;
                 int ret = SDK.SetBrightBF(val);
                 GetGammaMax6619Self();

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateMaxBright", ex);
                 return 1;
             }
         }


        /// <summary>
        /// 设置总电流
        /// </summary>
        /// <param name="val">总电流</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateCurrent(int valR,int valG,int valB)
         {
             try
             {
                 CurrentRed = valR;
                 CurrentGreen = valG;
                 CurrentBlue = valB;
                 // No dependent values are re-read after the current changes.
                 int ret = SDK.SetCurrent6619(valR, valG, valB);
                
                                return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateCurrent", ex);
                 return 1;
             }
         }


        /// <summary>
        /// 修改行OE略电平设置
        /// </summary>
        /// <param name="val">行OE略电平</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowOEDelay(int val)
         {
             try
             {
                 LineOutPutDalay = val;
                 int ret = SDK.SetRowOEDelay(val);

                 

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowOEDelay", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改行时钟相位
         /// </summary>
         /// <param name="val">行时钟相位</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateLineClockPhase(int val)
         {
             try
             {
                 LineClockPhase = val;
                 int ret = SDK.SetRowPhase(val);
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateLineClockPhase", ex);
                 return 1;
             }
         }


         /// <summary>
         /// 修改行合并模式
         /// </summary>
         /// <param name="val">行合并模式</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowMergeMode(int val)
         {
             try
             {
                 RowMergeMode = val;
                 int ret = SDK.SetRowMode(val); 

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowMergeMode", ex);
                 return 1;
             }
         }


        /// <summary>
        /// 修改同开初始色
        /// </summary>
        /// <param name="val">同开初始色</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateStartColor(int valOne, int valTwo, int valThree, int valFour)
         {
             try
             {
                 StartColorOne = valOne;
                 StartColorTwo = valTwo;
                 StartColorThree = valThree;
                 StartColorFour = valFour;
                 int ret = SDK.SetStartColor(valOne, valTwo, valThree, valFour); 

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateStartColor", ex);
                 return 1;
             }
         }


        /// <summary>
        /// 修改刷新MPad控制
        /// </summary>
        /// <param name="val">刷新MPad控制</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateModePinControl(int valOne, int valTwo, int valThree)
         {
             try
             {
                 ModePinControlOne = valOne;
                 ModePinControlTwo = valTwo;
                 ModePinControlThree = valThree;
                 int ret = SDK.SetMPad(valOne,valTwo,valThree);            

                 return ret;

             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateModePinControl", ex);
                 return 1;
             }
         }

        /// <summary>
        /// 0    :100   
        ///1    :101   
        ///2    :110   
        ///3    :111   
        ///4    :90   
        ///5    :91   
        ///6    :80   
        ///7    :81   
        ///8    :70   
        ///9    :71
        /// </summary>
        /// <param name="valOne"></param>
        /// <param name="valTwo"></param>
        /// <param name="valThree"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateCurrentThresholdVoltate(int valOne, int valTwo, int valThree)
        {
            // Every setter here follows one pattern: store the value, call the library, then
            // re-read what depends on it so the view stays current. Any exception is logged and 1
            // returned. Under .NET 4 the HandleProcessCorruptedStateExceptions and
            // SecurityCritical attributes let this catch see an access violation from the native
            // call as well.
            try
            {
                //set current threashold voltage 
                CurrentThresholdVoltateOne = valOne;
                CurrentThresholdVoltateTwo = valTwo;
                CurrentThresholdVoltateThree = valThree;
                // The properties are assigned before this call, so they hold the new values
                // whatever status the library returns.
                int nStatus = SDK.SetSelVds(valOne, valTwo, valThree);
                //字符串设置不依赖于LS里的相关值
                SetPreSet9929NoRelation();
                // Brightness utilization is re-read after delta K, the same order as in every
                // setter here.
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateCurrentThresholdVoltate", ex);
                return 1;
            }
        }



        //6619只有该功能才使用记录的字符串
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private unsafe void SetPreSet9929NoRelation()
        {
            string chipName = "";
            // Chip types above 255 are looked up by their full name.
            if (ChipType > (Nova.DMLayer.Common.ModuleChipType)255)
            {
                chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType);
            }
            else
            {
                // For chip types at or below 255, only the part after the first '_' of the chip
                // name is used for the list lookups. A name without '_' throws here. Because this
                // is outside the inner try, the caller's catch logs it and returns 1, after the
                // caller's own library set has already gone through.
                chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
            }
            // Only chips in the SetColBlankingStatus6619 list get the preset string; for all
            // others this method does nothing.
            if (SDKRelation.SetColBlankingStatus6619.Contains(chipName))
            {
                try
                {
                    //字符串设置不依赖于LS里的相关值
                    if (string.IsNullOrEmpty(BankPresetStr))
                    {
                        // A null or empty preset string is sent as a null pointer.
                        SDK.SetPreSet9929(null, 0);
                    }
                    else
                    {
                        // The text is round-tripped through GB2312 so that only characters this
                        // encoding can represent reach the library; any others come back as the
                        // encoding's replacement character.
                        Encoding gb = Encoding.GetEncoding("gb2312");
                        byte[] GbBytes = gb.GetBytes(BankPresetStr);
                        Char[] charArray = gb.GetChars(GbBytes);
                        // The non-empty check above guarantees charArray has an element, so
                        // &charArray[0] is valid. The pin lasts only for the call.
                        fixed (char* ptore = &charArray[0])
                        {
                            SDK.SetPreSet9929(ptore, 0);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.SetPreSet9929NoRelation", ex);
                }
            }
        }


        /// <summary>
        /// 行充电时间
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateLineCharge(int val)
        {
            try
            {
                LineCharge = val;
                // Delta K and brightness utilization are re-read after the blanking time changes.
                int nStatus = SDK.SetColBankingTime(val);
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateLineCharge", ex);
                return 1;
            }
        }



        /// <summary>
        /// 基本用不到该函数
        /// </summary>
        /// <param name="isNewPcbVerssion"></param>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public void SetNewPcbVersion(bool isNewPcbVerssion)
        {
            try
            {
                IsNewPcbVersion = isNewPcbVerssion;
                // True is sent as 1 and false as 0; the library status is not returned.
                int val = 0;
                if (isNewPcbVerssion)
                {
                    val = 1;
                }
                else
                {
                    val = 0;
                }
                SDK.SetPCBVersion(val);
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.SetNewPcbVersion", ex);
            }
        }


        /// <summary>
        /// 16To16 功能 0否，1是      
        /// </summary>
        /// <param name="val">false:0 true:1</param>  
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateSet16to16Mode(bool val)
        {
            try
            {
                // True maps to 1 and false to 0, stored in PassThroughMode, the same property
                // Get16to16ModeSelf fills from the library.
                int iVal = 0;
                if (val)
                {
                    iVal = 1;
                }

                PassThroughMode = iVal;
                int nStatus = SDK.Set16to16Mode(iVal);
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateSet16to16Mode", ex);
                return 1;
            }
        }


        /// <summary>
        /// rgb时序
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdataSetRGBSeq(int val)
        {
            try
            {
                RGBSeq = val;
                // Any int can be cast to Native.RGBSEQ, so the value reaches the library
                // unchecked. The start color is re-read afterwards.
                int nStatus = SDK.SetRGBSeq9929((RGBSEQ)val);
                GetStartColorSelf();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdataSetRGBSeq", ex);
                return 1;
            }
        }


        /// <summary>
        /// 补偿系数
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateConpensate(double val)
        {
            try
            {
                CompensateValue = val;
                // Delta K is set directly here, so it is not read back; only brightness
                // utilization and the gamma values are.
                int nStatus = SDK.SetDeltaK(val);
                GetBrightUtilization6619Self();
                GetGammaParam();

                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateConpensate", ex);
                return 1;
            }
        }


        /// <summary>
        /// 启动刷新率
        /// </summary>
        /// <param name="startRefresh"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateStartRefresh(int startRefresh)
        {
            try
            {
                // Here the library is called before StarRefreshRate is stored, the reverse of most
                // setters.
                int nStatus = SDK.SetStartRefreshRate(startRefresh);
                StarRefreshRate = startRefresh;
                GetGammaParam();
                string chipName = "";
                if (ChipType > (Nova.DMLayer.Common.ModuleChipType)255)
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType);
                }
                else
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                }
                // MCup is re-read only for chips in the SetSystemClock6619MCup list; the other
                // reads run for every chip.
                if (SDKRelation.SetSystemClock6619MCup.Contains(chipName))
                    GetMCupSelf();
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                GetControlInforSelf();
                GetParaTableSelf();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateStartRefresh", ex);
                return 1;
            }
        }


        /// <summary>
        /// 高位个数
        /// </summary>
        /// <param name="highNum"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateHighNumber(int highNum)
        {
            try
            {
                int nStatus = SDK.SetHighBitsNum(highNum);
                HighNumber = highNum;
                // The start refresh rate list is re-read after the high bit count changes. The
                // stored StarRefreshRate is then sent to the library again before anything derived
                // from it is read back.
                GetStarRefreshRateListSelf();
                //重设启动刷新率 
                SDK.SetStartRefreshRate(StarRefreshRate);
                // Gamma and the later values are read only after the start refresh rate is
                // re-sent, so they reflect both changes. The status of the re-send is dropped, and
                // nStatus reports SetHighBitsNum only.
                GetGammaParam();
                string chipName = "";
                if (ChipType > (Nova.DMLayer.Common.ModuleChipType)255)
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType);
                }
                else
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                }
                if (SDKRelation.SetSystemClock6619MCup.Contains(chipName))
                {
                    GetMCupSelf();
                }
                // OE high and low levels and the row down time are re-read only for chips in the
                // GetOELevel list.
                if (SDKRelation.GetOELevel.Contains(chipName))
                {
                    GetOEHiLevelSelf();
                    GetOELoLevelSelf();
                    GetRowDownTimeSelf();
                }
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                GetControlInforSelf();
                GetParaTableSelf();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateHighNumber", ex);
                return 1;
            }
        }


        /// <summary>
        /// 系统时钟
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateSystemClock(int val)
        {
            try
            {
                SystemClock = val;
                int nStatus = SDK.SetSystemClock6619(val);
                // After a clock change the whole refresh data set is re-read, and the default
                // delta K is re-read rather than the current one.
                GetRefreshData();
                GetDefaultDeltaK9929Self();
                GetBrightUtilization6619Self();
                string chipName = "";
                if (ChipType > (Nova.DMLayer.Common.ModuleChipType)255)
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType);
                }
                else
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                }
                if (SDKRelation.SetSystemClock6619MCup.Contains(chipName))
                    GetMCupSelf();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateSystemClock", ex);
                return 1;
            }
        }



        /// <summary>
        /// ///场频
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>    
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateFieldFrequency(int val)
        {
            try
            {
                FriedFreuquance = val;
                int nStatus = SDK.SetFieldFrequence6619(val);

                GetRefreshData();
                GetDefaultDeltaK9929Self();

                GetBrightUtilization6619Self();
                // A field frequency change also re-reads the 3D parameters, control info and
                // parameter table, which a system clock change does not.
                Get3DParaSelf();

                string chipName = "";
                if (ChipType > (Nova.DMLayer.Common.ModuleChipType)255)
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType);
                }
                else
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                }
                if (SDKRelation.SetSystemClock6619MCup.Contains(chipName))
                    GetMCupSelf();
                GetControlInforSelf();
                GetParaTableSelf();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateFieldFrequency", ex);
                return 1;
            }
        }



        /// <summary>
        ///阴影时间
        /// </summary>
        /// <param name="val0"></param>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpDateShadowZoneVal(int val0, int val1, int val2)
        {
            try
            {
                ShadowZeroVal0 = val0;
                ShadowZeroVal1 = val1;
                ShadowZeroVal2 = val2;
                int nStatus = SDK.Set9930SetValue(val0, val1, val2);
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpDateShadowZoneVal", ex);
                return 1;
            }
        }



        /// <summary>
        /// 高场频使能
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateHighFrequenceStatus(int val)
        {
            try
            {
                HighFrequenceStatus = val;
                // High frequency status re-reads the whole refresh data set, as a field frequency
                // change does.
                int nStatus = SDK.SetHighFrequenceStatus(val);
                GetRefreshData();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateHighFrequenceStatus", ex);
                return 1;
            }
        }


        /// <summary>
        /// gamma相关参数
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public void GetGammaParam()
        {
            try
            {
                // Exceptions are caught here so that a failed gamma read does not stop the
                // caller's later reads.
                GetDefaultGammaParaSelf();
                GetGammaMax6619Self();
                GetContrastness6619Self();
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetGammaParam", ex);
            }
        }

        /// <summary>
        /// 刷新界面，场频启动刷新率高位个数相关变化
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private void GetRefreshData()
        {
            try
            {
                // The shift clock list is refreshed first, then the selected shift clock and the
                // values derived from the timing.
                GetShiftClockListSelf();
                GetShiftClockSelf();
                GetThreePara();
                GetDefaultPhase9929Self();
                GetDutyRationSelf();
                GetRowDutyRationSelf();

                GetGammaMax6619Self();
                GetContrastness6619Self();

            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetRefreshData", ex);
            }
        }



        /// <summary>
        /// 获取预充电时间
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRowDownTimeSelf()
        {
            try
            {
                int val = 0;
                int nStatus = SDK.GetRowDownTime(&val);
                RowShadow = val;
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetRowDownTimeSelf", ex);
                return 1;
            }
        }


        /// <summary>
        /// 电流
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetCurrent6619Self()
        {
            try
            {
                int valr = 0;
                int valg = 0;
                int valb = 0;
                int nStatus = SDK.GetCurrent6619(&valr, &valg, &valb);
                CurrentRed = valr;
                CurrentGreen = valg;
                CurrentBlue = valb;
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetCurrent6619Self", ex);
                return 1;
            }
        }



        /// <summary>
        /// 获取gamma拉伸系数
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetDefaultGammaParaSelf()
        {
            try
            {
                int valR = 1;
                int valG = 1;
                // Both outputs start at 1, so a value the library leaves unwritten stays
                // non-negative and passes the check below.
                int nStatus = SDK.GetDefaultGammaPara(&valR, &valG);
                // A negative value from the library is rejected: 1 is returned and GammaStartValue
                // and GammaShift keep their old values. The library status itself is not checked.
                if (valR < 0 || valG < 0)
                {
                    return 1;
                }
                GammaStartValue = valR;
                GammaShift = valG;
                return nStatus;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultGammaParaSelf", ex);
                return 1;
            }
        }



        /// <summary>
        /// 数字输入相位
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetDefaultPhase9929Self()
        {
            try
            {
                int val = 0;
                SDK.GetDefaultPhase9929(&val);
                ClockPhase = val;
                // Returns the phase read, not a library status. The status is ignored, and an
                // exception also returns 1.
                return val;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultPhase9929Self", ex);
                return 1;
            }
        }



        /// <summary>
        /// 获取当前PCB的16版本
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int Get16To16VersionSelf()
        {
            try
            {
                int val = 0;
                // Returns the version read, not a library status; an exception also returns 1.
                SDK.Get16to16Version(&val);
                Version16To16 = val;
                return val;
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.Get16To16VersionSelf", ex);
                return 1;
            }
        }


        /// <summary>
        /// 获取当前PCB的16版本列表
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void Get16To16VersionListSelf()
        {
            try
            {
                // The null check only guards Clear. Version16To16List must already exist, since
                // Add below would throw into the catch.
                if (Version16To16List != null && Version16To16List.Count > 0)
                {
                    Version16To16List.Clear();
                }
                // The library writes count doubles into this buffer, so count must not exceed 100.
                // A larger count makes val[i] below throw, and the catch logs it with the list
                // only partly filled.
                double[] val = new double[100];
                int count = 0;
                // The array is pinned only for the native call; afterwards the values are read
                // through the managed array.
                fixed (double* pTemp = &val[0])
                {
                    SDK.Get16to16VersionList(pTemp, &count);
                }
                for (int i = 0; i < count; i++)
                {
                    Version16To16List.Add(val[i]);
                }

            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.Get16To16VersionListSelf", ex);
            }
        }



        /// <summary>
        /// 获取移位时钟列表
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetShiftClockListSelf()
        {
            try
            {
                if (ShiftClockList != null && ShiftClockList.Count > 0)
                {
                    ShiftClockList.Clear();
                }
                // Room for 1024 shift clocks; a larger count makes val[i] throw, leaving a partial
                // list. ShiftClockList must already exist for the same reason as the version list.
                int length = 1024;
                double[] val = new double[length];
                int count = 0;
                fixed (double* pTemp = &val[0])
                {
                    SDK.GetShiftClockList6619(pTemp, &count);
                }
                for (int i = 0; i < count; i++)
                {
                    ShiftClockList.Add(val[i]);
                }
            }
            catch (System.Exception ex)
            {
                global::Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetShiftClockListSelf", ex);
            }
        }

        /// <summary>
        /// 读取SDK值--控制模式下iput clk晶振
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetShiftClockSelf()
        {
            // HandleProcessCorruptedStateExceptions lets this catch block also receive
            // corrupted-state exceptions, such as an access violation inside the native call. The
            // failure is logged instead of ending the process. On any failure ShiftClock keeps its
            // previous value.
            try
            {
                double dShiftClock;
                SDK.GetShiftClock6619(&dShiftClock);
                ShiftClock = Convert.ToDouble(dShiftClock);
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetShiftClockSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--刷新率
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetRefreshRateList6619Self()
        {
            try
            {
                // The list is emptied before the read so entries from an earlier call don't mix
                // with the new ones. If the SDK call then throws, the list stays empty and
                // MaxRefreshRate keeps its old value.
                if (MaxRefreshRateList != null && MaxRefreshRateList.Count > 0)
                {
                    MaxRefreshRateList.Clear();
                }

                int iRefreshRateMax;
                int iRefreshRateCount;
                // The SDK writes into a 100-slot buffer. Only the first iRefreshRateCount entries
                // are copied, and a count of zero or less leaves the list empty.
                int[] iArrayTemp = new int[100];
                // Pinning keeps the garbage collector from moving the array while native code
                // writes through p.
                fixed (int* p = &iArrayTemp[0])
                {
                    SDK.GetRefreshRateList6619(p, &iRefreshRateMax, &iRefreshRateCount);
                }

                for (int i = 0; i < iRefreshRateCount; i++)
                {
                    MaxRefreshRateList.Add(iArrayTemp[i]);
                }

                // The maximum comes from its own output parameter and is not taken from the list.
                MaxRefreshRate = iRefreshRateMax;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRefreshRateList6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--有效位数
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetHighNumberListSelf()
        {
            try
            {
                // This follows the refresh-rate reader: clear, read into a 100-slot pinned buffer,
                // then copy iHighNumberCount entries. An exception after the clear leaves the list
                // empty.
                if (HighNumberList != null && HighNumberList.Count > 0)
                {
                    HighNumberList.Clear();
                }

                int iHighNumber;
                int iHighNumberCount;
                int[] iArrayTemp = new int[100];
                fixed (int* p = &iArrayTemp[0])
                {
                    SDK.GetHighBitsNumList(p, &iHighNumber, &iHighNumberCount);
                }

                for (int i = 0; i < iHighNumberCount; i++)
                {
                    HighNumberList.Add(iArrayTemp[i]);
                }

                // HighNumber is the separate scalar output, not an entry of the list.
                HighNumber = iHighNumber;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetHighNumberListSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--STAR模式下刷新率
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetStarRefreshRateListSelf()
        {
            try
            {
                // This follows the refresh-rate reader, with the STAR list and
                // iStarRefreshRateCount entries copied.
                if (StarRefreshRateList != null && StarRefreshRateList.Count > 0)
                {
                    StarRefreshRateList.Clear();
                }

                int iStarRefreshRateMax;
                int iStarRefreshRateCount;
                int[] iArrayTemp = new int[100];
                fixed (int* p = &iArrayTemp[0])
                {
                    SDK.GetStartRefreshRateList(p, &iStarRefreshRateMax, &iStarRefreshRateCount);
                }

                for (int i = 0; i < iStarRefreshRateCount; i++)
                {
                    StarRefreshRateList.Add(iArrayTemp[i]);
                }

                StarRefreshRate = iStarRefreshRateMax;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetStarRefreshRateListSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--STAR模式GST
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetDefaultRowPhase9929Self()
        {
            int iLineClockPhase;
            try
            {
                // On success the phase is stored in LineClockPhase and also returned. After a
                // caught exception 0 is returned and LineClockPhase is not changed.
                SDK.GetDefaultRowPhase9929(&iLineClockPhase);
                LineClockPhase = iLineClockPhase;
                return iLineClockPhase;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultRowPhase9929Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 0;
        }


        /// <summary>
        /// 读取SDK值--COP模式下补偿值
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetDeltaKSelf()
        {
            try
            {
                double dDeltaK;
                SDK.GetDeltaK(&dDeltaK);
                CompensateValue = dDeltaK;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDeltaKSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--亮度利用率
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetBrightUtilization6619Self()
        {
            try
            {
                int iBrightUtilization;
                SDK.GetBrightUtilization6619(&iBrightUtilization);
                BrightnessEfficiency = iBrightUtilization;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetBrightUtilization6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--STAR模式Gamma
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int GetGammaDefaultClockSelf()
        {
            int iRet;
            try
            {
                // Gamma parameters are read before the gamma maximum. The return value comes only
                // from GetDefaultGammaParaSelf, because GetGammaMax6619Self catches and logs its
                // own failures and its result is discarded.
                iRet = GetDefaultGammaParaSelf();
                GetGammaMax6619Self();

                return iRet;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaDefaultClockSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 0;
        }


        /// <summary>
        /// 读取SDK值--STAR模式下对比度
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetContrastness6619Self()
        {
            try
            {
                int iContrastness;
                SDK.GetContrastness6619(&iContrastness);
                ContrastValue = iContrastness;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetContrastness6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--STAR模式Delta K
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe double GetDefaultDeltaK9929Self()
        {
            double GDefault;
            try
            {
                // The variable is preset to 0, so CompensateValue and the return value are 0 if
                // the SDK does not write it.
                GDefault = 0;
                SDK.GetDefaultDeltaK9929(&GDefault);
                CompensateValue = GDefault;

                // CompensateValue is already updated when GetGammaParam runs.
                GetGammaParam();

                return GDefault;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultDeltaK9929Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 0;
        }


        /// <summary>
        /// 读取SDK值--部分芯片控制多点消影
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetMCupSelf()
        {
            try
            {
                int iEliminateOne;
                int iEliminateTwo;
                int iEliminateThree;
                // The three outputs map in order to ColEliminateUpPointOne to Three. Nothing is
                // written if the call throws.
                SDK.GetMCup(&iEliminateOne, &iEliminateTwo, &iEliminateThree);

                ColEliminateUpPointOne = iEliminateOne;
                ColEliminateUpPointTwo = iEliminateTwo;
                ColEliminateUpPointThree = iEliminateThree;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetMCupSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--部分芯片Shift note
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetColBankingTimeSelf()
        {
            try
            {
                int iColBankingTime;
                SDK.GetColBankingTime(&iColBankingTime);
                LineCharge = iColBankingTime;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetColBankingTimeSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--行占空比
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetRowDutyRationSelf()
        {
            try
            {
                if (LineDutyCycleList != null && LineDutyCycleList.Count > 0)
                {
                    LineDutyCycleList.Clear();
                }

                int iDutyValue;
                // The duty-cycle table always has seven entries, and all seven are copied whatever
                // the SDK writes.
                double[] iArrayTemp = new double[7];

                fixed (double* p = &iArrayTemp[0])
                {
                    SDK.GetRowDutyRation(p, &iDutyValue);
                }

                for (int i = 0; i < 7; i++)
                {
                    LineDutyCycleList.Add(iArrayTemp[i]);
                }

                // LineDutyCycle takes the separate integer output and is not chosen from the list.
                LineDutyCycle = iDutyValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowDutyRationSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        ///SDK值-Register数据处理,支持翻转
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetFixValueSelf()
        {
            try
            {
                int iFixValue;
                double dValue;

                SDK.GetFixValue(&iFixValue, &dValue);

                FixValue = iFixValue;
                // ROScale keeps two decimals, so 1.2367 becomes 1.24. FixValue is stored unrounded
                // as an int.
                ROScale = Math.Round(dValue, 2);
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetFixValueSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--部分芯片Shift note
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private unsafe void GetStartScanSelf()
        {
            // Private. The four start-scan outputs map in order to StartScanOne to Four.
            try
            {
                int iStartScanOne;
                int iStartScanTwo;
                int iStartScanThree;
                int iStartScanFour;
                SDK.GetStartScan(&iStartScanOne, &iStartScanTwo, &iStartScanThree, &iStartScanFour);

                StartScanOne = iStartScanOne;
                StartScanTwo = iStartScanTwo;
                StartScanThree = iStartScanThree;
                StartScanFour = iStartScanFour;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetStartScanSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--部分芯片Shift note
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetMinPulseSelf()
        {
            try
            {
                int iMinWidth;
                SDK.GetMinPulse(&iMinWidth);
                MinWidth = iMinWidth;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetMinPulseSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--部分芯片Shift note
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetErrorSelf()
        {
            try
            {
                double dRedStart;
                double dRedExposure;
                double dRedInterval;
                double dRedEnd;
                string strChipName = "";
                // Chip types above 255 are matched by the full name from ModuleChipTypeHelper.
                // Smaller ones keep only the part after the first underscore, so a name of the
                // form "A_B" is looked up as "B". A name with no underscore makes Split(...)[1]
                // throw; the handler logs it and none of the Jump values change.
                if ((int)this.ChipType > 255)
                {

                    strChipName = ModuleChipTypeHelper.GetChipName(this.ChipType);
                }
                else
                {
                    strChipName = ModuleChipTypeHelper.GetChipName(this.ChipType).Split('_')[1];
                }


                // Channels 0, 1 and 2 fill the red, green and blue locals. All three reads finish
                // before any Jump property is written, so a failing read leaves every colour
                // unchanged.
                SDK.GetError(0, &dRedStart, &dRedExposure, &dRedInterval, &dRedEnd);

                double dGreenStart;
                double dGreenExposure;
                double dGreenInterval;
                double dGreenEnd;
                SDK.GetError(1, &dGreenStart, &dGreenExposure, &dGreenInterval, &dGreenEnd);

                double dBlueStart;
                double dBlueExposure;
                double dBlueInterval;
                double dBlueEnd;
                SDK.GetError(2, &dBlueStart, &dBlueExposure, &dBlueInterval, &dBlueEnd);

                // SetError1st is checked before SetError2nd, so a name in both lists takes this
                // layout. Two holds End, Four holds Start and Five holds Interval, while One and
                // Three are zeroed and Exposure is not placed anywhere.
                if (SDKRelation.SetError1st.Contains(strChipName))
                {
                    RedJumpOne = 0;
                    RedJumpTwo = dRedEnd;
                    RedJumpThree = 0;
                    RedJumpFour = dRedStart;
                    RedJumpFive = dRedInterval;

                    GreenJumpOne = 0;
                    GreenJumpTwo = dGreenEnd;
                    GreenJumpThree = 0;
                    GreenJumpFour = dGreenStart;
                    GreenJumpFive = dGreenInterval;

                    BlueJumpOne = 0;
                    BlueJumpTwo = dBlueEnd;
                    BlueJumpThree = 0;
                    BlueJumpFour = dBlueStart;
                    BlueJumpFive = dBlueInterval;
                }
                else if (SDKRelation.SetError2nd.Contains(strChipName))
                {
                    RedJumpOne = dRedStart;
                    RedJumpTwo = dRedInterval;
                    RedJumpThree = dRedExposure;
                    RedJumpFour = 0;
                    RedJumpFive = 0;

                    GreenJumpOne = dGreenStart;
                    GreenJumpTwo = dGreenInterval;
                    GreenJumpThree = dGreenExposure;
                    GreenJumpFour = 0;
                    GreenJumpFive = 0;

                    BlueJumpOne = dBlueStart;
                    BlueJumpTwo = dBlueInterval;
                    BlueJumpThree = dBlueExposure;
                    BlueJumpFour = 0;
                    BlueJumpFive = 0;
                }
                else
                {
                    RedJumpOne = dRedStart;
                    RedJumpTwo = dRedEnd;
                    RedJumpThree = dRedExposure;
                    RedJumpFour = 0;
                    RedJumpFive = 0;

                    GreenJumpOne = dGreenStart;
                    GreenJumpTwo = dGreenEnd;
                    GreenJumpThree = dGreenExposure;
                    GreenJumpFour = 0;
                    GreenJumpFive = 0;

                    BlueJumpOne = dBlueStart;
                    BlueJumpTwo = dBlueEnd;
                    BlueJumpThree = dBlueExposure;
                    BlueJumpFour = 0;
                    BlueJumpFive = 0;
                }
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetErrorSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--部分芯片Shift note
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetRowBankingModeSelf()
        {
            try
            {
                int iRowBankingModeOne;
                int iRowBankingModeTwo;
                int iRowBankingModeThree;
                // The three outputs map in order to RowEliminateModeOne to Three.
                SDK.GetRowBankingMode(&iRowBankingModeOne, &iRowBankingModeTwo, &iRowBankingModeThree);

                RowEliminateModeOne = iRowBankingModeOne;
                RowEliminateModeTwo = iRowBankingModeTwo;
                RowEliminateModeThree = iRowBankingModeThree;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowBankingModeSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--部分芯片Shift note
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetColBankingWaitingTimeSelf()
        {
            int iShadowZone;
            int iRetValue;
            try
            {
                // The int-returning readers below pass the SDK's own return code through on
                // success. They return 1 when an exception is caught, and they set the property
                // only when the SDK call returns normally.
                iRetValue = SDK.GetColBankingWaitingTime(&iShadowZone);
                ShadowZone = iShadowZone;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetColBankingWaitingTimeSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// The column release time is stored in ShadowThree. iTmp starts at 0, so an unwritten
        /// output is stored as 0.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetColReleaseTimeSelf()
        {
            int iTmp;
            int iReturn;
            try
            {
                iTmp = 0;
                iReturn = SDK.GetColReleaseTime(&iTmp);

                ShadowThree = iTmp;
                return iReturn;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetColReleaseTimeSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 读取SDK值--Systemclk m
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetSystemClock6619Self()
        {
            int iTempValue;
            int iRetValue;
            try
            {
                // iTempValue starts at 0, so an unwritten output is stored as 0.
                iTempValue = 0;
                iRetValue = SDK.GetSystemClock6619(&iTempValue);
                SystemClock = iTempValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetSystemClock6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetGammaStart6619Self()
        {
            int iGammaStartValue;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetGammaStart6619(&iGammaStartValue);
                GammaStartValue = iGammaStartValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaStart6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetGammaMax6619Self()
        {
            int iGammaMaxValue;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetGammaMax6619(&iGammaMaxValue);
                GammaMaxValue = iGammaMaxValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaMax6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetFieldFrequence6619Self()
        {
            int iFriedFreuquance;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetFieldFrequence6619(&iFriedFreuquance);
                FriedFreuquance = iFriedFreuquance;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetFieldFrequence6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetScanNum6619Self()
        {
            int iScanType;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetScanNum6619(&iScanType);
                ScanType = iScanType;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetScanNum6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// Tempo的共阳干点Num
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetDryJointNum()
        {
            int iDryJointNum;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetDryJointNum(&iDryJointNum);
                DryJointNum = iDryJointNum;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDryJointNum", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// Tempo的共阳干点Num
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetDryJointNum(int ntemp)
        {
            int iRetValue;
            try
            {
                // DryJointNum is assigned before the SDK call, so the model holds ntemp even when
                // SetDryJointNum reports failure or throws.
                DryJointNum = ntemp;
                iRetValue = SDK.SetDryJointNum(ntemp);

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetDryJointNum", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetShiftLen6619Self()
        {
            int iShiftLenth;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetShiftLen6619(&iShiftLenth);
                ShiftLenth = iShiftLenth;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetShiftLen6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetClockPhase6619Self()
        {
            int iDefault;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetClockPhase6619(&iDefault);
                ClockPhase = iDefault;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetClockPhase6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetOELoLevelSelf()
        {
            int iLowValue;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetOELoLevel(&iLowValue);
                OELoLevel = iLowValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetOELoLevelSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetOEHiLevelSelf()
        {
            int iHighValue;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetOEHiLevel(&iHighValue);
                OEHiLevel = iHighValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetOEHiLevelSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 9929获得3个目标亮度值
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetBrightBFNewSelf()
        {
            int iMaxBrightnessR;
            int iMaxBrightnessG;
            int iMaxBrightnessB;
            int iRetValue;
            try
            {
                // Three target brightness values are read, but only the red one is copied to
                // MaxBrightness.
                iRetValue = SDK.GetBrightBFNew(&iMaxBrightnessR, &iMaxBrightnessG, &iMaxBrightnessB);
                MaxBrightness = iMaxBrightnessR;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetBrightBFNewSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetGammaStep6619Self()
        {
            int iGammaShift;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetGammaStep6619(&iGammaShift);
                GammaShift = iGammaShift;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaStep6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 读取SDK值--列黑电影效果方向
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetColBlankingStatus6619Self()
        {
            int iSelectRowSwitch;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetColBlankingStatus6619(&iSelectRowSwitch);
                SelectRowSwitch = iSelectRowSwitch;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetColBlankingStatus6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 9929读取SDK值--列黑电影效果方向
        /// </summary>
        public unsafe int GetColBlankingStatusNewSelf()
        {
            // This method does not carry HandleProcessCorruptedStateExceptions, unlike the readers
            // around it. An access violation raised inside GetColBlankingStatusNew is therefore
            // not delivered to this catch block.
            int iSelectRowSwitch;
            int iSelectRowSwitchG;
            int iSelectRowSwitchB;
            int iRetValue;
            try
            {
                // The red value goes to SelectRowSwitch, the same property the single-value reader
                // above sets. Green and blue have their own properties.
                iRetValue = SDK.GetColBlankingStatusNew(&iSelectRowSwitch, &iSelectRowSwitchG, &iSelectRowSwitchB);
                SelectRowSwitch = iSelectRowSwitch;
                SelectRowSwitchG = iSelectRowSwitchG;
                SelectRowSwitchB = iSelectRowSwitchB;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetColBlankingStatusNewSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetFirstLine9929Self()
        {
            int iFirstLineRed;
            int iFirstLineGreen;
            int iFirstLineBlue;
            int iRetValue;
            try
            {
                // The red, green and blue outputs are copied only after the call returns. On an
                // exception all three properties keep their old values.
                iRetValue = SDK.GetFirstLine9929(&iFirstLineRed, &iFirstLineGreen, &iFirstLineBlue);

                FirstLineRed = iFirstLineRed;
                FirstLineGreen = iFirstLineGreen;
                FirstLineBlue = iFirstLineBlue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetFirstLine9929Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 读取SDK值
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetParaTableSelf()
        {
            try
            {
                int iBitsNum;
                int iSubFrameNum;
                int iFactor;
                // GetParaTable writes into a buffer sized from these counts, so this call must
                // come first.
                SDK.GetBitsSubFrameNum(&iBitsNum, &iSubFrameNum, &iFactor);

                BitsNum = iBitsNum;
                SubFrameNum = iSubFrameNum;
                Factor = iFactor;
                // The buffer holds two bytes per bit per sub-frame, so 14 bits and 16 sub-frames
                // give 14 × 16 × 2 = 448 bytes. If either count is zero the array is empty,
                // &temp[0] throws, and OEData keeps its previous value.
                byte[] temp = new byte[iBitsNum * iSubFrameNum * 2];

                fixed (byte* p = &temp[0])
                {
                    SDK.GetParaTable(p);
                }

                // OEData is replaced only after GetParaTable returns normally. A failure leaves
                // the earlier table in place.
                OEData = temp;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetParaTableSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }


        /// <summary>
        /// 读取SDK值--32端口
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int Get32PortSelf()
        {
            int iSelect32Port;
            int iRetValue;
            try
            {
                iRetValue = SDK.Get32Port(&iSelect32Port);
                Select32Port = iSelect32Port;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get32PortSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 读取SDK值--扫描方向
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetControlInforSelf()
        {
            int iPositiveScan1;
            int iPositiveScan2;
            int iNegetiveScan;
            int iControlPositiveScan;
            int iRetValue;
            try
            {
                // The two positive-scan outputs are summed into one property, so 8 and 8 give 16.
                // The fourth output is not stored.
                iRetValue = SDK.GetControlInfor(&iPositiveScan1, &iPositiveScan2, &iNegetiveScan, &iControlPositiveScan);
                PositiveScan = iPositiveScan1 + iPositiveScan2;
                NegetiveScan = iNegetiveScan;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetControlInforSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 读取SDK值--读取SDK高低频状态
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetHighFrequenceStatusSelf()
        {
            int iHighFrenceStatus;
            int iRetValue;
            try
            {
                iRetValue = SDK.GetHighFrequenceStatus(&iHighFrenceStatus);
                HighFrequenceStatus = iHighFrenceStatus;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetHighFrequenceStatusSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        /// <summary>
        /// 读取SDK值--部分芯片控制多点消影
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetBlSelSelf()
        {
            int iColUpPosPointOne;
            int iColUpPosPointTwo;
            int iColUpPosPointThree;
            int iRetValue;
            try
            {
                // The three BlSel outputs are stored in order as ColUpVoltageOne to Three.
                iRetValue = SDK.GetBlSel(&iColUpPosPointOne, &iColUpPosPointTwo, &iColUpPosPointThree);
                ColUpVoltageOne = iColUpPosPointOne;
                ColUpVoltageTwo = iColUpPosPointTwo;
                ColUpVoltageThree = iColUpPosPointThree;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetBlSelSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }


        //9908增加属性
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetSelVdsSelf()
        {
            // Every reader in this file follows one pattern. The native call fills the locals
            // through their addresses, the locals are copied into the properties, and the native
            // return code is handed back. If anything throws, the error is logged and 1 is
            // returned instead.
            int one, two, three;
            try
            {
                // The properties are overwritten whatever the native return code says. Callers
                // must check the returned value to know whether the new values came from the chip.
                int returnValue = SDK.GetSelVds(&one, &two, &three);
                CurrentThresholdVoltateOne = one;
                CurrentThresholdVoltateTwo = two;
                CurrentThresholdVoltateThree = three;
                return returnValue;
            }
            catch (Exception ex)
            {
                // HandleProcessCorruptedStateExceptions is what lets this catch see access
                // violations raised inside the native call. Without it, .NET 4 would end the
                // process instead of logging here.
                LogHelper.WriteLog("ChipLSExtendProperty.GetSelVdsSelf", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetIgesSelf()
        {
            int one, two, three;
            try
            {
                int returnValue = SDK.GetIges(&one, &two, &three);
                ColUpDriveOne = one;
                ColUpDriveTwo = two;
                ColUpDriveThree = three;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetIgesSelf", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetMPadSelf()
        {
            int one, two, three;
            try
            {
                int returnValue = SDK.GetMPad(&one, &two, &three);
                ModePinControlOne = one;
                ModePinControlTwo = two;
                ModePinControlThree = three;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetMPadSelf", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRGBSeq9929Self()
        {
            RGBSEQ rgb;
            try
            {
                int returnValue = SDK.GetRGBSeq9929(&rgb);
                // The native enum is stored as its integer value, so RGBSeq holds whatever number
                // the chip reports.
                RGBSeq = (int)rgb;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRGBSeq9929Self", ex);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRowPullVoltageSelf()
        {
            int one, two, three;
            try
            {
                int returnValue = SDK.GetRowPullVoltage(&one, &two, &three);
                RowDownVoltagePointOne = one;
                RowDownVoltagePointTwo = two;
                RowDownVoltagePointThree = three;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowPullVoltageSelf", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRowPullVoltageCutSelf()
        {
            int one, two, three;
            try
            {
                int returnValue = SDK.GetRowPullVoltageCut(&one, &two, &three);
                RowDownVoltageClampPointOne = one;
                RowDownVoltageClampPointTwo = two;
                RowDownVoltageClampPointThree = three;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowPullVoltageCutSelf", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetStartColorSelf()
        {
            int one, two, three, four;
            try
            {
                // The native outputs are bound by position, not by the local names. The first
                // output goes to StartColorOne, the second to StartColorTwo, the third to
                // StartColorThree and the fourth to StartColorFour. Keep this binding if the
                // locals are renamed.
                int returnValue = SDK.GetStartColor(&two, &three, &one, &four);
                StartColorOne = two;
                StartColorTwo = three;
                StartColorThree = one;
                StartColorFour = four;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetStartColorSelf", ex);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int Get9739ModeSelf()
        {
            int mode;
            try
            {
                int returnValue = SDK.Get9739Mode(&mode);
                Mode9739 = mode;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get9739ModeSelf", ex);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRowModeSelf()
        {
            int rowModeValue;
            try
            {
                int returnValue = SDK.GetRowMode(&rowModeValue);
                RowMergeMode = rowModeValue;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowModeSelf", ex);
            }
            return 1;
        }



        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetDutyRationSelf()
        {
            try
            {
                // The list is emptied first so that repeated reads do not append a second set of
                // seven entries.
                if (DutyRationList != null && DutyRationList.Count > 0)
                {
                    DutyRationList.Clear();
                }
                int dutyRation;
                // The native side writes exactly seven doubles through p. The buffer size and the
                // copy loop below must stay at 7 together.
                double[] templist = new double[7];
                fixed (double* p = &templist[0])
                {
                    SDK.GetDutyRation(p, &dutyRation);
                }
                for (int i = 0; i < 7; i++)
                {
                    DutyRationList.Add(templist[i]);
                }
                // The duty ration just read is written straight back to the native side before it
                // is stored locally. The return code of the read is not checked.
                SDK.SetDutyRation(dutyRation);
                DutyRation = dutyRation;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDutyRationSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRowPhaseSelf()
        {
            int rowPhaseValue;
            try
            {
                int returnValue = SDK.GetRowPhase(&rowPhaseValue);
                LineClockPhase = rowPhaseValue;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowPhaseSelf", ex);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRowJiangPingSelf()
        {
            int jiangPing;
            try
            {
                int returnValue = SDK.GetRowJiangPing(&jiangPing);
                RowJiangPing = jiangPing;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowJiangPingSelf", ex);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void SetBankPreset(string bankPreset, int val)
        {
            try
            {
                // A null or empty preset name sends a null pointer with 0, not val. BankPreset
                // still takes val below.
                if (string.IsNullOrEmpty(bankPreset))
                {
                    SDK.SetPreSet9929(null, 0);
                }
                else
                {
                    byte[] byteArray;
                    // The name goes through gb2312 into a char array so it can be pinned. The
                    // string is non-empty here, so tempArray[0] exists.
                    byteArray = Encoding.GetEncoding("gb2312").GetBytes(bankPreset);
                    char[] tempArray = Encoding.GetEncoding("gb2312").GetChars(byteArray);
                    fixed (char* p = &tempArray[0])
                    {
                        SDK.SetPreSet9929(p, val);
                    }
                }
                BankPreset = val;
                BankPresetStr = bankPreset;

                // Changing the preset changes these chip values on the native side, so every
                // dependent value is read back afterwards. The reads follow one another, and each
                // one logs its own failure.
                GetMCupSelf();
                GetBlSelSelf();
                GetSelVdsSelf();
                GetIgesSelf();
                GetHighFrequenceStatusSelf();
                GetRowBankingModeSelf();
                GetRowPullVoltageSelf();
                GetRowPullVoltageCutSelf();
                GetStartColorSelf();
                GetStartScanSelf();
                GetColBlankingStatus6619Self();
                GetColBankingTimeSelf();
                GetRowDownTimeSelf();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetBankPreset", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetRowOEDelaySelf()
        {
            int rowOedelay;
            try
            {
                int returnValue = SDK.GetRowOEDelay(&rowOedelay);
                LineOutPutDalay = rowOedelay;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowOEDelaySelf", ex);
            }
            return 1;
        }



        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int Get9930SetValueSelf()
        {
            int one, two, three;
            try
            {
                int returnValue = SDK.Get9930SetValue(&one, &two, &three);
                ShadowZeroVal0 = one;
                ShadowZeroVal1 = two;
                ShadowZeroVal2 = three;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get9930SetValueSelf", ex);
            }
            return 1;
        }



        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetPCBVersionSelf()
        {
            int pcbVersion;
            try
            {
                int returnValue = SDK.GetPCBVersion(&pcbVersion);
                // Any nonzero value from the chip counts as the new PCB version.
                IsNewPcbVersion = Convert.ToBoolean(pcbVersion);
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetPCBVersionSelf", ex);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetCustomGammaFlagSelf()
        {
            int custom;
            try
            {
                int returnValue = SDK.GetCustomGammaFlag(&custom);
                // Any nonzero flag means custom gamma is active.
                CustomGammaFlag = Convert.ToBoolean(custom);
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCustomGammaFlagSelf", ex);
            }
            return 1;
        }


        /// <summary>
        /// The three lists are read in this order: refresh rate, high number, then start refresh
        /// rate. Nothing here catches exceptions.
        /// </summary>
        public void GetThreePara()
        {

            GetRefreshRateList6619Self();

            GetHighNumberListSelf();

            GetStarRefreshRateListSelf();
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetLowPowerSelf()
        {
            int lowPower;
            try
            {
                SDK.GetLowPower(&lowPower);
                // Only a positive value counts as low power. Zero and negative values both mean
                // off.
                IsLowPower = lowPower > 0;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLowPowerSelf", ex);
            }
        }



        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetResistanceSelf()
        {
            try
            {
                int rValue, gValue, bValue;
                SDK.GetResistance(&rValue, &gValue, &bValue);
                RedResistance = rValue;
                GreenResistance = gValue;
                BlueResistance = bValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetResistanceSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetLowFirstLineSelf()
        {
            try
            {
                int rValue, gValue, bValue;
                SDK.GetLowFirstLine(&rValue, &gValue, &bValue);
                RedLowGrayFirstLine = rValue;
                GreenLowGrayFirstLine = gValue;
                BlueLowGrayFirstLine = bValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLowFirstLineSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void Get3DParaSelf()
        {
            try
            {
                int value3d, value3dMax;
                SDK.Get3DPara(&value3d, &value3dMax);
                Value3D = value3d;
                Value3DMax = value3dMax;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get3DParaSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetGrayIndexSelf()
        {
            try
            {
                // The locals are pre-set to 0 so the properties read 0 if the native side leaves
                // them untouched.
                int index = 0;
                int total = 0;
                SDK.GetGrayIndex(&index, &total);
                CurGrayIndex = index;
                CurGrayTotal = total;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGrayIndexSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetLeakageIndexSelf()
        {
            try
            {
                int index = 0;
                int total = 0;
                SDK.GetLeakageIndex(&index, &total);
                CurLeakageIndex = index;
                CurLeakageTotal = total;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLeakageIndexSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetFlashIndexSelf()
        {
            try
            {
                int index = 0;
                int total = 0;
                SDK.GetFlashIndex(&index, &total);
                CurFlashIndex = index;
                CurFlashTotal = total;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetFlashIndexSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void FunGetBankPresetSelf()
        {
            try
            {
                if (BankPresetList != null || BankPresetList.Count != 0)
                {
                    BankPresetList.Clear();
                }
                int num = 0;
                // The buffer has 1025 chars, but only 1024 is passed as the limit, which keeps one
                // spare char. The native side fills it as raw bytes, not UTF-16 text.
                char[] chars = new char[1025];
                fixed (char* p = &chars[0])
                {
                    SDK.GetPreSetList9929(p, 1024, &num);
                }
                // "other" is always entry 0, so chip presets start at index 1.
                BankPresetList.Add("other");
                // Encoding.Unicode gives the raw bytes back at two per char. The first num of them
                // are UTF-8 text, and num is a byte count that may be at most 2050 or Array.Copy
                // throws.
                byte[] source = Encoding.Unicode.GetBytes(chars);
                byte[] bytes = new byte[num];
                Array.Copy(source, 0, bytes, 0, num);
                string strPresetList = Encoding.UTF8.GetString(bytes);
                // The names are separated by '$', and empty pieces are dropped. For example,
                // "A$B$" becomes the list "other", "A", "B".
                string[] strList = strPresetList.Split('$');
                foreach (string item in strList)
                {
                    if (item != null && item != "")
                    {
                        BankPresetList.Add(item);
                    }
                }

                // num is reused here. After this call it holds the index of the current preset, no
                // longer the byte count.
                SDK.GetPreSet9929(&num);

                BankPreset = num;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.FunGetBankPresetSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetBackModeSelf()
        {
            try
            {
                int bak;
                SDK.GetBackMode(&bak);
                BackMode = bak;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetBackModeSelf", ex);
            }
        }




        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateResistance(int rval, int gval, int bval)
        {
            try
            {
                // The properties take the new values before the native call. If the call fails
                // they are not restored, so they can differ from the chip.
                RedResistance = rval;
                GreenResistance = gval;
                BlueResistance = bval;
                int returnValue = SDK.SetResistance(rval, gval, bval);
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateResistance", ex);
            }
            return 1;
        }




        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetTotalLineSelf()
        {
            try
            {
                int num;
                SDK.GetTotalLine(&num);
                TotalNumber = num;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetTotalLineSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateOpenDetectionNew(int detect, int moduleSwitch, int valR, int valG, int valB)
        {
            try
            {
                // The requested values are stored before the native call and are kept even if it
                // fails.
                IsClickDetection = detect;
                ModuleSwitch = moduleSwitch;
                RedOpenDetection = valR;
                GreenOpenDetection = valG;
                BlueOpenDetection = valB;
                int returnValue = SDK.SetOpenDetectionNew(detect, moduleSwitch, valR, valG, valB);
                string chipNameStr = "";
                //是否是9928或9931
                
                if (ChipType > ModuleChipType.Unknown)
                {
                    chipNameStr = ModuleChipTypeHelper.GetChipName(ChipType);
                   
                }
                else
                {
                    // This takes the part after the first '_' of the chip name, so "X_LS9931"
                    // becomes "LS9931". A name without '_' throws here. The setting has already
                    // been sent by then, yet 1 is returned.
                    chipNameStr = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                }

                // Only these two chips need the refresh, gamma, delta K and brightness values read
                // again after the detection change.
                if (chipNameStr.Equals("LS9931") || chipNameStr.Equals("LS9928"))
                {
                    GetThreePara();
                    GetGammaParam();
                    GetDeltaKSelf();
                    GetBrightUtilization6619Self();
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateOpenDetectionNew", ex);
            }
            return 1;
        }



        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetOpenDetectionNewSelf()
        {
            try
            {
                int detect, moduleSwitch, valR, valG, valB;
                SDK.GetOpenDetectionNew(&detect, &moduleSwitch, &valR, &valG, &valB);
                IsClickDetection = detect;
                ModuleSwitch = moduleSwitch;
                RedOpenDetection = valR;
                GreenOpenDetection = valG;
                BlueOpenDetection = valB;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetOpenDetectionNewSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int UpDate3DParam(int nValue3D)
        {
            try
            {
                Value3D = nValue3D;
                int returnValue = SDK.Set3DPara(nValue3D);
                // The 3D value changes delta K on the native side, so the compensate value is read
                // back right after the set.
                double tempCompensateValue = 0.00;
                SDK.GetDeltaK(&tempCompensateValue);
                CompensateValue = tempCompensateValue;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.UpDate3DParam", ex);
            }
            return 1;
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetPreCurrentSelf()
        {
            try
            {
                int rValue, gValue, bValue;
                SDK.GetPreCurrent(&rValue, &gValue, &bValue);
                RedPresentGain = rValue;
                GreenPresentGain = gValue;
                BluePresentGain = bValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetPreCurrentSelf", ex);
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetErrorBegin9929Self()
        {
            int val;
            try
            {
                // val is pre-set to 0 so ErrorBegin becomes 0 if the call writes nothing.
                val = 0;
                int returnValue = SDK.GetErrorBegin9929(&val);
                ErrorBegin = val;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetErrorBegin9929Self", ex);
            }
            return 1;
        }


        /// <summary>
        /// flicker
        /// </summary>
        /// <param name="ntemp"></param>
        public void SetShowFlicker(int ntemp)
        {
            SDK.SetShowFlicker(ntemp);
            // Flicker is cached even when the SDK call reports a failure, because its return value
            // is not checked.
            Flicker = ntemp;
        }


        /// <summary>
        /// flicker
        /// </summary>
        public unsafe void GetShowFlicker()
        {
            int nshow;
            SDK.GetShowFlicker(&nshow);
            Flicker = nshow;
        }


        /// <summary>
        /// 拍照优化
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetTakePicturesOptimization()
        {
            try
            {
                int nType = 0;
                double dValue = 0;

                SDK.GetFixValue(&nType, &dValue);
                // The byte cast drops the fraction of the SDK value, so 3.7 becomes 3. The type
                // read back is ignored.
                TakePicturesOptimization = (byte)dValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetTakePicturesOptimization", ex);
            }
        }


        /// <summary>
        /// 分时开关
        /// </summary>
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetTimeDivisionOpen(int rVal, int gVal, int bVal)
        {
            try
            {
                // The cached phases change before the SDK call, so if the call throws they no
                // longer match the chip. The read-back in GetTimeDivisionOpen fills
                // TimeDivisionOpenOne to Three, not these properties.
                this.RDataPhase = rVal;
                this.GDataPhase = gVal;
                this.BDataPhase = bVal;

                SDK.SetDataPhase(rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetTimeDivisionOpen", ex);
            }
        }


        /// <summary>
        /// 分时开关
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetTimeDivisionOpen()
        {
            try
            {
                int nRdelay = 0;
                int nGdelay = 0;
                int nBdelay = 0;

                SDK.GetDataPhase(&nRdelay, &nGdelay, &nBdelay);
                // The (byte) cast keeps the low 8 bits in unchecked context, so 300 becomes 44 and
                // -1 becomes 255. The byte casts in the other getters behave the same way.
                this.TimeDivisionOpenOne = (byte)nRdelay;
                this.TimeDivisionOpenTwo = (byte)nGdelay;
                this.TimeDivisionOpenThree = (byte)nBdelay;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetTimeDivisionOpen", ex);
            }
        }


        /// <summary>
        /// 10组寄存器
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetParamByIndex(int index, int rVal, int gVal, int bVal)
        {
            try
            {
                SDK.Set9832VC(index, rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetParamByIndex", ex);
            }
        }


        /// <summary>
        /// 10组寄存器
        /// </summary>
        /// <param name="index"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetParamByIndex(int index)
        {
            try
            {
                int pRVal = 0;
                int pGVal = 0;
                int pBVal = 0;

                SDK.Get9832VC(index, &pRVal, &pGVal, &pBVal);

                // Indexes 0 to 13 each fill one group of three properties. Any other index still
                // reads from the SDK but stores nothing. Groups 3 and 5 keep the full int; the
                // rest are cut to a byte.
                switch (index)
                {
                    case 0:
                        this.CaterpillarOptimizationOne = (byte)pRVal;
                        this.CaterpillarOptimizationTwo = (byte)pGVal;
                        this.CaterpillarOptimizationThree = (byte)pBVal;
                        break;

                    case 1:
                        this.CouplingOptimizationOneOne = (byte)pRVal;
                        this.CouplingOptimizationOneTwo = (byte)pGVal;
                        this.CouplingOptimizationOneThree = (byte)pBVal;
                        break;

                    case 2:
                        this.BlankingLevelOne = (byte)pRVal;
                        this.BlankingLevelTwo = (byte)pGVal;
                        this.BlankingLevelThree = (byte)pBVal;
                        break;

                    case 3:
                        this.VC1One = pRVal;
                        this.VC1Two = pGVal;
                        this.VC1Three = pBVal;
                        break;

                    case 4:
                        this.SlowOpen1One = (byte)pRVal;
                        this.SlowOpen1Two = (byte)pGVal;
                        this.SlowOpen1Three = (byte)pBVal;
                        break;

                    case 5:
                        this.SlowOpen2One = pRVal;
                        this.SlowOpen2Two = pGVal;
                        this.SlowOpen2Three = pBVal;
                        break;

                    case 6:
                        this.SlowOpen3One = (byte)pRVal;
                        this.SlowOpen3Two = (byte)pGVal;
                        this.SlowOpen3Three = (byte)pBVal;
                        break;

                    case 7:
                        this.LowAshClampSwitchR = (byte)pRVal;
                        this.LowAshClampSwitchG = (byte)pGVal;
                        this.LowAshClampSwitchB = (byte)pBVal;
                        break;

                    case 8:
                        this.LowAshClampOpenPositionR = (byte)pRVal;
                        this.LowAshClampOpenPositionG = (byte)pGVal;
                        this.LowAshClampOpenPositionB = (byte)pBVal;
                        break;

                    case 9:
                        this.LowAshClampClosePositionR = (byte)pRVal;
                        this.LowAshClampClosePositionG = (byte)pGVal;
                        this.LowAshClampClosePositionB = (byte)pBVal;
                        break;

                    case 10:
                        this.M_MREFR = (byte)pRVal;
                        this.M_MREFG = (byte)pGVal;
                        this.M_MREFB = (byte)pBVal;
                        break;

                    case 11:
                        this.SV_DETR = (byte)pRVal;
                        this.SV_DETG = (byte)pGVal;
                        this.SV_DETB = (byte)pBVal;
                        break;

                    case 12:
                        this.V_DET1_OPEN_R = (byte)pRVal;
                        this.V_DET1_OPEN_G = (byte)pGVal;
                        this.V_DET1_OPEN_B = (byte)pBVal;
                        break;

                    case 13:
                        this.V_DET2_OPEN_R = (byte)pRVal;
                        this.V_DET2_OPEN_G = (byte)pGVal;
                        this.V_DET2_OPEN_B = (byte)pBVal;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetParamByIndex", ex);
            }
        }


        /// <summary>
        /// 获取输出连接模式
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetOutCon()
        {
            try
            {
                int nMode = 0;
                int nLR = 0;
                SDK.GetOutCon(&nMode, &nLR);

                this.NCoutCon = nMode;
                this.NLR = nLR;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetOutCon", ex);
            }
        }


        /// <summary>
        /// 低灰色彩补偿
        /// </summary>
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetLowGrayColorCompensation(int rVal, int gVal, int bVal)
        {
            try
            {
                // This uses the same SDK call and the same cached properties as
                // SetCalibrationcorrectionparameters.
                this.RedPresentGain = rVal;
                this.GreenPresentGain = gVal;
                this.BluePresentGain = bVal;

                SDK.SetPreCurrent(rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetLowGrayColorCompensation", ex);
            }
        }


        /// <summary>
        /// 低灰色彩补偿
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetLowGrayColorCompensation()
        {
            try
            {
                int nR = 0;
                int nG = 0;
                int nB = 0;

                SDK.GetPreCurrent(&nR, &nG, &nB);
                this.LowGrayColorCompensationOne = (byte)nR;
                this.LowGrayColorCompensationTwo = (byte)nG;
                this.LowGrayColorCompensationThree = (byte)nB;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLowGrayColorCompensation", ex);
            }
        }


        /// <summary>
        /// 色散（修正值）、校正修正值
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetCorrectionDispersion()
        {
            try
            {
                // 色散（修正值）
                float correctionDispersionRVal = 0;
                float correctionDispersionGVal = 0;
                float correctionDispersionBVal = 0;

                // 校正修正值
                float calibrationPenPresentGainOne = 0;
                float calibrationPenPresentGainTwo = 0;
                float calibrationPenPresentGainThree = 0;

                SDK.LS9004GetCCPara(&correctionDispersionRVal, &correctionDispersionGVal, &correctionDispersionBVal,
                    &calibrationPenPresentGainOne, &calibrationPenPresentGainTwo, &calibrationPenPresentGainThree);

                // 色散（修正值）
                this.CorrectionDispersionOne = correctionDispersionRVal;
                this.CorrectionDispersionTwo = correctionDispersionGVal;
                this.CorrectionDispersionThree = correctionDispersionBVal;

                // 校正修正值
                this.CalibrationcorrectionparametersOne = calibrationPenPresentGainOne;
                this.CalibrationcorrectionparametersTwo = calibrationPenPresentGainTwo;
                this.CalibrationcorrectionparametersThree = calibrationPenPresentGainThree;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCorrectionDispersion", ex);
            }
        }


        /// <summary>
        /// 9004电流补偿
        /// </summary>
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetCalibrationcorrectionparameters(int rVal, int gVal, int bVal)
        {
            try
            {
                this.RedPresentGain = rVal;
                this.GreenPresentGain = gVal;
                this.BluePresentGain = bVal;

                SDK.SetPreCurrent(rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCalibrationcorrectionparameters", ex);
            }
        }


        /// <summary>
        /// 灰阶相关参数
        /// </summary>
        /// <param name="index"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetParamAboutGray(int index)
        {
            try
            {
                double value0 = 0;
                double value1 = 0;
                double value2 = 0;
                double value3 = 0;

                SDK.GetError(index, &value0, &value1, &value2, &value3);

                // For the jump-gray value, index 1 fills JumpGrayCompensationThree and index 2
                // fills JumpGrayCompensationTwo. The mid and high values follow the index in
                // order. value3 is read but not stored, and the sbyte casts drop any fraction.
                switch (index)
                {
                    case 0:
                        this.JumpGrayCompensationOne = (float)value0;
                        this.MidGrayColorCompensationOne = (sbyte)value1;
                        this.HighGraySacleCompensationOne = (sbyte)value2;
                        break;

                    case 1:
                        this.JumpGrayCompensationThree = (float)value0;
                        this.MidGrayColorCompensationTwo = (sbyte)value1;
                        this.HighGraySacleCompensationTwo = (sbyte)value2;
                        break;

                    case 2:
                        this.JumpGrayCompensationTwo = (float)value0;
                        this.MidGrayColorCompensationThree = (sbyte)value1;
                        this.HighGraySacleCompensationThree = (sbyte)value2;
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetParamAboutGray", ex);
            }
        }


        /// <summary>
        /// 列箝位开关
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetColumnClampSwitch()
        {
            try
            {
                int nR = 0;
                int nG = 0;
                int nB = 0;

                SDK.Get9930SetValue(&nR, &nG, &nB);
                this.ColumnClampSwitchOne = (byte)nR;
                this.ColumnClampSwitchTwo = (byte)nG;
                this.ColumnClampSwitchThree = (byte)nB;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetColumnClampSwitch", ex);
            }
        }


        /// <summary>
        /// 获取列消隐模式
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetColumnBlankingMode()
        {
            try
            {
                int nR = 0;
                int nG = 0;
                int nB = 0;

                SDK.GetColBlankingStatusNew(&nR, &nG, &nB);
                this.ColumnBlankingModeOne = (byte)nR;
                this.ColumnBlankingModeTwo = (byte)nG;
                this.ColumnBlankingModeThree = (byte)nB;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetColumnBlankingMode", ex);
            }
        }


        /// <summary>
        /// 获取消隐电位
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetLineBlankingPotential()
        {
            try
            {
                int nR = 0;
                int nG = 0;
                int nB = 0;
                
                SDK.GetRowPullVoltage(&nR, &nG, &nB);

                this.LineBlankingPotentialZero = (byte)nR;
                this.LineBlankingPotentialOne = (byte)nG;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLineBlankingPotential", ex);
            }
        }


        /// <summary>
        /// 读取补偿
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe double GetDefaultConpensate()
        {
            try
            {
                double dValue = 0.0;

                SDK.GetDefaultDeltaK9929(&dValue);
                CompensateValue = dValue;        // 记录补偿值

                GetGammaParam();

                return dValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultConpensate", ex);
                return 0.0;
            }
        }


        /// <summary>
        /// 读取范围内Gamma表
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetGamaTable(double gamaValue, int minGama, int step, int maxGama)
        {
            try
            {
                int[] gammaArray = new int[GammaBufferLen * 3];
                // A gamma outside 1.0 to 4.0 falls back to 2.8. The 2.8f literal is a float
                // widened to double, so the value sent is about 2.7999999523, not exactly 2.8. NaN
                // fails both comparisons and reaches the SDK unchanged.
                if (gamaValue < 1.0 || gamaValue > 4.0)    //默认
                {
                    gamaValue = 2.8f;
                }

                fixed (int* p_gammaArray = &gammaArray[0])
                {
                    SDK.CreateGammaTable6619(gamaValue, minGama, step, maxGama, 0, p_gammaArray);
                }

                // mm holds two bytes per int of the 3 * GammaBufferLen buffer, so 6 *
                // GammaBufferLen bytes. Only its first GammaBufferLen bytes are copied into
                // GammaTable, which is the first GammaBufferLen / 2 table entries. If
                // GetGammaTable9935 returns null, mm.Length throws and GammaTable keeps its old
                // content.
                byte[] mm = this.GetGammaTable9935(gammaArray);
                if (this.GammaTable.Length != mm.Length)
                {
                    this.GammaTable = new byte[GammaBufferLen];
                }
                Array.Copy(mm, this.GammaTable, GammaBufferLen);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGamaTable", ex);
            }
        }


        /// <summary>
        /// 把取得Gamma表转为byte[]，给9935使用
        /// </summary>
        /// <param name="gammaArray"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public byte[] GetGammaTable9935(int[] gammaArray)
        {
            try
            {
                // A null gammaArray throws here, and the method returns null.
                byte[] res = new byte[gammaArray.Length * 2];
                // Each int becomes two bytes, low byte first. i advances once in the body and once
                // in the loop header, so res[2j] and res[2j+1] hold entry j. Example: 0x1234 gives
                // 0x34 then 0x12. Bits above 16 are dropped, and the result is always twice the
                // input length.
                for (int i = 0, j = 0; j < gammaArray.Length; i++, j++)
                {
                    res[i] = (byte)gammaArray[j];
                    i++;
                    res[i] = (byte)(gammaArray[j] >> 8);
                }
                return res;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaTable9935", ex);
                return null;
            }

        }


        /// <summary>
        /// 获取Gamma系数表
        /// </summary>
        /// <param name="dGammaPara"></param>
        /// <param name="nStart"></param>
        /// <param name="nStep"></param>
        /// <param name="nMaxVal"></param>
        /// <param name="nZeroNum"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe int[] GetNewGammaTable(double dGammaPara, int nStart, int nStep, int nMaxVal, int nZeroNum)
        {
            try
            {
                int[] gammaArray = new int[GammaBufferLen * 3];
                if (dGammaPara < 1.0 || dGammaPara > 4.0)    //默认
                {
                    dGammaPara = 2.8f;
                }
                fixed (int* p_gammaArray = &gammaArray[0])
                {
                    SDK.CreateGammaTable6619(dGammaPara, nStart, nStep, nMaxVal, nZeroNum, p_gammaArray);
                }

                // The SDK fills 3 * GammaBufferLen ints, but only the first GammaBufferLen are
                // returned. A failure returns null.
                int[] gammaArrayNew = new int[GammaBufferLen];
                Array.Copy(gammaArray, gammaArrayNew, gammaArrayNew.Length);

                return gammaArrayNew;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetNewGammaTable", ex);
                return null;
            }
        }


        /// <summary>
        /// LS9935Gamm数据生成初始化
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private unsafe void GetLS9935Data()
        {
            try
            {
                int nBits, nSubFrameNum, nFactor;

                // The three locals are unassigned; they hold whatever the SDK writes.
                SDK.GetBitsSubFrameNum(&nBits, &nSubFrameNum, &nFactor);   // 取得结果
                BitsNum = nBits;
                SubFrameNum = nSubFrameNum;
                Factor = nFactor;

                // The buffer holds two bytes per bit per sub-frame. Example: 14 bits and 16
                // sub-frames give 448 bytes. Only the pointer is passed to GetParaTable, so this
                // size must match what it writes. If either count is 0, &bOEData[0] throws and
                // OEData keeps its old value, while BitsNum, SubFrameNum and Factor already hold
                // the new counts.
                byte[] bOEData = new byte[nBits * nSubFrameNum * 2];
                fixed (byte* p_bOEData = &bOEData[0])
                {
                    SDK.GetParaTable(p_bOEData);
                }
                OEData = bOEData;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLS9935Data", ex);
            }
        }


        /// <summary>
        /// 读取lS屏的默认参数（时钟）
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe int GetGammaDefaultClock(out int nStart, out int nStep)
        {
            try
            {
                int nValue = 0;
                int nGammaValue1 = 0;
                int nGammaValue2 = 0;

                // These assignments give the out parameters a value before the SDK call. The catch
                // assigns them again, because the compiler cannot assume the try got this far.
                nStart = 0;
                nStep = 0;
                // 记录梯度参数
                nValue = SDK.GetDefaultGammaPara(&nGammaValue1, &nGammaValue2);
                nStart = nGammaValue1;
                nStep = nGammaValue2;

                // nGammaValue1 is reused for the maximum only after its start value has been
                // copied to nStart. Reading the maximum earlier would overwrite the start value.
                SDK.GetGammaMax6619(&nGammaValue1);
                this.GammaMaxValue = nGammaValue1;

                return nValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaDefaultClock", ex);
                nStart = nStep = 0;
                return 0;
            }
        }

        /// <summary>
        /// 获取芯片是否18bit
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int Get18bitValue()
        {
            // HandleProcessCorruptedStateExceptions lets this catch also receive access violations
            // raised inside the native SDK; without it, .NET 4 ends the process on such
            // exceptions. The same pattern is used by the methods below.
            try
            {
                int val = 0;
                int nRlt = SDK.Get65535Align(&val);
                // Is18Bit is 1 for 18-bit and 0 for 16-bit.
                this.Is18Bit = val;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get18bitValue", ex);
                return 1;
            }
        }

        
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetLowPowerMode()
        {
            try
            {
                int LowMode = 0;
                // The SDK fills 32 per-port entries; only the global mode is kept.
                int[] PortModeArray = new int[32];
                int nRlt = SDK.GetPortLowPower(&LowMode, PortModeArray);
                LowPowerMode = LowMode;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLowPowerMode", ex);
                return 1;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int SetLowPowerMode(int val)
        {
            try
            {
                LowPowerMode = val;
                int[] PortModeArray = new int[32];
                int OldLowMode = 0;
                // The current per-port modes are read first, so the set call writes them back
                // unchanged and only the global low-power mode changes. The read result is
                // ignored.
                SDK.GetPortLowPower(&OldLowMode, PortModeArray);
                int nRlt = SDK.SetPortLowPower(val, PortModeArray);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetLowPowerMode", ex);
                return 1;
            }
        }


        /// <summary>
        /// 开启校正
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetCorrectionState(bool flag)
        {
            try
            {
                CorrectionState = flag;
                int nBool = flag ? 1 : 0;
                int nRlt = SDK.SetCorrection(nBool);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCorrectionState", ex);
                return 1;
            }
        }


        /// <summary>
        /// 获取芯片
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetEFUSE()
        {
            try
            {
                int en = 0, val = 0;
                // The SDK result is ignored; this method returns 0 whether or not the read
                // succeeds.
                SDK.GetEFUSE(&en, &val);
                this.GainEditVal = val;
                // Only 1 means enabled; any other value is stored as false.
                this.GainEditEn = en == 1;
                return 0;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetEFUSE", ex);
                return 0;
            }
        }


        /// <summary>
        /// 设置通道数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetChannelNum(int value)
        {
            try
            {
                // No property is updated here, unlike the other setters.
                int nRlt = SDK.SetColsPerChip(value);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetChannelNum", ex);
                return 1;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetPowerOnTime(int vala, int valb, int valc)
        {
            // nRlt starts at 0, so an exception thrown before the SDK returns makes the catch
            // return 0. The same holds for every method that declares nRlt before its try block.
            int nRlt = 0;
            try
            {
                this.PowerOnTimeA = vala;
                this.PowerOnTimeB = valb;
                this.PowerOnTimeC = valc;
                nRlt = SDK.SetPowerOnTime(vala, valb, valc);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetPowerOnTime", ex);
                return nRlt;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetPowerOnTime()
        {
            int nRlt = 0;
            try
            {
                int vala = 0, valb = 0, valc = 0;
                nRlt = SDK.GetPowerOnTime(&vala, &valb, &valc);
                this.PowerOnTimeA = vala;
                this.PowerOnTimeB = valb;
                this.PowerOnTimeC = valc;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetPowerOnTime", ex);
                return nRlt;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetPowerOnCycle(int val)
        {
            int nRlt = 0;
            try
            {
                this.PowerOnCycle = val;
                nRlt = SDK.SetPowerOnCycle(val);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetPowerOnCycle", ex);
                return nRlt;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetPowerOnCycle()
        {
            int nRlt = 0;
            try
            {
                int val = 0;
                nRlt = SDK.GetPowerOnCycle(&val);
                this.PowerOnCycle = val;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetPowerOnCycle", ex);
                return nRlt;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetSendMode(bool val)
        {
            int nRlt = 0;
            try
            {
                // The bool is stored as 1 or 0, while GetSendMode stores whatever integer the SDK
                // reports.
                this.ModuleSwitch = val ? 1 : 0;
                nRlt = SDK.SetSendMode(val ? 1 : 0);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetSendMode", ex);
                return nRlt;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetSendMode()
        {
            int nRlt = 0;
            try
            {
                int val = 0;
                nRlt = SDK.GetSendMode(&val);
                // The raw SDK value is stored, so ModuleSwitch may hold values other than 0 or 1.
                this.ModuleSwitch = val;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetSendMode", ex);
                return nRlt;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetPowerOnDelays()
        {
            int nRlt = 0;
            try
            {
                int val = 0;
                int val2 = 0;
                nRlt = SDK.GetPowerOnDelay(&val, &val2);
                this.PowerLazy1 = val;
                this.PowerLazy2 = val2;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetPowerOnDelays", ex);
                return nRlt;
            }
        }



        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetDryJoint(int enable, int level)
        {
            int nRlt = 0;
            try
            {
                this.DryJointEn = enable;
                this.DryJointLevel = level;
                nRlt = SDK.SetDryJoint(enable, level);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetDryJoint", ex);
                return nRlt;
            }
        }


        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetDryJoint()
        {
            int nRlt = 0;
            try
            {
                int val = 0;
                int val2 = 0;
                nRlt = SDK.GetDryJoint(&val, &val2);
                this.DryJointEn = val;
                this.DryJointLevel = val2;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDryJoint", ex);
                return nRlt;
            }
        }


        /// <summary>
        /// 是否开启四六档
        /// </summary>
        /// <returns></returns>
        public unsafe int GetNoSkipPointsSwitch()
        {
            try
            {
                int ntemp;
                // ntemp is written only by the SDK.
                int nRlt = SDK.GetNoSkipPointsSwitch(&ntemp);
                this.NoSkipPointsSwitch = ntemp;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetNoSkipPointsSwitch", ex);
                return 1;
            }
        }


        /// <summary>
        /// 开启四六档
        /// </summary>
        /// <returns></returns>
        public int SetNoSkipPointsSwitch(int ntemp)
        {
            try
            {
                this.NoSkipPointsSwitch = ntemp;
                int nRlt = SDK.SetNoSkipPointsSwitch(ntemp);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetNoSkipPointsSwitch", ex);
                return 1;
            }
        }

        /// <summary>
        /// 需要设置在IC编号的芯片列表
        /// </summary>
        private List<int> _needSetICNumChipList = new List<int>
        {
            (int)CHIP.ICN2038S,
            (int)CHIP.ICN2037S,
            (int)CHIP.ICN2153S,
            (int)CHIP.ICN2019S,
            (int)CHIP.ICN2053,
            (int)CHIP.ICN2053P,
        };


        /// <summary>
        /// pm路径
        /// </summary>
        private string m_PmPath = Constants.PMDataFolder + "pm9901.dat";

        /// <summary>
        /// dm第一段路径
        /// </summary>
        private string m_DmFirstPath = Constants.PMDataFolder + "dm09901.txt";

        /// <summary>
        /// dm第二段路径
        /// </summary>
        private string m_DmSecondPath = Constants.PMDataFolder + "dm19901.txt";

        /// <summary>
        /// dm第三段路径
        /// </summary>
        private string m_DmThirdPath = Constants.PMDataFolder + "dm29901.txt";


        /// <summary>
        /// 通道号
        /// </summary>
        [JsonIgnore]
        public int ChannelNum { get; set; } = 0x10;


        /// <summary>
        /// RGB顺序
        /// </summary>
        [JsonIgnore]
        public int RGBSeq { get; set; } = 0x0;


        /// <summary>
        /// 新参数的PM文件
        /// </summary>
        public byte[] PmData { get; set; } = new byte[4096];

        /// <summary>
        /// 新参数的DM文件
        /// </summary>
        [JsonIgnore]
        public byte[] DmFirstData { get; set; } = new byte[2048];

        /// <summary>
        /// Second of the three DM buffers, paired with m_DmSecondPath and the same 2048-byte size
        /// as DmFirstData. Because of JsonIgnore, loading saved settings does not restore its
        /// contents, so after a reload it stays the zero-filled array from the initializer.
        /// </summary>
        [JsonIgnore]
        public byte[] DmSecondData { get; set; } = new byte[2048];


        /// <summary>
        /// The third DM buffer is 4096 bytes, twice the size of the first two and the same size as
        /// PmData. Code that copies or sends the three segments cannot assume they share one
        /// length.
        /// </summary>
        [JsonIgnore]
        public byte[] DmThridData { get; set; } = new byte[4096];




        /// <summary>
        /// 伽马开始值
        /// </summary>
        [JsonIgnore]
        public int GammaStartValue { get; set; } = 0;


        /// <summary>
        /// 伽马最大值
        /// </summary>
        [JsonIgnore]
        public int GammaMaxValue { get; set; } = 0;


        /// <summary>
        /// 伽马移位值
        /// </summary>
        [JsonIgnore]
        public int GammaShift { get; set; } = 0;


        /// <summary>
        /// 伽马值
        /// </summary>
        [JsonIgnore]
        public byte[] GammaTable { get; set; } = new byte[512];


        /// <summary>
        /// 伽马值默认2.8
        /// </summary>
        private float _gammaValue = 2.8f;


        /// <summary>
        /// 系统时钟
        /// </summary>
        [JsonIgnore]
        public int SystemClock { get; set; } = 0;


        /// <summary>
        /// SCLK移位值
        /// </summary>
        [JsonIgnore]
        public double ShiftClock { get; set; } = 0;


        /// <summary>
        /// SCLK移位值列表
        /// </summary>
        [JsonIgnore]
        public List<double> ShiftClockList { get; set; } = new List<double>();


        /// <summary>
        /// 对比度值
        /// </summary>
        [JsonIgnore]
        public int ContrastValue { get; set; } = 0;


        /// <summary>
        /// 跳变显示型号
        /// </summary>
        [JsonIgnore]
        public int FriedFreuquance { get; set; } = 0x3C;


        /// <summary>
        /// 开始刷新频率
        /// </summary>
        [JsonIgnore]
        public int StarRefreshRate { get; set; } = 0;


        /// <summary>
        /// 开始刷新频率列表
        /// </summary>
        [JsonIgnore]
        public List<int> StarRefreshRateList { get; set; } = new List<int>();


        /// <summary>
        /// 最大刷新频率
        /// </summary>
        [JsonIgnore]
        public int MaxRefreshRate { get; set; } = 0;


        /// <summary>
        /// 最大刷新频率列表
        /// </summary>
        [JsonIgnore]
        public List<int> MaxRefreshRateList { get; set; } = new List<int>();


        /// <summary>
        /// 高电平值个数
        /// </summary>
        [JsonIgnore]
        public int HighNumber { get; set; } = 0;


        /// <summary>
        /// 高电平值个数
        /// </summary>
        [JsonIgnore]
        public List<int> HighNumberList { get; set; } = new List<int>();


        /// <summary>
        /// 正扫描
        /// </summary>
        [JsonIgnore]
        public int PositiveScan { get; set; } = 0;


        /// <summary>
        /// 负扫描
        /// </summary>
        [JsonIgnore]
        public int NegetiveScan { get; set; } = 0;


        /// <summary>
        /// 亮度效应
        /// </summary>
        [JsonIgnore]
        public int BrightnessEfficiency { get; set; } = 0;


        /// <summary>
        /// 钳位电压
        /// </summary>
        [JsonIgnore]
        public int VoltageClamp { get; set; } = 0;


        /// <summary>
        /// 钳位电压使能
        /// </summary>
        [JsonIgnore]
        public bool VoltageClampEn { get; set; } = false;


        /// <summary>
        /// 显示位数模式
        /// </summary>
        [JsonIgnore]
        public int DisplayBitMode { get; set; } = 0;


        /// <summary>
        /// 移位长度
        /// </summary>
        [JsonIgnore]
        public int ShiftLenth { get; set; } = 0;


        /// <summary>
        /// 扫描方式
        /// </summary>
        [JsonIgnore]
        public int ScanType { get; set; } = 0;


        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public int Version16To16 { get; set; } = 0;


        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public List<double> Version16To16List { get; set; } = new List<double>();


        /// <summary>
        /// 行消隐
        /// </summary>
        [JsonIgnore]
        public int RowShadow { get; set; } = 0;


        /// <summary>
        /// 行充电
        /// </summary>
        [JsonIgnore]
        public int LineCharge { get; set; } = 0;


        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public int ShadowZone { get; set; } = 0;


        /// <summary>
        /// 消影区3
        /// </summary>
        [JsonIgnore]
        public int ShadowThree { get; set; } = 0;


        /// <summary>
        /// OE数据
        /// </summary>
        [JsonIgnore]
        public byte[] OEData { get; set; } = new byte[512];


        /// <summary>
        /// 消影区数量
        /// </summary>
        [JsonIgnore]
        public int BitsNum { get; set; } = 2;


        /// <summary>
        /// 子场数量
        /// </summary>
        [JsonIgnore]
        public int SubFrameNum { get; set; } = 3;


        /// <summary>
        /// 因子值
        /// </summary>
        [JsonIgnore]
        public int Factor { get; set; } = 0;


        /// <summary>
        /// 点屏亮度最大值
        /// </summary>
        [JsonIgnore]
        public int MaxBrightness { get; set; } = 0;


        /// <summary>
        /// 透传模式
        /// </summary>
        [JsonIgnore]
        public int PassThroughMode { get; set; } = 0;


        /// <summary>
        /// 消影值0
        /// </summary>
        [JsonIgnore]
        public int ShadowZeroVal0 { get; set; } = 0;


        /// <summary>
        /// 消影值1
        /// </summary>
        [JsonIgnore]
        public int ShadowZeroVal1 { get; set; } = 0;


        /// <summary>
        /// 消影值2
        /// </summary>
        [JsonIgnore]
        public int ShadowZeroVal2 { get; set; } = 0;


        /// <summary>
        /// 当前R
        /// </summary>
        [JsonIgnore]
        public int CurrentRed { get; set; } = 0;

        /// <summary>
        /// 当前G
        /// </summary>
        [JsonIgnore]
        public int CurrentGreen { get; set; } = 0;

        /// <summary>
        /// 当前B
        /// </summary>
        [JsonIgnore]
        public int CurrentBlue { get; set; } = 0;


        /// <summary>
        /// 红1跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpOne { get; set; } = 0;


        /// <summary>
        /// 红2跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpTwo { get; set; } = 0;

        /// <summary>
        /// 红3跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpThree { get; set; } = 0;

        /// <summary>
        /// 红4跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpFour { get; set; } = 0;

        /// <summary>
        /// 红5跳变起点
        /// </summary>
        [JsonIgnore]
        public double RedJumpFive { get; set; } = 0;


        /// <summary>
        /// 绿1跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpOne { get; set; } = 0;

        /// <summary>
        /// 绿2跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpTwo { get; set; } = 0;

        /// <summary>
        /// 绿3跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpThree { get; set; } = 0;

        /// <summary>
        /// 绿4跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpFour { get; set; } = 0;

        /// <summary>
        /// 绿5跳变起点
        /// </summary>
        [JsonIgnore]
        public double GreenJumpFive { get; set; } = 0;


        /// <summary>
        /// 蓝1跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpOne { get; set; } = 0;

        /// <summary>
        /// 蓝2跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpTwo { get; set; } = 0;

        /// <summary>
        /// 蓝3跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpThree { get; set; } = 0;

        /// <summary>
        /// 蓝4跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpFour { get; set; } = 0;

        /// <summary>
        /// 蓝5跳变起点
        /// </summary>
        [JsonIgnore]
        public double BlueJumpFive { get; set; } = 0;


        /// <summary>
        /// 补偿值
        /// </summary>
        [JsonIgnore]
        public double CompensateValue { get; set; } = 0;


        /// <summary>
        /// 最小宽度
        /// </summary>
        [JsonIgnore]
        public int MinWidth { get; set; } = 0;


        /// <summary>
        /// 行使能高电平
        /// </summary>
        [JsonIgnore]
        public int OEHiLevel { get; set; } = 0;


        /// <summary>
        /// 行使能低电平
        /// </summary>
        [JsonIgnore]
        public int OELoLevel { get; set; } = 0;


        /// <summary>
        /// 时钟相位
        /// </summary>
        [JsonIgnore]
        public int ClockPhase { get; set; } = 0;


        /// <summary>
        /// 是否采用新型pcb布局顺序
        /// </summary>
        [JsonIgnore]
        public bool IsNewPcbVersion { get; set; } = false;


        /// <summary>
        /// 行消影清除
        /// </summary>
        [JsonIgnore]
        public bool IsLineShadowOK { get; set; } = false;


        /// <summary>
        /// 换行开关
        /// </summary>
        [JsonIgnore]
        public bool IsRowSwitch { get; set; } = false;


        /// <summary>
        /// 选择换行开关
        /// </summary>
        [JsonIgnore]
        public int SelectRowSwitch { get; set; } = 0;


        /// <summary>
        /// 选择换行开关G
        /// </summary>
        [JsonIgnore]
        public int SelectRowSwitchG { get; set; } = 0;


        /// <summary>
        /// 选择换行开关B
        /// </summary>
        [JsonIgnore]
        public int SelectRowSwitchB { get; set; } = 0;


        /// <summary>
        /// 选择32端口
        /// </summary>
        [JsonIgnore]
        public int Select32Port { get; set; } = 0;


        /// <summary>
        /// 第一行红值
        /// </summary>
        [JsonIgnore]
        public int FirstLineRed { get; set; } = 0;


        /// <summary>
        /// 第一行绿值
        /// </summary>
        [JsonIgnore]
        public int FirstLineGreen { get; set; } = 0;


        /// <summary>
        /// 第一行蓝值
        /// </summary>
        [JsonIgnore]
        public int FirstLineBlue { get; set; } = 0;


        /// <summary>
        /// R数据相位
        /// </summary>
        [JsonIgnore]
        public int RDataPhase { get; set; } = 0;

        /// <summary>
        /// G数据相位
        /// </summary>
        [JsonIgnore]
        public int GDataPhase { get; set; } = 0;

        /// <summary>
        /// B数据相位
        /// </summary>
        [JsonIgnore]
        public int BDataPhase { get; set; } = 0;


        /// <summary>
        /// 高频状态开关
        /// </summary>
        [JsonIgnore]
        public int HighFrequenceStatus { get; set; } = 0;


        /// <summary>
        /// 9739的模式
        /// </summary>
        [JsonIgnore]
        public int Mode9739 { get; set; } = 0;


        /// <summary>
        /// 固定值
        /// </summary>
        [JsonIgnore]
        public int FixValue { get; set; } = 0;


        /// <summary>
        /// RO 电阻比例系数
        /// </summary>
        [JsonIgnore]
        public double ROScale { get; set; } = 0;


        /// <summary>
        /// 列消影消除点1
        /// </summary>
        [JsonIgnore]
        public int ColEliminateUpPointOne { get; set; } = 0;

        /// <summary>
        /// 列消影消除点2
        /// </summary>
        [JsonIgnore]
        public int ColEliminateUpPointTwo { get; set; } = 0;

        /// <summary>
        /// 列消影消除点3
        /// </summary>
        [JsonIgnore]
        public int ColEliminateUpPointThree { get; set; } = 0;


        /// <summary>
        /// 列消影电压1
        /// </summary>
        [JsonIgnore]
        public int ColUpVoltageOne { get; set; } = 0;

        /// <summary>
        /// 列消影电压2
        /// </summary>
        [JsonIgnore]
        public int ColUpVoltageTwo { get; set; } = 0;

        /// <summary>
        /// 列消影电压3
        /// </summary>
        [JsonIgnore]
        public int ColUpVoltageThree { get; set; } = 0;


        /// <summary>
        /// 电流阈值电压1
        /// </summary>
        [JsonIgnore]
        public int CurrentThresholdVoltateOne { get; set; } = 0;

        /// <summary>
        /// 电流阈值电压2
        /// </summary>
        [JsonIgnore]
        public int CurrentThresholdVoltateTwo { get; set; } = 0;

        /// <summary>
        /// 电流阈值电压3
        /// </summary>
        [JsonIgnore]
        public int CurrentThresholdVoltateThree { get; set; } = 0;


        /// <summary>
        /// 列消影拉电平1
        /// </summary>
        [JsonIgnore]
        public int ColUpDriveOne { get; set; } = 0;

        /// <summary>
        /// 列消影拉电平2
        /// </summary>
        [JsonIgnore]
        public int ColUpDriveTwo { get; set; } = 0;

        /// <summary>
        /// 列消影拉电平3
        /// </summary>
        [JsonIgnore]
        public int ColUpDriveThree { get; set; } = 0;


        /// <summary>
        /// mode脚控制1
        /// </summary>
        [JsonIgnore]
        public int ModePinControlOne { get; set; } = 0;

        /// <summary>
        /// mode脚控制2
        /// </summary>
        [JsonIgnore]
        public int ModePinControlTwo { get; set; } = 0;

        /// <summary>
        /// mode脚控制3
        /// </summary>
        [JsonIgnore]
        public int ModePinControlThree { get; set; } = 0;


        /// <summary>
        /// 行消影模式1
        /// </summary>
        [JsonIgnore]
        public int RowEliminateModeOne { get; set; } = 0;

        /// <summary>
        /// 行消影模式2
        /// </summary>
        [JsonIgnore]
        public int RowEliminateModeTwo { get; set; } = 0;

        /// <summary>
        /// 行消影模式3
        /// </summary>
        [JsonIgnore]
        public int RowEliminateModeThree { get; set; } = 0;


        /// <summary>
        /// 行消影断开点电压1
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltagePointOne { get; set; } = 0;

        /// <summary>
        /// 行消影断开点电压2
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltagePointTwo { get; set; } = 0;

        /// <summary>
        /// 行消影断开点电压3
        ///</summary>
        [JsonIgnore]
        public int RowDownVoltagePointThree { get; set; } = 0;


        /// <summary>
        /// 行消影断开点电压钳位1
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltageClampPointOne { get; set; } = 0;

        /// <summary>
        /// 行消影断开点电压钳位2
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltageClampPointTwo { get; set; } = 0;

        /// <summary>
        /// 行消影断开点电压钳位3
        /// </summary>
        [JsonIgnore]
        public int RowDownVoltageClampPointThree { get; set; } = 0;


        /// <summary>
        /// 消影开扫槽点1
        /// </summary>
        [JsonIgnore]
        public int StartColorOne { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点2
        /// </summary>
        [JsonIgnore]
        public int StartColorTwo { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点3
        /// </summary>
        [JsonIgnore]
        public int StartColorThree { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点4
        /// </summary>
        [JsonIgnore]
        public int StartColorFour { get; set; } = 0;


        /// <summary>
        /// 消影开扫槽点5
        /// </summary>
        [JsonIgnore]
        public int StartScanOne { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点6
        /// </summary>
        [JsonIgnore]
        public int StartScanTwo { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点7
        /// </summary>
        [JsonIgnore]
        public int StartScanThree { get; set; } = 0;

        /// <summary>
        /// 消影开扫槽点8
        /// </summary>
        [JsonIgnore]
        public int StartScanFour { get; set; } = 0;


        /// <summary>
        /// 拉电平占空比
        /// </summary>
        [JsonIgnore]
        public int DutyRation { get; set; } = 0;

        /// <summary>
        /// 拉电平占空比列表
        /// </summary>
        [JsonIgnore]
        public List<double> DutyRationList { get; set; } = new List<double>();


        /// <summary>
        /// 行混排模式
        /// </summary>
        [JsonIgnore]
        public int RowMergeMode { get; set; } = 0;


        /// <summary>
        /// 行BANK预设
        /// </summary>
        [JsonIgnore]
        public int BankPreset { get; set; } = 0;


        /// <summary>
        /// 行BANK预设列表
        /// </summary>
        [JsonIgnore]
        public List<string> BankPresetList { get; set; } = new List<string>();


        /// <summary>
        /// 行BANK预设
        /// </summary>
        [JsonIgnore]
        public string BankPresetStr { get; set; } = "";


        /// <summary>
        /// 行BANK阈值电压红
        /// </summary>
        [JsonIgnore]
        public int RowBankVoltageRed { get; set; } = 0;


        /// <summary>
        /// 行BANK阈值电压绿
        /// </summary>
        [JsonIgnore]
        public int RowBankVoltageGreen { get; set; } = 0;


        /// <summary>
        /// 行BANK阈值电压蓝
        /// </summary>
        [JsonIgnore]
        public int RowBankVoltageBlue { get; set; } = 0;


        /// <summary>
        /// 行充电时间
        /// </summary>
        [JsonIgnore]
        public int LineClockPhase { get; set; } = 0;


        /// <summary>
        /// 行占空比
        /// </summary>
        [JsonIgnore]
        public int LineDutyCycle { get; set; } = 0;


        /// <summary>
        /// 行占空比列表
        /// </summary>
        [JsonIgnore]
        public List<double> LineDutyCycleList { get; set; } = new List<double>();


        /// <summary>
        /// 行输出延时
        /// </summary>
        [JsonIgnore]
        public int LineOutPutDalay { get; set; } = 0;


        /// <summary>
        /// 行错行专用调屏1
        /// </summary>
        [JsonIgnore]
        public int RowJiangPing { get; set; } = 0;


        /// <summary>
        /// 是18bit还是16bit1
        /// </summary>
        [JsonIgnore]
        public int Is18Bit { get; set; } = 0;


        /// <summary>
        /// 段脚位总数
        /// </summary>
        [JsonIgnore]
        public int TotalNumber { get; set; } = 0;


        /// <summary>
        /// 衰减模式
        /// </summary>
        [JsonIgnore]
        public int BackMode { get; set; } = 0;


        /// <summary>
        /// 模式值
        /// </summary>
        [JsonIgnore]
        public int ModeValue { get; set; } = 0;


        /// <summary>
        /// 模式列表
        /// </summary>
        [JsonIgnore]
        public List<string> ModeList { get; set; } = new List<string>();


        /// <summary>
        /// 对位起始
        /// </summary>
        [JsonIgnore]
        public int ErrorBegin { get; set; } = 0;


        /// <summary>
        /// 频率分屏
        /// </summary>
        [JsonIgnore]
        public int FrequenceDivsion { get; set; } = 0;


        /// <summary>
        /// 当前闪灯索引
        /// </summary>
        [JsonIgnore]
        public int CurFlashIndex
        {
            // There is no initializer, so a new instance starts at 0, the default for int.
            // CurLeakageIndex writes = 0 explicitly, which has the same effect.
            get;
            set;
        }


        /// <summary>
        /// 当前闪灯总数
        /// </summary>
        [JsonIgnore]
        public int CurFlashTotal
        {
            // This also starts at 0. The setters do not tie CurFlashIndex to this total, so an
            // index at or beyond the total is accepted without complaint.
            get;
            set;
        }


        /// <summary>
        /// 当前漏电索引
        /// </summary>
        [JsonIgnore]
        public int CurLeakageIndex
        {
            // Both leakage counters are ignored in JSON, like the flash counters, so reloading
            // saved settings resets them to 0.
            get;
            set;
        } = 0;


        /// <summary>
        /// 当前漏电总数
        /// </summary>
        [JsonIgnore]
        public int CurLeakageTotal
        {
            // As with the flash pair, the setter does not check the index against this total. Any
            // range check has to be done where the two are used together.
            get;
            set;
        } = 0;


        /// <summary>
        /// 3D金线值
        /// </summary>
        [JsonIgnore]
        public int Value3DMax { get; set; } = 0x11CF;


        /// <summary>
        /// 是否是点击下载检测
        /// </summary>
        [JsonIgnore]
        public int IsClickDetection { get; set; } = 0;


        /// <summary>
        /// 模组开关 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int ModuleSwitch { get; set; } = 0;


        /// <summary>
        /// 红开路侦测 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int RedOpenDetection { get; set; } = 0;


        /// <summary>
        /// 绿开路侦测 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int GreenOpenDetection { get; set; } = 0;


        /// <summary>
        /// 蓝开路侦测 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int BlueOpenDetection { get; set; } = 0;


        /// <summary>
        /// 省电烟感1 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int PowerLazy1 { get; set; } = 0;


        /// <summary>
        /// 省电烟感2 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int PowerLazy2 { get; set; } = 0;


        /// <summary>
        /// 虚焊使能 0:关闭 1:打开
        /// </summary>
        [JsonIgnore]
        public int DryJointEn { get; set; } = 0;


        /// <summary>
        /// 虚焊侦测门限
        /// </summary>
        [JsonIgnore]
        public int DryJointLevel { get; set; } = 0;


        /// <summary>
        /// 虚焊侦测次数
        /// </summary>
        [JsonIgnore]
        public int DryJointNum { get; set; } = 0;


        /// <summary>
        /// 低灰色彩补偿中首行红色值
        /// </summary>
        [JsonIgnore]
        public int RedLowGrayFirstLine { get; set; } = 0;


        /// <summary>
        /// 低灰色彩补偿中首行绿色值
        /// </summary>
        [JsonIgnore]
        public int GreenLowGrayFirstLine { get; set; } = 0;


        /// <summary>
        /// 低灰色彩补偿中首行蓝色值
        /// </summary>
        [JsonIgnore]
        public int BlueLowGrayFirstLine { get; set; } = 0;


        /// <summary>
        /// 无列消影拉升电压值R
        /// </summary>
        [JsonIgnore]
        public int NoColUpVoltateR { get; set; } = 2;


        /// <summary>
        /// 无列消影拉升电压值G
        /// </summary>
        [JsonIgnore]
        public int NoColUpVoltateG { get; set; } = 2;


        /// <summary>
        /// 无列消影拉升电压值B
        /// </summary>
        [JsonIgnore]
        public int NoColUpVoltateB { get; set; } = 2;


        /// <summary>
        /// 线噪检测使能
        /// </summary>
        [JsonIgnore]
        public bool LineNoiseCheck { get; set; } = false;


        /// <summary>
        /// 线噪检测行号
        /// </summary>
        [JsonIgnore]
        public int LineNoiseNum { get; set; } = 0;


        /// <summary>
        /// 线噪检测门限
        /// </summary>
        [JsonIgnore]
        public int LineNoiseLab { get; set; } = 0;


        /// <summary>
        /// 红色信号增益
        /// </summary>
        [JsonIgnore]
        public int RedPresentGain { get; set; } = 0;


        /// <summary>
        /// 绿色信号增益
        /// </summary>
        [JsonIgnore]
        public int GreenPresentGain { get; set; } = 0;


        /// <summary>
        /// 蓝色信号增益
        /// </summary>
        [JsonIgnore]
        public int BluePresentGain { get; set; } = 0;


        /// <summary>
        /// 预置参数是否使能
        /// </summary>
        [JsonIgnore]
        public bool PreParamEnable { get; set; } = false;


        /// <summary>
        /// 预置参数的值
        /// </summary>
        [JsonIgnore]
        public double PreParamValue { get; set; } = 0;


        /// <summary>
        /// 是否低功耗
        /// </summary>
        [JsonIgnore]
        public bool IsLowPower { get; set; } = false;


        /// <summary>
        /// 低功耗模式
        /// </summary>
        [JsonIgnore]
        public int LowPowerMode { get; set; } = 0;


        /// <summary>
        /// 红色电阻值
        /// </summary>
        [JsonIgnore]
        public int RedResistance { get; set; } = 1000;

        /// <summary>
        /// 绿色电阻值
        /// </summary>
        [JsonIgnore]
        public int GreenResistance { get; set; } = 1000;

        /// <summary>
        /// 蓝色电阻值
        /// </summary>
        [JsonIgnore]
        public int BlueResistance { get; set; } = 1000;



        /// <summary>
        /// 连显计数
        /// </summary>
        [JsonIgnore]
        public int ConnnectUnitCount { get; set; } = 1;


        /// <summary>
        /// 单元IC个数
        /// </summary>
        [JsonIgnore]
        public int UnitIcCount { get; set; } = 0;


        /// <summary>
        /// IC编号
        /// </summary>
        [JsonIgnore]
        public string ICNumberOrder { get; set; } = string.Empty;


        /// <summary>
        /// 优化拍照
        /// </summary>
        [JsonIgnore]
        public byte TakePicturesOptimization { get; set; } = 0;


        /// <summary>
        /// 分时开启1
        /// </summary>
        [JsonIgnore]
        public byte TimeDivisionOpenOne { get; set; } = 0;

        /// <summary>
        /// 分时开启2
        /// </summary>
        [JsonIgnore]
        public byte TimeDivisionOpenTwo { get; set; } = 0;

        /// <summary>
        /// 分时开启3
        /// </summary>
        [JsonIgnore]
        public byte TimeDivisionOpenThree { get; set; } = 0;


        /// <summary>
        /// 毛毛虫优化1
        /// </summary>
        [JsonIgnore]
        public byte CaterpillarOptimizationOne { get; set; } = 0;

        /// <summary>
        /// 毛毛虫优化2
        /// </summary>
        [JsonIgnore]
        public byte CaterpillarOptimizationTwo { get; set; } = 0;

        /// <summary>
        /// 毛毛虫优化3
        /// </summary>
        [JsonIgnore]
        public byte CaterpillarOptimizationThree { get; set; } = 0;


        /// <summary>
        /// 耦合优化开关1
        /// </summary>
        [JsonIgnore]
        public byte CouplingOptimizationOneOne { get; set; } = 0;

        /// <summary>
        /// 耦合优化开关2
        /// </summary>
        [JsonIgnore]
        public byte CouplingOptimizationOneTwo { get; set; } = 0;

        /// <summary>
        /// 耦合优化开关3
        /// </summary>
        [JsonIgnore]
        public byte CouplingOptimizationOneThree { get; set; } = 0;



        /// <summary>
        /// 包围层点
        /// </summary>
        [JsonIgnore]
        public byte BlankingLevelOne { get; set; } = 0;

        /// <summary>
        /// 包围层点2
        /// </summary>
        [JsonIgnore]
        public byte BlankingLevelTwo { get; set; } = 0;


        /// <summary>
        /// 包围层点3
        /// </summary>
        [JsonIgnore]
        public byte BlankingLevelThree { get; set; } = 0;


        /// <summary>
        /// VC1
        /// </summary>
        [JsonIgnore]
        public int VC1One { get; set; } = 0;

        /// <summary>
        /// VC1
        /// </summary>
        [JsonIgnore]
        public int VC1Two { get; set; } = 0;

        /// <summary>
        /// VC1
        /// </summary>
        [JsonIgnore]
        public int VC1Three { get; set; } = 0;


        /// <summary>
        /// 慢开启1
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen1One { get; set; } = 0;

        /// <summary>
        /// 慢开启1
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen1Two { get; set; } = 0;

        /// <summary>
        /// 慢开启1
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen1Three { get; set; } = 0;


        /// <summary>
        /// 慢开启2
        /// </summary>
        [JsonIgnore]
        public int SlowOpen2One { get; set; } = 0;

        /// <summary>
        /// 慢开启2
        /// </summary>
        [JsonIgnore]
        public int SlowOpen2Two { get; set; } = 0;

        /// <summary>
        /// 慢开启2
        /// </summary>
        [JsonIgnore]
        public int SlowOpen2Three { get; set; } = 0;


        /// <summary>
        /// 慢开启3
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen3One { get; set; } = 0;

        /// <summary>
        /// 慢开启3
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen3Two { get; set; } = 0;

        /// <summary>
        /// 慢开启3
        /// </summary>
        [JsonIgnore]
        public byte SlowOpen3Three { get; set; } = 0;


        /// <summary>
        /// 低灰钳位开关
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampSwitchR { get; set; } = 0;

        /// <summary>
        /// 低灰钳位开关
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampSwitchG { get; set; } = 0;

        /// <summary>
        /// 低灰钳位开关
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampSwitchB { get; set; } = 0;


        /// <summary>
        ///  低灰钳位开启位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampOpenPositionR { get; set; } = 0;

        /// <summary>
        ///  低灰钳位开启位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampOpenPositionG { get; set; } = 0;

        /// <summary>
        ///  低灰钳位开启位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampOpenPositionB { get; set; } = 0;


        /// <summary>
        /// 低灰钳位关闭位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampClosePositionR { get; set; } = 0;

        /// <summary>
        /// 低灰钳位关闭位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampClosePositionG { get; set; } = 0;

        /// <summary>
        /// 低灰钳位关闭位置
        /// </summary>
        [JsonIgnore]
        public byte LowAshClampClosePositionB { get; set; } = 0;


        /// <summary>
        /// M_MREF, SV_DET, V_DET1_OPEN, V_DET2_OPEN and GearCurrent each come as an R, G, B triple
        /// of bytes, so every value is limited to 0..255. A larger number must be checked before it
        /// is assigned, because a plain cast to byte keeps only the low eight bits; for example,
        /// (byte)300 is 44.
        /// </summary>
        [JsonIgnore]
        public byte M_MREFR { get; set; } = 0;

        [JsonIgnore]
        public byte M_MREFG { get; set; } = 0;

        [JsonIgnore]
        public byte M_MREFB { get; set; } = 0;


        /// <summary>
        /// This group uses the same per-color byte layout as M_MREF. All three start at 0, and none
        /// of them is saved in JSON.
        /// </summary>
        [JsonIgnore]
        public byte SV_DETR { get; set; } = 0;

        [JsonIgnore]
        public byte SV_DETG { get; set; } = 0;

        [JsonIgnore]
        public byte SV_DETB { get; set; } = 0;


        /// <summary>
        /// This is the first of two numbered groups with the same R, G, B byte layout. The 1 and 2
        /// in the names tell the groups apart, while the R/G/B suffix picks the color within a
        /// group.
        /// </summary>
        [JsonIgnore]
        public byte V_DET1_OPEN_R { get; set; } = 0;

        [JsonIgnore]
        public byte V_DET1_OPEN_G { get; set; } = 0;

        [JsonIgnore]
        public byte V_DET1_OPEN_B { get; set; } = 0;


        /// <summary>
        /// This is the second numbered group. It is kept separate from V_DET1_OPEN, so setting one
        /// group never changes the other.
        /// </summary>
        [JsonIgnore]
        public byte V_DET2_OPEN_R { get; set; } = 0;

        [JsonIgnore]
        public byte V_DET2_OPEN_G { get; set; } = 0;

        [JsonIgnore]
        public byte V_DET2_OPEN_B { get; set; } = 0;


        /// <summary>
        /// Low-gray compensation is an unsigned byte (0..255), while the mid-gray and high-gray
        /// groups below use sbyte (-128..127). Only those two can hold a negative offset. A
        /// low-gray value above 127 moved into them wraps; for example, (sbyte)200 is -56.
        /// </summary>
        [JsonIgnore]
        public byte LowGrayColorCompensationOne { get; set; } = 0;

        [JsonIgnore]
        public byte LowGrayColorCompensationTwo { get; set; } = 0;

        [JsonIgnore]
        public byte LowGrayColorCompensationThree { get; set; } = 0;


        /// <summary>
        /// This is a plain flag that defaults to false. Like the other JsonIgnore members, it is
        /// not restored from saved JSON.
        /// </summary>
        [JsonIgnore]
        public bool CorrectionState { get; set; } = false;


        /// <summary>
        /// These are stored as float, whereas the RedJump/GreenJump/BlueJump start points and
        /// CompensateValue are double. Assigning a double here needs an explicit cast and keeps
        /// only about seven significant digits.
        /// </summary>
        [JsonIgnore]
        public float JumpGrayCompensationOne { get; set; } = 0;

        [JsonIgnore]
        public float JumpGrayCompensationTwo { get; set; } = 0;

        [JsonIgnore]
        public float JumpGrayCompensationThree { get; set; } = 0;


        /// <summary>
        /// The enable flag and the value are separate properties. Nothing in this class clears
        /// GainStepVal when GainStepEn is false, so a consumer has to test the flag before it
        /// relies on the value.
        /// </summary>
        [JsonIgnore]
        public bool GainStepEn { get; set; } = false;

        [JsonIgnore]
        public int GainStepVal { get; set; } = 0;


        /// <summary>
        /// This is the same flag-plus-value pairing as GainStepEn/GainStepVal. The value survives
        /// turning the flag off and back on.
        /// </summary>
        [JsonIgnore]
        public bool GainEditEn { get; set; } = false;

        [JsonIgnore]
        public int GainEditVal { get; set; } = 0;


        /// <summary>
        /// These are signed bytes in the range -128..127, with 0 as the default for all three. This
        /// is the only per-color compensation group in the class that accepts negative values,
        /// apart from the high-gray group below.
        /// </summary>
        [JsonIgnore]
        public sbyte MidGrayColorCompensationOne { get; set; } = 0;

        [JsonIgnore]
        public sbyte MidGrayColorCompensationTwo { get; set; } = 0;

        [JsonIgnore]
        public sbyte MidGrayColorCompensationThree { get; set; } = 0;


        /// <summary>
        /// This uses the same sbyte range as the mid-gray group, -128..127. Values copied in from
        /// the byte-typed low-gray group must stay at 127 or below to keep their sign.
        /// </summary>
        [JsonIgnore]
        public sbyte HighGraySacleCompensationOne { get; set; } = 0;

        [JsonIgnore]
        public sbyte HighGraySacleCompensationTwo { get; set; } = 0;

        [JsonIgnore]
        public sbyte HighGraySacleCompensationThree { get; set; } = 0;


        /// <summary>
        /// The switch is stored as a byte rather than bool, unlike VoltageClampEn, so any value
        /// from 0 to 255 is accepted. The shown code gives no meaning to values other than 0.
        /// </summary>
        [JsonIgnore]
        public byte ColumnClampSwitchOne { get; set; } = 0;

        [JsonIgnore]
        public byte ColumnClampSwitchTwo { get; set; } = 0;

        [JsonIgnore]
        public byte ColumnClampSwitchThree { get; set; } = 0;


        /// <summary>
        /// This is a three-entry group in One/Two/Three order, matching the other numbered
        /// per-channel settings such as RowEliminateModeOne. Code that loops over channels should
        /// keep that order.
        /// </summary>
        [JsonIgnore]
        public byte ColumnBlankingModeOne { get; set; } = 0;

        [JsonIgnore]
        public byte ColumnBlankingModeTwo { get; set; } = 0;

        [JsonIgnore]
        public byte ColumnBlankingModeThree { get; set; } = 0;

        /// <summary>
        /// This group has only two entries, numbered Zero and One, unlike the three-entry groups
        /// around it. Code that treats every group here as a triple would reach past this pair.
        /// </summary>
        [JsonIgnore]
        public byte LineBlankingPotentialZero { get; set; } = 0;

        [JsonIgnore]
        public byte LineBlankingPotentialOne { get; set; } = 0;


        /// <summary>
        /// This member has no JsonIgnore, so Newtonsoft.Json writes and reads it with the saved
        /// settings. In this file, only it and PmData are public members without the attribute, and
        /// PmData is written as a base64 string of its 4096 bytes. The private path fields are not
        /// written at all. Renaming this property changes its JSON key, so previously saved files
        /// would no longer fill it and it would stay 0.
        /// </summary>
        public int NoSkipPointsSwitch { get; set; } = 0;

        /// <summary>
        /// 初始化屏体参数
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void Initailize(bool isTrue)
        {
            // The name is split on '_' and the part after it is used when there are exactly two
            // parts, otherwise the first part: "A_LS9928" gives "LS9928", while "LS9928" and
            // "A_B_C" give their first part. Every chip-name test below compares against this
            // shortened name.
            string[] sp = ModuleChipTypeHelper.GetChipName(ChipType).Split('_');
            string chip = sp.Length == 2 ? sp[1] : sp.First();
            // Card 0 is selected before any other native call, both here and in UpdateParamaters.
            SDK.SetControlCardID(0);
            GetFixValueSelf();
            GetFieldFrequence6619Self();
            GetSystemClock6619Self();
            GetShiftClockListSelf();
            GetShiftClockSelf();
            Get16To16VersionListSelf();
            Get16To16VersionSelf();
            GetBrightUtilization6619Self();
            // The refresh-rate, high-number and start refresh-rate lists are read only when
            // requested. Otherwise they keep their previous contents.
            if (isTrue == true)
            {
                GetRefreshRateList6619Self();
                GetHighNumberListSelf();
                GetStarRefreshRateListSelf();

            }
            GetControlInforSelf();
            // Chips in this list are configured by IC count, and the others by shift length.
            // UpdateParamaters makes the same split when writing.
            if (_needSetICNumChipList.Contains(ChipType.ChipCode))
            {
                GetICNumber();
            }
            else
            {
                GetShiftLen6619Self();
            }
            GetScanNum6619Self();
            GetGammaStart6619Self();
            GetGammaMax6619Self();
            GetGammaStep6619Self();
            // One scratch int receives several native reads in turn. Each property copies it
            // before the next call overwrites it.
            int value;
            unsafe
            {
                double gamma;
                SDK.GetGammaPara(&gamma);
                // The native value is a double and is narrowed to float here.
                GammaValue = (float)gamma;
            }
            GetContrastness6619Self();
            if (SDKRelation.SetBrightBFNew.Contains(chip))
            {
                GetBrightBFNewSelf();
            }
            else
            {
                unsafe
                {
                    SDK.GetBrightBF(&value);
                    MaxBrightness = value;
                }
            }
            GetRGBSeq9929Self();
            GetErrorSelf();
            unsafe
            {
                double deltaK;
                SDK.GetDeltaK(&deltaK);
                CompensateValue = deltaK;
            }
            unsafe
            {
                SDK.GetMinPulse(&value);
                MinWidth = value;
            }
            GetOEHiLevelSelf();
            GetOELoLevelSelf();
            GetClockPhase6619Self();
            GetColBankingWaitingTimeSelf();
            Get9930SetValueSelf();
            unsafe
            {
                SDK.GetRowDownTime(&value);
                RowShadow = value;
            }
            GetColBankingTimeSelf();
            unsafe
            {
                SDK.GetColReleaseTime(&value);
                ShadowThree = value;
            }
            GetPCBVersionSelf();
            unsafe
            {
                SDK.GetLevelEnable(&value);
                // Only exactly 1 counts as enabled. Any other value, including 2, reads as false.
                if (value == 1)
                {
                    IsLineShadowOK = true;
                }
                else
                {
                    IsLineShadowOK = false;
                }
            }

            // This is a substring test on the combined string, so any name found inside
            // "LS9928/LS9931" takes the new three-channel branch.
            if ("LS9928/LS9931".Contains(chip))
            {
                GetColBlankingStatusNewSelf();
            }
            else
            {
                GetColBlankingStatus6619Self();
            }

            Get32PortSelf();
            GetFirstLine9929Self();
            GetCurrent6619Self();
            GetHighFrequenceStatusSelf();
            Get9739ModeSelf();
            unsafe
            {
                SDK.Get16to16Mode(&value);
                PassThroughMode = value;
            }
            int r, g, b;
            unsafe
            {
                SDK.GetDataPhase(&r, &g, &b);
                RDataPhase = r;
                GDataPhase = g;
                BDataPhase = b;
            }
            GetMCupSelf();
            GetBlSelSelf();
            GetSelVdsSelf();
            GetIgesSelf();
            GetMPadSelf();
            GetRowBankingModeSelf();
            GetRowPullVoltageSelf();
            GetRowPullVoltageCutSelf();
            GetStartColorSelf();
            GetStartScanSelf();
            GetDutyRationSelf();
            GetRowModeSelf();
            FunGetBankPresetSelf();
            int rowRed, rowGreen, rowBlue;
            unsafe
            {
                SDK.GetRowBankVoltage(&rowRed, &rowGreen, &rowBlue);
                RowBankVoltageRed = rowRed;
                RowBankVoltageGreen = rowGreen;
                RowBankVoltageBlue = rowBlue;
            }
            GetBackModeSelf();
            GetRowPhaseSelf();
            GetRowJiangPingSelf();
            GetRowDutyRationSelf();
            GetRowOEDelaySelf();
            GetParaTableSelf();
            unsafe
            {
                SDK.GetJianMode(&value);
                // Convert.ToBoolean treats any non-zero value as true, unlike the level-enable
                // check above.
                IsSimplyfy = Convert.ToBoolean(value);
            }

            GetTotalLineSelf();
            GetFlashIndexSelf();
            GetLeakageIndexSelf();
            GetGrayIndexSelf();
            Get3DParaSelf();
            GetOpenDetectionNewSelf();
            GetLowFirstLineSelf();
            GetLowPowerSelf();
            GetResistanceSelf();

            SDK.GetICNum9961(&value);
            UnitIcCount = value;
            SDK.GetUnitNum9961(&value);
            ConnnectUnitCount = value;
            // Reading the pad list needs at least one IC, because &padInfors[0] on an empty array
            // throws IndexOutOfRangeException.
            int n = UnitIcCount;
            if (n > 0)
            {
                int[] padInfors = new int[n];
                // The array stays pinned while the native call fills it through the pointer.
                fixed (int* unit = &padInfors[0])
                {
                    SDK.GetPadInfor9961(unit, n);
                }
                // Each entry is written as two digits, so [3, 12] becomes "0312". UpdateParamaters
                // reads the string back two characters per IC, so this only round-trips for values
                // from 0 to 99.
                var result = new System.Text.StringBuilder();
                for (int i = 0; i < n; i++)
                {
                    result.Append(padInfors[i].ToString("00"));
                }
                ICNumberOrder = result.ToString();
            }
            GetPreCurrentSelf();
            GetShowFlicker();
            GetErrorBegin9929Self();
            GetTakePicturesOptimization();
            GetTimeDivisionOpen();
            // Parameter indices 0 to 13 are each read once.
            GetParamByIndex(0);
            GetParamByIndex(1);
            GetParamByIndex(2);
            GetParamByIndex(3);
            GetParamByIndex(4);
            GetParamByIndex(5);
            GetParamByIndex(6);
            GetParamByIndex(7);
            GetParamByIndex(8);
            GetParamByIndex(9);
            GetParamByIndex(10);
            GetParamByIndex(11);
            GetParamByIndex(12);
            GetParamByIndex(13);
            GetLowGrayColorCompensation();
            GetOutCon();
            GetCorrectionDispersion();
            GetParamAboutGray(0);
            GetParamAboutGray(1);
            GetParamAboutGray(2);
            GetColumnClampSwitch();
            GetColumnBlankingMode();
            GetLineBlankingPotential();
            // Chip code 348 skips the per-line IC count read.
            if (ChipType.ChipCode != 348)
            {
                GetICNumPerLine();
            }
            GetPowerOnTime();
            GetPowerOnCycle();
            if (SDKRelation.SetSendMode.Contains(chip))
            {
                GetSendMode();
            }
            GetDryJoint();
            GetDryJointNum();
            GetPowerOnDelays();
            GetEFUSE();
            GetLowPowerMode();
            GetNoSkipPointsSwitch();
        }


        /// <summary>
        /// Pushes the edited properties to the chip, then reloads the parameter and data tables and
        /// rebuilds the gamma table from the values just written.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public virtual unsafe void UpdateParamaters(bool isTrue)
        {
            string s = ModuleChipTypeHelper.GetChipName(ChipType);

            SDK.SetControlCardID(0);
            SDK.SetFieldFrequence6619(FriedFreuquance);
            SDK.SetSystemClock6619(SystemClock);
            SDK.SetShiftClock6619(ShiftClock);
            
            if (_needSetICNumChipList.Contains(ChipType.ChipCode))
            {
                SetICNumber(ICNumber);
            }
            else
            {
                // The shift length is rounded up to a whole number of channels and stored back
                // into the property. For example, 50 with 16 channels gives (3 + 1) * 16 = 64. A
                // ChannelNum of 0 throws DivideByZeroException.
                if (ShiftLenth % ChannelNum != 0)
                {
                    ShiftLenth = (ShiftLenth / ChannelNum + 1) * ChannelNum;
                }
                SDK.SetShiftLen6619(ShiftLenth);
            }
            GetStartScanSelf();
            SDK.SetGammaStart6619(GammaStartValue);
            SDK.SetGammaStep6619(GammaShift);
            if (SDKRelation.SetBrightBFNew.Contains(s))
            {
                // The new-style call takes three channels but gets the same brightness for all of
                // them.
                SDK.SetBrightBFNew(MaxBrightness, MaxBrightness, MaxBrightness);
            }
            else
            {
                SDK.SetBrightBF(MaxBrightness);
            }

            SDK.SetClockPhase6619(ClockPhase);
            SDK.SetColBankingWaitingTime(ShadowZone);
            SDK.SetRowDownTime(RowShadow);
            SDK.SetColBankingTime(LineCharge);
            SDK.SetColReleaseTime(ShadowThree);
            SDK.SetErrorBegin9929(ErrorBegin);
            SDK.SetFirstLine9929(FirstLineRed, FirstLineGreen, FirstLineBlue);
            SDK.SetCurrent6619(CurrentRed, CurrentGreen, CurrentBlue);
            SDK.SetPreCurrent(RedPresentGain, GreenPresentGain, BluePresentGain);

            SDK.SetDataPhase(RDataPhase, GDataPhase, BDataPhase);
            SDK.SetLowFirstLine(RedLowGrayFirstLine, GreenLowGrayFirstLine, BlueLowGrayFirstLine);
            SDK.Set9936BSVBL(1, NoColUpVoltateR, NoColUpVoltateG, NoColUpVoltateB);
            SDK.SetRowOEPara(LineNoiseCheck ? 1 : 0, LineNoiseNum, LineNoiseLab);

            int temp = 0;
            if (IsLineShadowOK == true)
            {
                temp = 1;
            }
            SDK.SetLevelEnable(temp);

            // This test and the one at 286 use the full chip name, not the part after '_' that
            // Initailize uses. Names with a prefix can therefore take a different branch when
            // writing than when reading.
            if ("LS9931/LS9928".Contains(s))
            {
                SDK.SetColBlankingStatusNew(SelectRowSwitch, SelectRowSwitchG, SelectRowSwitchB);
            }
            else
            {
                SDK.SetColBlankingStatus6619(SelectRowSwitch);
            }

            SDK.Set32Port(Select32Port);
            SDK.SetHighFrequenceStatus(HighFrequenceStatus);

            SDK.Set9739Mode(Mode9739);
            GetOELoLevelSelf();
            GetOEHiLevelSelf();
            GetMinPulseSelf();
            SDK.SetMCup(ColEliminateUpPointOne, ColEliminateUpPointTwo, ColEliminateUpPointThree);
            SDK.SetBlSel(ColUpVoltageOne, ColUpVoltageTwo, ColUpVoltageThree);
            SDK.SetSelVds(CurrentThresholdVoltateOne, CurrentThresholdVoltateTwo, CurrentThresholdVoltateThree);
            SDK.SetIges(ColUpDriveOne, ColUpDriveTwo, ColUpDriveThree);
            SDK.SetMPad(ModePinControlOne, ModePinControlTwo, ModePinControlThree);
            SDK.SetRowBankingMode(RowEliminateModeOne, RowEliminateModeTwo, RowEliminateModeThree);
            SDK.SetRowBankVoltage(RowBankVoltageRed, RowBankVoltageGreen, RowBankVoltageBlue);
            SDK.SetRowPullVoltage(RowDownVoltagePointOne, RowDownVoltagePointTwo, RowDownVoltagePointThree);
            SDK.SetRowPullVoltageCut(RowDownVoltageClampPointOne, RowDownVoltageClampPointTwo, RowDownVoltageClampPointThree);
            SDK.SetStartColor(StartColorOne, StartColorTwo, StartColorThree, StartColorFour);
            SDK.SetStartScan(StartScanOne, StartScanTwo, StartScanThree, StartScanFour);
            SDK.SetDutyRation(DutyRation);
            SDK.SetRowMode(RowMergeMode);
            SDK.SetBackMode(BackMode);
            SDK.SetRowPhase(LineClockPhase);
            SetShowFlicker(Flicker);
            SDK.SetRowJiangPing(RowJiangPing);

            SDK.SetRowDutyRation(LineDutyCycle);
            SDK.SetRowOEDelay(LineOutPutDalay);
            SDK.SetTotalLine(TotalNumber);

            SDK.SetICNum9961(UnitIcCount);
            SDK.SetUnitNum9961(ConnnectUnitCount);
            int n = UnitIcCount;
            if (n > 0)
            {
                int[] padInfors = new int[n];
                for (int i = 0; i < n; i++)
                {
                    // This reverses the two-digit layout. '0' is 48, so "0312" gives 3 and then
                    // 12. ICNumberOrder must hold at least 2 * UnitIcCount characters, or indexing
                    // throws. Non-digit characters are not rejected.
                    padInfors[i] = (ICNumberOrder[2 * i + 1] - 48) + ((ICNumberOrder[2 * i] - 48) * 10);
                }
                fixed (int* unit = &padInfors[0])
                {
                    SDK.SetPadInfor9961(unit, n);
                }
            }
            SetParamByIndex(5, SlowOpen2One, SlowOpen2Two, SlowOpen2Three);
            SDK.SetResistance(RedResistance, GreenResistance, BlueResistance);
            SetNewPcbVersion(IsNewPcbVersion);
            SetDryJoint(DryJointEn, DryJointLevel);
            SetDryJointNum(DryJointNum);
            SetPowerOnTime(PowerOnTimeA, PowerOnTimeB, PowerOnTimeC);
            SetPowerOnCycle(PowerOnCycle);
            SetDryJoint(DryJointEn, DryJointLevel);
            SetNoSkipPointsSwitch(NoSkipPointsSwitch);
            SDK.SetDeltaK(CompensateValue);

            // The tables are read only after every setting has been sent, so the files match what
            // was written.
            SetPMDMData();
            // The top of the gamma table scales with brightness as a percentage. GammaMaxValue
            // 4095 at MaxBrightness 50 gives (int)2047.5 = 2047.
            GetGamaTable(GammaValue, GammaStartValue, GammaShift, (int)(GammaMaxValue * MaxBrightness / 100f));
            GetLS9935Data();
        }


        /// <summary>
        /// Reads the four buffer lengths, then loads the PM table and three DM tables into files
        /// named after the chip. Each table starts at the sum of the lengths before it. Lengths
        /// 4096, 1024, 1024, 1024 give offsets 0, 4096, 5120 and 6144.
        /// </summary>
        public virtual void SetPMDMData()
        {
            Int32[] bufOffset = new Int32[4];
            Int32 len = 0;
            Int32 length = 0;
            unsafe
            {
                fixed (Int32* unit = &bufOffset[0])
                {
                    SDK.GetGenParamBufLen6619(4, unit, &len);
                }
            }
            length = 0;
            // The native call reports how many lengths it filled. More than 4 would index past
            // bufOffset.
            for (int i = 0; i < len; i++)
            {
                length = length + bufOffset[i];
            }
            // A total of zero leaves the paths, the data and the gamma table as they were.
            if (length == 0)
            {
                return;
            }
            String str = ModuleChipTypeHelper.GetChipName(ChipType);
            m_PmPath = Constants.PMDataFolder + str + "_PM.dat";
            m_DmFirstPath = Constants.PMDataFolder + str + "_DmFirst.dat";
            m_DmSecondPath = Constants.PMDataFolder + str + "_DmSecond.dat";
            m_DmThirdPath = Constants.PMDataFolder + str + "_DmThird.dat";

            PmData = this.GetDataFrom9935IC(bufOffset, length, 0, 0, this.m_PmPath);
            DmFirstData = this.GetDataFrom9935IC(bufOffset, length, 1, bufOffset[0], this.m_DmFirstPath);
            DmSecondData = this.GetDataFrom9935IC(bufOffset, length, 2, bufOffset[1] + bufOffset[0], this.m_DmSecondPath);
            DmThridData = this.GetDataFrom9935IC(bufOffset, length, 3, bufOffset[2] + bufOffset[1] + bufOffset[0], this.m_DmThirdPath);
            GetGamaTable(GammaValue, GammaStartValue, GammaShift, (int)(GammaMaxValue * MaxBrightness / 100f));
        }


        /// <summary>
        /// A table counts as valid only if it has at least 4096 bytes and at least one non-zero
        /// byte. Null, short or all-zero input returns false.
        /// </summary>
        public virtual bool PmDataIsValid(byte[] pmData)
        {
            if (pmData == null || pmData.Length < 4096)
            {
                return false;
            }
            else
            {
                int value = 0;
                for (int i = 0; i < pmData.Length; i++)
                {
                    if (pmData[i] != 0)
                    {
                        return true;
                    }
                    value = value + 1;
                }
                // The loop only ends here when every byte was zero.
                if (value == pmData.Length)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
        }
    }
}
