/*
 * Computes the SM16239 capability figures from register groups and card parameters and stores them
 * in CapabilityParam. UpdateCapability drives the sequence. SetPreNumer caches the field period,
 * scan count, DCLK unit cycle, shift count and blanking units in fields, and each later step reads
 * those fields or the CapabilityParam values stored just before it. GetRefNumPerVsDefault is a
 * separate path that derives a default refresh count from the timing budget and also rewrites the
 * cached fields. Most methods catch only DivideByZeroException, log it and return zero.
 */
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using System;
using Nova.SelnoTor.Plugins.ChipCommon;
using ChipCommon.Helper;

namespace Chip_SM16239_Pro.SupportFrequency2_1
{
    internal class Chip_SM16239_Caculator : IUpdateCapability, ICommonCaculator
    {
        //状态变量
        private byte _dclkUnitCycle = 0;
        private int _scanCount = 0;
        /// <summary>
        /// Field period in milliseconds, 1000 / vsFreq; at 60 Hz it is about 16.667.
        /// </summary>
        private float _fieldPeriod = 0;
        private int _refNumPerVs = 0;
        private int _shiftNumPerSubField = 0;
        private int _blackingTime = 0;

        private int _gclkUnitNumPerScan = 0;

        protected int _gclkNumPerScan = 0;
        /// <summary>
        /// Set by SetPreNumer and UpdateCapability; most getters read this field rather than their
        /// receiverCard argument.
        /// </summary>
        private ReceiverCard _receiverCard = null;
        /// <summary>
        /// A fixed 0.1 subtracted from the field period, in the same unit, in the timing budgets.
        /// </summary>
        private float _fieldWaitTime = 0f;
        public void SetPreNumer(ReceiverCard scanBdProperty, float vsFreq)//设置前期数
        {
            _receiverCard = scanBdProperty;
            _fieldWaitTime = 0.1f;
            _shiftNumPerSubField = (int)_receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
            _fieldPeriod = 1000f / vsFreq;
            _scanCount = (int)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            _dclkUnitCycle = (byte)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            _refNumPerVs = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;

            // Blanking time rounded up to whole DCLK units; for example, BlankTime 10 with a cycle
            // of 4 gives ceiling(2.5) = 3.
            _blackingTime = (int)Math.Ceiling(_receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)_dclkUnitCycle);
        }

        /// <summary>
        /// 计算主能效
        /// </summary>
        /// <returns></returns>
        public float GetBrightEfficiency()
        {
            float result;
            try
            {
                //校正比
                int calibrationRatio = (int)UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 5) + 1;
                //行扫和灰度一致
                int lineScanGrayScale = GetLineScanGrayScale(_receiverCard);
                //有效刷新率
                int refNumPerVs = (int)this._receiverCard.ConstData.CapabilityParam.RefNumPerVs;
                // The gray scale is divided by the ratio in integer arithmetic before scaling.
                // Example: 512 / 2 = 256, then 256 × 32 scans × 4 refreshes × 8 × 4 cycle =
                // 1,048,576, divided by 16.667 × 10^6, gives about 0.063.
                result = (float)(lineScanGrayScale / calibrationRatio * _scanCount * refNumPerVs * 8 * _dclkUnitCycle / (_fieldPeriod * Math.Pow(10, 6)));
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239除零异常",
                    Content = string.Format("Function = GetBrightEfficiency，Exception = {0}", ex),
                    ErrLevel = ErrLevel.Exception
                });
                return 0f;
            }
            return result;
        }

        private static int GetLineScanGrayScale(ReceiverCard receiverCard)
        {
            // A missing card, ConstData or register groups gives the lowest scale, 128.
            if (receiverCard?.ConstData?.ChipRegisterGroups == null) return 128;
            //显示配置 WREG[5] 的 BIT_GRAY_LEVEL
            var group5 = receiverCard.ConstData.ChipRegisterGroups[5];
            uint bitGrayLevel = UIntOperation.GetBitsValue(group5.Red, 4, 3);
            // BIT_GRAY_LEVEL 1, 2 and 3 map to 256, 512 and 1024; 0 and any other value give 128.
            switch (bitGrayLevel)
            {
                case 1: return 256;
                case 2: return 512;
                case 3: return 1024;
                default: return 128;
            }
        }

        /// <summary>
        /// 获取行扫时钟个数
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            // The argument is ignored; the count equals the line-scan gray scale of the held card.
            _gclkNumPerScan = GetLineScanGrayScale(_receiverCard);
            return _gclkNumPerScan;
        }

        /// <summary>
        /// GCLK时钟单元个数unit个数
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            //Ncycle=(N_first+N_second+2)/sysclk+T_LAT+T_EXT
            try
            {
                //CSCNUM
                float calibrationRatio = (int)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 5) + 1);
                //行扫和灰度一致
                float lineScanGrayScale = GetLineScanGrayScale(_receiverCard) / calibrationRatio;

                // At least one blanking unit is always counted, even when the cached blanking time
                // is zero.
                int nBlankTime = Math.Max(1, _blackingTime);

                var group6 = _receiverCard.ConstData.ChipRegisterGroups[6];
                // Each colour channel of group 6 gives a high nibble n and a low nibble m.
                // Example: n 3, m 2, ratio 2, scale 512 and blank 3 give (3 + 2 + 2) / 2 + 256 + 3
                // = 262.5, rounded up to 263.
                var nCalc1 = CalcChannelNdclk(
                    UIntOperation.GetBitsValue(group6.Red, 7, 4), UIntOperation.GetBitsValue(group6.Red, 3, 0),
                    calibrationRatio, lineScanGrayScale, nBlankTime);
                var nCalc2 = CalcChannelNdclk(
                    UIntOperation.GetBitsValue(group6.Green, 7, 4), UIntOperation.GetBitsValue(group6.Green, 3, 0),
                    calibrationRatio, lineScanGrayScale, nBlankTime);
                var nCalc3 = CalcChannelNdclk(
                    UIntOperation.GetBitsValue(group6.Blue, 7, 4), UIntOperation.GetBitsValue(group6.Blue, 3, 0),
                    calibrationRatio, lineScanGrayScale, nBlankTime);

                // The largest of the three channels sets the unit count shared by all of them.
                _gclkUnitNumPerScan = Math.Max(nCalc1, Math.Max(nCalc2, nCalc3));
                return _gclkUnitNumPerScan;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239除零异常",
                    Content = string.Format("Function = GetGclkUnitNumPerScan，Exception = {0}", ex),
                    ErrLevel = ErrLevel.Exception
                });
                return 0;
            }
        }

        private static int CalcChannelNdclk(uint n, uint m, float p, float b, int c)
        {
            // n + m + 2 is an unsigned sum, which is then divided as a float by the ratio.
            float t = (n + m + 2) / p;
            return (int)Math.Ceiling(t + b + c);
        }
        public byte GetGrayDepth(ReceiverCard receiverCard)
        {
            //实际灰度计算，灰度上限
            //分两种情况：线扫灰度与有效时钟单元数相等(GCLK_CTRL_MODE[5:4] = 2’b00或2’b11)时，实际灰度值为2的整次幂，假设为2^n；
            //线扫灰度大于有效时钟单元数(GCLK_CTRL_MODE[5:4] = 2’b01或2’b10)时，实际灰度不为2的整次幂，可知2^(n-1) < 线扫灰度 / CSN < 2^n。
            //反向计算得得该种情况下的实际灰度级数。 实际灰度=max[RMAG[7:0]+1], 256]×IBIT[3:4] /(GCLK_CTRL_MODE[1:0]+1)，设定为x。
            byte resalt = 15;
            // Uses the argument's MaxGamma, which UpdateCapability stores just before calling. For
            // example, 2047 + 1 = 2048 gives 12, and 8191 + 1 gives 14; sums above 65536 keep the
            // initial 15.
            uint maxGamma = receiverCard.ConstData.CapabilityParam.MaxGamma + 1;
            if (maxGamma <= 4095)//2的12次方是4096
            {
                resalt = 12;
            }
            else if (maxGamma >= 4096 && maxGamma <= 8191)
            {
                resalt = 13;
            }
            else if (maxGamma >= 8192 && maxGamma <= 16383)
            {
                resalt = 14;
            }
            else if (maxGamma >= 16384 && maxGamma <= 32767)
            {
                resalt = 15;
            }
            else if (maxGamma >= 32768 && maxGamma <= 65536)
            {
                resalt = 16;
            }
            return resalt;
        }
        /// <summary>
        /// 获取M1个数
        /// </summary>
        /// <returns></returns>
        public int GetM1TranCntNum()
        {
            // Fixed at 3, whatever the registers hold; GetM2TranCntNum returns the same.
            return 3;
        }
        /// <summary>
        /// 获取M2个数
        /// </summary>
        /// <returns></returns>
        public int GetM2TranCntNum()
        {
            return 3;
        }

        /// <summary>
        /// 每场刷新次数
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            try
            {
                // The 8-bit register value holds the refresh count minus one, so 0 gives 1 and 255
                // gives 256.
                var bitsValue = (int)UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[14].Red, 7, 0);
                int result = bitsValue + 1;

                // Cached for GetTotalGclkUnitNumPerScan, which divides by it.
                _refNumPerVs = result;
                return result;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239除零异常",
                    Content = string.Format("Function = GetRefNumPerVs，Exception = {0}", ex),
                    ErrLevel = ErrLevel.Exception
                });
                return 0;
            }
        }

        public int GetRefNumPerVsDefault(ReceiverCard receiverCard, float vsFreq)
        {
            try
            {
                if (receiverCard?.ConstData?.CapabilityParam == null) return 0;

                // Recomputes the cached period, scan count, cycle, blanking and GCLK unit count
                // for this frequency, replacing whatever an earlier UpdateCapability left in the
                // fields.
                SetPreNumer(receiverCard, vsFreq);
                GetGclkUnitNumPerScan(receiverCard);
                //线扫时间
                var lineScanTime = 125f * (_fieldPeriod - (_receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 0.001f) - _fieldWaitTime) * 1000.0f - 40 * _dclkUnitCycle;
                //行扫时间                
                var scanTime = (float)(_gclkUnitNumPerScan + _blackingTime) * _scanCount * _dclkUnitCycle;
                //常数系数
                var constantParam = (2 * _dclkUnitCycle);
                //refNumPerVs=(场周期（ns）-BLANK优化（ns）-前级等待时间（ns）) * 数据通道时钟频率（MHz）*1000-40 * DCLK_UNIT_CYCLE / [GCLK_CNT_PER_SCAN*行扫个数*DCLK_UNIT_CYCLE+2*DCLK_UNIT_CYCLE)，向下取整
                var result = (int)Math.Floor(lineScanTime / (scanTime + constantParam));
                if (result <= 0) return 0;
                _refNumPerVs = result;
                // Returns the register encoding, which is the count minus one capped at 255 (60
                // becomes 59), while _refNumPerVs keeps the count itself.
                return result < 256 ? result - 1 : 255;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239除零异常",
                    Content = string.Format("Function = GetRefNumPerVsDefault，Exception = {0}", ex),
                    ErrLevel = ErrLevel.Exception
                });
                return 0;
            }
        }

        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                // Uses the fields cached by the last SetPreNumer and _refNumPerVs.
                var lineScanTime = 125f * (_fieldPeriod - (_receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 0.001f) - _fieldWaitTime) * 1000f;
                var blackParam = 40 * _dclkUnitCycle;//常数系数   直接根据场频计算系数
                var constantParam = (2 * _dclkUnitCycle);//常数系数
                //(125*（场周期（ns）-BLANK优化（ns）-前级等待时间（ns）) * 数据通道时钟频率（MHz）*1000-40 * DCLK_UNIT_CYCLE) / REF_NUM_PER_VS-2*DCLK_UNIT_CYCLE)/行扫个数/DCLK_UNIT_CYCLE-消隐时间
                var result = (int)(((lineScanTime - blackParam) / _refNumPerVs - constantParam) / _scanCount / _dclkUnitCycle - _blackingTime);
                return result;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239除零异常",
                    Content = string.Format("Function = GetTotalGclkUnitNumPerScan，Exception = {0}", ex),
                    ErrLevel = ErrLevel.Exception
                });
                return 0;
            }
        }

        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                // Unlike the other budgets, this one subtracts no blank optimisation time.
                var lineScanTime = 125f * (_fieldPeriod - _fieldWaitTime) * 1000F;
                // Multiplies the shift count by 6; with 8 shifts and a cycle of 4 this gives (22 +
                // 48) × 4 = 280.
                var blackParam = (22 + _shiftNumPerSubField * 6) * _dclkUnitCycle;
                //常数系数
                var constantParam = (2 * _dclkUnitCycle);
                //DIV_TIME = (125*（场周期（ns）-BLANK优化（ns）-前级等待时间（ns））*数据通道时钟频率（MHz）*1000.0-(22+（SHIT_NUM_PER_SUBFIELD+ 6）* DCLK_UNIT_CYCLE) / SCANLINE_NUM-2*DCLK_UNIT_CYCLE)) / (16 * DCLK_UNIT_CYCLE)，向下取整
                var result = (int)(((lineScanTime - blackParam) / _scanCount - constantParam) / (16 * _dclkUnitCycle));
                return result;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239除零异常",
                    Content = string.Format("Function = GetTotalUnitNumPerSubfield，Exception = {0}", ex),
                    ErrLevel = ErrLevel.Exception
                });
                return 0;
            }
        }
        /// <summary>
        /// 通用计算时钟函数
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <param name="filedRate"></param>
        /// <returns></returns>
        public double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            // A zero or negative rate falls back to 60 Hz.
            if (filedRate <= 0)
            {
                filedRate = 60f;
            }
            // BlankOptPreSet is cast to uint before scaling by 1000.
            uint tblankmin = (uint)(receiverCard.ConstData.CapabilityParam.BlankOptPreSet) * 1000;
            Int32 definedNumberOne = 4;
            Int32 definedNumberTwo = 16;
            Int32 definedNumberThree = 2;
            Int32 definedNumberFour = 2;

            Int32 definedNumberFive = 8;

            // The shift and scan counts come from the cached fields, not the card. With 8 shifts
            // and 32 scans the divisor is 4 + 16 + 56 + 4096 + 64 + 2 = 4238, so at 60 Hz temp ≈
            // 16,666,667 / 4238 / 8 ≈ 491.6.
            double temp = (Math.Pow(10, 9) / filedRate - tblankmin) /
                      (definedNumberOne + definedNumberTwo + 7 * _shiftNumPerSubField + 16 * _scanCount * _shiftNumPerSubField + _scanCount * definedNumberThree + definedNumberFour) / definedNumberFive;

            // Continuing the example, 1000 / (491.6 × 8) ≈ 0.254, which rounds to 0.25.
            return Math.Round(1 / (temp * 8) * 1000, 2);
        }

        /// <summary>
        /// 获取最大补偿值
        /// </summary>
        /// <param name="scanBdProperty"></param>
        /// <returns></returns>
        private static uint GetMaxGamma(ReceiverCard scanBdProperty)
        {
            int result;
            try
            {
                var bitsValue = (int)UIntOperation.GetBitsValue(scanBdProperty.ConstData.ChipRegisterGroups[14].Red, 7, 0);
                // The refresh count is the register value plus one, capped at 256.
                var num1 = bitsValue >= 255 ? 256 : bitsValue + 1;
                var num2 = GetLineScanGrayScale(scanBdProperty);
                //WREG[31]分频控制
                var bitsValue1 = (int)UIntOperation.GetBitsValue(scanBdProperty.ConstData.ChipRegisterGroups[31].Red, 2, 0);
                // Only dividers 2 and 4 are kept; every other value counts as 1, so the division
                // never sees zero.
                if (bitsValue1 != 2 && bitsValue1 != 4)
                {
                    bitsValue1 = 1;
                }
                //最大默认补偿 = 刷新次数×行扫描点数/分频系数 - 1，当大于65535时，取65535。
                result = num1 * num2 / bitsValue1 - 1;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239除零异常",
                    Content = string.Format("Function = GetMaxGamma，Exception = {0}", ex),
                    ErrLevel = ErrLevel.Exception
                });
                return 0;
            }
            // Caps at 65535; for example, 256 × 1024 / 1 − 1 = 262,143 becomes 65535.
            return (uint)(result > 65535 ? 65535 : result);

        }
        public object UpdateCapability<T>(params object[] param)
        {
            // Fewer than two parameters logs an error and returns null with no capability written.
            if (param == null || param.Length < 2)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239传参错误",
                    Content = "Function = UpdateCapability",
                    ErrLevel = ErrLevel.Exception
                });
                return null;
            }
            _receiverCard = (ReceiverCard)param[0];
            // Unboxing needs param[1] to be a boxed float; any other boxed type throws
            // InvalidCastException.
            var value = (float)param[1];
            SetPreNumer(_receiverCard, value);
            // The helper's shift count replaces the value SetPreNumer read, and is written back
            // for later steps.
            _shiftNumPerSubField = (int)ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)_shiftNumPerSubField;
            _gclkNumPerScan = GetGclkNumPerScan(_receiverCard);
            _gclkUnitNumPerScan = GetGclkUnitNumPerScan(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)_gclkUnitNumPerScan;
            // Must run before MaxGamma and the total counts, because GetMaxGamma reads the same
            // register and GetTotalGclkUnitNumPerScan divides by the cached _refNumPerVs.
            _receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)GetRefNumPerVs(_receiverCard);//刷新率，需要优先计算然后才计算刷新率
            _receiverCard.ConstData.CapabilityParam.MaxGamma = GetMaxGamma(_receiverCard);
            // Reads the MaxGamma stored on the line above, so the two lines cannot swap.
            _receiverCard.ConstData.CapabilityParam.GrayDepth = GetGrayDepth(_receiverCard);
            // The result is truncated to ushort when stored.
            _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
            _receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
            // Reads the RefNumPerVs stored earlier in this sequence.
            _receiverCard.ConstData.CapabilityParam.BrightEfficiency = GetBrightEfficiency();
            return true;
        }
    }
}
