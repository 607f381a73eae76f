/*
 * Moves display-chip parameters between this object's properties and the native ConfigDll6619Sdk
 * layer, after selecting control card 0. Initailize reads values out of the SDK into properties,
 * partly through pointer-based SDK getters and partly through the class's Get…Self helpers.
 * UpdateParamaters writes the edited properties back, then rebuilds the PM/DM blocks, the gamma
 * table and the LS9935 data. Both methods shorten the chip name the same way and use it, the chip
 * code and the SDKRelation lists to choose chip-specific branches. ICNumberOrder is shared text:
 * reading writes two digits per IC, and writing parses it back the same way. SetPMDMData loads the
 * PM/DM blocks from files using buffer sizes reported by the SDK, and PmDataIsValid rejects short
 * or all-zero blocks.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using ChipCommon.Model;
using ChipCommon.Native;
using Nova.DMLayer.Common;
using Nova.SampleFrameWork.Common;

namespace ChipCommon.Model.LSExtend
{
    public partial class ChipLSExtendProperty
    {
        /// <summary>
        /// 初始化屏体参数
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void Initailize(bool isTrue)
        {
            // The chip name is split on '_'. With exactly two parts the second part is used;
            // otherwise the first part is used. For example, "X_LS9931" gives "LS9931", "A_B_C"
            // gives "A", and a name with no '_' is used whole. The SDKRelation and LS9928/LS9931
            // tests below compare against this short name, not the full one.
            string[] sp = ModuleChipTypeHelper.GetChipName(ChipType).Split('_');
            string chip = sp.Length == 2 ? sp[1] : sp.First();
            // All SDK reads that follow address card 0, so the card is selected before any
            // parameter is fetched.
            ConfigDll6619Sdk.SetControlCardID(0);
            #region 6704
            GetFixValueSelf();
            GetFieldFrequence6619Self();
            GetSystemClock6619Self();
            GetShiftClockListSelf();
            GetShiftClockSelf();
            Get16To16VersionListSelf();
            Get16To16VersionSelf();
            GetBrightUtilization6619Self();
            // The three list reads run only when isTrue is true; with false those lists are not
            // re-read.
            if (isTrue == true)
            {
                GetRefreshRateList6619Self();
                GetHighNumberListSelf();
                GetStarRefreshRateListSelf();

            }
            GetControlInforSelf();
            // Chips whose code is in _needSetICNumChipList are read as an IC count and the rest as
            // a shift length. UpdateParamaters takes the same branch when writing, where the shift
            // length is first rounded up.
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
            // value is one scratch int reused by the pointer-based getters below. Each read copies
            // it into its property straight away, so no block depends on an earlier one's value.
            int value;
            unsafe
            {
                double gamma;
                // The SDK returns gamma as a double, which is narrowed to float for GammaValue;
                // GammaValue later feeds GetGamaTable.
                ConfigDll6619Sdk.GetGammaPara(&gamma);
                GammaValue = (float)gamma;
            }
            GetContrastness6619Self();
            // SDKRelation.SetBrightBFNew lists the short chip names that use the newer brightness
            // read. Other chips read a single value from GetBrightBF.
            if (SDKRelation.SetBrightBFNew.Contains(chip))
            {
                GetBrightBFNewSelf();
            }
            else
            {
                unsafe
                {
                    ConfigDll6619Sdk.GetBrightBF(&value);
                    MaxBrightness = value;
                }
            }
            GetRGBSeq9929Self();
            GetErrorSelf();
            unsafe
            {
                double deltaK;
                ConfigDll6619Sdk.GetDeltaK(&deltaK);
                CompensateValue = deltaK;
            }
            unsafe
            {
                ConfigDll6619Sdk.GetMinPulse(&value);
                MinWidth = value;
            }
            GetOEHiLevelSelf();
            GetOELoLevelSelf();
            GetClockPhase6619Self();
            GetColBankingWaitingTimeSelf();
            Get9930SetValueSelf();
            unsafe
            {
                ConfigDll6619Sdk.GetRowDownTime(&value);
                RowShadow = value;
            }
            GetColBankingTimeSelf();
            unsafe
            {
                ConfigDll6619Sdk.GetColReleaseTime(&value);
                ShadowThree = value;
            }
            GetPCBVersionSelf();
            unsafe
            {
                ConfigDll6619Sdk.GetLevelEnable(&value);
                // Only the exact value 1 sets IsLineShadowOK; 0 or any other value clears it.
                // UpdateParamaters sends it back as 1 or 0.
                if (value == 1)
                {
                    IsLineShadowOK = true;
                }
                else
                {
                    IsLineShadowOK = false;
                }
            }

            // This is a substring test against the combined text, so both "LS9928" and "LS9931"
            // take the new blanking read.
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
                ConfigDll6619Sdk.Get16to16Mode(&value);
                PassThroughMode = value;
            }
            int r, g, b;
            unsafe
            {
                // The three phases come back from one call through separate pointers, one per
                // colour channel.
                ConfigDll6619Sdk.GetDataPhase(&r, &g, &b);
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
                ConfigDll6619Sdk.GetRowBankVoltage(&rowRed, &rowGreen, &rowBlue);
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
                ConfigDll6619Sdk.GetJianMode(&value);
                // Convert.ToBoolean maps 0 to false and any non-zero value to true.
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

            // value is reused here: the IC count is copied to UnitIcCount before the same variable
            // receives the unit count.
            ConfigDll6619Sdk.GetICNum9961(&value);
            UnitIcCount = value;
            ConfigDll6619Sdk.GetUnitNum9961(&value);
            ConnnectUnitCount = value;
            int n = UnitIcCount;
            // With a zero or negative IC count, no pad table is read and ICNumberOrder keeps its
            // previous text. The check also stops &padInfors[0] from indexing an empty array.
            if (n > 0)
            {
                int[] padInfors = new int[n];
                // The array is pinned so that the native call can fill n ints in place.
                fixed (int* unit = &padInfors[0])
                {
                    ConfigDll6619Sdk.GetPadInfor9961(unit, n);
                }
                var result = new System.Text.StringBuilder();
                // Each pad entry is written as at least two decimal digits and the results are
                // concatenated, so {3, 12} becomes "0312". UpdateParamaters parses this back two
                // characters per entry.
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
            // Indexes 0 through 13 are read one by one, but UpdateParamaters writes back only
            // index 5 through SetParamByIndex.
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
            // Chip code 348 skips the per-line IC count read; every other code reads it.
            if (ChipType.ChipCode != 348)
            {
                GetICNumPerLine();
            }
            GetPowerOnTime();
            GetPowerOnCycle();
            // Send mode is read only for short chip names listed in SDKRelation.SetSendMode.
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
            #endregion
        }

        /// <summary>
        /// Works in the reverse direction from Initailize: it selects card 0, pushes the properties
        /// into the SDK using the same short-name and chip-code rules, then rebuilds the PM/DM
        /// data, the gamma table and the LS9935 data.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void UpdateParamaters(bool isTrue)
        {
            string[] sp = ModuleChipTypeHelper.GetChipName(ChipType).Split('_');
            string s = sp.Length == 2 ? sp[1] : sp.First();

            #region 9935、Other
            ConfigDll6619Sdk.SetControlCardID(0);
            ConfigDll6619Sdk.SetFieldFrequence6619(FriedFreuquance);
            ConfigDll6619Sdk.SetSystemClock6619(SystemClock);
            ConfigDll6619Sdk.SetShiftClock6619(ShiftClock);
            
            if (_needSetICNumChipList.Contains(ChipType.ChipCode))
            {
                SetICNumber(ICNumber);
            }
            else
            {
                // The shift length is rounded up to the next multiple of ChannelNum and stored
                // back in ShiftLenth before it is sent. For example, 50 with 16 channels gives (3
                // + 1) * 16 = 64, while an exact multiple such as 48 is sent unchanged. ChannelNum
                // must be non-zero here.
                if (ShiftLenth % ChannelNum != 0)
                {
                    ShiftLenth = (ShiftLenth / ChannelNum + 1) * ChannelNum;
                }
                ConfigDll6619Sdk.SetShiftLen6619(ShiftLenth);
            }
            ConfigDll6619Sdk.SetStartScan(StartScanOne, StartScanTwo, StartScanThree, StartScanFour);
            ConfigDll6619Sdk.SetGammaStart6619(GammaStartValue);
            ConfigDll6619Sdk.SetGammaStep6619(GammaShift);
            if (SDKRelation.SetBrightBFNew.Contains(s))
            {
                // The new brightness call takes three values and receives MaxBrightness for each,
                // so all three get the same level.
                ConfigDll6619Sdk.SetBrightBFNew(MaxBrightness, MaxBrightness, MaxBrightness);
            }
            else
            {
                ConfigDll6619Sdk.SetBrightBF(MaxBrightness);
            }

            ConfigDll6619Sdk.SetClockPhase6619(ClockPhase);
            ConfigDll6619Sdk.SetColBankingWaitingTime(ShadowZone);
            ConfigDll6619Sdk.SetRowDownTime(RowShadow);
            ConfigDll6619Sdk.SetColBankingTime(LineCharge);
            ConfigDll6619Sdk.SetColReleaseTime(ShadowThree);
            ConfigDll6619Sdk.SetErrorBegin9929(ErrorBegin);
            ConfigDll6619Sdk.SetFirstLine9929(FirstLineRed, FirstLineGreen, FirstLineBlue);
            ConfigDll6619Sdk.SetCurrent6619(CurrentRed, CurrentGreen, CurrentBlue);
            ConfigDll6619Sdk.SetPreCurrent(RedPresentGain, GreenPresentGain, BluePresentGain);

            ConfigDll6619Sdk.SetDataPhase(RDataPhase, GDataPhase, BDataPhase);
            ConfigDll6619Sdk.SetLowFirstLine(RedLowGrayFirstLine, GreenLowGrayFirstLine, BlueLowGrayFirstLine);
            ConfigDll6619Sdk.Set9936BSVBL(1, NoColUpVoltateR, NoColUpVoltateG, NoColUpVoltateB);
            // The bool LineNoiseCheck is sent as 1 or 0, together with LineNoiseNum and
            // LineNoiseLab.
            ConfigDll6619Sdk.SetRowOEPara(LineNoiseCheck ? 1 : 0, LineNoiseNum, LineNoiseLab);

            // This mirrors the read side, where only 1 set IsLineShadowOK: true is sent as 1 and
            // false as 0.
            int temp = 0;
            if (IsLineShadowOK == true)
            {
                temp = 1;
            }
            ConfigDll6619Sdk.SetLevelEnable(temp);

            // This test and the brightness test above use the same shortened chip name that
            // Initailize uses, so writing takes the same branch as reading.
            if ("LS9931/LS9928".Contains(s))
            {
                ConfigDll6619Sdk.SetColBlankingStatusNew(SelectRowSwitch, SelectRowSwitchG, SelectRowSwitchB);
            }
            else
            {
                ConfigDll6619Sdk.SetColBlankingStatus6619(SelectRowSwitch);
            }

            ConfigDll6619Sdk.Set32Port(Select32Port);
            ConfigDll6619Sdk.SetHighFrequenceStatus(HighFrequenceStatus);

            ConfigDll6619Sdk.Set9739Mode(Mode9739);
            ConfigDll6619Sdk.SetOELoLevel(OELoLevel);
            ConfigDll6619Sdk.SetOEHiLevel(OEHiLevel);
            ConfigDll6619Sdk.SetMinPulse(MinWidth);
            ConfigDll6619Sdk.SetMCup(ColEliminateUpPointOne, ColEliminateUpPointTwo, ColEliminateUpPointThree);
            ConfigDll6619Sdk.SetBlSel(ColUpVoltageOne, ColUpVoltageTwo, ColUpVoltageThree);
            ConfigDll6619Sdk.SetSelVds(CurrentThresholdVoltateOne, CurrentThresholdVoltateTwo, CurrentThresholdVoltateThree);
            ConfigDll6619Sdk.SetIges(ColUpDriveOne, ColUpDriveTwo, ColUpDriveThree);
            ConfigDll6619Sdk.SetMPad(ModePinControlOne, ModePinControlTwo, ModePinControlThree);
            ConfigDll6619Sdk.SetRowBankingMode(RowEliminateModeOne, RowEliminateModeTwo, RowEliminateModeThree);
            ConfigDll6619Sdk.SetRowBankVoltage(RowBankVoltageRed, RowBankVoltageGreen, RowBankVoltageBlue);
            ConfigDll6619Sdk.SetRowPullVoltage(RowDownVoltagePointOne, RowDownVoltagePointTwo, RowDownVoltagePointThree);
            ConfigDll6619Sdk.SetRowPullVoltageCut(RowDownVoltageClampPointOne, RowDownVoltageClampPointTwo, RowDownVoltageClampPointThree);
            ConfigDll6619Sdk.SetStartColor(StartColorOne, StartColorTwo, StartColorThree, StartColorFour);
            ConfigDll6619Sdk.SetStartScan(StartScanOne, StartScanTwo, StartScanThree, StartScanFour);
            ConfigDll6619Sdk.SetDutyRation(DutyRation);
            ConfigDll6619Sdk.SetRowMode(RowMergeMode);
            ConfigDll6619Sdk.SetBackMode(BackMode);
            ConfigDll6619Sdk.SetRowPhase(LineClockPhase);
            SetShowFlicker(Flicker);
            ConfigDll6619Sdk.SetRowJiangPing(RowJiangPing);

            ConfigDll6619Sdk.SetRowDutyRation(LineDutyCycle);
            ConfigDll6619Sdk.SetRowOEDelay(LineOutPutDalay);
            ConfigDll6619Sdk.SetTotalLine(TotalNumber);

            ConfigDll6619Sdk.SetICNum9961(UnitIcCount);
            ConfigDll6619Sdk.SetUnitNum9961(ConnnectUnitCount);
            int n = UnitIcCount;
            // A pad table is written only for a positive count. ICNumberOrder must then hold at
            // least 2 * UnitIcCount characters, or the indexing below throws.
            if (n > 0)
            {
                int[] padInfors = new int[n];
                for (int i = 0; i < n; i++)
                {
                    // Each pair of characters is turned back into a number by subtracting 48, the
                    // code of '0'. For example, "0312" gives 0*10+3 = 3 and 1*10+2 = 12. Only
                    // two-digit decimal entries come back unchanged.
                    padInfors[i] = (ICNumberOrder[2 * i + 1] - 48) + ((ICNumberOrder[2 * i] - 48) * 10);
                }
                fixed (int* unit = &padInfors[0])
                {
                    ConfigDll6619Sdk.SetPadInfor9961(unit, n);
                }
            }
            SetParamByIndex(5, SlowOpen2One, SlowOpen2Two, SlowOpen2Three);
            ConfigDll6619Sdk.SetResistance(RedResistance, GreenResistance, BlueResistance);
            SetNewPcbVersion(IsNewPcbVersion);
            SetDryJoint(DryJointEn, DryJointLevel);
            SetDryJointNum(DryJointNum);
            SetPowerOnTime(PowerOnTimeA, PowerOnTimeB, PowerOnTimeC);
            SetPowerOnCycle(PowerOnCycle);
            SetDryJoint(DryJointEn, DryJointLevel);
            SetNoSkipPointsSwitch(NoSkipPointsSwitch);
            ConfigDll6619Sdk.SetDeltaK(CompensateValue);
            #endregion

            // When SetPMDMData finds data, it builds the gamma table itself. The GetGamaTable call
            // that follows makes sure the table is also built when it returns early.
            SetPMDMData();
            // The top gamma value is GammaMaxValue scaled by MaxBrightness as a percentage and
            // then truncated. For example, 4095 at 50 gives 2047.5, which is passed as 2047.
            GetGamaTable(GammaValue, GammaStartValue, GammaShift, (int)(GammaMaxValue * MaxBrightness / 100f));
            GetLS9935Data();
        }

        /// <summary>
        /// Asks the SDK for the sizes of up to four generated buffers and adds them up. When the
        /// total is non-zero, it loads each block from its own file through GetDataFrom9935IC and
        /// rebuilds the gamma table. The method is virtual, so derived classes can override it.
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
                    // Despite its name, bufOffset receives block sizes from the SDK, and len
                    // receives how many of them are in use. The 4 passed matches the array length.
                    ConfigDll6619Sdk.GetGenParamBufLen6619(4, unit, &len);
                }
            }
            length = 0;
            // Only the first len entries are summed, so len must not exceed 4.
            for (int i = 0; i < len; i++)
            {
                length = length + bufOffset[i];
            }
            // A total of zero means there is nothing to load, so the paths, the four data
            // properties and the gamma table are left unchanged.
            if (length == 0)
            {
                return;
            }
            // The files are named from the full chip name, not the shortened one, for example
            // PMDataFolder + name + "_PM.dat".
            String str = ModuleChipTypeHelper.GetChipName(ChipType);
            m_PmPath = ConstValue.PMDataFolder + str + "_PM.dat";
            m_DmFirstPath = ConstValue.PMDataFolder + str + "_DmFirst.dat";
            m_DmSecondPath = ConstValue.PMDataFolder + str + "_DmSecond.dat";
            m_DmThirdPath = ConstValue.PMDataFolder + str + "_DmThird.dat";

            // The fourth argument is the running start of each block. For example, sizes {100,
            // 200, 300, 400} give offsets 0, 100, 300 and 600 for blocks 0 to 3, within a total of
            // 1000.
            PmData = this.GetDataFrom9935IC(bufOffset, length, 0, 0, this.m_PmPath);
            DmFirstData = this.GetDataFrom9935IC(bufOffset, length, 1, bufOffset[0], this.m_DmFirstPath);
            DmSecondData = this.GetDataFrom9935IC(bufOffset, length, 2, bufOffset[1] + bufOffset[0], this.m_DmSecondPath);
            DmThridData = this.GetDataFrom9935IC(bufOffset, length, 3, bufOffset[2] + bufOffset[1] + bufOffset[0], this.m_DmThirdPath);
            GetGamaTable(GammaValue, GammaStartValue, GammaShift, (int)(GammaMaxValue * MaxBrightness / 100f));
        }

        /// <summary>
        /// Returns false for null or for arrays shorter than 4096 bytes. Otherwise it returns true
        /// at the first non-zero byte it meets, and false when every byte is zero.
        /// </summary>
        public bool PmDataIsValid(byte[] pmData)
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
