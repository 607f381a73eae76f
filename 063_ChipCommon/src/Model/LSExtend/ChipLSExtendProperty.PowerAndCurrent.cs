/*
 * Reads and writes chip settings through the native ConfigDll6619Sdk calls, and mirrors each value
 * in a property of this partial class. The settings cover bit alignment, current gear, the RGB
 * currents, low-power mode, correction, gain values, channel count, power-on timing, send mode,
 * delays, dry joint, voltage clamp, bit mode, pass-through and gamma depth. Most setters store the
 * caller's value in the property before calling native code, so the property changes even when the
 * native call fails or throws. Most getters pass the address of a stack local, then copy the value
 * into the property. Exceptions are logged through LogHelper, and each method returns its own
 * fallback value, which may be 0, 1, null, false or the last native result.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using ChipCommon.Native;
using Common.Log;

namespace ChipCommon.Model.LSExtend
{
    public partial class ChipLSExtendProperty
    {
        /// <summary>
        /// 获取芯片是否18bit
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int Get18bitValue()
        {
            // HandleProcessCorruptedStateExceptions together with SecurityCritical lets this catch
            // receive corrupted-state exceptions, such as access violations raised inside the
            // native call, on .NET Framework; without them those exceptions would skip the catch
            // and end the process.
            try
            {
                int val = 0;
                // The native side writes the alignment flag through the pointer; val is a stack
                // local, so its address stays stable without a fixed block.
                int nRlt = ConfigDll6619Sdk.Get65535Align(&val);
                // Is18Bit is overwritten whatever nRlt reports, so it becomes 0 if the native call
                // returns without writing val.
                this.Is18Bit = val;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get18bitValue", ex);
                // On an exception Is18Bit keeps its previous value and the method returns 1.
                return 1;
            }
        }

        //功能：设定芯片是否18bit
        //参数：int val：串行数据锁存1：18bit；0：16bit
        //返回值：操作结果：0：失败；1：成功；
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int Set18bitValue(int val)
        {                        
            try
            {
                // The property is assigned before the native write, so it holds the new value even
                // if Set65535Align throws.
                Is18Bit = val;
                int nRlt = ConfigDll6619Sdk.Set65535Align(val);
                // Gamma parameters are read back right after the alignment change; only the
                // Set65535Align result is returned, not the result of this call.
                GetGammaParam();
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Set18bitValue", ex);
                return 0;
            }
        }

        //功能：设置芯片档位
        //参数：int val：档位 
        //返回值：操作结果：0：失败；1：成功；
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetGearCurrent(int val)
        {
            try
            {
                // The same store-then-write order as Set18bitValue: GearCurrent changes even when
                // the native call fails.
                GearCurrent = val;
                int nRlt = ConfigDll6619Sdk.SetGearCurrent(val);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetGearCurrent", ex);
                return 0;
            }
        }

        //功能：获取当前芯片红绿蓝三项电流
        //参数：double[]
        //返回值：操作结果：0：失败；1：成功；
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetCurrentMa(double[] valArr)
        {
            try
            {
                double fRed = 0;
                double fGreen = 0;
                double fBlue = 0;

                // The native call fills three locals; valArr is touched only after it returns.
                int nRlt = ConfigDll6619Sdk.GetCurrentMA(&fRed, &fGreen, &fBlue);
                // valArr needs at least three elements; a null or shorter array throws at this
                // point, after the native read, and the catch returns 0.
                valArr[0] = fRed;
                valArr[1] = fGreen;
                valArr[2] = fBlue;

                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCurrentMa", ex);
                return 0;
            }
        }

        //功能：获取芯片档位
        //返回值：操作结果
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetGearCurrent()
        {
            try
            {
                int val = 0;
                int nRlt = ConfigDll6619Sdk.GetGearCurrent(&val);
                // GearCurrent takes the read value whatever nRlt reports.
                GearCurrent = val;
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGearCurrent", ex);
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
                // A 32-entry buffer receives the per-port modes; only the overall mode is kept,
                // and the array is dropped when the method returns.
                int[] PortModeArray = new int[32];
                // LowPowerMode is updated from LowMode after the call whatever nRlt reports.
                int nRlt = ConfigDll6619Sdk.GetPortLowPower(&LowMode, PortModeArray);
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
                // LowPowerMode is stored before any native call, so it keeps val even if the
                // native calls throw.
                LowPowerMode = val;
                int[] PortModeArray = new int[32];
                int OldLowMode = 0;
                // The current per-port modes are read first so that SetPortLowPower receives them
                // unchanged and only the overall mode changes; the result of this read is ignored.
                ConfigDll6619Sdk.GetPortLowPower(&OldLowMode, PortModeArray);
                int nRlt = ConfigDll6619Sdk.SetPortLowPower(val, PortModeArray);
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
                // The native API takes an int flag, so true becomes 1 and false becomes 0.
                int nBool = flag ? 1 : 0;
                int nRlt = ConfigDll6619Sdk.SetCorrection(nBool);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCorrectionState", ex);
                return 1;
            }
        }

        /// <summary>
        /// 获取校正状态
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe bool GetCorrectionState()
        {
            try
            {
                int nBool = 0;
                // The native return value is ignored; the result depends only on what is written
                // into nBool.
                ConfigDll6619Sdk.GetCorrection(&nBool);
                // Only an exact 1 counts as enabled, so a value of 2 reads as false; the property
                // CorrectionState is not updated here.
                bool bRlt = nBool == 1;
                return bRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCorrectionState", ex);
                return false;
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
                // The native result is discarded and this method returns 0 on success and on an
                // exception alike.
                ConfigDll6619Sdk.GetEFUSE(&en, &val);
                this.GainEditVal = val;
                // Only en equal to 1 sets GainEditEn, so any other value clears it.
                this.GainEditEn = en == 1;
                return 0;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetEFUSE", ex);
                return 0;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetEFUSE(int nEn, int nVal)
        {
            try
            {
                this.GainEditVal = nVal;
                // GainEditEn becomes false for any nEn other than 1, while the raw nEn is still
                // passed on to the native call.
                this.GainEditEn = nEn == 1;
                int nRlt = ConfigDll6619Sdk.SetEFUSE(nEn, nVal);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetEFUSE", ex);
                return 0;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetCommonCurrents()
        {
            try
            {
                int en = 0, val = 0;
                // Same pattern as GetEFUSE, but it fills GainStepVal and GainStepEn; the return
                // value is always 0.
                ConfigDll6619Sdk.GetCommonCurrent(&en, &val);
                this.GainStepVal = val;
                this.GainStepEn = en == 1;
                return 0;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCommonCurrents", ex);
                return 0;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetCommonCurrents(int nEn,int nVal)
        {
            try
            {
                this.GainStepVal = nVal;
                // As in SetEFUSE, only nEn equal to 1 sets GainStepEn to true.
                this.GainStepEn = nEn == 1;
                int nRlt = ConfigDll6619Sdk.SetCommonCurrent(nEn, nVal);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCommonCurrents", ex);
                return 0;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe bool GetChannelNum()
        {
            try
            {
                int val = 0;
                // Unlike most getters here, this one updates no property; the caller receives only
                // the bool.
                ConfigDll6619Sdk.GetColsPerChip(&val);
                // A value of 1 maps to true, and any other value, or an exception, maps to false.
                bool bRlt = val == 1;
                return bRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetChannelNum", ex);
                return false;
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
                // The value goes straight to native code and no property stores it.
                int nRlt = ConfigDll6619Sdk.SetColsPerChip(value);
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
            // nRlt is declared outside the try so the catch can return it; if the native call
            // throws, it still holds 0.
            int nRlt = 0;
            try
            {
                // All three properties are set before the native write.
                this.PowerOnTimeA = vala;
                this.PowerOnTimeB = valb;
                this.PowerOnTimeC = valc;
                nRlt = ConfigDll6619Sdk.SetPowerOnTime(vala, valb, valc);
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
                // If an exception occurs after this call returns, the catch returns the native
                // result rather than a fixed fallback value.
                nRlt = ConfigDll6619Sdk.GetPowerOnTime(&vala, &valb, &valc);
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
                // PowerOnCycle keeps val even if SetPowerOnCycle throws, and the catch then
                // returns 0.
                this.PowerOnCycle = val;
                nRlt = ConfigDll6619Sdk.SetPowerOnCycle(val);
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
                nRlt = ConfigDll6619Sdk.GetPowerOnCycle(&val);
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
                // The bool is stored in ModuleSwitch as 1 or 0, and the same int goes to the
                // native call.
                this.ModuleSwitch = val ? 1 : 0;
                nRlt = ConfigDll6619Sdk.SetSendMode(val ? 1 : 0);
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
                nRlt = ConfigDll6619Sdk.GetSendMode(&val);
                // ModuleSwitch takes the raw native value, which may be any int, not only 0 or 1.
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
        public int SetPowerOnDelays(int nValG, int nValB)
        {
            int nRlt = 0;
            try
            {
                // The first argument goes to PowerLazy1 and the second to PowerLazy2, in the same
                // order used by GetPowerOnDelays.
                this.PowerLazy1 = nValG;
                this.PowerLazy2 = nValB;
                nRlt = ConfigDll6619Sdk.SetPowerOnDelay(nValG, nValB);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetPowerOnDelays", ex);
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
                nRlt = ConfigDll6619Sdk.GetPowerOnDelay(&val, &val2);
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
                // Both properties are assigned before the native write.
                nRlt = ConfigDll6619Sdk.SetDryJoint(enable, level);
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
                nRlt = ConfigDll6619Sdk.GetDryJoint(&val, &val2);
                // The native call writes the enable value first and the level second, matching the
                // argument order of SetDryJoint.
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

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe califor9937[] LS9937TransDataV2(int width, int height, calidata[] incali, ref calitbl outcalitbl, int mode)
        {
            try
            {
                // The output array has the same length as the input. An empty incali makes
                // &incali[0] throw, and the catch returns null; a null incali also ends in null.
                califor9937[] outCalifor = new califor9937[incali.Length];
                // Both arrays are pinned so the garbage collector cannot move them while native
                // code reads from pInCali and writes to pOutCalifor.
                fixed (calidata* pInCali = &incali[0])
                fixed (califor9937* pOutCalifor = &outCalifor[0])
                {
                    // The native transform also uses the per-color currents and the three
                    // correction dispersion and calibration parameters held in this object, and it
                    // writes outcalitbl through the ref.
                    ConfigDll6619Sdk.LS9937TransDataV2(width, height, this.CurrentRed, this.CurrentGreen, this.CurrentBlue, pInCali, pOutCalifor, ref outcalitbl, this.CorrectionDispersionOne, this.CorrectionDispersionTwo, this.CorrectionDispersionThree, this.CalibrationcorrectionparametersOne, this.CalibrationcorrectionparametersTwo, this.CalibrationcorrectionparametersThree, mode);
                }
                // The native result code is not checked; the filled array is returned whatever the
                // call reported.
                return outCalifor;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.LS9937TransDataV2", ex);
                return null; 
            }
        }

        /// <summary>
        /// 设置电压钳位
        /// </summary>
        public void SetCutVol(int Val,bool Valen)
        {
            try
            {
                // Both properties are set first; native code receives the enable flag as 1 or 0
                // before the value, the reverse of this method's parameter order.
                this.VoltageClamp = Val;
                this.VoltageClampEn = Valen;
                ConfigDll6619Sdk.SetCutVol(Valen?1:0, Val);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCutVol", ex);
            }
        }
        
        /// <summary>
        /// 获取电压钳位
        /// </summary>
        public unsafe void GetCutVol()
        {
            try
            {
                int val = 0;
                int ischoice = 0;
                // The native call writes the enable flag first and the clamp value second.
                ConfigDll6619Sdk.GetCutVol(&ischoice, &val); 
                this.VoltageClamp = val;
                // Only 1 enables the clamp; any other value clears VoltageClampEn.
                this.VoltageClampEn = ischoice == 1;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCutVol", ex);
            }
        }
        
        public void Set9001Hbit(int Val)
        {
            try
            {
                // DisplayBitMode changes before the native write, and failures are only logged,
                // because the method returns nothing.
                this.DisplayBitMode = Val;
                ConfigDll6619Sdk.Set9001HBitMode(Val);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Set9001Hbit", ex);
            }
        }
        
        public unsafe void Get9001Hbit()
        {
            try
            {
                int val = 0;
                ConfigDll6619Sdk.Get9001HBitMode(&val);
                // DisplayBitMode takes the native value without range checks.
                this.DisplayBitMode = val;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get9001Hbit", ex);
            }
        }

        /// <summary>
        /// 更新是否开启“16-16bit模式”
        /// </summary>
        public unsafe int UpdatePassThrough(bool val)
        {
            // 根据用户选项，设置模式
            int passthrough = 0;
            // There is no try/catch in this method, so native exceptions go to the caller.
            if (val) { 
                passthrough = 1;
            }
            // 用户选项的值给属性变量
            this.PassThroughMode = passthrough;

            // The new mode is written before the gamma maximum is read, so GammaMaxValue reflects
            // the mode just set.
            int nRlt = ConfigDll6619Sdk.Set16to16Mode(passthrough);

            int gammaMaxValue;
            // gammaMaxValue has no initial value; C# accepts this because its address is passed,
            // so the native call must write it.
            ConfigDll6619Sdk.GetGammaMax6619(&gammaMaxValue);
            this.GammaMaxValue = gammaMaxValue;

            // Only the Set16to16Mode result is returned; the GetGammaMax6619 result is ignored.
            return nRlt;
        }

        public unsafe int GetGrayDepth(int gammaStepValue)
        {
            int isGammaSeries = 0;
            try
            {
                 // The native return code is dropped; the method returns the value written into
                 // isGammaSeries.
                 ConfigDll6619Sdk.GetGammaSeries(gammaStepValue, &isGammaSeries);
                 return isGammaSeries;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetGrayDepth", ex);
                // isGammaSeries starts at 0, so an exception thrown before the native write
                // returns 0.
                return isGammaSeries;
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
                // ntemp has no initial value and relies on the native call to write it through the
                // pointer.
                int ntemp;
                int nRlt = ConfigDll6619Sdk.GetNoSkipPointsSwitch(&ntemp);
                // NoSkipPointsSwitch takes the value whatever nRlt reports.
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
                // NoSkipPointsSwitch is stored before the native write, and the catch returns 1.
                this.NoSkipPointsSwitch = ntemp;
                int nRlt = ConfigDll6619Sdk.SetNoSkipPointsSwitch(ntemp);
                return nRlt;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetNoSkipPointsSwitch", ex);
                return 1;
            }
        }
    }
    
    
}
