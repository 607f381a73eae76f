/*
 * Reads chip parameters from the native ConfigDll6619Sdk layer into the properties of
 * ChipLSExtendProperty, and pushes a few values back to it. Most getters pass the addresses of
 * stack locals to a native call and copy the outputs into properties. The int getters return the
 * native status, or 1 after logging an exception through LogHelper, while the void and bool ones
 * report no status. The setters store the new value first, call the matching native setter, then
 * call other getters so dependent properties follow the change. The
 * HandleProcessCorruptedStateExceptions and SecurityCritical attributes let each catch block
 * receive corrupted-state exceptions such as access violations raised inside the native code, on
 * runtimes that honour them, so these are logged like any other exception.
 */
using System;
using System.Text;
using Common.Log;
using ChipCommon.Native;
using Nova.DMLayer.Common;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;  

namespace ChipCommon.Model.LSExtend
{   
    public partial class ChipLSExtendProperty
    {
        #region 9908芯片参数

        #region 2018-04-26联机时得到当前芯片的参数
        //9908增加属性
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetSelVdsSelf()
        {
            // The three locals are written only by the native call. C# treats a local as
            // definitely assigned once its address is taken, so no initial value is needed. All
            // three outputs are copied into the CurrentThresholdVoltate properties whatever status
            // the call returns.
            int one, two, three;
            try
            {
                int returnValue = ConfigDll6619Sdk.GetSelVds(&one, &two, &three);
                CurrentThresholdVoltateOne = one;
                CurrentThresholdVoltateTwo = two;
                CurrentThresholdVoltateThree = three;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetSelVdsSelf", ex);
            }
            // This is reached only when the native call throws. The exception has already been
            // logged, and 1 is returned in place of a native status. The same fallback ends every
            // int getter below.
            return 1;
        }
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetIgesSelf()
        {
            int one, two, three;
            try
            {
                // Same pattern as GetSelVdsSelf. The first, second and third outputs land in
                // ColUpDriveOne, Two and Three, even when the returned status is nonzero.
                int returnValue = ConfigDll6619Sdk.GetIges(&one, &two, &three);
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
                // The three outputs go to ModePinControlOne to Three in slot order, whatever the
                // returned status.
                int returnValue = ConfigDll6619Sdk.GetMPad(&one, &two, &three);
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
                // The native call fills an RGBSEQ value, and RGBSeq keeps it as an int through a
                // cast.
                int returnValue = ConfigDll6619Sdk.GetRGBSeq9929(&rgb);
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
                // The outputs go in slot order to RowDownVoltagePointOne to Three.
                // GetRowPullVoltageCutSelf below fills the clamp-point trio the same way.
                int returnValue = ConfigDll6619Sdk.GetRowPullVoltage(&one, &two, &three);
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
                int returnValue = ConfigDll6619Sdk.GetRowPullVoltageCut(&one, &two, &three);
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
                // The locals are passed in the order two, three, one, four and are read back in
                // that same order. So the first native output still goes to StartColorOne, the
                // second to StartColorTwo, the third to StartColorThree and the fourth to
                // StartColorFour; only the local names are shuffled.
                int returnValue = ConfigDll6619Sdk.GetStartColor(&two, &three, &one, &four);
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
                // Single-output getter: the value is stored unchanged in Mode9739. GetRowModeSelf,
                // GetRowPhaseSelf and GetRowJiangPingSelf follow the same shape for their own
                // properties.
                int returnValue = ConfigDll6619Sdk.Get9739Mode(&mode);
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
                int returnValue = ConfigDll6619Sdk.GetRowMode(&rowModeValue);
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
                // The list is emptied before refilling. After a successful call it therefore holds
                // exactly the seven values from the native buffer, and if the native call throws,
                // the list stays cleared.
                if (DutyRationList != null && DutyRationList.Count > 0)
                {
                    DutyRationList.Clear();
                }
                int dutyRation;
                // The native side writes into a seven-element double buffer. The fixed statement
                // pins the array so the garbage collector cannot move it while the pointer is in
                // use, and the pin ends with the block.
                double[] templist = new double[7];
                fixed (double* p = &templist[0])
                {
                    ConfigDll6619Sdk.GetDutyRation(p, &dutyRation);
                }
                for (int i = 0; i < 7; i++)
                {
                    DutyRationList.Add(templist[i]);
                }
                // The duty value just read is passed straight back to SetDutyRation before it is
                // stored in DutyRation, and the status of that call is not checked.
                ConfigDll6619Sdk.SetDutyRation(dutyRation);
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
                int returnValue = ConfigDll6619Sdk.GetRowPhase(&rowPhaseValue);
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
                int returnValue = ConfigDll6619Sdk.GetRowJiangPing(&jiangPing);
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
                // A null or empty name sends a null pointer and 0 to the native call, ignoring
                // val. BankPreset below still takes val in that case.
                if (string.IsNullOrEmpty(bankPreset))
                {
                    ConfigDll6619Sdk.SetPreSet9929(null, 0);
                }
                else
                {
                    byte[] byteArray;
                    // The name goes through gb2312 into a char array so it can be pinned, and the
                    // array ends with a terminating zero.
                    byteArray = Encoding.GetEncoding("gb2312").GetBytes(bankPreset);
                    char[] tempArray = Encoding.GetEncoding("gb2312").GetChars(byteArray);
                    Array.Resize(ref tempArray, tempArray.Length + 1);
                    fixed (char* p = &tempArray[0])
                    {
                        ConfigDll6619Sdk.SetPreSet9929(p, val);
                    }
                }
                // The properties are updated only after the native call returns without throwing.
                // An exception skips both them and the refresh sequence.
                BankPreset = val;
                BankPresetStr = bankPreset;

                // After the preset changes, thirteen getters run one after another so the
                // properties they fill reflect the new preset. None of their return values is
                // checked, so a failing status from one does not stop the next.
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
                // The single output is stored in LineOutPutDalay regardless of the returned
                // status.
                int returnValue = ConfigDll6619Sdk.GetRowOEDelay(&rowOedelay);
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
                // The three outputs go in slot order to ShadowZeroVal0, ShadowZeroVal1 and
                // ShadowZeroVal2.
                int returnValue = ConfigDll6619Sdk.Get9930SetValue(&one, &two, &three);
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
                int returnValue = ConfigDll6619Sdk.GetPCBVersion(&pcbVersion);
                // Convert.ToBoolean maps any nonzero value to true, so a value of 2 or -1 also
                // sets IsNewPcbVersion. GetLowPowerSelf, by contrast, needs a value above zero.
                IsNewPcbVersion = Convert.ToBoolean(pcbVersion);
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetPCBVersionSelf", ex);
            }
            return 1;
        }
        #endregion
        #endregion

        #region 9937芯片参数
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetCustomGammaFlagSelf()
        {
            int custom;
            try
            {
                int returnValue = ConfigDll6619Sdk.GetCustomGammaFlag(&custom);
                // Same nonzero-is-true conversion as GetPCBVersionSelf: only 0 leaves
                // CustomGammaFlag false.
                CustomGammaFlag = Convert.ToBoolean(custom);
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetCustomGammaFlagSelf", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetIPVersionSelf()
        {
            int ipVersion;
            try
            {
                // The single output is stored in IPVersion as is.
                int returnValue = ConfigDll6619Sdk.GetIPVersion(&ipVersion);
                IPVersion = ipVersion;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetIPVersionSelf", ex);
            }
            return 1;
        }
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe bool GetRowReverseFlagSelf()
        {
            int rowReverseflag;
            try
            {
                // Starting at 0 makes the result false if the native call leaves the value
                // untouched. The native status is not returned, only whether the flag is positive,
                // so -1 gives false and 2 gives true.
                rowReverseflag = 0;
                ConfigDll6619Sdk.GetRowReverseFlag(&rowReverseflag);
                return (rowReverseflag > 0);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowReverseFlagSelf", ex);
            }
            // An exception is logged and reported as false, the same answer as a cleared flag.
            return false;
        }

        public void GetThreePara()
        {

            #region 获取刷新频率
            // Three refreshes run in order with no try block here. An exception escaping one of
            // them therefore skips the rest and reaches the caller.
            GetRefreshRateList6619Self();
            #endregion

            #region 获取高数值
            GetHighNumberListSelf();
            #endregion

            #region 获取启动刷新频率
            GetStarRefreshRateListSelf();
            #endregion
        }

        #region 其他参数
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetLowPowerSelf()
        {
            int lowPower;
            try
            {
                ConfigDll6619Sdk.GetLowPower(&lowPower);
                // Only values above zero count as low power, and the native status is ignored.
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
                // The outputs map in order to red, green and blue. The native status is discarded,
                // unlike in the int getters.
                ConfigDll6619Sdk.GetResistance(&rValue, &gValue, &bValue);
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
                // Same red, green, blue mapping as GetResistanceSelf, into the LowGrayFirstLine
                // properties.
                ConfigDll6619Sdk.GetLowFirstLine(&rValue, &gValue, &bValue);
                RedLowGrayFirstLine = rValue;
                GreenLowGrayFirstLine = gValue;
                BlueLowGrayFirstLine = bValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetLowFirstLineSelf", ex);
            }
        }
        //获取BSV电压
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void Get9936BSVBLSelf()
        {
            try
            {
                // one is set to 1 before the call and never read afterwards. Only the three colour
                // outputs are stored, in NoColUpVoltateR, G and B.
                int one = 1, rValue, gValue, bValue;
                ConfigDll6619Sdk.Get9936BSVBL(&one, &rValue, &gValue, &bValue);
                NoColUpVoltateR = rValue;
                NoColUpVoltateG = gValue;
                NoColUpVoltateB = bValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get9936BSVBLSelf", ex);
            }
        }

        #endregion
        #region 9931只有
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void GetRowOEParaSelf()
        {
            try
            {
                int switchVal, num, lab;
                ConfigDll6619Sdk.GetRowOEPara(&switchVal, &num, &lab);
                // Only exactly 1 turns LineNoiseCheck on; 0, 2 or any other value leaves it false.
                LineNoiseCheck = switchVal == 1;
                LineNoiseNum = num;
                LineNoiseLab = lab;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetRowOEParaSelf", ex);
            }
        }
        #endregion

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe void Get3DParaSelf()
        {
            try
            {
                int value3d, value3dMax;
                // Both outputs are stored as they come back: the current value in Value3D and the
                // limit in Value3DMax.
                ConfigDll6619Sdk.Get3DPara(&value3d, &value3dMax);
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
                // index and total start at 0, so an output the native code does not write is
                // stored as 0.
                int index = 0;
                int total = 0;
                ConfigDll6619Sdk.GetGrayIndex(&index, &total);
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
                // Same zero-start pattern as GetGrayIndexSelf, here for the leakage index and
                // total.
                int index = 0;
                int total = 0;
                ConfigDll6619Sdk.GetLeakageIndex(&index, &total);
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
                // Same zero-start pattern again, for the flash index and total.
                int index = 0;
                int total = 0;
                ConfigDll6619Sdk.GetFlashIndex(&index, &total);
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
                // The buffer holds 1025 chars while 1024 is passed as its size. num is used
                // afterwards as the count of meaningful bytes in the buffer.
                char[] chars = new char[1025];
                fixed (char* p = &chars[0])
                {
                    ConfigDll6619Sdk.GetPreSetList9929(p, 1024, &num);
                }
                // "other" is always the first entry, placed before any name from the device, so
                // device presets start at list index 1.
                BankPresetList.Add("other");
                // The char buffer is treated as raw bytes. Encoding.Unicode turns each char back
                // into two little-endian bytes, the first num bytes are kept, and they are decoded
                // as UTF-8. For example, num = 10 keeps the bytes of the first five chars.
                byte[] source = Encoding.Unicode.GetBytes(chars);
                byte[] bytes = new byte[num];
                Array.Copy(source, 0, bytes, 0, num);
                string strPresetList = Encoding.UTF8.GetString(bytes);
                // Names are separated by '$', and empty pieces, such as the one after a trailing
                // '$', are dropped. With "A$B$" the list becomes other, A, B.
                string[] strList = strPresetList.Split('$');
                foreach (string item in strList)
                {
                    if (item != null && item != "")
                    {
                        BankPresetList.Add(item);
                    }
                }

                // num is reused to receive the current preset number, which is then stored in
                // BankPreset.
                ConfigDll6619Sdk.GetPreSet9929(&num);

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
                // The single output is stored in BackMode; no status is reported to the caller.
                ConfigDll6619Sdk.GetBackMode(&bak);
                BackMode = bak;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetBackModeSelf", ex);
            }
        }


        #endregion
        #region 获取及设置参数

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateResistance(int rval, int gval, int bval)
        {
            try
            {
                // The properties take the new values before the native call, so they keep them
                // even if SetResistance returns a failing status or throws.
                RedResistance = rval;
                GreenResistance = gval;
                BlueResistance = bval;
                int returnValue = ConfigDll6619Sdk.SetResistance(rval, gval, bval);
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
        public int UpdateTotalLine(int val)
        {
            try
            {
                TotalNumber = val;
                // TotalNumber is already set at this point. GetDefaultDeltaK9929Self runs after
                // SetTotalLine whatever status that call returned.
                int returnValue = ConfigDll6619Sdk.SetTotalLine(val);
                #region 恢复默认，需要再运算其他的波形参数
                GetDefaultDeltaK9929Self();
                #endregion 恢复默认，需要再运算其他的波形参数
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateTotalLine", ex);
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
                // The total line count read back overwrites TotalNumber, the same property
                // UpdateTotalLine sets.
                ConfigDll6619Sdk.GetTotalLine(&num);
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
                // All five properties are stored before the native call, so they keep the new
                // values whatever it returns.
                IsClickDetection = detect;
                ModuleSwitch = moduleSwitch;
                RedOpenDetection = valR;
                GreenOpenDetection = valG;
                BlueOpenDetection = valB;
                int returnValue = ConfigDll6619Sdk.SetOpenDetectionNew(detect, moduleSwitch, valR, valG, valB);
                string chipNameStr = "";
                //是否是9928或9931
                
                if (ChipType > ModuleChipType.Unknown)
                {
                    chipNameStr = ModuleChipTypeHelper.GetChipName(ChipType);
                   
                }
                else
                {
                    chipNameStr = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                }

                // Only LS9931 and LS9928 run GetThreePara, GetGammaParam, GetDeltaKSelf and
                // GetBrightUtilization6619Self afterwards. Other chips get just the native call.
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
                // The five outputs map onto the same properties UpdateOpenDetectionNew writes, in
                // the same order.
                ConfigDll6619Sdk.GetOpenDetectionNew(&detect, &moduleSwitch, &valR, &valG, &valB);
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
                // After the 3D value is set, the delta-K result is read back into CompensateValue.
                // It starts at 0.0, and that is what gets stored if the native call leaves it
                // unwritten.
                int returnValue = ConfigDll6619Sdk.Set3DPara(nValue3D);
                double tempCompensateValue = 0.00;
                ConfigDll6619Sdk.GetDeltaK(&tempCompensateValue);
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
        public unsafe int Get3DValue(int value3d)
        {
            try
            {
                int partPointValue;
                // value3d is a parameter copy. The caller's argument is what the native code finds
                // in the first slot, and anything written there is lost when the method returns.
                // Only the second output is kept, both in Value3DMax and as the return value.
                ConfigDll6619Sdk.Get3DPara(&value3d, &partPointValue);
                Value3DMax = partPointValue;
                return partPointValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.Get3DValue", ex);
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
                // The outputs go in red, green, blue order to the PresentGain properties, and the
                // native status is not returned.
                ConfigDll6619Sdk.GetPreCurrent(&rValue, &gValue, &bValue);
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
        public int UpdateErrorBegin(int val)
        {
            try
            {
                // ErrorBegin is stored before the native call, and the two refreshes below run
                // whatever SetErrorBegin9929 returned.
                ErrorBegin = val;
                int returnValue = ConfigDll6619Sdk.SetErrorBegin9929(val);
                #region 刷新液晶检测试界面数据                
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                #endregion
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.UpdateErrorBegin", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int GetErrorBegin9929Self()
        {
            int val;
            try
            {
                // val is zeroed so ErrorBegin becomes 0 if the native call does not write it.
                val = 0;
                int returnValue = ConfigDll6619Sdk.GetErrorBegin9929(&val);
                ErrorBegin = val;
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.GetErrorBegin9929Self", ex);
            }
            return 1;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int SetCurGrayIndex(int curGrayIndex)
        {
            try
            {
                // No property is assigned here; only the native side receives the new index, and
                // GetGrayIndexSelf reads it back.
                int returnValue = 0;
                returnValue = ConfigDll6619Sdk.SetGrayIndex(curGrayIndex);
                #region 刷新液晶检测试界面数据
                // GetErrorSelf runs first, then GetDeltaKSelf, GetGammaParam and
                // GetBrightUtilization6619Self, each after the new index has been sent. Their
                // results do not change the returned status.
                GetErrorSelf();
                GetDeltaKSelf();
                GetGammaParam();
                GetBrightUtilization6619Self();
                #endregion
                return returnValue;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ChipLSExtendProperty.SetCurGrayIndex", ex);
            }
            return 1;
        }
        #endregion
    }
}
