/*
 * Copies chip extension settings between objects and pushes single settings into the native
 * ConfigDll6619Sdk library. CopyTo duplicates byte tables and assigns scalar settings onto another
 * instance, and Clone builds a fresh instance through it. Each Update or Set method first stores
 * the new value on this object where it has a matching property, then passes it to the native
 * library. Some of them then call a fixed sequence of Get…Self methods after the native call.
 * Every one of these methods logs an exception and returns 1 instead of throwing; otherwise it
 * returns the native return code. GetDataFrom9935IC reads a parameter buffer from the native side,
 * writes part of it to a text file as 32-bit hex words and returns those bytes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using Common.Log;
using Newtonsoft.Json;
using ChipCommon.Helper;
using Nova.DMLayer.Common;

namespace ChipCommon.Model.LSExtend
{
	public partial class ChipLSExtendProperty
	{
        /// <summary>
        /// 对象间数据复制
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool CopyTo(object obj)
		{
			bool result;
			// Returns false for a null argument or one that is not a ChipLSExtendProperty, and
			// true once every value below has been assigned.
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
				// A target array is replaced only when it is shorter than the source. A longer
				// target is kept, and its bytes past the source length survive. For example, a
				// 16-byte source PmData over a 32-byte target overwrites bytes 0–15 and leaves
				// bytes 16–31 as they were. Both objects' arrays must be non-null, because their
				// Length is read here.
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
				// Each copy moves exactly the source length, which the sizing checks above
				// guarantee will fit.
				Array.Copy(PmData, chipLSExtendProperty.PmData, PmData.Length);
				Array.Copy(DmFirstData, chipLSExtendProperty.DmFirstData, DmFirstData.Length);
				Array.Copy(DmSecondData, chipLSExtendProperty.DmSecondData, DmSecondData.Length);
				// DmThridData is always reallocated at the source length, whatever the earlier
				// check did. The target therefore ends up with exactly the source's length and no
				// leftover trailing bytes, unlike the other arrays.
				chipLSExtendProperty.DmThridData = new byte[DmThridData.Length];
				Array.Copy(DmThridData, chipLSExtendProperty.DmThridData, DmThridData.Length);
				Array.Copy(GammaTable, 0, chipLSExtendProperty.GammaTable, 0, GammaTable.Length);
				int num;
				// OEData is never resized; only the shorter of the two lengths is copied. With a
				// source of 8 bytes and a target of 6, the last 2 source bytes are dropped. With a
				// source of 6 and a target of 8, the target's last 2 bytes stay unchanged.
				if (chipLSExtendProperty.OEData.Length > OEData.Length)
				{
					num = OEData.Length;
				}
				else
				{
					num = chipLSExtendProperty.OEData.Length;
				}
				Array.Copy(OEData, 0, chipLSExtendProperty.OEData, 0, num);
				// From here on, values are assigned directly. ChipType, CustomGammaFlag,
				// IPVersion, IsOld, NCoutCon and NLR are not among them, so the target keeps its
				// own values for those.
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
				// This assignment goes through the range-checked GammaValue setter rather than the
				// backing field.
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
				// Reached only after all assignments succeed. An exception such as one from a null
				// array propagates to the caller instead of producing false.
				result = true;
			}
			return result;
		}

        /// <summary>
        /// Returns a new instance filled by CopyTo. The new object's array lengths come from its
        /// own construction. CopyTo grows them where needed, except OEData, whose copy is capped at
        /// the new object's length.
        /// </summary>
        public object Clone()
        {
            var chipLSExtendProperty = new ChipLSExtendProperty();
            // The argument is a freshly created non-null ChipLSExtendProperty, so both of CopyTo's
            // rejection checks pass for it.
            if (CopyTo(chipLSExtendProperty))
            {
                return chipLSExtendProperty;
            }
            return null;
        }

        /// <summary>
        /// 加载指定于数据
        /// </summary>
        /// <param name="path"></param>
        public void LoadTestMode(string path)
        {
            // The char array is pinned only for the duration of SetTestData and ends with a
            // terminating zero. A null path throws before the native call is reached.
            var ss = path.ToCharArray();
            // Array.Resize fills the added slot with the default char '\0'. An empty path still
            // gives a one-element array, so &ss[0] is valid.
            Array.Resize(ref ss, ss.Length + 1);
            unsafe
            {
                fixed (char* ptr_ss = &ss[0])
                {
                    Native.ConfigDll6619Sdk.SetTestData(ptr_ss);
                }
            }
            // UpdateParamaters(true) runs only after SetTestData has returned, so it works with
            // the test data just handed to the native side.
            this.UpdateParamaters(true);
        }

        /// <summary>
        /// Fills a buffer of nTotalByte bytes from the native library. It then takes
        /// nPara[tempCount] bytes starting at buffer[index], writes them to filePath as hex words,
        /// and returns them in their original order. nTotalByte must be at least 1 for
        /// &amp;buffer[0]. index plus nPara[tempCount] must not exceed nTotalByte.
        /// </summary>
        public unsafe byte[] GetDataFrom9935IC(int[] nPara, int nTotalByte, int tempCount, int index, string filePath)
        {
            byte[] result = new byte[nPara[tempCount]];
            byte[] buffer = new byte[nTotalByte];
            fixed (byte* ptrBuffer = &buffer[0])
            {
                Native.ConfigDll6619Sdk.GetGenParamToBuf6619(ptrBuffer, nTotalByte);
            }
            // OpenOrCreate does not truncate the file. Text is written from the start, and any
            // older content beyond the newly written length remains in the file.
            FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            StreamWriter writer = new StreamWriter(fileStream);
            StringBuilder builder = new StringBuilder();
            int wordIndex = 0;
            // Only complete groups of 4 bytes are written and stored. With 10 bytes requested,
            // bytes 8 and 9 go to neither the file nor the result, so result[8] and result[9] stay
            // 0.
            for (int i = 0; i < nPara[tempCount]; i++)
            {
                // Inserting each byte's hex at the front reverses the group. Bytes 0x12, 0x34,
                // 0x56, 0x78 build the word "78563412", a little-endian 32-bit value.
                builder.Insert(0, buffer[i + index].ToString("X2"));
                if ((i + 1) % 4 == 0)
                {
                    string word = builder.ToString();
                    // The substrings undo that reversal. With "78563412", offset 6 gives 0x12 for
                    // the first result byte and offset 0 gives 0x78 for the fourth, so result
                    // keeps the buffer's byte order.
                    if (4 * wordIndex + 3 < result.Length)
                    {
                        result[4 * wordIndex] = Convert.ToByte(int.Parse(word.Substring(6, 2), NumberStyles.HexNumber));
                        result[4 * wordIndex + 1] = Convert.ToByte(int.Parse(word.Substring(4, 2), NumberStyles.HexNumber));
                        result[4 * wordIndex + 2] = Convert.ToByte(int.Parse(word.Substring(2, 2), NumberStyles.HexNumber));
                        result[4 * wordIndex + 3] = Convert.ToByte(int.Parse(word.Substring(0, 2), NumberStyles.HexNumber));
                    }
                    wordIndex++;
                    // Each word becomes one file line such as "78563412,\r\n". The builder is then
                    // cleared for the next group.
                    builder.Append(",\r\n");
                    writer.Write(builder.ToString());
                    builder.Clear();
                }
            }
            // Closing the StreamWriter flushes the buffered text to the file stream.
            writer.Close();
            fileStream.Close();
            return result;
        }

		/// <summary>
		/// ChipType is not assigned by CopyTo, so a copy or clone does not take it from the source.
		/// UpdateScanNum and UpdateShiftClock use it to pick a chip name.
		/// </summary>
		public ModuleChipType ChipType
		{
			get;
			set;
		}

		/// <summary>
		/// Not serialized by Newtonsoft.Json. Reads return the backing field, which only the setter
		/// below writes in the code shown.
		/// </summary>
		[JsonIgnore]
		public float GammaValue
		{
			get
			{
				return this._gammaValue;
			}
			set
			{
				// The value is scaled by 10 and truncated before the range test. Anything outside
				// 1.0–4.0x becomes 2.8. For example, 0.95 gives 9 and stores 2.8; 4.05 gives 40
				// and is stored as 4.05; 4.1 gives 41 and stores 2.8.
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

        /// <summary>
        /// This property and every [JsonIgnore] property after it are skipped by Newtonsoft.Json
        /// serialization and deserialization, so they keep their in-memory values across a JSON
        /// round trip. CopyTo transfers some of them, such as GearCurrent and the PowerOn values,
        /// but not CustomGammaFlag, IPVersion, IsOld, NCoutCon or NLR.
        /// </summary>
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

        /// <summary>
        /// Set by SetJianMode before it calls the native library, even if that call then fails.
        /// </summary>
        [JsonIgnore]
        public bool IsSimplyfy
        {
            get;
            set;
        }

        /// <summary>
        /// Written by UpdateIPVersion together with IsOld, which holds the flag the native
        /// SetIPVersion call reports back.
        /// </summary>
        [JsonIgnore]
        public int IPVersion
        {
            get;
            set;
        }

        [JsonIgnore]
        public bool IsOld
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
        /// A fixed 256 here; it is virtual, so a derived class can report a different length.
        /// </summary>
        public virtual int GammaBufferLen
		{
			get
			{
				return 256;
			}
		}

		/// <summary>
		/// HandleProcessCorruptedStateExceptions lets the catch below also handle corrupted-state
		/// exceptions such as access violations raised inside the native call on .NET Framework.
		/// The Update methods that follow share this attribute and the log-and-return-1 pattern.
		/// </summary>
		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int SetJianMode(bool isStreamline)
		{
			int result;
			try
			{
                IsSimplyfy = isStreamline;
                int nFlag = 0;
				// The bool maps to the native flag 1 for true and 0 for false.
				if (isStreamline)
				{
					nFlag = 1;
				}
				else
				{
					nFlag = 0;
				}
				// Returns the native code unchanged. A native return of 1 cannot be told apart
				// from the exception fallback below.
				result = Native.ConfigDll6619Sdk.SetJianMode(nFlag);
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.SetJianMode", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int UpdateScanNum(int val)
		{
			int result;
			try
			{
				// ScanType is stored before the native call, so it keeps the new value even when
				// the call fails or throws.
				ScanType = val;
				int num = Native.ConfigDll6619Sdk.SetScanNum6619(val);
				// These Get…Self calls run in this fixed order whatever num the native call
				// returned. This differs from UpdateShiftClock, which skips its calls on a nonzero
				// code.
				GetShiftClockListSelf();
				GetShiftClockSelf();
				GetThreePara();
				GetDefaultPhase9929Self();
				GetDefaultRowPhase9929Self();
				GetDutyRationSelf();
				GetRowDutyRationSelf();
				GetDefaultDeltaK9929Self();
				GetBrightUtilization6619Self();
				GetStartScanSelf();
				GetTotalLineSelf();
                GetShiftLen6619Self();
                string text = "";
                // For ChipType values above 255 the full chip name is used. Otherwise the text
                // after the first '_' is used, so "A_B" gives "B". A name with no '_' makes [1]
                // throw, which ends in the catch and a return of 1.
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
                // GetMCupSelf is called only for chip names listed in
                // SDKRelation.SetSystemClock6619MCup.
                if (SDKRelation.SetSystemClock6619MCup.Contains(text))
				{
					GetMCupSelf();
				}
				result = num;
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateScanNum", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int Update9739Mode(ModuleDecodeType DecodeType)
		{
			int result = 0;
			try
			{
				// The module decode type is converted to the value the native Set9739Mode expects
				// and kept in Mode9739.
				Mode9739 = DecodeTypeHelper.DecodeTypeToLSDecodeType(DecodeType);
				result = Native.ConfigDll6619Sdk.Set9739Mode(Mode9739);
				// These Get…Self calls run whatever code Set9739Mode returned. An exception in any
				// of them returns 1 even though Mode9739 and the native setting are already
				// changed.
				GetRowDownTimeSelf();
				GetColReleaseTimeSelf();
				GetColBankingWaitingTimeSelf();
				GetRowPhaseSelf();
				GetPCBVersionSelf();
				GetStartScanSelf();
				GetRowBankingModeSelf();
				GetRowPullVoltageSelf();
				GetDeltaKSelf();
				GetBrightUtilization6619Self();
				GetTotalLineSelf();
                GetRowOEDelaySelf();
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.Update9739Mode", aException, ErrLevel.Warn, PathEnum.Protocol);
				return 1;
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int UpdateNovaPortPhase(int val)
		{
			int result;
			try
			{
				// Nothing is stored on this object; the value only goes to the native library.
				result = Native.ConfigDll6619Sdk.SetNovaPortPhase(val);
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
				// Only the native flag is set here; the CustomGammaFlag property is left unchanged
				// by this method.
				int num = Native.ConfigDll6619Sdk.SetCustomGammaFlag(isCustomGamma2);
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
		public int Update16To16Version(int val)
		{
			int result;
			try
			{
				// Version16To16 is stored before the native call, so it changes even when that
				// call fails.
				Version16To16 = val;
				int num = Native.ConfigDll6619Sdk.Set16to16Version(val);
				result = num;
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.Update16To16Version", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public unsafe int UpdateIPVersion(int val)
		{
			int result;
			try
			{
				IPVersion = val;
				int value;
				// The native call writes its flag through the pointer to the local value, which
				// stays on the stack for the whole call.
				int num = Native.ConfigDll6619Sdk.SetIPVersion(val, &value);
				// Convert.ToBoolean turns any nonzero flag into true and 0 into false.
				IsOld = Convert.ToBoolean(value);
				result = num;
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateIPVersion", aException, ErrLevel.Warn, PathEnum.Protocol);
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
				// ShiftClock is stored before the native call, so it keeps the new value even when
				// SetShiftClock6619 reports failure.
				ShiftClock = val;
				int num = Native.ConfigDll6619Sdk.SetShiftClock6619(val);
				// A nonzero native code is returned at once, and none of the Get…Self calls below
				// run.
				if (num != 0)
				{
					result = num;
				}
				else
				{
					// These calls run only after a zero return. Their order matches the tail of
					// UpdateScanNum's sequence, from GetThreePara to GetBrightUtilization6619Self.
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
					// Chip names listed in SDKRelation.GetOELevel additionally call
					// GetOEHiLevelSelf, GetOELoLevelSelf and GetRowDownTimeSelf.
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
				// ClockPhase is stored before the native call and is not rolled back if that call
				// fails.
				ClockPhase = val;
				int num = Native.ConfigDll6619Sdk.SetClockPhase6619(val);
				result = num;
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateClockPhase", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions, SecurityCritical]
		public int UpdateDutyRation(int val)
		{
			int result;
			try
			{
				// DutyRation is stored before the native call. Unlike the other values handled
				// here, no Get…Self calls follow the native call.
				DutyRation = val;
				int num = Native.ConfigDll6619Sdk.SetDutyRation(val);
				result = num;
			}
			catch (Exception aException)
			{
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateDutyRation", aException, ErrLevel.Warn, PathEnum.Protocol);
				result = 1;
			}
			return result;
		}
	}
}
