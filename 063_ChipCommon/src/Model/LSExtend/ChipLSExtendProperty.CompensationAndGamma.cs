/*
 * Bridges ChipLSExtendProperty's cached properties to the native ConfigDll6619Sdk calls for
 * leakage, compensation, register groups, pad layout and gamma settings. Setters pass values
 * straight through, some caching them in properties first. Getters hand pointers to locals to the
 * native layer and copy the results into properties, usually cut to a byte. For gamma,
 * GetDefaultClock or GetGammaDefaultClock cache GammaMaxValue, and GetGammaTable and GetGamaTable
 * then build a table natively, convert it with GetGammaTable9935 into little-endian byte pairs and
 * store it in GammaTable; WriteGammaTable saves such bytes to disk. Most methods wrap their native
 * calls in try/catch under HandleProcessCorruptedStateExceptions, which on .NET Framework lets
 * even access violations from native code be caught, logged through LogHelper and turned into a
 * fallback result such as 1, 0, false or null.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Security;
using ChipCommon.Native;
using Common.Log;

namespace ChipCommon.Model.LSExtend
{
    /// <summary>
    /// 序立显屏独有的一些属性
    /// </summary>
    public partial class ChipLSExtendProperty
    {
        #region Method

        /// <summary>
        /// 设置漏电Index获取相关参数
        /// </summary>
        /// <param name="curSelectIndex">漏电Index</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public int SetCurLeakageIndex(int curSelectIndex)
        {
            // Sends the leakage index to the native layer first and calls the eight Get…Self
            // readers below only after it returns 0, in a fixed order; a non-zero native code is
            // returned at once and none of them run. An exception is logged and reported as 1, so
            // callers must treat any non-zero result as failure.
            try
            {
                int res = 0;
                res = ConfigDll6619Sdk.SetLeakageIndex(curSelectIndex);
                if (res != 0)
                {
                    return res;
                }
                // These run one after another inside the same try, so an exception in any of them
                // skips the rest, and the method returns 1 even though the index was already set
                // natively.
                GetBlSelSelf();
                GetMCupSelf();
                GetColBankingTimeSelf();
                GetRowPullVoltageSelf();
                GetRowPullVoltageCutSelf();
                GetRowBankingModeSelf();
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return res;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCurLeakageIndex", ex);
                return 1;
            }
        }

        public unsafe void Get9931AddBrightModeSelf()
        {
            // No try/catch here, unlike most methods in this file, so an exception from the native
            // call reaches the caller and BrightMode keeps its old value; otherwise BrightMode
            // gets whatever the native call left in nValue.
            int nValue;
            ConfigDll6619Sdk.Get9931AddBrightMode(&nValue);
            BrightMode = nValue;
        }

        /// <summary>
        /// flicker
        /// </summary>
        /// <param name="ntemp"></param>
        public void SetShowFlicker(int ntemp)
        {
            // The native call comes before the cache update, so if it throws Flicker keeps its
            // previous value; there is no try/catch, so the exception goes to the caller.
            ConfigDll6619Sdk.SetShowFlicker(ntemp);
            Flicker = ntemp;
        }

        /// <summary>
        /// flicker
        /// </summary>
        public unsafe void GetShowFlicker()
        {
            int nshow;
            // Overwrites Flicker with whatever the native call writes into nshow, replacing any
            // value cached by SetShowFlicker; unguarded like the setter.
            ConfigDll6619Sdk.GetShowFlicker(&nshow);
            Flicker = nshow;
        }

        /// <summary>
        /// 读取双CLK分屏模式
        /// </summary>
        public unsafe void GetDoubleClkSelf()
        {
            int nDoubleClk;
            // Unguarded as well: an exception propagates and DoubleClk is left unchanged.
            ConfigDll6619Sdk.GetDoubleClk(&nDoubleClk);
            DoubleClk = nDoubleClk;
        }


        /// <summary>
        /// 设置Pad连续方式
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void SetUnICcount()
        {
            try
            {
                // The IC count and unit count are sent before the pad list is built, so they reach
                // the native layer even if building or sending the list fails afterwards.
                ConfigDll6619Sdk.SetICNum9961(UnitIcCount);
                ConfigDll6619Sdk.SetUnitNum9961(ConnnectUnitCount);
                int unitono = UnitIcCount;
                int[] Jy = new int[unitono];
                // Each IC uses two consecutive ICNumberOrder entries, the first as tens and the
                // second as ones, each less 48; e.g. entries 49 and 50 give (49-48)*10 + (50-48) =
                // 12. ICNumberOrder must hold at least 2*UnitIcCount entries, otherwise the index
                // throws and the exception is only logged.
                for (int junit = 0; junit < unitono; junit++)
                {
                    Jy[junit] = ICNumberOrder[2 * junit + 1] - 48 + (ICNumberOrder[2 * junit] - 48) * 10;
                }
                // fixed pins Jy so the garbage collector can't move it while the native call reads
                // through the pointer; with UnitIcCount 0 the array is empty, &Jy[0] throws
                // IndexOutOfRangeException and the exception is only logged.
                fixed (int* buff = &Jy[0])
                {
                    // 设置9961Pad信息 原新增数据添加      
                    ConfigDll6619Sdk.SetPadInfor9961(buff, unitono);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetUnICcount", ex);
            }
        }

        /// <summary>
        /// 设置9961Pad信息 原新增数据添加
        /// </summary>
        /// <param name="nUnitIcCount"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public int SetNewICNum9961Self(int nUnitIcCount)
        {
            try
            {
                // Returns the native status directly and substitutes 1 only when the call throws,
                // so a native result of 1 and a thrown exception look the same to callers.
                return ConfigDll6619Sdk.SetICNum9961(nUnitIcCount);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetNewICNum9961Self", ex);
                return 1;
            }
        }

        /// <summary>
        /// 新增数据Icount读取
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetNewICNum9961Self()
        {
            try
            {
                int nIcount = 0;
                ConfigDll6619Sdk.GetICNum9961(&nIcount);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetNewICNum9961Self", ex);
            }
        }

        /// <summary>
        /// 拍照优化
        /// </summary>
        /// <param name="dVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetTakePicturesOptimization(int dVal)
        {
            try
            {
                // SetFixValue is always given 0 as its type argument here, while
                // GetTakePicturesOptimization reads back through GetFixValue, which reports the
                // type by pointer instead of taking it.
                int nType = 0;

                ConfigDll6619Sdk.SetFixValue(nType, dVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetTakePicturesOptimization", ex);
            }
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

                ConfigDll6619Sdk.GetFixValue(&nType, &dValue);
                // The double is converted to byte by truncating toward zero, e.g. 37.9 becomes 37.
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
                // The three properties are cached before the native call, so they hold the new
                // values even when SetDataPhase throws; GetTimeDivisionOpen fills
                // TimeDivisionOpenOne/Two/Three rather than these.
                this.RDataPhase = rVal;
                this.GDataPhase = gVal;
                this.BDataPhase = bVal;

                ConfigDll6619Sdk.SetDataPhase(rVal, gVal, bVal);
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

                // Each value is truncated to its low byte when stored, e.g. 300 becomes 44 (300 -
                // 256).
                ConfigDll6619Sdk.GetDataPhase(&nRdelay, &nGdelay, &nBdelay);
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
                // Nothing is cached locally; index selects which group is written, and
                // GetParamByIndex maps the same indexes back to properties.
                ConfigDll6619Sdk.Set9832VC(index, rVal, gVal, bVal);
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

                // All three outputs start at 0, so a value the native call leaves unwritten is
                // stored as 0.
                ConfigDll6619Sdk.Get9832VC(index, &pRVal, &pGVal, &pBVal);

                // Indexes 0 to 13 each map to one property triple; any other index still makes the
                // native call but stores nothing. Most cases keep only the low byte, e.g. 260
                // becomes 4, while cases 3 and 5 store the full int.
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
        /// 设置输出连接模式
        /// </summary>
        /// <param name="nCoutCon"></param>
        /// <param name="nLR"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetOutCon(int nCoutCon, int nLR)
        {
            try
            {
                // Passes both arguments straight through with no caching, so NCoutCon and NLR
                // change only through GetOutCon.
                ConfigDll6619Sdk.SetOutCon(nCoutCon, nLR);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetOutCon", ex);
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
                // Locals start at 0, so a value the native call leaves unwritten is stored as 0.
                ConfigDll6619Sdk.GetOutCon(&nMode, &nLR);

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
                // Makes the same native call and sets the same cached properties as
                // SetCalibrationcorrectionparameters; the cache is set first, so it keeps the new
                // values if SetPreCurrent throws.
                this.RedPresentGain = rVal;
                this.GreenPresentGain = gVal;
                this.BluePresentGain = bVal;

                ConfigDll6619Sdk.SetPreCurrent(rVal, gVal, bVal);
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

                // Reads through GetPreCurrent and truncates each value to its low byte;
                // GetCalibrationcorrectionparameters makes the same call but stores into different
                // properties.
                ConfigDll6619Sdk.GetPreCurrent(&nR, &nG, &nB);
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
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetCorrectionDispersion(float rVal, float gVal, float bVal, float r1Val, float g1Val, float b1Val)
        {
            try
            {
                // 色散（修正值）
                this.CorrectionDispersionOne = rVal;
                this.CorrectionDispersionTwo = gVal;
                this.CorrectionDispersionThree = bVal;

                // 校正修正值
                this.CalibrationcorrectionparametersOne = r1Val;
                this.CalibrationcorrectionparametersTwo = g1Val;
                this.CalibrationcorrectionparametersThree = b1Val;

                ConfigDll6619Sdk.LS9004SetCCPara(rVal, gVal, bVal, r1Val, g1Val, b1Val);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCorrectionDispersion", ex);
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

                // The six floats come back in one call: the first three fill the dispersion
                // properties and the last three the calibration properties, the same order
                // LS9004SetCCPara takes them in.
                ConfigDll6619Sdk.LS9004GetCCPara(&correctionDispersionRVal, &correctionDispersionGVal, &correctionDispersionBVal,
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

                // Same call as SetLowGrayColorCompensation, so both setters overwrite
                // RedPresentGain, GreenPresentGain and BluePresentGain.
                ConfigDll6619Sdk.SetPreCurrent(rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCalibrationcorrectionparameters", ex);
            }
        }

        /// <summary>
        /// 9004电流补偿
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe void GetCalibrationcorrectionparameters()
        {
            try
            {
                int nR = 0;
                int nG = 0;
                int nB = 0;

                ConfigDll6619Sdk.GetPreCurrent(&nR, &nG, &nB);
                // Each int is cut to its low byte before it is stored, e.g. 300 is stored as 44,
                // replacing any float read by GetCorrectionDispersion.
                this.CalibrationcorrectionparametersOne = (byte)nR;
                this.CalibrationcorrectionparametersTwo = (byte)nG;
                this.CalibrationcorrectionparametersThree = (byte)nB;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCalibrationcorrectionparameters", ex);
            }
        }

        /// <summary>
        /// 灰阶相关参数
        /// </summary>
        /// <param name="index"></param>
        /// <param name="val0"></param>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <param name="val3"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetParamAboutGray(int index, float val0, int val1, int val2, int val3)
        {
            try
            {
                // index is passed as both the first and second argument of SetError, followed by
                // the float and the three ints unchanged.
                ConfigDll6619Sdk.SetError(index, index, val0, val1, val2, val3);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetParamAboutGray", ex);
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

                // The four doubles start at 0.0, so outputs the native call leaves unwritten
                // become 0.
                ConfigDll6619Sdk.GetError(index, &value0, &value1, &value2, &value3);

                // Indexes 0, 1 and 2 each fill one set of three properties; any other index stores
                // nothing. value0 becomes a float, while value1 and value2 are truncated toward
                // zero into sbyte, e.g. -3.7 becomes -3.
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
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetColumnClampSwitch(int rVal, int gVal, int bVal)
        {
            try
            {
                // Passes the three values straight to Set9930SetValue without caching;
                // GetColumnClampSwitch reads them back through Get9930SetValue.
                ConfigDll6619Sdk.Set9930SetValue(rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetColumnClampSwitch", ex);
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

                // Each value is truncated to its low byte before it is stored.
                ConfigDll6619Sdk.Get9930SetValue(&nR, &nG, &nB);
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
        /// 设置列消隐模式
        /// </summary>
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetColumnBlankingMode(int rVal, int gVal, int bVal)
        {
            try
            {
                // No property is cached; GetColumnBlankingMode is the only method in this file
                // that fills ColumnBlankingModeOne/Two/Three.
                ConfigDll6619Sdk.SetColBlankingStatusNew(rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetColumnBlankingMode", ex);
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

                // Values are read as ints and stored as their low bytes, e.g. 257 becomes 1.
                ConfigDll6619Sdk.GetColBlankingStatusNew(&nR, &nG, &nB);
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
        /// 设置消隐电位
        /// </summary>
        /// <param name="rVal"></param>
        /// <param name="gVal"></param>
        /// <param name="bVal"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void SetLineBlankingPotential(int rVal, int gVal, int bVal)
        {
            try
            {
                // Passes all three values to SetRowPullVoltage without caching them.
                ConfigDll6619Sdk.SetRowPullVoltage(rVal, gVal, bVal);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetLineBlankingPotential", ex);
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
                
                // nR fills LineBlankingPotentialZero and nG fills LineBlankingPotentialOne, each
                // truncated to its low byte.
                ConfigDll6619Sdk.GetRowPullVoltage(&nR, &nG, &nB);

                this.LineBlankingPotentialZero = (byte)nR;
                this.LineBlankingPotentialOne = (byte)nG;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLineBlankingPotential", ex);
            }
        }

        /// <summary>
        /// Pad位置读取
        /// </summary>
        /// <param name="nIcCount">Ic数量</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe int[] GetPadInfor9961Self(int nIcCount)
        {
            // The array is allocated before the try, so a negative nIcCount throws
            // OverflowException to the caller. With nIcCount 0, &buff[0] throws inside the try,
            // the exception is logged and the empty array is returned; after any logged failure
            // the caller still gets the array, zero where nothing was written.
            int[] buff = new int[nIcCount];
            try
            {
                fixed (int* p_Jy = &buff[0])
                {
                    ConfigDll6619Sdk.GetPadInfor9961(p_Jy, nIcCount);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetPadInfor9961Self", ex);
            }
            return buff;
        }

        /// <summary>
        /// Pad位置设置
        /// </summary>
        /// <param name="buf">Pad信息</param>
        /// <param name="nIcCount">Ic数量</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe int SetPadInfor9961Self(int[] buf, int nIcCount)
        {
            try
            {
                // buf is pinned for the native call, and nIcCount is passed as given without
                // comparing it to buf.Length; a null or empty buf throws inside the try and yields
                // 1.
                fixed (int* p_Jy = &buf[0])
                {
                    // 设置9961Pad信息
                    return ConfigDll6619Sdk.SetPadInfor9961(p_Jy, nIcCount);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetPadInfor9961Self", ex);
                return 1;
            }
        }

        /// <summary>
        /// 获取是否逆序
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe bool GetReverseEnable()
        {
            try
            {
                // Any positive flag means reversed; 0, a negative value or an exception all give
                // false, so a failed read looks the same as not reversed.
                int nValue = 0;
                ConfigDll6619Sdk.GetRowReverseFlag(&nValue);
                if (nValue > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetReverseEnable", ex);
                return false;
            }
        }

        /// <summary>
        /// 读取lS屏的默认参数（时钟）
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public unsafe int GetDefaultClock()
        {
            try
            {
                int nValue = 0;
                int nGammaValue = 0;

                // Reads the default phase, then the gamma maximum, which is cached in
                // GammaMaxValue for GetGammaTable; only the phase is returned. If the first call
                // throws, GammaMaxValue keeps its old value and 0 is returned.
                ConfigDll6619Sdk.GetDefaultPhase9929(&nValue);
                ConfigDll6619Sdk.GetGammaMax6619(&nGammaValue);
                this.GammaMaxValue = nGammaValue;

                return nValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultClock", ex);
                return 0;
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

                // CompensateValue is stored before GetGammaParam runs, so if GetGammaParam throws
                // the method returns 0.0 even though CompensateValue was already updated.
                ConfigDll6619Sdk.GetDefaultDeltaK9929(&dValue);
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
                // The native builder writes into a buffer three times GammaBufferLen ints long.
                int[] gammaArray = new int[GammaBufferLen * 3];
                // A gamma outside 1.0 to 4.0 falls back to 2.8; the literal is a float, so the
                // double passed is the float closest to 2.8, not exactly 2.8. The zero-count
                // argument is fixed at 0 here, unlike in GetNewGammaTable.
                if (gamaValue < 1.0 || gamaValue > 4.0)    //默认
                {
                    gamaValue = 2.8f;
                }

                fixed (int* p_gammaArray = &gammaArray[0])
                {
                    ConfigDll6619Sdk.CreateGammaTable6619(gamaValue, minGama, step, maxGama, 0, p_gammaArray);
                }

                // Each int becomes two bytes, so mm holds GammaBufferLen*6 bytes. GammaTable is
                // reallocated to GammaBufferLen bytes whenever its length differs from mm's, and
                // then only the first GammaBufferLen bytes of mm, covering the first
                // GammaBufferLen/2 entries, are copied in. A null mm or null GammaTable throws
                // here and is only logged.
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
        /// 调用取得Gamma表
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void GetGammaTable()
        {
            try
            {
                // The upper bound treats MaxBrightness as a percentage of GammaMaxValue and
                // truncates, e.g. 4095 at 50 gives (int)2047.5 = 2047. In this file only
                // GetDefaultClock and GetGammaDefaultClock assign GammaMaxValue, so call one of
                // them first to have it read from the native layer.
                GetGamaTable(GammaValue, GammaStartValue, GammaShift, (int)(GammaMaxValue * MaxBrightness / 100.0f));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGammaTable", ex);
            }
        }

        /// <summary>
        /// 保存Gamma值到文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="gammaArray"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public void WriteGammaTable(string fileName, byte[] gammaArray, bool createNew)
        {
            try
            {
                // createNew creates the directory if needed and then creates or truncates the
                // file. Otherwise the bytes are appended; FileMode.Append creates a missing file
                // but not a missing directory, and the exception that follows is logged.
                // FileShare.None keeps other handles off the file while it is written.
                if (createNew)
                {
                    string path = Path.GetDirectoryName(fileName);
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    Debug.WriteLine("将创建gamma，路径：" + fileName);
                    using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        fs.Write(gammaArray, 0, gammaArray.Length);
                    }
                }
                else
                {
                    Debug.WriteLine("续写gamma，路径：" + fileName);
                    using (FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.None))
                    {
                        fs.Write(gammaArray, 0, gammaArray.Length);
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.WriteGammaTable", ex);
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
                // Each int becomes two little-endian bytes, low byte first, because i advances
                // twice per entry, once in the loop header and once in the body; e.g. 4660
                // (0x1234) gives 52 then 18. Bits above 16 are dropped, so 70000 gives 112 then
                // 17. A null input is logged and null is returned.
                byte[] res = new byte[gammaArray.Length * 2];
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
                // Uses the same range check and native builder as GetGamaTable, but passes
                // nZeroNum through and keeps the result as ints. Only the first GammaBufferLen of
                // the 3*GammaBufferLen entries are returned, and null comes back on any exception.
                int[] gammaArray = new int[GammaBufferLen * 3];
                if (dGammaPara < 1.0 || dGammaPara > 4.0)    //默认
                {
                    dGammaPara = 2.8f;
                }
                fixed (int* p_gammaArray = &gammaArray[0])
                {
                    ConfigDll6619Sdk.CreateGammaTable6619(dGammaPara, nStart, nStep, nMaxVal, nZeroNum, p_gammaArray);
                }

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

                // The three counts are cached before the table is fetched, so they are updated
                // even if the fetch below fails.
                ConfigDll6619Sdk.GetBitsSubFrameNum(&nBits, &nSubFrameNum, &nFactor);   // 取得结果
                BitsNum = nBits;
                SubFrameNum = nSubFrameNum;
                Factor = nFactor;

                // The table buffer is sized nBits*nSubFrameNum*2 bytes, e.g. 14 bits and 4
                // sub-frames give 112 bytes. If either count is 0 the array is empty, &bOEData[0]
                // throws and OEData keeps its old value.
                byte[] bOEData = new byte[nBits * nSubFrameNum * 2];
                fixed (byte* p_bOEData = &bOEData[0])
                {
                    ConfigDll6619Sdk.GetParaTable(p_bOEData);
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

                // out parameters must be assigned on every path, so they are zeroed before the
                // native call and again in the catch.
                nStart = 0;
                nStep = 0;
                // 记录梯度参数
                nValue = ConfigDll6619Sdk.GetDefaultGammaPara(&nGammaValue1, &nGammaValue2);
                nStart = nGammaValue1;
                nStep = nGammaValue2;

                ConfigDll6619Sdk.GetGammaMax6619(&nGammaValue1);
                // Cached for GetGammaTable, which scales it by MaxBrightness to get the table's
                // upper bound.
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
        #endregion
    }
}
