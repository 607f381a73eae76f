/*
 * Refreshes the settings held by ChipLSExtendProperty from the native ConfigDll6619Sdk. Each
 * method hands the addresses of stack locals, or of a pinned buffer, to one SDK getter and then
 * copies the outputs into the matching properties. List readers first empty their list, let the
 * SDK fill a fixed-size array, and copy only as many entries as the SDK reports. Most methods
 * carry HandleProcessCorruptedStateExceptions so that even access violations raised in native code
 * reach their catch block, which logs and leaves the properties unchanged. Two methods chain other
 * readers, so their side effects happen in a fixed order.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using Nova.DMLayer.Common;
using ChipCommon.Native;
using Common.Log;
using Common;
using GalaSoft.MvvmLight.Messaging;
using Controls.MessageBox;

namespace ChipCommon.Model.LSExtend
{
    public partial class ChipLSExtendProperty
    {
        /// <summary>
        /// 读取SDK值--控制模式下iput clk晶振
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetShiftClockSelf()
        {
            try
            {
                double dShiftClock;
                ConfigDll6619Sdk.GetShiftClock6619(&dShiftClock);
                ShiftClock = Convert.ToDouble(dShiftClock);
            }
            catch (Exception exception)
            {
                // Each catch in this class logs under its method name with ErrLevel.Error and
                // PathEnum.SystemException and swallows the exception. Callers of the void readers
                // therefore cannot tell a failed read from a successful one.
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
                // The list is cleared only when it already has entries. Clearing before the fill
                // keeps this read from appending to the values of an earlier read.
                if (MaxRefreshRateList != null && MaxRefreshRateList.Count > 0)
                {
                    MaxRefreshRateList.Clear();
                }

                int iRefreshRateMax;
                int iRefreshRateCount;
                // The SDK writes into a 100-slot buffer, and only the first iRefreshRateCount
                // slots are copied below. A count of 3 takes iArrayTemp[0] through iArrayTemp[2]
                // and ignores the rest.
                int[] iArrayTemp = new int[100];
                // fixed pins the managed array so the garbage collector cannot move it while the
                // native function writes through p. The pin ends when the block closes, after the
                // SDK has returned.
                fixed (int* p = &iArrayTemp[0])
                {
                    ConfigDll6619Sdk.GetRefreshRateList6619(p, &iRefreshRateMax, &iRefreshRateCount);
                }

                for (int i = 0; i < iRefreshRateCount; i++)
                {
                    MaxRefreshRateList.Add(iArrayTemp[i]);
                }

                // MaxRefreshRate takes the SDK's separate max output rather than a value picked
                // from the list. It is assigned only after the list is rebuilt.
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
                // Uses the same clear, fill and copy pattern as the refresh-rate reader.
                // HighNumberList ends up holding exactly iHighNumberCount values, and HighNumber
                // takes the SDK's separate second output.
                if (HighNumberList != null && HighNumberList.Count > 0)
                {
                    HighNumberList.Clear();
                }

                int iHighNumber;
                int iHighNumberCount;
                int[] iArrayTemp = new int[100];
                // The buffer is pinned for the native write, and the count reported by the SDK
                // decides how many of its 100 slots are kept.
                fixed (int* p = &iArrayTemp[0])
                {
                    ConfigDll6619Sdk.GetHighBitsNumList(p, &iHighNumber, &iHighNumberCount);
                }

                for (int i = 0; i < iHighNumberCount; i++)
                {
                    HighNumberList.Add(iArrayTemp[i]);
                }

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
                // STAR-mode refresh rates follow the same pattern through GetStartRefreshRateList.
                // StarRefreshRate receives the max output, not an element of the list.
                if (StarRefreshRateList != null && StarRefreshRateList.Count > 0)
                {
                    StarRefreshRateList.Clear();
                }

                int iStarRefreshRateMax;
                int iStarRefreshRateCount;
                int[] iArrayTemp = new int[100];
                fixed (int* p = &iArrayTemp[0])
                {
                    ConfigDll6619Sdk.GetStartRefreshRateList(p, &iStarRefreshRateMax, &iStarRefreshRateCount);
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
            // Stores the SDK's row phase in LineClockPhase and also returns it. When the call
            // throws, 0 is returned and LineClockPhase is left unchanged.
            int iLineClockPhase;
            try
            {
                ConfigDll6619Sdk.GetDefaultRowPhase9929(&iLineClockPhase);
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
        ///模式加载时默认设置
        /// </summary>
        public void GetDefaultICNum()
        {
            // Sets fixed defaults without calling the SDK and without a try block: ShiftLenth
            // becomes 600 and ICNumPerLine becomes 40. A later GetShiftLen6619Self call replaces
            // the 600 with the SDK value.
            ShiftLenth = 600;
            ICNumPerLine = 40;
        }

        /// <summary>
        /// 读取SDK值--COP模式下补偿值
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetDeltaKSelf()
        {
            // Writes the SDK's DeltaK into CompensateValue without returning it.
            // GetDeltaKSelfWithReturn below does the same and also returns the value.
            try
            {
                double dDeltaK;
                ConfigDll6619Sdk.GetDeltaK(&dDeltaK);
                CompensateValue = dDeltaK;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDeltaKSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
        }

        /// <summary>
        /// 读取SDK值--COP模式下补偿值
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe double GetDeltaKSelfWithReturn()
        {
            // Returns the value just stored in CompensateValue, or 0 after a logged exception.
            // Callers therefore see 0 both for an SDK value of 0 and for a caught exception.
            try
            {
                double dDeltaK;
                ConfigDll6619Sdk.GetDeltaK(&dDeltaK);
                CompensateValue = dDeltaK;
                return dDeltaK;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDeltaKSelfWithReturn", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 0;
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
                // The SDK's int brightness utilization is assigned to BrightnessEfficiency as
                // read, without scaling.
                int iBrightUtilization;
                ConfigDll6619Sdk.GetBrightUtilization6619(&iBrightUtilization);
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
            // Chains two reads in a fixed order. GetDefaultGammaParaSelf supplies the return
            // value, then GetGammaMax6619Self refreshes GammaMaxValue, and its own status is
            // discarded. An exception escaping the first call skips the second and makes this
            // method return 0.
            int iRet;
            try
            {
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
                // ContrastValue receives the raw int contrast from the SDK. It is updated only
                // when the call returns normally.
                int iContrastness;
                ConfigDll6619Sdk.GetContrastness6619(&iContrastness);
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
                // GDefault is zeroed before the call, so CompensateValue becomes 0 if the SDK
                // leaves it unwritten. GetGammaParam runs only after CompensateValue is set. If it
                // throws, the method logs and returns 0, yet CompensateValue already holds the new
                // value.
                GDefault = 0;
                ConfigDll6619Sdk.GetDefaultDeltaK9929(&GDefault);
                CompensateValue = GDefault;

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
                // The three column-elimination outputs map in order to ColEliminateUpPointOne, Two
                // and Three. They are assigned only after the SDK returns, so a throwing call
                // changes none of them.
                int iEliminateOne;
                int iEliminateTwo;
                int iEliminateThree;
                ConfigDll6619Sdk.GetMCup(&iEliminateOne, &iEliminateTwo, &iEliminateThree);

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
                // The SDK's column banking time is stored in LineCharge. That is the only property
                // this output reaches.
                int iColBankingTime;
                ConfigDll6619Sdk.GetColBankingTime(&iColBankingTime);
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
                // Unlike the other list readers, this buffer holds doubles and has a fixed length
                // of 7. The SDK reports no count, so all 7 slots are always appended.
                if (LineDutyCycleList != null && LineDutyCycleList.Count > 0)
                {
                    LineDutyCycleList.Clear();
                }

                int iDutyValue;
                double[] iArrayTemp = new double[7];

                fixed (double* p = &iArrayTemp[0])
                {
                    ConfigDll6619Sdk.GetRowDutyRation(p, &iDutyValue);
                }

                for (int i = 0; i < 7; i++)
                {
                    LineDutyCycleList.Add(iArrayTemp[i]);
                }

                // LineDutyCycle takes the SDK's separate int output as is; it is not looked up in
                // the list just filled.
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
                // FixValue takes the int output unchanged. ROScale is the double output rounded to
                // two decimals with Math.Round, so 1.2468 becomes 1.25.
                int iFixValue;
                double dValue;

                ConfigDll6619Sdk.GetFixValue(&iFixValue, &dValue);

                FixValue = iFixValue;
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
            // The four start-scan outputs map in order to StartScanOne through StartScanFour. This
            // reader is private, so only members of this class can call it.
            try
            {
                int iStartScanOne;
                int iStartScanTwo;
                int iStartScanThree;
                int iStartScanFour;
                ConfigDll6619Sdk.GetStartScan(&iStartScanOne, &iStartScanTwo, &iStartScanThree, &iStartScanFour);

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
                // MinWidth receives the SDK's minimum pulse width as an int, and only when the
                // call returns normally.
                int iMinWidth;
                ConfigDll6619Sdk.GetMinPulse(&iMinWidth);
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
                // strChipName is the key checked against SDKRelation.SetError1st and SetError2nd
                // below. For ChipType values above 255 the full name from ModuleChipTypeHelper is
                // used. For 255 or less only the segment after the first underscore is kept, so a
                // name of the form A_B_C yields B.
                string strChipName = "";
                if ((int)this.ChipType > 255)
                {

                    strChipName = ModuleChipTypeHelper.GetChipName(this.ChipType);
                }
                else
                {
                    strChipName = ModuleChipTypeHelper.GetChipName(this.ChipType).Split('_')[1];
                }


                // GetError is called once per color with channel 0, 1 and 2, and the outputs are
                // stored as red, green and blue. Each call fills start, exposure, interval and
                // end.
                ConfigDll6619Sdk.GetError(0, &dRedStart, &dRedExposure, &dRedInterval, &dRedEnd);

                double dGreenStart;
                double dGreenExposure;
                double dGreenInterval;
                double dGreenEnd;
                ConfigDll6619Sdk.GetError(1, &dGreenStart, &dGreenExposure, &dGreenInterval, &dGreenEnd);

                double dBlueStart;
                double dBlueExposure;
                double dBlueInterval;
                double dBlueEnd;
                ConfigDll6619Sdk.GetError(2, &dBlueStart, &dBlueExposure, &dBlueInterval, &dBlueEnd);

                // SetError1st chips use a five-slot layout: slot Two holds end, slot Four holds
                // start, slot Five holds interval, and slots One and Three are zero. Exposure is
                // not stored in this layout.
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
                    // SetError2nd chips put start, interval and exposure in slots One to Three and
                    // zero slots Four and Five. End is not stored in this layout.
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
                    // All other chips put start, end and exposure in slots One to Three and zero
                    // slots Four and Five. Every branch assigns all fifteen properties, so no
                    // value from an earlier chip type survives.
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
                ConfigDll6619Sdk.GetRowBankingMode(&iRowBankingModeOne, &iRowBankingModeTwo, &iRowBankingModeThree);

                // The row banking outputs map in order to RowEliminateModeOne, Two and Three. None
                // of them change if the SDK call throws.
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
            // Returns the SDK's own status code and stores its output in ShadowZone. After a
            // logged exception it returns 1 and ShadowZone keeps its old value.
            int iShadowZone;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetColBankingWaitingTime(&iShadowZone);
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
        /// Reads the column release time into ShadowThree and returns the SDK status, or 1 after a
        /// logged exception. iTmp is zeroed first, so ShadowThree becomes 0 if the SDK leaves the
        /// output unwritten.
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
                iReturn = ConfigDll6619Sdk.GetColReleaseTime(&iTmp);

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
                // SystemClock takes the SDK output, which is zeroed beforehand as in the previous
                // method. The return value is the SDK status, with 1 used after a caught
                // exception.
                iTempValue = 0;
                iRetValue = ConfigDll6619Sdk.GetSystemClock6619(&iTempValue);
                SystemClock = iTempValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetSystemClock6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// Reads the gamma start point into GammaStartValue and returns the SDK status. The
        /// fallback after a logged exception is 1.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetGammaStart6619Self()
        {
            int iGammaStartValue;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetGammaStart6619(&iGammaStartValue);
                GammaStartValue = iGammaStartValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaStart6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// GetGammaDefaultClockSelf also calls this method and ignores its status. GammaMaxValue is
        /// updated only when the SDK call returns normally.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetGammaMax6619Self()
        {
            int iGammaMaxValue;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetGammaMax6619(&iGammaMaxValue);
                GammaMaxValue = iGammaMaxValue;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaMax6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// Stores the field frequency in FriedFreuquance and passes back the SDK status, or 1 after
        /// a caught exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetFieldFrequence6619Self()
        {
            int iFriedFreuquance;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetFieldFrequence6619(&iFriedFreuquance);
                FriedFreuquance = iFriedFreuquance;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetFieldFrequence6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// The SDK's scan count is stored in ScanType. The return value is the SDK status, or 1
        /// after a caught exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetScanNum6619Self()
        {
            int iScanType;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetScanNum6619(&iScanType);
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
            // Reads the dry joint count into DryJointNum. SetDryJointNum below is its write
            // counterpart and writes the same property.
            int iDryJointNum;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetDryJointNum(&iDryJointNum);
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
                // DryJointNum is updated before the SDK call. The property therefore holds ntemp
                // even when the SDK's SetDryJointNum throws and 1 is returned.
                DryJointNum = ntemp;
                iRetValue = ConfigDll6619Sdk.SetDryJointNum(ntemp);

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetDryJointNum", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// Reads the shift length into ShiftLenth, replacing the fixed 600 that GetDefaultICNum
        /// sets. It returns the SDK status, or 1 after a logged exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetShiftLen6619Self()
        {
            int iShiftLenth;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetShiftLen6619(&iShiftLenth);
                ShiftLenth = iShiftLenth;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetShiftLen6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// Stores the SDK clock phase in ClockPhase and returns the status code, or 1 after a
        /// logged exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetClockPhase6619Self()
        {
            int iDefault;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetClockPhase6619(&iDefault);
                ClockPhase = iDefault;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetClockPhase6619Self", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// The OE low level here and the OE high level in the next method are read separately. Each
        /// has its own SDK status and a fallback of 1.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetOELoLevelSelf()
        {
            int iLowValue;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetOELoLevel(&iLowValue);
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
                iRetValue = ConfigDll6619Sdk.GetOEHiLevel(&iHighValue);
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
        /// 读取SDK值--最大亮度
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetBrightBFSelf()
        {
            // MaxBrightness comes from the single-value GetBrightBF. GetBrightBFNewSelf below
            // writes the same property from the red output of its three-value call, so whichever
            // runs last wins.
            int iMaxBrightness;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetBrightBF(&iMaxBrightness);
                MaxBrightness = iMaxBrightness;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetBrightBFSelf", exception, ErrLevel.Error, PathEnum.SystemException);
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
                // Of the three target brightness outputs, only the R value is copied into
                // MaxBrightness.
                iRetValue = ConfigDll6619Sdk.GetBrightBFNew(&iMaxBrightnessR, &iMaxBrightnessG, &iMaxBrightnessB);
                MaxBrightness = iMaxBrightnessR;

                return iRetValue;
            }
            catch (Exception exception)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetBrightBFNewSelf", exception, ErrLevel.Error, PathEnum.SystemException);
            }
            return 1;
        }

        /// <summary>
        /// GammaShift receives the gamma step from the SDK. The return value is the SDK status, or
        /// 1 after a caught exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetGammaStep6619Self()
        {
            int iGammaShift;
            int iRetValue;
            try
            {
                iRetValue = ConfigDll6619Sdk.GetGammaStep6619(&iGammaShift);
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
                // The column blanking status is stored in SelectRowSwitch.
                // GetColBlankingStatusNewSelf fills the same property with its red output.
                iRetValue = ConfigDll6619Sdk.GetColBlankingStatus6619(&iSelectRowSwitch);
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
            int iSelectRowSwitch;
            int iSelectRowSwitchG;
            int iSelectRowSwitchB;
            int iRetValue;
            try
            {
                // The three-channel outputs fill SelectRowSwitch, SelectRowSwitchG and
                // SelectRowSwitchB in order. The return value is the SDK status, or 1 after a
                // logged exception.
                iRetValue = ConfigDll6619Sdk.GetColBlankingStatusNew(&iSelectRowSwitch, &iSelectRowSwitchG, &iSelectRowSwitchB);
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

        /// <summary>
        /// Reads the first-line value for each color into FirstLineRed, FirstLineGreen and
        /// FirstLineBlue. All three are assigned only after the SDK returns.
        /// </summary>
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
                iRetValue = ConfigDll6619Sdk.GetFirstLine9929(&iFirstLineRed, &iFirstLineGreen, &iFirstLineBlue);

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
                // This is a two-step read: GetBitsSubFrameNum gives the table dimensions, then
                // GetParaTable fills a buffer sized from them, so this call must come first.
                ConfigDll6619Sdk.GetBitsSubFrameNum(&iBitsNum, &iSubFrameNum, &iFactor);

                BitsNum = iBitsNum;
                SubFrameNum = iSubFrameNum;
                Factor = iFactor;
                // The buffer holds iBitsNum * iSubFrameNum * 2 bytes, so 8 bits and 4 subframes
                // give 64 bytes. If either dimension is 0 the array is empty and &temp[0] throws
                // IndexOutOfRangeException, which is logged. In that case BitsNum, SubFrameNum and
                // Factor are already updated, but OEData keeps its old table.
                byte[] temp = new byte[iBitsNum * iSubFrameNum * 2];

                fixed (byte* p = &temp[0])
                {
                    ConfigDll6619Sdk.GetParaTable(p);
                }

                // OEData is replaced by the new array only after the SDK has filled it.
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
                // Select32Port stores the SDK's 32-port selection. The return value is the SDK
                // status, or 1 after a logged exception.
                iRetValue = ConfigDll6619Sdk.Get32Port(&iSelect32Port);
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
                iRetValue = ConfigDll6619Sdk.GetControlInfor(&iPositiveScan1, &iPositiveScan2, &iNegetiveScan, &iControlPositiveScan);
                // PositiveScan is the sum of the two positive scan outputs, so 3 and 5 give 8.
                // NegetiveScan takes its output unchanged.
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
                // HighFrequenceStatus takes the SDK's high/low frequency status as read. The
                // return value is the SDK status, or 1 after a logged exception.
                iRetValue = ConfigDll6619Sdk.GetHighFrequenceStatus(&iHighFrenceStatus);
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
                // The three outputs map in order to ColUpVoltageOne, Two and Three. The return
                // value is the SDK status, or 1 after a logged exception, in which case none of
                // the three change.
                iRetValue = ConfigDll6619Sdk.GetBlSel(&iColUpPosPointOne, &iColUpPosPointTwo, &iColUpPosPointThree);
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
    }
}
