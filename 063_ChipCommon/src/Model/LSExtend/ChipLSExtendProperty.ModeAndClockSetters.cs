/*
 * Writes display-chip drive, timing and mode settings to the native ConfigDll6619Sdk and reads
 * dependent values back into this object's properties. A typical Update method stores its
 * arguments in properties, calls a native setter, then calls a fixed chain of Get...Self and
 * Get... methods so that derived values such as delta K, brightness utilization, gamma data, MCup
 * and the refresh lists follow the new setting. Some steps run only for chips whose name, built
 * from ChipType, appears in one of the SDKRelation name sets. The int-returning methods pass back
 * the native status, or 1 when an exception is caught and logged. The two attributes let those
 * catch blocks also see corrupted-state exceptions raised inside native calls.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;

namespace ChipCommon.Model.LSExtend
{
    public partial class ChipLSExtendProperty
    {
        #region ICS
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
            try
            {
                //set current threashold voltage 
                CurrentThresholdVoltateOne = valOne;
                CurrentThresholdVoltateTwo = valTwo;
                CurrentThresholdVoltateThree = valThree;
                // The three properties already hold the new values before SetSelVds runs, so they
                // keep them even when the native status is nonzero or the call throws.
                int nStatus = Native.ConfigDll6619Sdk.SetSelVds(valOne, valTwo, valThree);
                //字符串设置不依赖于LS里的相关值
                SetPreSet9929NoRelation();
                // After the preset string is resent, delta K and then brightness utilization are
                // read back. Every setter here that calls both GetDeltaKSelf and
                // GetBrightUtilization6619Self reads delta K first.
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateCurrentThresholdVoltate", ex);
                // Any caught exception, including a corrupted-state one from native code, is
                // logged and turned into status 1, so callers never see the exception itself.
                return 1;
            }
        }


        //6619只有该功能才使用记录的字符串
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private unsafe void SetPreSet9929NoRelation()
        {
            // The chip name is built the same way in several methods here. ChipType values above
            // 255 use the helper's name as it is; others keep only the segment after the first
            // underscore, so a name "X_Y_Z" gives "Y". A name with no underscore makes the [1]
            // index throw, and here that happens outside the inner try, so the exception reaches
            // the calling setter's catch.
            string chipName = "";
            if (ChipType > (Nova.DMLayer.Common.ModuleChipType)255)
            {
                chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType);
            }
            else
            {
                chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
            }
            // Only chips whose name is in SetColBlankingStatus6619 get the preset string. For any
            // other chip the method returns without calling native code.
            if (SDKRelation.SetColBlankingStatus6619.Contains(chipName))
            {
                try
                {
                    //字符串设置不依赖于LS里的相关值
                    if (string.IsNullOrEmpty(BankPresetStr))
                    {
                        // A null or empty BankPresetStr is sent as a null pointer. The second
                        // argument is 0 here, just as it is in the non-empty branch.
                        Native.ConfigDll6619Sdk.SetPreSet9929(null, 0);
                    }
                    else
                    {
                        // Encoding to GB2312 and decoding back leaves the char array holding only
                        // what that encoding can represent. Characters it can't encode come back
                        // as the encoding's fallback character, not as the original text.
                        Encoding gb = Encoding.GetEncoding("gb2312");
                        byte[] GbBytes = gb.GetBytes(BankPresetStr);
                        Char[] charArray = gb.GetChars(GbBytes);
                        // The array ends with a terminating zero. The pin lasts only for the call.
                        Array.Resize(ref charArray, charArray.Length + 1);
                        // Worked example: "AB" gives two chars, and the resize makes three.
                        // Array.Resize fills the new slot with '\0', so the pinned buffer reads as
                        // "AB" followed by a terminator.
                        fixed (char* ptore = &charArray[0])
                        {
                            Native.ConfigDll6619Sdk.SetPreSet9929(ptore, 0);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Failures in the encoding or in the native call are logged and swallowed, so
                    // each calling setter goes on to its own later refresh steps.
                    Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.SetPreSet9929NoRelation", ex);
                }
            }
        }

        /// <summary>
        /// 
        /// 11000                       11000                     0#(全关)
        /// 11。。。。。。          11。。。。。      1#(只开最后关)
        /// 11。。。。                 11。。。。         2#(只开最后两个关)
        /// 11。。                       11。。              3#(只开最后三个关)
        /// 11。                        11。                4#(只开最后四个关)
        /// 1                               1                    5#(全开)
        /// 
        /// </summary>
        /// <param name="valOne"></param>
        /// <param name="valTwo"></param>
        /// <param name="valThree"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateColUpDrive(int valOne, int valTwo, int valThree)
        {
            try
            {
                // The three drive levels are stored and then sent through SetIges. Unlike the
                // threshold setter, this method reads nothing back, so no derived property
                // changes.
                ColUpDriveOne = valOne;
                ColUpDriveTwo = valTwo;
                ColUpDriveThree = valThree;
                int nStatus = Native.ConfigDll6619Sdk.SetIges(valOne, valTwo, valThree);
                return nStatus;


            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateColUpDrive", ex);
                return 1;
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
                // The line charge is sent through SetColBankingTime. Only delta K and brightness
                // utilization are reread afterwards.
                int nStatus = Native.ConfigDll6619Sdk.SetColBankingTime(val);
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateLineCharge", ex);
                return 1;
            }
        }

        /// <summary>
        /// /0:2线，1:4线
        /// </summary>
        /// <param name="val">0:2线，1:4线</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateIsRowSwitch(int val)
        {
            try
            {
                // val follows the doc comment's 0/1 encoding. It is stored first, and the stored
                // SelectRowSwitch, not the argument, is what the native call receives.
                SelectRowSwitch = val;
                int nStatus = Native.ConfigDll6619Sdk.SetColBlankingStatus6619(SelectRowSwitch);

                // The mode change is followed by rereading blanking time, MCup and BlSel, then
                // resending the preset string, then delta K and utilization. UpdateIsRowSwitchNew
                // repeats the same sequence after its own native call.
                GetColBankingTimeSelf();
                GetMCupSelf();
                GetBlSelSelf();
                //字符串设置不依赖于LS里的相关值
                SetPreSet9929NoRelation();
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateIsRowSwitch", ex);
                return 1;
            }
        }

        /// <summary>
        /// 0:2，1：4，2：6线
        /// </summary>
        /// <param name="valR"></param>
        /// <param name="valG"></param>
        /// <param name="valB"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateIsRowSwitchNew(int valR, int valG, int valB)
        {
            try
            {
                // Red shares the SelectRowSwitch property with UpdateIsRowSwitch, so whichever of
                // the two methods ran last decides its value. Green and blue have their own
                // properties.
                SelectRowSwitch = valR;
                SelectRowSwitchG = valG;
                SelectRowSwitchB = valB;
                // All three stored colors go to SetColBlankingStatusNew in one call. Per the doc
                // comment, 0, 1 and 2 are the three choices for each color.
                int nStatus = Native.ConfigDll6619Sdk.SetColBlankingStatusNew(SelectRowSwitch, SelectRowSwitchG, SelectRowSwitchB);
                GetColBankingTimeSelf();
                GetMCupSelf();
                GetBlSelSelf();
                //字符串设置不依赖于LS里的相关值
                SetPreSet9929NoRelation();
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateIsRowSwitchNew", ex);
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
                // The flag is stored and then mapped to 1 for true and 0 for false.
                // SetPCBVersion's return value is not passed on, so callers learn of problems only
                // through the log.
                IsNewPcbVersion = isNewPcbVerssion;
                int val = 0;
                if (isNewPcbVerssion)
                {
                    val = 1;
                }
                else
                {
                    val = 0;
                }
                Native.ConfigDll6619Sdk.SetPCBVersion(val);
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.SetNewPcbVersion", ex);
            }
        }

        /// <summary>
        /// ///0:2拖32,1:6拖32
        /// </summary>
        /// <param name="val">///0:2拖32,1:6拖32</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int Update32Port(int val)
        {
            try
            {
                // The port mode is stored and then sent, with no readback. The doc comment lists 0
                // and 1 as the two modes.
                Select32Port = val;
                int nStatus = Native.ConfigDll6619Sdk.Set32Port(Select32Port);
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.Update32Port", ex);
                return 1;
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
                // true maps to 1 and false to 0. PassThroughMode keeps the int, and
                // Get16to16ModeSelf later overwrites it with whatever the chip reports.
                int iVal = 0;
                if (val)
                {
                    iVal = 1;
                }

                PassThroughMode = iVal;
                int nStatus = Native.ConfigDll6619Sdk.Set16to16Mode(iVal);
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateSet16to16Mode", ex);
                return 1;
            }
        }


        /// <summary>
        ///  类型                             RED　　  　Jump 1　　  　Shadow0　　  　Jump1　　   Shadow1
        //   类型                             0                1                2            　　   3　　        　4
        //   Shadow1 bank电压，dig0           RED　　  　Jump 1　　  　Shadow0　　  　Jump1　　   Shadow1
        //   Shadow1 bank电压，dig1           0                RED　　  　Jump 1　　  　Shadow0　　  　Jump1                   
        //   Shadow1 bank电压，dig2           0                0                RED　　　　Jump 1　　　　Shadow0
        /// RED ：0
        /// GREEN ：1
        /// BLUE：2 
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public void UpdateSetError(int mode, int flag, double val0, double val1, double val2, double val3)
        {
            try
            {
                // The raw values reach SetError before any Jump property is changed, so the native
                // side already has them even if the chip name lookup below throws.
                Native.ConfigDll6619Sdk.SetError(mode, flag, val0, val1, val2, val3);

                // The chip name is derived as in SetPreSet9929NoRelation, but here the lookup sits
                // inside the try, so a name without an underscore is logged.
                string chipName = "";
                if (ChipType > (Nova.DMLayer.Common.ModuleChipType)255)
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType);
                }
                else
                {
                    chipName = Nova.DMLayer.Common.ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                }
                // Three chip groups map the inputs onto the five Jump properties in different
                // ways. flag 0 picks red, 1 picks green, and any other value, not only 2, picks
                // blue. Example: a chip in SetError1st with flag 1 and values 5, 6, 7, 8 sets
                // GreenJumpOne to Five to 0, 8, 0, 5, 7.
                if (SDKRelation.SetError1st.Contains(chipName))
                {
                    if (flag == 0)
                    {
                        RedJumpOne = 0;
                        RedJumpTwo = val3;
                        RedJumpThree = 0;
                        RedJumpFour = val0;
                        RedJumpFive = val2;
                    }
                    else if (flag == 1)
                    {
                        GreenJumpOne = 0;
                        GreenJumpTwo = val3;
                        GreenJumpThree = 0;
                        GreenJumpFour = val0;
                        GreenJumpFive = val2;
                    }
                    else
                    {
                        BlueJumpOne = 0;
                        BlueJumpTwo = val3;
                        BlueJumpThree = 0;
                        BlueJumpFour = val0;
                        BlueJumpFive = val2;
                    }

                }
                else if (SDKRelation.SetError2nd.Contains(chipName))
                {
                    if (flag == 0)
                    {
                        RedJumpOne = val0;
                        RedJumpTwo = val2;
                        RedJumpThree = val1;
                        RedJumpFour = 0;
                        RedJumpFive = 0;
                    }
                    else if (flag == 1)
                    {
                        GreenJumpOne = val0;
                        GreenJumpTwo = val2;
                        GreenJumpThree = val1;
                        GreenJumpFour = 0;
                        GreenJumpFive = 0;
                    }
                    else
                    {
                        BlueJumpOne = val0;
                        BlueJumpTwo = val2;
                        BlueJumpThree = val1;
                        BlueJumpFour = 0;
                        BlueJumpFive = 0;
                    }
                }
                else
                {
                    // Chips in neither set take val0, val3 and val1 for One to Three. This differs
                    // from the second group only in using val3 instead of val2 for Two.
                    if (flag == 0)
                    {
                        RedJumpOne = val0;
                        RedJumpTwo = val3;
                        RedJumpThree = val1;
                        RedJumpFour = 0;
                        RedJumpFive = 0;
                    }
                    else if (flag == 1)
                    {
                        GreenJumpOne = val0;
                        GreenJumpTwo = val3;
                        GreenJumpThree = val1;
                        GreenJumpFour = 0;
                        GreenJumpFive = 0;
                    }
                    else
                    {
                        BlueJumpOne = val0;
                        BlueJumpTwo = val3;
                        BlueJumpThree = val1;
                        BlueJumpFour = 0;
                        BlueJumpFive = 0;
                    }
                }
                // Whichever branch ran, the error values, gamma parameters, delta K and brightness
                // utilization are reread in that order.
                GetErrorSelf();
                GetGammaParam();
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateSetError", ex);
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
                // val is cast straight to Native.RGBSEQ and no range check is made here, so any
                // int reaches the native call. The start color is then reread.
                int nStatus = Native.ConfigDll6619Sdk.SetRGBSeq9929((Native.RGBSEQ)val);
                GetStartColorSelf();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdataSetRGBSeq", ex);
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
                // The compensation value goes to SetDeltaK. This setter refreshes utilization and
                // gamma data but, unlike the others, does not call GetDeltaKSelf.
                CompensateValue = val;
                int nStatus = Native.ConfigDll6619Sdk.SetDeltaK(val);
                GetBrightUtilization6619Self();
                GetGammaParam();

                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateConpensate", ex);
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
                // Here the native call comes first and StarRefreshRate is stored afterwards, so if
                // SetStartRefreshRate throws, the property keeps its old value.
                int nStatus = Native.ConfigDll6619Sdk.SetStartRefreshRate(startRefresh);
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
                // MCup is reread only for chips in SetSystemClock6619MCup. The delta K,
                // utilization, control info and parameter table reads that follow run for every
                // chip.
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
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateStartRefresh", ex);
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
                int nStatus = Native.ConfigDll6619Sdk.SetHighBitsNum(highNum);
                HighNumber = highNum;
                // After the high bit count is set, the start refresh list is reread and the stored
                // StarRefreshRate is sent again, so the native rate is reapplied under the new
                // count. That second call's status is discarded, and the method returns
                // SetHighBitsNum's status.
                GetStarRefreshRateListSelf();
                //重设启动刷新率 
                Native.ConfigDll6619Sdk.SetStartRefreshRate(StarRefreshRate);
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
                // OE high and low levels and row down time are reread only for chips in
                // GetOELevel. GetRowDownTimeSelf stores its result in RowShadow.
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
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateHighNumber", ex);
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
                int nStatus = Native.ConfigDll6619Sdk.SetSystemClock6619(val);
                // The system clock and field frequency setters both run GetRefreshData and then
                // read the default 9929 delta K, not GetDeltaKSelf, before utilization.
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
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateSystemClock", ex);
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
                // The frequency is stored before SetFieldFrequence6619 runs, so the property holds
                // it even when the native status is nonzero.
                int nStatus = Native.ConfigDll6619Sdk.SetFieldFrequence6619(val);

                GetRefreshData();
                GetDefaultDeltaK9929Self();

                GetBrightUtilization6619Self();
                // Only this setter also rereads 3D parameters. It also adds the control info and
                // parameter table reads that UpdateSystemClock leaves out.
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
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateFieldFrequency", ex);
                return 1;
            }
        }


        /// <summary>
        /// 数据相位
        /// </summary>
        /// <param name="rval"></param>
        /// <param name="gval"></param>
        /// <param name="bval"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateDataPhase(int rval, int gval, int bval)
        {
            try
            {
                // The three per-color phases are stored and sent together in one call, and nothing
                // is reread.
                RDataPhase = rval;
                GDataPhase = gval;
                BDataPhase = bval;
                int nStatus = Native.ConfigDll6619Sdk.SetDataPhase(rval, gval, bval);
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateDataPhase", ex);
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
                // ShadowZeroVal0 to ShadowZeroVal2 are sent through Set9930SetValue, and then
                // delta K and utilization are reread.
                int nStatus = Native.ConfigDll6619Sdk.Set9930SetValue(val0, val1, val2);
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpDateShadowZoneVal", ex);
                return 1;
            }
        }

        /// <summary>
        /// The fixed value and RO scale are stored and sent together, then queried back with
        /// GetFixValue. For chips in SetSystemClock6619MCup the default 9929 delta K is reread
        /// before delta K and utilization.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int UpdateFixvalueAndROScale(int fixVal, double roscale)
        {
            try
            {
                FixValue = fixVal;
                ROScale = roscale;
                int nStatus = Native.ConfigDll6619Sdk.SetFixValue(fixVal, roscale);
                Native.ConfigDll6619Sdk.GetFixValue(&fixVal, &roscale);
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
                    GetDefaultDeltaK9929Self();
                GetDeltaKSelf();
                GetBrightUtilization6619Self();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateFixvalueAndROScale", ex);
                return 1;
            }
        }

        /// <summary>
        /// 2#电压
        /// </summary>
        /// <param name="valaR"></param>
        /// <param name="valaG"></param>
        /// <param name="valaB"></param>
        /// <returns></returns>  
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateRowBankVoltage(int valaR, int valaG, int valaB)
        {
            try
            {
                RowBankVoltageRed = valaR;
                RowBankVoltageGreen = valaG;
                RowBankVoltageBlue = valaB;
                // After SetRowBankVoltage, gamma max and both row pull voltage values are reread.
                // Delta K and utilization are left as they were.
                int nStatus = Native.ConfigDll6619Sdk.SetRowBankVoltage(valaR, valaG, valaB);
                GetGammaMax6619Self();
                GetRowPullVoltageSelf();
                GetRowPullVoltageCutSelf();

                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowBankVoltage", ex);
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
                int nStatus = Native.ConfigDll6619Sdk.SetHighFrequenceStatus(val);
                // Only GetRefreshData follows, which rereads the shift clock data, phase, duty
                // ratios, gamma max and contrast.
                GetRefreshData();
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateHighFrequenceStatus", ex);
                return 1;
            }
        }


        /// <summary>
        /// 低功耗
        /// </summary>
        /// <param name="isLowPower"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateLowPower(bool isLowPower)
        {
            try
            {
                // IsLowPower is set before the native call, and the property, not the argument, is
                // then read to choose 1 or 0.
                IsLowPower = isLowPower;
                int val;
                if (IsLowPower)
                {
                    val = 1;
                }
                else
                {
                    val = 0;
                }
                int nStatus = Native.ConfigDll6619Sdk.SetLowPower(val);
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateLowPower", ex);
                return 1;
            }
        }
        /// <summary>
        /// 模式选择
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateSet9931AddBrightMode(int val)
        {
            try
            {
                int nStatus = Native.ConfigDll6619Sdk.Set9931AddBrightMode(val);
                // Unlike the other setters, BrightMode and the dependent reads change only when
                // the native status is 0. Any other status leaves the old mode stored and is
                // returned as it is.
                if (nStatus == 0)
                {
                    BrightMode = val;
                    GetDefaultDeltaK9929Self();
                    GetBrightUtilization6619Self();
                    GetDefaultGammaParaSelf();
                }
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateSet9931AddBrightMode", ex);
                return 1;
            }
        }


        /// <summary>
        /// 币检盘黑位是通过双倍频bank的
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public int UpdateDoubleClk(int val)
        {
            try
            {
                // DoubleClk is stored after SetDoubleClk returns, whatever its status, and no
                // dependent value is reread.
                int nStatus = Native.ConfigDll6619Sdk.SetDoubleClk(val);
                DoubleClk = val;
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.UpdateDoubleClk", ex);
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
                // The three gamma reads run in order, and their statuses are ignored.
                // GetDefaultGammaParaSelf catches its own exceptions, so a failure there does not
                // stop the next two reads.
                GetDefaultGammaParaSelf();
                GetGammaMax6619Self();
                GetContrastness6619Self();
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetGammaParam", ex);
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
                // The shift clock list is reread before the current shift clock, then the three
                // parameters, phase and duty ratios. Gamma max and contrast follow as in
                // GetGammaParam, but without the default gamma step.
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
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetRefreshData", ex);
            }
        }


        /// <summary>
        /// 获取6拖32功能，此时6619的SSH出来的数据必须要左旋90度
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public unsafe int Get16to16ModeSelf()
        {
            try
            {
                int val = 0;
                // val starts at 0, so if the native call leaves it untouched, PassThroughMode
                // becomes 0.
                int nStatus = Native.ConfigDll6619Sdk.Get16to16Mode(&val);
                PassThroughMode = val;
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.Get16to16ModeSelf", ex);
                return 1;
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
                int nStatus = Native.ConfigDll6619Sdk.GetRowDownTime(&val);
                // The row down time is kept in RowShadow, and UpdateHighNumber calls this method
                // only for chips in GetOELevel.
                RowShadow = val;
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetRowDownTimeSelf", ex);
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
                // All three colors come from one native call and are stored even when the status
                // is nonzero.
                int nStatus = Native.ConfigDll6619Sdk.GetCurrent6619(&valr, &valg, &valb);
                CurrentRed = valr;
                CurrentGreen = valg;
                CurrentBlue = valb;
                return nStatus;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetCurrent6619Self", ex);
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
                // Both outputs start at 1. A negative value in either one makes the method return
                // 1 without touching GammaStartValue or GammaShift, so the old values stay.
                // Example: valR 4 and valG -1 returns 1 and keeps both properties.
                int valR = 1;
                int valG = 1;
                int nStatus = Native.ConfigDll6619Sdk.GetDefaultGammaPara(&valR, &valG);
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
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultGammaParaSelf", ex);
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
                // The native status is dropped, and the method returns the phase value itself
                // rather than a status.
                Native.ConfigDll6619Sdk.GetDefaultPhase9929(&val);
                ClockPhase = val;
                return val;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetDefaultPhase9929Self", ex);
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
                // As with the phase read, the version value itself is returned and the native
                // status is not kept.
                Native.ConfigDll6619Sdk.Get16to16Version(&val);
                Version16To16 = val;
                return val;
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.Get16To16VersionSelf", ex);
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
                // Version16To16List must already exist. The null check only guards Clear, and a
                // null list makes Add below throw, with the error logged by the catch.
                if (Version16To16List != null && Version16To16List.Count > 0)
                {
                    Version16To16List.Clear();
                }
                // The buffer holds 100 doubles. The loop reads val[i] for every i below count, so
                // a native count above 100 makes indexing throw, and the catch logs it.
                double[] val = new double[100];
                int count = 0;
                fixed (double* pTemp = &val[0])
                {
                    Native.ConfigDll6619Sdk.Get16to16VersionList(pTemp, &count);
                }
                for (int i = 0; i < count; i++)
                {
                    Version16To16List.Add(val[i]);
                }

            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.Get16To16VersionListSelf", ex);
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
                // ShiftClockList must already exist for the same reason as the version list, since
                // only Clear is guarded by the null check.
                if (ShiftClockList != null && ShiftClockList.Count > 0)
                {
                    ShiftClockList.Clear();
                }
                // The buffer here is 1024 doubles. A count of 0 leaves the list empty, and a count
                // above 1024 makes indexing throw, which the catch logs.
                int length = 1024;
                double[] val = new double[length];
                int count = 0;
                fixed (double* pTemp = &val[0])
                {
                    Native.ConfigDll6619Sdk.GetShiftClockList6619(pTemp, &count);
                }
                for (int i = 0; i < count; i++)
                {
                    ShiftClockList.Add(val[i]);
                }
            }
            catch (System.Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ChipLSExtendProperty.GetShiftClockListSelf", ex);
            }
        }
        #endregion
    }
}
