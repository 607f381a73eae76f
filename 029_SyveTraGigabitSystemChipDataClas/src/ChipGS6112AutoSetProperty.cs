/*
 * Supplies the GS6112 chip's answers to the auto-set wizard through ChipAutoSetFactoryBase: the
 * order of wizard steps, the group-control display heights per step, which scan types are
 * accepted, and how a ScanBoardProperty is filled. FillScanBdPropDefaultContent writes a full
 * baseline into the board property from the wizard's AutoSetParam.
 * FileAutoStepScanTypeScanBoardPropContent then derives sizes, data-group and shift-unit counts
 * from the module layout. FileEndAutoStepScanTypeScanBoardPropContent patches address extension
 * and serial blank time, and SetAutoStepPointDistributeScanBoardDefaultParam settles refresh,
 * timing and the OE table. These methods all edit the same ScanBoardProperty passed by ref, so
 * later steps read fields that earlier ones stored, such as ModuleCols, ModulePixelCols and
 * DataGroup.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Files;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Exported through MEF under the base factory type, so a composition container can pick up
    /// this chip's factory alongside other ChipAutoSetFactoryBase exports.
    /// </summary>
    [Export(typeof(ChipCommonData.ChipAutoSetFactoryBase))]
    public class ChipGS6112AutoSetProperty : ChipCommonData.ChipAutoSetFactoryBase
    {
        public override bool IsUseNewModule
        {
            get
            {
                return true;
            }
        }

        public override byte ChipLibVersion
        {
            get
            {
                return 0x00;
            }
        }

        public override int GetScannerPropertyAccessorMinOE
        {
            get
            {
                return 22;
            }
        }

        public override ChipType ChipType
        {
            get
            {
                return ChipType.RM6112_S;
            }
        }

        public ChipGS6112AutoSetProperty()
        {

        }

        /// <summary>
        /// Walks a fixed chain: BeginSetSystem, then SetAllLedModule, DataGroupConfigV2511,
        /// ScanTypeConfig, RGBReflectOrder, DecodeTypeConfig and finally GhostProcess. True is
        /// returned on every path, so a caller cannot tell an unknown step from the return value
        /// alone.
        /// </summary>
        public override bool GetNextStep(AutoSetStepType curStep, out AutoSetStepType nextStep)
        {
            nextStep = AutoSetStepType.StepEndlastStep;

            if (curStep == AutoSetStepType.StepBeginSetSystem)
            {
                nextStep = AutoSetStepType.StepSetAllLedModule;
                return true;
            }

            if (curStep == AutoSetStepType.StepSetAllLedModule)
            {
                nextStep = AutoSetStepType.StepDataGroupConfigV2511;
                return true;
            }

            if (curStep == AutoSetStepType.StepDataGroupConfigV2511)
            {
                nextStep = AutoSetStepType.StepScanTypeConfig;
                return true;
            }

            if (curStep == AutoSetStepType.StepScanTypeConfig)
            {
                nextStep = AutoSetStepType.StepRGBReflectOrder;
                return true;
            }

            if (curStep == AutoSetStepType.StepRGBReflectOrder)
            {
                nextStep = AutoSetStepType.StepDecodeTypeConfig;
                return true;
            }

            if (curStep == AutoSetStepType.StepDecodeTypeConfig)
            {
                nextStep = AutoSetStepType.StepGhostProcess;
                return true;
            }

            // Reached for StepGhostProcess and for any step not listed above; nextStep is still
            // StepEndlastStep here, which ends the sequence.
            return true;
        }

        /// <summary>
        /// A checked option selects the full smart-set mode and an unchecked one the short mode;
        /// the ShowHigh methods below branch on a SmartSetRunMode read from AutoSetParam.
        /// </summary>
        public override SmartSetRunMode SetSmartSettingMode(bool isChecked)
        {
            if (isChecked)
            {
                return SmartSetRunMode.SmartSetFullMode;
            }

            return SmartSetRunMode.SmartSetShortMode;
        }

        /// <summary>
        /// Copies the layout choices from AutoSetParam into scanBdProp and overwrites the rest with
        /// fixed defaults. Drive type changes a few of them: COMMON_ANODE forces SCANTYPE_32 and
        /// 0x140 shift units, and LUMINOUSTUBE gets LogicalDataGroupNum 0x20 and
        /// LogicalShiftUnitNum 512. SubFieldPart, RowsCtrlByDataGroup, ColorMatrix and
        /// GroupSwapInfo are filled in place, so they must already be allocated or the writes
        /// throw; NewScanABCDCode is reallocated here.
        /// </summary>
        public override bool FillScanBdPropDefaultContent(AutoSetParam param, ref ScanBoardProperty scanBdProp)
        {
            byte serialColorNum = param.SerialColorNum;
            byte serialDotsNumPerColor = param.SerialDotsNumPerColor;
            byte pixColsInMod = param.PixColsInMod;
            byte pixRowsInMod = param.PixRowsInMod;
            byte dataGroup = param.DataGroup;
            byte enterRepeatTimes = param.EnterRepeatTimes;
            byte scannerLoadColumn = param.ScannerLoadColumn;
            byte scannerLoadRow = param.ScannerLoadRow;
            bool isGhostNegation = param.IsGhostSignalNegation;

            ScreenDriveType scrdriveType = param.ScrDriveType;
            ScanType scanType = param.ScanType;
            OEPolarityType oEPolarityType = param.OEPolarityType;
            DecodeType decodeType = param.DecodeType;
            ModuleCascadeDiretion modCascadeType = param.ModCascadeType;
            DataGroupOutPutMode dataGroupOutPutType = param.DataGroupOutPutType;

            scanBdProp.IsOpenClearBlankLine = false;

            // 标准灰度图
            scanBdProp.Mbi5042GrayEnhanced = false;
            scanBdProp.My9262GrayEnhanced = false;

            // DT以及DHT
            scanBdProp.MBI515xDeltaT = 0;
            scanBdProp.MBI515xDhT = 30;

            // gamma系数及亮度调控
            scanBdProp.GammaValue = 28;
            scanBdProp.Brightness = 255;
            scanBdProp.RedBright = 255;
            scanBdProp.GreenBright = 255;
            scanBdProp.BlueBright = 255;
            scanBdProp.VRedBright = 255;

            //屏体驱动类型
            scanBdProp.StandardLedModuleProp.ScreenDriveType = scrdriveType;
            // Overwritten a few steps below by the polarity taken from AutoSetParam, so the param
            // value is what remains.
            scanBdProp.StandardLedModuleProp.OEPolarity = OEPolarityType.OEActiveLow;
            scanBdProp.DclkHighRatio = 50;

            //面板关系
            scanBdProp.StandardLedModuleProp.DataDirectType = DataDirectionType.DataForward;
            scanBdProp.StandardLedModuleProp.ModulePixelCols = pixColsInMod;
            scanBdProp.StandardLedModuleProp.ModulePixelRows = pixRowsInMod;

            //编码方式
            scanBdProp.StandardLedModuleProp.ScanType = scanType;
            // For COMMON_ANODE the requested scan type is replaced with SCANTYPE_32, but
            // GetDefaultBlinkTime further down still receives the original scanType read from
            // param.
            if (scrdriveType == ScreenDriveType.COMMON_ANODE)
            {
                scanBdProp.StandardLedModuleProp.ScanType = ScanType.SCANTYPE_32;
            }

            //输出极性
            scanBdProp.StandardLedModuleProp.OEPolarity = oEPolarityType;

            //解码方式
            scanBdProp.StandardLedModuleProp.DecType = decodeType;

            // Only decode type 9 sets line blanking and the two start-scan values; for other
            // decode types these fields keep whatever scanBdProp already held.
            if (scanBdProp.StandardLedModuleProp.DecType == DecodeType.DECODE_TYPE_9)
            {
                scanBdProp.LineBlankVoltage = 2;//行消隐设为2
                scanBdProp.StartScan1 = 15;
                scanBdProp.StartScan2 = 31;
            }
            // 串行模式的重复次数以及消隐时间
            scanBdProp.SerialDecodeRepeatTimes = enterRepeatTimes;
            //数据组数
            scanBdProp.StandardLedModuleProp.DataGroup = dataGroup;
            //数据组顺序
            CustomTransform.IntToDataGroupSequence((uint)0x76543210, ref scanBdProp.StandardLedModuleProp.DataGroupSequence);

            scanBdProp.ModuleCols = scannerLoadColumn;
            scanBdProp.ModuleRows = scannerLoadRow;
            // Fixed starting size. FileAutoStepScanTypeScanBoardPropContent later recomputes
            // Width, Height and PhysicalDataGroupNum from the module counts and module pixel
            // sizes.
            scanBdProp.Width = 128;
            scanBdProp.Height = 256;
            scanBdProp.PhysicalDataGroupNum = 0x10;
            scanBdProp.ModCascadeType = modCascadeType;
            scanBdProp.DataGroupOutPutType = dataGroupOutPutType;
            scanBdProp.IsGhostSignalNegation = isGhostNegation;
            scanBdProp.IsCloseGhostSignal = false;

            scanBdProp.IsReverseScanOutput = false;

            scanBdProp.StandardLedModuleProp.TotalPointInTable = 0x80;
            scanBdProp.PointNumberPerDriver = 0x80;
            scanBdProp.IsIrRegular = false;
            scanBdProp.Enable18BitModel = false;
            //共阳对管
            scanBdProp.CommonIrCabinetMode = CommonIrCabinetType.Normal;
            // Starting value only; the scan-type step replaces LogicalDataGroupNum with the result
            // of CustomTransform.RealDataGroupToLogical.
            if (scrdriveType == ScreenDriveType.LUMINOUSTUBE)
            {
                scanBdProp.LogicalDataGroupNum = 0x20;
            }
            else
            {
                scanBdProp.LogicalDataGroupNum = 0x10;
            }

            scanBdProp.DriverFucntion = 15;

            scanBdProp.IsDExtendMode = false;
            scanBdProp.Is24DataGroup = false;
            scanBdProp.Is28DataGroup = false;

            //各种大小与位相关的参数
            scanBdProp.GrayDepth = 0x10;
            scanBdProp.GrayMode = GrayModeType.BrigtnessFirst;
            scanBdProp.RefNumPerVs = 10;

            // Gives 25 for parallel decode types; for serial decode types it is the serial default
            // from CustomTransform raised to at least 25.
            scanBdProp.BlankUnitNumPerScan = GetDefaultBlinkTime(decodeType, scanType, enterRepeatTimes);
            scanBdProp.RowChangePoint = 3;

            scanBdProp.ABCDRollOver = false;
            scanBdProp.GclkNumPerScan = 0x201;
            scanBdProp.LightTimeRatio = 100;

            // COMMON_ANODE gets 0x140 shift units and every other drive type 0x800.
            // LogicalShiftUnitNum below copies this value except for LUMINOUSTUBE, and the
            // scan-type step recomputes it from the module layout.
            int shiftUnitNum = 0x800;
            if (scrdriveType == ScreenDriveType.COMMON_ANODE)
            {
                shiftUnitNum = 0x140;
            }
            scanBdProp.ShiftUnitNum = shiftUnitNum;
            scanBdProp.TotalUnitNum = 0x144;
            scanBdProp.LightTime = 0x61A8;
            scanBdProp.DclkUnitCycle = 0x40;
            scanBdProp.DclkPhase = 2;
            scanBdProp.DclkHigh = 0x1F;
            scanBdProp.GCLKRate = 10;
            scanBdProp.GCLKPhase = 5;
            scanBdProp.GCLKDuty = 5;
            scanBdProp.SubFields = 1;
            // Clears every sub-field slot before setting the first one, so parts from an earlier
            // configuration do not survive; this matches SubFields being 1.
            Array.Clear(scanBdProp.SubFieldPart, 0, scanBdProp.SubFieldPart.Length);
            scanBdProp.SubFieldPart[0] = 0x10;

            int dgLength = scanBdProp.StandardLedModuleProp.RowsCtrlByDataGroup.Length;
            // After the clear and the loop, every entry holds 0x10, whatever the array's length.
            Array.Clear(scanBdProp.StandardLedModuleProp.RowsCtrlByDataGroup, 0, dgLength);
            for (int groupCount = 0; groupCount < dgLength; groupCount++)
            {
                // 给RowsCtrlByDataGroup数组中组控行值赋默认值
                scanBdProp.StandardLedModuleProp.RowsCtrlByDataGroup[groupCount] = 0x10;
            }

            scanBdProp.TotalGclkUnitNumPerScan = 0x1000;
            scanBdProp.IsEnableCalibration = false;
            scanBdProp.CoefSourceType = CoefficientSourceType.Module;

            //扫描ABCD码
            ulong maxTwentyScanCode = 0xFEDCBA9876543210;
            // Decode type 2 gets its own ABCD code constant; every other decode type uses the
            // first one.
            if (scanBdProp.StandardLedModuleProp.DecType == DecodeType.DECODE_TYPE_2)
            {
                maxTwentyScanCode = 0x7BDE7BDE7BDE7BDE;
            }
            CustomTransform.IntToABCDCode(maxTwentyScanCode, ref scanBdProp.StandardLedModuleProp.ScanABCDCode);
            CustomTransform.ByteToRGBCode(0xE4, ref scanBdProp.StandardLedModuleProp.RGBCode);

            //复位数组扫描码初始化
            scanBdProp.StandardLedModuleProp.NewScanABCDCode = new byte[MaxValue.MAX_SCAN_NEW];
            // A fresh array replaces any earlier one, with entry i holding i for each index up to
            // MAX_SCAN_NEW - 1.
            for (int index = 0; index < MaxValue.MAX_SCAN_NEW; index++)
            {
                scanBdProp.StandardLedModuleProp.NewScanABCDCode[index] = (byte)index;
            }

            // Reads the chip property that scanBdProp holds on entry, before the last step
            // replaces it with a new GS6112 extend property. If that existing object does not
            // implement ICurrentGainChip, the four gains keep their earlier values. Moving this
            // block after the replacement would change which object supplies the default gain.
            if (scanBdProp.ChipPropey is ICurrentGainChip)
            {
                int gainLevel, defaultGain;
                float currentScaleFactor;
                (scanBdProp.ChipPropey as ICurrentGainChip).GetDefaultGain(out gainLevel, out defaultGain, out currentScaleFactor);
                scanBdProp.RedGain = defaultGain;
                scanBdProp.GreenGain = defaultGain;
                scanBdProp.BlueGain = defaultGain;
                scanBdProp.VRedGain = defaultGain;
            }

            scanBdProp.IsSymmetricalOutputMode = false;

            //传入系数 参数
            for (int index = 0; index < scanBdProp.ColorMatrix.Length; index++)
            {
                // Indices 0, 5, 10, 15 and onward in steps of five get 0x7ff; every other index
                // gets 0.
                if (index % 5 == 0)
                {
                    scanBdProp.ColorMatrix[index] = 0x7ff;
                }
                else
                {
                    scanBdProp.ColorMatrix[index] = 0x00;
                }
            }
            ushort noCorrectionThreshold = 0;
            scanBdProp.RedNoCorrectionThreshold = noCorrectionThreshold;
            scanBdProp.GreenNoCorrectionThreshold = noCorrectionThreshold;
            scanBdProp.BlueNoCorrectionThreshold = noCorrectionThreshold;
            scanBdProp.VirRedNoCorrectionThreshold = noCorrectionThreshold;

            ushort noCorrectionAttenuation = 0x75b;
            scanBdProp.RedNoCorrectionAttenuation = noCorrectionAttenuation;
            scanBdProp.GreenNoCorrectionAttenuation = noCorrectionAttenuation;
            scanBdProp.BlueNoCorrectionAttenuation = noCorrectionAttenuation;
            scanBdProp.VirRedNoCorrectionAttenuation = noCorrectionAttenuation;

            scanBdProp.CtrlEndPoint = 20;
            scanBdProp.LowGrayCompensation = 0x00;
            scanBdProp.LowGrayQuery = LowGrayQueryMode.LowGrayNotQuery;
            scanBdProp.AddrExtend = 0x00;

            scanBdProp.TwentyDataGroupEnable = false;
            scanBdProp.GroupSwapEnable = false;
            // Identity swap table: slot i maps to i, in line with GroupSwapEnable being false.
            for (int index = 0; index < scanBdProp.GroupSwapInfo.Length; index++)
            {
                scanBdProp.GroupSwapInfo[index] = (byte)index;
            }

            //串行解码
            scanBdProp.StandardLedModuleProp.SerialColorNum = serialColorNum;
            scanBdProp.StandardLedModuleProp.SerialDotsNumPerColor = serialDotsNumPerColor;
            CustomTransform.ByteToRGBCode(0x06, ref scanBdProp.StandardLedModuleProp.SerialRGBCode);

            //选通实际逻辑转换
            if (scanBdProp.StandardLedModuleProp.ScreenDriveType == ScreenDriveType.LUMINOUSTUBE)
            {
                // Luminous tubes use a fixed 512 logical shift units; other drive types reuse the
                // ShiftUnitNum set above. The test reads the drive type already copied from param,
                // so it agrees with the local scrdriveType.
                scanBdProp.LogicalShiftUnitNum = 512;
            }
            else
            {
                scanBdProp.LogicalShiftUnitNum = scanBdProp.ShiftUnitNum;
            }
            scanBdProp.CabinetRotateAngle = RotateAngle.RotateAngle_270;

            scanBdProp.Mbi5166GrayEnhanced = false;
            scanBdProp.IsOpen5958Exchange = false;
            scanBdProp.OperatingMode = ChipOperatingMode.Idle;
            scanBdProp.CurrentRisingTime = ChipCfgCurrentRisingTime.Late30ns;
            scanBdProp.CurrentRange = ChipCfgCurrentRange.Normal;
            scanBdProp.RedSpeedType = DriverCurrentSpeedType.Normal;
            scanBdProp.GreenSpeedType = DriverCurrentSpeedType.Normal;
            scanBdProp.BlueSpeedType = DriverCurrentSpeedType.Normal;
            scanBdProp.EnableEnhanceFirstScan = false;
            scanBdProp.FirstScanCompensation = 0;
            scanBdProp.OtherScanCompenscation = 0;
            scanBdProp.IsOpenLowAshCompensation = false;
            scanBdProp.LowAshCompensationOne = 0;
            scanBdProp.LowAshCompensationTwo = 0;
            // Replaced last, after the gain lookup above has read the earlier chip property; the
            // new object carries four separate per-colour GS6112 extend properties.
            scanBdProp.ChipPropey = GetChipExtendProperty();

            return true;
        }

        /// <summary>
        /// Every path ends at 0x20 or 0x08. The result is 0x20 only in full mode with a
        /// COMMON_ANODE drive and 0x08 otherwise; for example, short mode on COMMON_ANODE still
        /// gives 0x08.
        /// </summary>
        public override bool SetAutoStepDataGroupShowHigh(AutoSetParam param, ref int showHigh)
        {
            SmartSetRunMode smartSetMode = param.SmartSetRunMode; ;

            ScreenDriveType screenDriveType = param.ScrDriveType;

            showHigh = 0x10;

            if (smartSetMode == SmartSetRunMode.SmartSetShortMode)
            {
                showHigh = 0x08;
            }
            else
            {
                // 根据屏体类型，设置组控比
                showHigh = 0x08;
                if (screenDriveType == ScreenDriveType.COMMON_ANODE)
                {
                    showHigh = 0x20;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same rule as the regular data-group step: 0x20 for full mode on COMMON_ANODE,
        /// 0x08 in every other case.
        /// </summary>
        public override bool SetAutoStepIrregularDataGroupShowHigh(AutoSetParam param, ref int showHigh)
        {
            SmartSetRunMode smartSetMode = param.SmartSetRunMode; ;

            ScreenDriveType screenDriveType = param.ScrDriveType;

            showHigh = 0x10;

            if (smartSetMode == SmartSetRunMode.SmartSetShortMode)
            {
                showHigh = 0x08;
            }
            else
            {
                // 根据屏体类型，设置组控比
                showHigh = 0x08;
                if (screenDriveType == ScreenDriveType.COMMON_ANODE)
                {
                    showHigh = 0x20;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same rule as the data-group steps: 0x20 for full mode on COMMON_ANODE, 0x08 in
        /// every other case.
        /// </summary>
        public override bool SetAutoStepRGBShowHigh(AutoSetParam param, ref int showHigh)
        {
            SmartSetRunMode smartSetMode = param.SmartSetRunMode; ;

            ScreenDriveType screenDriveType = param.ScrDriveType;

            showHigh = 0x10;

            if (smartSetMode == SmartSetRunMode.SmartSetShortMode)
            {
                showHigh = 0x08;
            }
            else
            {
                // 根据屏体类型，设置组控比
                showHigh = 0x08;
                if (screenDriveType == ScreenDriveType.COMMON_ANODE)
                {
                    showHigh = 0x20;
                }
            }

            return true;
        }

        /// <summary>
        /// The scan-type step gets 1 whatever the mode or drive type.
        /// </summary>
        public override bool SetAutoStepScanTypeShowHigh(AutoSetParam param, ref int showHigh)
        {
            SmartSetRunMode smartSetMode = param.SmartSetRunMode;
            ScreenDriveType screenDriveType = param.ScrDriveType;

            showHigh = 0x01;

            return true;
        }

        /// <summary>
        /// Accepts a scan type only if its integer value lies from 1 to 32 and is defined in
        /// ScanType; the list is rebuilt on each call.
        /// </summary>
        public override bool IsSupportScanType(AutoSetParam param)
        {
            ScanType scanType = param.ScanType;
            if (GetSupportScanType().Contains(scanType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Derives panel size, physical data groups, points per table and shift units from what the
        /// default fill stored, then recomputes the logical data-group count as its final step.
        /// Vertical and Horizontal cascades multiply data groups by ModuleRows and shift units by
        /// ModuleCols; any other cascade swaps the two. Example: a normal 64 by 32 module,
        /// DataGroup 2, a scan type whose integer is 16, and 4 columns by 2 rows cascaded
        /// horizontally give TotalPointInTable 2048 / 32 = 64, PhysicalDataGroupNum 2 * 2 = 4 and
        /// ShiftUnitNum 64 * 4 = 256.
        /// </summary>
        public override bool FileAutoStepScanTypeScanBoardPropContent(AutoSetParam param, ref ScanBoardProperty scanBdProp)
        {
            bool isNornalModule = param.IsNornalModule;

            ChipGS6112Info chipInfo = new ChipGS6112Info();
            // The enum's underlying integer is used directly as a divisor further down.
            int iScanType = Convert.ToInt32(param.ScanType);
            int iChannelNumPerChip = chipInfo.ChannelNumPerChip;
            int iDriverNumPerColor = param.DriverNumPerColor;

            //根据不同的编码方式，LED模组的参数
            scanBdProp.Width = scanBdProp.ModuleCols * scanBdProp.StandardLedModuleProp.ModulePixelCols;
            scanBdProp.Height = scanBdProp.ModuleRows * scanBdProp.StandardLedModuleProp.ModulePixelRows;

            //扫描版驱动芯片数量
            if (scanBdProp.ModCascadeType == ModuleCascadeDiretion.Vertical || scanBdProp.ModCascadeType == ModuleCascadeDiretion.Horizontal)
            {
                scanBdProp.PhysicalDataGroupNum = scanBdProp.StandardLedModuleProp.DataGroup * scanBdProp.ModuleRows;
            }
            else
            {
                scanBdProp.PhysicalDataGroupNum = scanBdProp.StandardLedModuleProp.DataGroup * scanBdProp.ModuleCols;
            }

            if (isNornalModule)
            {
                // 执行编码方式驱动芯片数、编码方式消隐、编码方式控行转换
                int tmpWTmpH = 0;
                // Integer division drops any remainder, and a DataGroup of 0 or a scan value of 0
                // throws DivideByZeroException.
                int iDrvNumPerCascade = scanBdProp.StandardLedModuleProp.DataGroup * iScanType;
                tmpWTmpH = (scanBdProp.StandardLedModuleProp.ModulePixelCols * scanBdProp.StandardLedModuleProp.ModulePixelRows);
                scanBdProp.StandardLedModuleProp.TotalPointInTable = tmpWTmpH / iDrvNumPerCascade;
            }
            else
            {
                // For other modules the point count is the chip's channels per chip times the
                // drivers per colour from param.
                scanBdProp.StandardLedModuleProp.TotalPointInTable = iChannelNumPerChip * iDriverNumPerColor;
            }

            if (scanBdProp.ModCascadeType == ModuleCascadeDiretion.Vertical || scanBdProp.ModCascadeType == ModuleCascadeDiretion.Horizontal)
            {
                scanBdProp.ShiftUnitNum = scanBdProp.StandardLedModuleProp.TotalPointInTable * scanBdProp.ModuleCols;
            }
            else
            {
                scanBdProp.ShiftUnitNum = scanBdProp.StandardLedModuleProp.TotalPointInTable * scanBdProp.ModuleRows;
            }

            // 目前 特殊光柱 按照 数据组方式给显示屏...
            if (scanBdProp.StandardLedModuleProp.ScreenDriveType == ScreenDriveType.LUMINOUSTUBE)
            {
                // For luminous tubes, normal modules multiply the table points by SerialColorNum
                // to get physical shift units, while other modules use channels per chip times
                // drivers per colour. In both cases points per driver and logical shift units
                // equal TotalPointInTable.
                if (isNornalModule)
                {
                    scanBdProp.PointNumberPerDriver = scanBdProp.StandardLedModuleProp.TotalPointInTable;
                    scanBdProp.ShiftUnitNum = scanBdProp.StandardLedModuleProp.TotalPointInTable * scanBdProp.StandardLedModuleProp.SerialColorNum;
                    scanBdProp.LogicalShiftUnitNum = scanBdProp.StandardLedModuleProp.TotalPointInTable;
                }
                else
                {
                    //逻辑点数
                    scanBdProp.PointNumberPerDriver = scanBdProp.StandardLedModuleProp.TotalPointInTable;
                    scanBdProp.LogicalShiftUnitNum = scanBdProp.StandardLedModuleProp.TotalPointInTable;


                    //扫描点数实体点数
                    scanBdProp.ShiftUnitNum = iChannelNumPerChip * iDriverNumPerColor;
                }
            }
            else
            {
                //逻辑点数
                scanBdProp.PointNumberPerDriver = scanBdProp.ShiftUnitNum;
                //扫描点数实体点数
                scanBdProp.LogicalShiftUnitNum = scanBdProp.StandardLedModuleProp.TotalPointInTable;
            }

            //模拟组数
            scanBdProp.LogicalDataGroupNum = CustomTransform.RealDataGroupToLogical(scanBdProp);

            return true;
        }

        /// <summary>
        /// Stores the address extension from param and, for serial decode types only, recomputes
        /// BlankUnitNumPerScan from the current scan type and repeat count. Unlike
        /// GetDefaultBlinkTime, no minimum of 25 is applied, so the result can fall below what the
        /// default fill chose. The scan type used is the one on scanBdProp, which the default fill
        /// sets to SCANTYPE_32 for COMMON_ANODE.
        /// </summary>
        public override bool FileEndAutoStepScanTypeScanBoardPropContent(AutoSetParam param, ref ScanBoardProperty scanBdProp)
        {
            SmartSetRunMode smartSetMode = param.SmartSetMode;
            byte addrExtend = param.AddrExtend;

            scanBdProp.AddrExtend = addrExtend;

            // 设置空白单元
            if (CustomTransform.IsSerialDecode(scanBdProp.StandardLedModuleProp.DecType))
            {
                ScanType scanType = scanBdProp.StandardLedModuleProp.ScanType;
                scanBdProp.BlankUnitNumPerScan = CustomTransform.GetSerialDecodeDefalutBlankTime(scanType, scanBdProp.SerialDecodeRepeatTimes);
            }
            return true;
        }

        /// <summary>
        /// Sets gray depth, gray mode and two refreshes per VS, then has the chip's ScanBdCap
        /// compute timing for the requested field rate. If the computed units per sub-field do not
        /// exceed ShiftUnitNum, it retries with one refresh and a rate of 60. It then writes the OE
        /// table to ConstValue.TEMP_OE_FILE and copies total units and light time from ScanBdCap.
        /// </summary>
        public override bool SetAutoStepPointDistributeScanBoardDefaultParam(AutoSetParam param, ref ScanBoardProperty scanBdProp)
        {
            float refreshRate = param.FieldRate;
            scanBdProp.GrayDepth = 0x10;
            scanBdProp.GrayMode = GrayModeType.BrigtnessFirst;
            scanBdProp.RefNumPerVs = 2;

            scanBdProp.GrayRealize = GrayRealizeType.FastValidSignalRefresh;

            // Must run before TotalUnitNumPerSubField and LightTimePerSubField are read, since
            // those values are taken from ScanBdCap after this call.
            param.ChipInfo.ScanBdCap.UpdateParameters(scanBdProp, refreshRate);

            int totalUnitNumPerSubField = param.ChipInfo.ScanBdCap.TotalUnitNumPerSubField;
            int shiftNum = scanBdProp.ShiftUnitNum;

            // Equality counts as too short as well: with ShiftUnitNum 320 and 320 units per
            // sub-field, RefNumPerVs still drops to 1 and the calculation is rerun.
            if (totalUnitNumPerSubField <= shiftNum)
            {
                scanBdProp.RefNumPerVs = 1;
                param.ChipInfo.ScanBdCap.UpdateParameters(scanBdProp, 60);
                totalUnitNumPerSubField = param.ChipInfo.ScanBdCap.TotalUnitNumPerSubField;
            }

            List<byte> arrayEachRef;
            OEFileCreator.DivideSubFieldNumPerRef(scanBdProp.LowGrayQuery, scanBdProp.GrayRealize, scanBdProp.GrayDepth, scanBdProp.GrayMode, scanBdProp.SubFields, out arrayEachRef);
            int lightTimePerSubField = param.ChipInfo.ScanBdCap.LightTimePerSubField;

            // Written with the SubFields value present on entry; the reset to one sub-field
            // happens after the file is saved, so reordering these steps would change the table's
            // sub-field count.
            OEFileCreator.SaveAsOETableFile(ConstValue.TEMP_OE_FILE, scanBdProp.GrayRealize, scanBdProp.LowGrayQuery, scanBdProp.GrayDepth, scanBdProp.GrayMode, scanBdProp.SubFields);
            //计算实际一场时间 单位us
            scanBdProp.TotalUnitNum = totalUnitNumPerSubField;
            scanBdProp.LightTime = lightTimePerSubField;

            //Scanboard的子场和SubFieldPart是根据最大亮点时间计算出来 但是和我们预期值不一样 原因是灰度显示的最大亮点时间为0xff=255，但是除了255进位
            scanBdProp.SubFields = 0x01;
            scanBdProp.SubFieldPart[0] = 0x10;

            return true;
        }

        /// <summary>
        /// Normal modules keep the point count already in param; other modules use channels per
        /// chip times drivers per colour, the same formula as the scan-type step.
        /// </summary>
        public override bool SetAutoStepPointDistributeTablePoint(AutoSetParam param, ref int TotalPointInTable)
        {

            bool isNornalModule = param.IsNornalModule;
            ChipGS6112Info chipInfo = new ChipGS6112Info();
            if (isNornalModule)
            {
                TotalPointInTable = param.TotalPointInTable;
            }
            else
            {
                TotalPointInTable = chipInfo.ChannelNumPerChip * param.DriverNumPerColor;
            }

            return true;
        }

        /// <summary>
        /// Tries each integer from 1 to 32 and keeps those defined in ScanType; Enum.Parse of the
        /// number string yields the same value as a direct cast. Defined values outside that range
        /// are never listed.
        /// </summary>
        private List<ScanType> GetSupportScanType()
        {
            List<int> intScanTpyes = new List<int>();
            for (int index = 1; index <= 32; index++)
            {
                intScanTpyes.Add(index);
            }

            List<ScanType> lstScanTypes = new List<ScanType>();
            foreach (int iScanType in intScanTpyes)
            {
                if (Enum.IsDefined(typeof(ScanType), iScanType))
                {
                    lstScanTypes.Add((ScanType)Enum.Parse(typeof(ScanType), iScanType.ToString()));
                }
            }

            return lstScanTypes;
        }

        /// <summary>
        /// Parallel decode types get 25. For serial types a default of 18 would be raised to 25,
        /// while 40 stays 40.
        /// </summary>
        private int GetDefaultBlinkTime(DecodeType decodeType, ScanType scanType, byte repeatTimes)
        {
            int defaultBlankUnit = 25;
            if (CustomTransform.IsSerialDecode(decodeType))
            {
                defaultBlankUnit = CustomTransform.GetSerialDecodeDefalutBlankTime(scanType, repeatTimes);
                defaultBlankUnit = Math.Max(defaultBlankUnit, 25);
            }

            return defaultBlankUnit;
        }

        /// <summary>
        /// Each colour gets its own ChipGS6112ExtendProperty, so changing one colour's register
        /// values leaves the others alone; each starts with the default first-field value 0x17.
        /// </summary>
        private ChipBaseExtendPropey GetChipExtendProperty()
        {
            return new SyveTra.GigabitSystem.ChipDataClass.ExtendProperties.ChipGS6112RGBVExtendProperty()
            {
                RedProperty = new ChipGS6112ExtendProperty(),
                GreenProperty = new ChipGS6112ExtendProperty(),
                BlueProperty = new ChipGS6112ExtendProperty(),
                VRedProperty = new ChipGS6112ExtendProperty(),
            };
        }

    }
}
