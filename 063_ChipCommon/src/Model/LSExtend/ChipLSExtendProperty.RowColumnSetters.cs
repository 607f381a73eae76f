/*
 * Pushes single LED driver-chip parameters from the model into native calls on ConfigDll6619Sdk,
 * and pulls back the values that depend on them. Most setters follow one pattern. They store the
 * argument or arguments in the matching model property, call one native setter, then call a chain
 * of Get...Self methods so that derived properties such as DeltaK and brightness utilization
 * follow the new device state. They return the native setter's code. Any exception is logged with
 * the method name and becomes a return value of 1; on .NET Framework this includes the
 * corrupted-state exceptions that the two attributes let a catch block see. Several methods choose
 * extra refreshes by looking up a short chip name in SDKRelation lists.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using Nova.DMLayer.Common;
using ChipCommon.Native;
using Common.Log;

namespace ChipCommon.Model.LSExtend
{
   public partial class ChipLSExtendProperty
   {
         /// <summary>
         ///  修改每片IC数据数
         /// </summary>
         /// <param name="val">每片IC数据数</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateShiftLength(int val)
         {
             // After the shift length is written, the four reads that follow bring refresh data,
             // brightness utilization, MCup and control information up to date. Only the native
             // setter's code is returned, and the results of those reads are not checked.
             try
             {
                 // Unless ChannelNum is 18, the length is rounded up to the next multiple of 16.
                 // For example, 20 becomes (20/16+1)*16 = 32, while 32 is kept as is; with
                 // ChannelNum 18, 20 is sent as 20. Integer division truncates toward zero, so a
                 // negative input such as -5 gives (0+1)*16 = 16.
                 if (ChannelNum != 18 && val % 16 != 0)
                 {
                     val = (val / 16 + 1)*16;
                 }
                 // ShiftLenth receives the rounded value, not the caller's, so the model matches
                 // what is sent. It is assigned before the native call, so it holds the new value
                 // even when that call returns an error code.
                 ShiftLenth = val;
                 int ret = ConfigDll6619Sdk.SetShiftLen6619(val);
                 GetRefreshData();
                 GetBrightUtilization6619Self();
                 GetMCupSelf();
                 GetControlInforSelf();

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateShiftLength", ex);
                 // Every caught exception gives the same 1, so a caller sees one code whether the
                 // failure came from the native setter or from one of the refresh calls after it.
                 return 1;
             }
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
             // The IC count goes through the same SetShiftLen6619 call that UpdateShiftLength
             // uses, but without the rounding to 16 and without assigning ShiftLenth or ICNumber.
             // GetICNumber later reads that single device value back into both properties.
             try
             {
                 int ret = ConfigDll6619Sdk.SetShiftLen6619(val);

                 GetShiftClockListSelf();

                 // The native call writes through a pointer into this stack local, which needs no
                 // fixed block because stack locals do not move. Its return code is ignored, so if
                 // the call writes nothing, ShiftClock becomes 0.0.
                 double shiftclock = 0.0;
                 ConfigDll6619Sdk.GetShiftClock6619(&shiftclock);
                 ShiftClock = shiftclock;
                GetThreePara();

                // Gamma maximum and contrast are read only after ShiftClock and the three
                // parameters have been refreshed.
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
             // Reads the shift length from the device and stores it in both ICNumber and
             // ShiftLenth, so after this call the IC total and the shift length hold the same
             // number.
             try
             {
                 // This local starts at 0, so if the native call leaves it untouched, both
                 // properties are set to 0 rather than keeping their earlier values.
                 int val = 0;
                 int ret = ConfigDll6619Sdk.GetShiftLen6619(&val);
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
             // Stores the per-line IC count before calling SetICNumPerLine and runs no refresh
             // afterwards. GetICNumPerLine is the matching read, and it overwrites ICNumPerLine
             // with the device value.
             try
             {
                 ICNumPerLine = val;
                 int ret = ConfigDll6619Sdk.SetICNumPerLine(val);

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.SetPerLineICNumber", ex);
                 return 1;
             }
         }

         /// <summary>
         /// Reads the per-line IC count from the device into ICNumPerLine and returns the native
         /// code, or 1 if an exception is caught.
         /// </summary>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public unsafe int GetICNumPerLine()
         {
             try
             {
                 // As in GetICNumber, a native call that writes nothing leaves ICNumPerLine at 0.
                 int val = 0;
                 int ret = ConfigDll6619Sdk.GetICNumPerLine(&val);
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
             // Unlike most setters here, MaxRefreshRate is assigned after the native write. The
             // new refresh rate starts a chain. The high-bit count and start refresh rate are
             // recomputed and written back, gamma is re-read, chip-specific values are refreshed,
             // DeltaK is written from CompensateValue and read back, and utilization, control
             // information and the parameter table follow. The codes from SetHighBitsNum,
             // SetStartRefreshRate and SetDeltaK are discarded; only SetRefreshRate6619's code is
             // returned.
             try
             {
                 int ret = ConfigDll6619Sdk.SetRefreshRate6619(maxRefresh);
                 MaxRefreshRate = maxRefresh;
                 // The list refresh has to run before SetHighBitsNum, because the value sent is
                 // HighNumber as it stands after that call.
                 GetHighNumberListSelf();
                 ConfigDll6619Sdk.SetHighBitsNum(HighNumber);

                 // Same order rule as above: SetStartRefreshRate sends StarRefreshRate as left by
                 // the list refresh just before it.
                 GetStarRefreshRateListSelf();
                 ConfigDll6619Sdk.SetStartRefreshRate(StarRefreshRate);

                 GetGammaParam();          

                // Chip types above 255 use the full name from ModuleChipTypeHelper. Lower ones use
                // the text after the first underscore, so a name shaped A_B gives B, and A_B_C
                // also gives B. A low-valued type whose name has no underscore makes Split return
                // one element, so [1] throws IndexOutOfRangeException. The method then logs and
                // returns 1, and the device already holds the new refresh rate.
                string chipName = "";
                 if (ChipType > (ModuleChipType)255)
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType);
                 }
                 else
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                 }
                 // Membership of the short chip name in the SDKRelation list decides whether MCup
                 // is re-read. Chips not listed skip it.
                 if (SDKRelation.SetSystemClock6619MCup.Contains(chipName))
                 {
                     GetMCupSelf();
                 }
                 // For chips in the GetOELevel list, both OE levels and the row down time are
                 // re-read after the refresh-rate change.
                 if (SDKRelation.GetOELevel.Contains(chipName))
                 {
                     GetOEHiLevelSelf();
                     GetOELoLevelSelf();
                     GetRowDownTimeSelf();
                 }               
                 // CompensateValue is written before GetDeltaKSelf, so the DeltaK read reflects it
                 // under the new refresh rate.
                 ConfigDll6619Sdk.SetDeltaK(CompensateValue);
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
             // MinWidth is stored before SetMinPulse. Gamma and the fixed value are re-read only
             // for chips listed in SDKRelation.SetMinPulseGamma, while DeltaK and brightness
             // utilization are re-read for every chip.
             try
             {
                 MinWidth = val;            
                 int ret = ConfigDll6619Sdk.SetMinPulse(val);       

                 // This is the same chip-name rule as in UpdateMaxRefresh, and it is repeated
                 // again in UpdateOELoLevel and UpdateFirstLine. A change to the naming rule must
                 // be made in all four places to keep them consistent.
                 string chipName = "";
                 if (ChipType > (ModuleChipType)255)
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType);
                 }
                 else
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                 }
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
             // Changing the OE high level is followed by the longest refresh chain among these
             // setters. Column banking timing, row down time, row phase, fixed value, DeltaK,
             // utilization and the 9929 error start are read back, and the OE high level itself is
             // read last.
             try
             {
                 OEHiLevel = val;
                 int ret = ConfigDll6619Sdk.SetOEHiLevel(val);
                 GetColBankingTimeSelf();
                 GetRowDownTimeSelf();
                 GetColBankingWaitingTimeSelf();
                 GetColReleaseTimeSelf();
                 GetRowPhaseSelf();
                 GetFixValueSelf();
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 GetErrorBegin9929Self();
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
             // Minimum pulse is re-read only for chips in SDKRelation.SetOELoLevel, and for those
             // it comes before the error and timing reads. Unlike UpdateOEHiLevel, this path
             // re-reads the error value but not row phase or the 9929 error start.
             try
             {
                 OELoLevel = val;
                 int ret = ConfigDll6619Sdk.SetOELoLevel(val);

                 string chipName = "";
                 if (ChipType > (ModuleChipType)255)
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType);
                 }
                 else
                 {
                     chipName = ModuleChipTypeHelper.GetChipName(ChipType).Split('_')[1];
                 }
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
                 // The OE low level is read back only after every dependent value has been
                 // refreshed.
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
             // The property and native setter names differ here: RowShadow is written through
             // SetRowDownTime. Only DeltaK and utilization are refreshed afterwards.
             try
             {
                 RowShadow = val;
                 int ret = ConfigDll6619Sdk.SetRowDownTime(val);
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
             // ShadowThree is written through SetColReleaseTime, followed by the same DeltaK and
             // utilization refresh.
             try
             {
                 ShadowThree = val;
                 int ret = ConfigDll6619Sdk.SetColReleaseTime(val);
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
             // ShadowZone is written through SetColBankingWaitingTime, followed by the same DeltaK
             // and utilization refresh.
             try
             {
                 ShadowZone = val;
                 int ret = ConfigDll6619Sdk.SetColBankingWaitingTime(val);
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
             // All three mode values are stored and sent together in one native call. After it,
             // SetBankPreset(null, 0) runs and its result is ignored, so the returned code
             // reflects only SetRowBankingMode. UpdateRowDownVoltagePoint and
             // UpdateRowDownVoltageClampPoint use the same sequence.
             try
             {
                RowEliminateModeOne = valOne;
                RowEliminateModeTwo = valTwo;
                RowEliminateModeThree = valThree;
                 int ret = ConfigDll6619Sdk.SetRowBankingMode(valOne, valTwo, valThree);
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
             // Same store, write and preset sequence as UpdateRowEliminateMode, with the three
             // pull points sent through SetRowPullVoltage.
             try
             {
                RowDownVoltagePointOne = valOne;
                RowDownVoltagePointTwo = valTwo;
                RowDownVoltagePointThree = valThree;
                 int ret = ConfigDll6619Sdk.SetRowPullVoltage(valOne, valTwo, valThree);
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
             // Same sequence again, with the three clamp points sent through SetRowPullVoltageCut.
             try
             {
                RowDownVoltageClampPointOne = valOne;
                RowDownVoltageClampPointTwo = valTwo;
                RowDownVoltageClampPointThree = valThree;
                 int ret = ConfigDll6619Sdk.SetRowPullVoltageCut(valOne, valTwo, valThree);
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
        /// 获取最小脉宽
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
         public  void GetMinParam()
         {
             // This method has no try/catch although it carries the same attributes, so an
             // exception from these three reads reaches the caller instead of being logged and
             // turned into 1. It writes nothing to the device.
             GetOELoLevelSelf();
             GetOEHiLevelSelf();
             GetMinPulseSelf();
         }

        /// <summary>
        /// 设置当前预设
        /// </summary>
        /// <param name="curSelectIndex">预设索引</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int SetCurFlashIndex(int curSelectIndex)
         {
             // Switching the preset index makes no native write here. It only updates
             // CurFlashIndex and then re-reads the clock phase, both OE levels, error, current,
             // row and column timing, error start, DeltaK, utilization and minimum pulse. It
             // returns 0 on success rather than a native code, and the reads' own results are not
             // checked.
             try
             {
                 CurFlashIndex = curSelectIndex;

                 GetClockPhase6619Self();
                 GetOELoLevelSelf();
                 GetOEHiLevelSelf();
                 GetErrorSelf();
                 GetCurrent6619Self();
                 GetRowPhaseSelf();
                 GetRowDownTimeSelf();
                 GetColBankingTimeSelf();
                 GetColBankingWaitingTimeSelf();
                 GetErrorBegin9929Self();
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 GetMinPulseSelf();
                 return 0;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.SetCurFlashIndex", ex);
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
             // The three first-line offsets are stored per colour and sent in one SetFirstLine9929
             // call. Gamma is re-read only for chips in SDKRelation.SetFirstLine9929, using the
             // chip-name rule from UpdateMaxRefresh. DeltaK and utilization are re-read for all
             // chips.
             try
             {
                 FirstLineRed = valR;
                 FirstLineGreen = valG;
                 FirstLineBlue = valB;
                 int ret = ConfigDll6619Sdk.SetFirstLine9929(valR, valG, valB);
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
         /// 修改低灰首偏差
         /// </summary>
         /// <param name="val">低灰首偏差</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateLowGrayFirstLine(int valR,int valG,int valB)
         {
             // The low-gray first-line offsets are stored and sent with no refresh afterwards,
             // unlike UpdateFirstLine.
             try
             {
                 RedLowGrayFirstLine = valR;
                 GreenLowGrayFirstLine = valG;
                 BlueLowGrayFirstLine = valB;
                 int ret = ConfigDll6619Sdk.SetLowFirstLine(valR, valG, valB);

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateLowGrayFirstLine", ex);
                 return 1;
             }
         }

        /// <summary>
        /// 修改(非列)升压控制
        /// </summary>
        /// <param name="val">(非列)升压控制</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateNoColUpVoltate(int valR, int valG, int valB)
         {
             try
             {
                 // The first argument of Set9936BSVBL is fixed at 1 here, so callers control only
                 // the three colour values. NoColUpVoltateR, G and B record those three, not the
                 // fixed argument.
                 int valBlue = 1;
                 NoColUpVoltateR = valR;
                 NoColUpVoltateG = valG;
                 NoColUpVoltateB = valB;
                 int ret = ConfigDll6619Sdk.Set9936BSVBL(valBlue, valR, valG, valB);


                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateNoColUpVoltate", ex);
                 return 1;
             }
         }

        /// <summary>
        /// 修改行OE设置
        /// </summary>
        /// <param name="val">行OE设置</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowOEPara(int valR,int valG,int valB)
         {
             try
             {
                 // LineNoiseCheck keeps only whether valR equals 1: 1 gives true, and 0, 2 or any
                 // other value gives false. SetRowOEPara still receives the raw valR, so the model
                 // cannot recover a valR other than 0 or 1 from LineNoiseCheck.
                 LineNoiseCheck = (valR == 1);
                 LineNoiseNum=valG ;
                 LineNoiseLab = valB;               
                 int ret = ConfigDll6619Sdk.SetRowOEPara(valR,valG,valB);
                 // Only DeltaK is refreshed here, not brightness utilization.
                 GetDeltaKSelf();

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowOEPara", ex);
                 return 1;
             }
         }

        /// <summary>
        /// 修改列消隐上拉点
        /// </summary>
        /// <param name="val">列消隐上拉点</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateColEliminateUpPoint(int valOne,int valTwo,int valThree)
         {
             // After SetMCup, the column banking time is re-read, SetPreSet9929NoRelation runs,
             // and DeltaK and utilization are refreshed. Only SetMCup's code is returned.
             try
             {
                ColEliminateUpPointOne = valOne;
                ColEliminateUpPointTwo = valTwo;
                ColEliminateUpPointThree = valThree;
                 int ret = ConfigDll6619Sdk.SetMCup(valOne, valTwo, valThree);
                 GetColBankingTimeSelf();
                 SetPreSet9929NoRelation();
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateColEliminateUpPoint", ex);
                 return 1;
             }
         }

        /// <summary>
        /// 修改列升压电压
        /// </summary>
        /// <param name="val">列升压电压</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateColUpVoltage(int valOne,int valTwo,int valThree)
         {
             // Same follow-up as UpdateColEliminateUpPoint, without the column banking re-read.
             // The three voltages go through SetBlSel.
             try
             {
                ColUpVoltageOne=valOne;
                ColUpVoltageTwo=valTwo;
                ColUpVoltageThree=valThree;
                 int ret = ConfigDll6619Sdk.SetBlSel(valOne, valTwo, valThree);                  
                    SetPreSet9929NoRelation();
                    GetDeltaKSelf();                    
                    GetBrightUtilization6619Self();
                    return ret;                
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateColUpVoltage", ex);
                 return 1;
             }
         }

         #region 电流参数

        /// <summary>
        /// 设置Gamma起点
        /// </summary>
        /// <param name="val">Gamma起点</param>
        /// <returns>是否成功 </returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateGammaStartValue(int val)
         {
             // Only contrast is re-read after the gamma start changes.
             try
             {
                 GammaStartValue = val;
                 int ret = ConfigDll6619Sdk.SetGammaStart6619(val);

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
             // GammaShift holds the step sent by SetGammaStep6619, and no dependent value is
             // refreshed.
             try
             {
                 GammaShift = val;
                 int ret = ConfigDll6619Sdk.SetGammaStep6619(val);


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
             // The float is stored in GammaValue and passed unchanged to SetGammaPara, with no
             // refresh afterwards.
             try
             {
                 GammaValue = val;
                 int ret = ConfigDll6619Sdk.SetGammaPara(val);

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
             // MaxBrightness is sent through SetBrightBF, and then gamma maximum is re-read.
             try
             {
                 MaxBrightness = val;
                 int ret = ConfigDll6619Sdk.SetBrightBF(val);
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
         /// 设置最大亮度
         /// </summary>
         /// <param name="val">最大亮度</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateMaxBrightNew(int valR,int valG,int valB)
         {
             // Only valR is kept in MaxBrightness. valG and valB reach the device through
             // SetBrightBFNew, but no model property stores them here, so MaxBrightness afterwards
             // shows the red value only.
             try
             {
                 MaxBrightness = valR;
                 int ret = ConfigDll6619Sdk.SetBrightBFNew(valR, valG, valB);
                 GetGammaMax6619Self();

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateMaxBrightNew", ex);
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
             // All three currents are stored and sent together in one call, and no refresh
             // follows.
             try
             {
                 CurrentRed = valR;
                 CurrentGreen = valG;
                 CurrentBlue = valB;
                 int ret = ConfigDll6619Sdk.SetCurrent6619(valR, valG, valB);
                
                                return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateCurrent", ex);
                 return 1;
             }
         }

        /// <summary>
        /// 修改预充电流
        /// </summary>
        /// <param name="val">预充电流</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdatePreCurrent(int valR,int valG,int valB)
         {
             // The pre-charge currents are kept in RedPresentGain, GreenPresentGain and
             // BluePresentGain and sent through SetPreCurrent. No refresh follows.
             try
             {
                 RedPresentGain = valR;
                 GreenPresentGain = valG;
                 BluePresentGain = valB;
                 int ret = ConfigDll6619Sdk.SetPreCurrent(valR, valG, valB); 

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdatePreCurrent", ex);
                 return 1;
             }
         }
         #endregion

         #region 扫描参数

         /// <summary>
         /// 修改行降频
         /// </summary>
         /// <param name="val">行降频</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateRowJiangPing(int val)
         {
             // RowJiangPing is written through SetRowJiangPing, and then DeltaK and utilization
             // are re-read.
             try
             {
                 RowJiangPing = val;
                 int ret = ConfigDll6619Sdk.SetRowJiangPing(val);
                 
                 GetDeltaKSelf();
                 GetBrightUtilization6619Self();
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowJiangPing", ex);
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
             // The row OE delay is kept in LineOutPutDalay and sent through SetRowOEDelay, with no
             // refresh afterwards.
             try
             {
                 LineOutPutDalay = val;
                 int ret = ConfigDll6619Sdk.SetRowOEDelay(val);

                 

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowOEDelay", ex);
                 return 1;
             }
         }

         /// <summary>
         /// 修改行占空比
         /// </summary>
         /// <param name="val">行占空比</param>
         /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateLineDutyRation(int val)
         {
             // LineDutyCycle is sent through SetRowDutyRation, with no refresh afterwards.
             try
             {
                 LineDutyCycle = val;
                 int ret = ConfigDll6619Sdk.SetRowDutyRation(val);

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateLineDutyRation", ex);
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
             // LineClockPhase is sent through SetRowPhase, and no read-back follows here.
             try
             {
                 LineClockPhase = val;
                 int ret = ConfigDll6619Sdk.SetRowPhase(val);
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
             // RowMergeMode is sent through SetRowMode, with no refresh afterwards.
             try
             {
                 RowMergeMode = val;
                 int ret = ConfigDll6619Sdk.SetRowMode(val); 

                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateRowMergeMode", ex);
                 return 1;
             }
         }

        /// <summary>
        /// 修改同开初始行列
        /// </summary>
        /// <param name="valOne">同开初始行列</param>
        /// <returns>是否成功</returns>
         [HandleProcessCorruptedStateExceptions]
         [System.Security.SecurityCritical]
         public int UpdateStartScan(int valOne, int valTwo, int valThree, int valFour)
         {
             // The four start-scan values are stored as One to Four and passed to SetStartScan in
             // that same order.
             try
             {
                 StartScanOne = valOne;
                 StartScanTwo = valTwo;
                 StartScanThree = valThree;
                 StartScanFour = valFour;
                 int ret = ConfigDll6619Sdk.SetStartScan(valOne, valTwo, valThree, valFour);
                 return ret;
             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateStartScan", ex);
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
             // The four start-colour values follow the same One-to-Four order into SetStartColor.
             try
             {
                 StartColorOne = valOne;
                 StartColorTwo = valTwo;
                 StartColorThree = valThree;
                 StartColorFour = valFour;
                 int ret = ConfigDll6619Sdk.SetStartColor(valOne, valTwo, valThree, valFour); 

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
             // The three ModePinControl values are stored and sent through SetMPad in order, and
             // no refresh follows.
             try
             {
                 ModePinControlOne = valOne;
                 ModePinControlTwo = valTwo;
                 ModePinControlThree = valThree;
                 int ret = ConfigDll6619Sdk.SetMPad(valOne,valTwo,valThree);            

                 return ret;

             }
             catch (Exception ex)
             {
                 LogHelper.WriteLog("ChipLSExtendProperty.UpdateModePinControl", ex);
                 return 1;
             }
         }
         #endregion
   }
}
