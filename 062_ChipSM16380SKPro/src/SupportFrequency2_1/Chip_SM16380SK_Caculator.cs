/*
 * Turns SM16380SK register values and the field rate into the capability figures stored on a
 * receiver card. `UpdateCapability` validates its arguments and calls `SetPreNumer` to cache the
 * field period, scan count, clock cycle and blank time. It then calls the getters in a fixed
 * order: several of them read fields or capability values written by earlier calls, such as
 * `_refNumPerVs`, `MaxGamma` and `RefNumPerVs`. Most getters catch exceptions, log them and return
 * 0. `GetDclkFreMin` and `GetTDclkFreMin` work on their own to estimate the minimum clock for a
 * given field rate.
 */
using System;
using Common.Log;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Chip_SM16380SK_Pro.Utils;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

namespace Chip_SM16380SK_Pro.SupportFrequency2_1
{
    /// <summary>
    /// SM16380SK 场频2.1机种
    /// </summary>
    internal class Chip_SM16380SK_Caculator : IUpdateCapability
    {
        /// <summary>
        /// 接收卡
        /// </summary>
        private Nova.DMLayer.Object.ScanBoard.ReceiverCard _receiverCard;

        /// <summary>
        /// 刷新周期
        /// </summary>
        private byte _dclkUnitCycle = 0;

        /// <summary>
        /// 扫描数
        /// </summary>
        private int _scanCount = 0;

        /// <summary>
        /// 场周期(单位：ms)
        /// </summary>
        private float _fieldPeriod = 0;

        /// <summary>
        /// 每个场的图像显示数据周期数
        /// </summary>
        private int _refNumPerVs = 0;

        /// <summary>
        /// 用户设置消隐预留时间
        /// </summary>
        private int _blackingTime = 0;

        /// <summary>
        /// 每个数据行的数据起始刷新控制单位数
        /// </summary>
        protected int _gclkNumPerScan = 0;

        /// <summary>
        /// 实际传输移位单位数
        /// </summary>
        private int _gclkUnitNumPerScan = 0;

        /// <summary>
        /// 场刷新未补空时间(单位：ms)
        /// </summary>
        private float _fieldWaitTime;

        /// <summary>
        /// 更新能力
        /// </summary>
        public object UpdateCapability<T>(params object[] param)
        {
            // The first argument must be a ReceiverCard, and the second must be a positive number,
            // either as a value or as text that `float.TryParse` accepts; otherwise the method
            // returns false. For example, "60" passes, while 0 or "abc" fail.
            float filedRate;
            if (param == null || param.Length < 2
                || !((param[0] as Nova.DMLayer.Object.ScanBoard.ReceiverCard) is Nova.DMLayer.Object.ScanBoard.ReceiverCard) || param[1] == null || !float.TryParse(param[1].ToString(), out filedRate)
                || filedRate <= 0)
            {
                LogError("UpdateCapability", "param invalid");
                return false;
            }
            _receiverCard = param[0] as Nova.DMLayer.Object.ScanBoard.ReceiverCard;
            // This must run first, because every later getter depends on the period, scan count,
            // clock cycle and blank time it caches.
            SetPreNumer(_receiverCard, filedRate);

            _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (UInt32)ChipCommon.Helper.ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            _gclkNumPerScan = GetGclkNumPerScan(_receiverCard);
            _gclkUnitNumPerScan = GetGclkUnitNumPerScan(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (UInt32)_gclkUnitNumPerScan;
            // `GetRefNumPerVs` also refreshes `_refNumPerVs`, which `GetTotalGclkUnitNumPerScan`
            // uses two lines later, and this line stores the value that `GetBrightEfficiency`
            // reads.
            _receiverCard.ConstData.CapabilityParam.RefNumPerVs = (UInt32)GetRefNumPerVs(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.MaxGamma = GetMaxGamma(_receiverCard);
            // `GetGrayDepth` reads the `MaxGamma` written on the line above, so these two lines
            // cannot be swapped.
            _receiverCard.ConstData.CapabilityParam.GrayDepth = (UInt32)GetGrayDepth(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (UInt16)GetTotalGclkUnitNumPerScan();
            _receiverCard.ConstData.CapabilityParam.TotalUnitCount = (UInt32)GetTotalUnitNumPerSubfield();
            _receiverCard.ConstData.CapabilityParam.BrightEfficiency = GetBrightEfficiency();
            return true;
        }

        /// <summary>
        /// 设置预备值
        /// </summary>
        public void SetPreNumer(ReceiverCard scanBdProperty, float vsFreq)
        {
            _receiverCard = scanBdProperty;
            // 100 µs is expressed in milliseconds as 0.1, matching the units of `_fieldPeriod`.
            _fieldWaitTime = 100 * 0.001F;//补空100us
            // For example, at 60 Hz the field period is 1000 / 60, about 16.67 ms.
            _fieldPeriod = 1000 / vsFreq;//(ms)
            // Only the first module's scan type is used, so this assumes all modules on the card
            // share it.
            _scanCount = (int)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            _dclkUnitCycle = (byte)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            _refNumPerVs = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            // The blank time is converted to clock-cycle units and rounded up. For example, a
            // BlankTime of 10 with a cycle of 3 gives ceil(3.33) = 4.
            _blackingTime = (int)Math.Ceiling((double)_receiverCard.ConstData.DecodeParamCBB.BlankTime / _dclkUnitCycle);
        }

        /// <summary>
        /// 获取亮度效率:扫描数*场刷新率*显示数据总线位宽*每个场的图像显示数据周期数*数据显示周期(单位DCLK)
        /// </summary>
        public float GetBrightEfficiency()
        {
            float radio;
            try
            {
                int gclkdiv = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.FreqDivFactorP) + 1;
                //数据刷新时钟频率=20MHZ×[GclkNumLines]×4/[FreqDivFactorP+ 1]
                int actualDataRate = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.GclkNumLines) * 4;
                // This reads the stored capability value, not `_refNumPerVs`, so it reflects what
                // `UpdateCapability` wrote earlier.
                int refNumPerVs = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
                // actualDataRate / gclkdiv keeps its fraction, e.g. 20 / 3 = 6.67. The ms field
                // period times 10^6 is in ns. Any exception makes the method return 0.
                radio = (float)(((float)actualDataRate / gclkdiv) * _scanCount * refNumPerVs * 8 * _dclkUnitCycle / (_fieldPeriod * Math.Pow(10, 6)));//亮度效率
            }
            catch (Exception exp) 
            {
                LogError("GetBrightEfficiency", exp.ToString());
                return 0;
            }
            return radio;
        }

        /// <summary>
        /// 每个数据行的数据起始刷新控制单位数
        /// </summary>
        public int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            // A null card gives 0 rather than an exception.
            if (receiverCard == null)
            {
                return 0;
            }
            // For example, a GclkNumLines register value of 32 gives 128, which is stored in
            // `_gclkNumPerScan` as well as returned.
            int actualDataRate = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GclkNumLines) * 4;
            _gclkNumPerScan = actualDataRate;
            return _gclkNumPerScan;
        }

        /// <summary>
        /// 实际传输移位单位数
        /// </summary>
        public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            try
            {
                //数据刷新时钟频率=20MHZ×[GclkNumLines]×4/[FreqDivFactorP+ 1]
                float gclkdiv = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.FreqDivFactorP) + 1;
                //数据刷新时钟周期数=23×([FreqDivFactorP(S)+ 1]/2 - [GclkUnitCalcbit2]（M)+ 6 +[GclkUnitCalcLow]（M)/[FreqDivFactorP(S)+ 1]-[CouplingOptimize(2:0)]（M)
                //数据刷新周期==数据刷新时钟周期数*【FreqDivFactorP+ 1]/数据刷新时钟频率
                double shiftUnitNum = (int)Math.Ceiling((23F * gclkdiv / (2 - RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.GclkUnitCalcBit2)) + 6 + RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.GclkUnitCalcLow)) / gclkdiv) - RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.CouplingOptimize2);
                double actualDataRate = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.GclkNumLines) * 4 / gclkdiv;
                // The shift part and the data part are each rounded up before being added. For
                // example, 12.2 plus 42.7 gives 13 + 43 = 56.
                _gclkUnitNumPerScan = (int)Math.Ceiling(shiftUnitNum) + (int)Math.Ceiling(actualDataRate);
            }
            catch (Exception exp) 
            {
                LogError("GetGclkUnitNumPerScan", exp.ToString());
                return 0;
            }
            return _gclkUnitNumPerScan;
        }

        /// <summary>
        /// 每个场的图像显示数据周期数
        /// </summary>
        public int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            try
            {
                int relValue;
                RegisterValue value = (RegisterValue)RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.RefreshNum);
                // The RefreshNum register selects 64, 32 or 128 refresh cycles per field. Any
                // other value falls back to 128.
                switch (value)
                {
                    case RegisterValue.Bit64: relValue = 64; break;
                    case RegisterValue.Bit32: relValue = 32; break;
                    case RegisterValue.Bit128: relValue = 128; break;
                    default: relValue = 128; break;
                }
                // The cached field is updated before returning, because
                // `GetTotalGclkUnitNumPerScan` divides by it.
                _refNumPerVs = relValue;
                return relValue;
            }
            catch (Exception exp) 
            {
                LogError("GetRefNumPerVs", exp.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 实际每场最大刷新控制单位数
        /// A = (场刷新闭消隐区待移位时间 -40*刷新周期- 每场跳变能力值)/每场数据刷新次数-2*刷新周期)/扫描数
        /// B = (场刷新闭消隐区待移位时间 -40*刷新周期- 每场跳变能力值)/每场数据刷新次数-2*刷新周期-[BlankTime]/刷新周期)/扫描数
        /// [场刷新闭消隐区待移位时间] = 场周期-场刷新未补空时间-每场消隐结束位置配置值
        /// </summary>
        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                // Milliseconds times 1000 times 125 gives counts of 8 ns units. For example, 16.67
                // ms minus a 0.1 ms wait, with no BlankOptPreSet, gives about 2,070,833.
                float usefulTime = 125 * (_fieldPeriod - _receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 0.001F - _fieldWaitTime) * 1000;
                float upTime = 40 * _dclkUnitCycle;//跳变时间：列刷新N周期+输出256单元列速率约8TDCLK
                float cblanktime = 2 * _dclkUnitCycle;//出闭消消隐
                // Continuing the example, with cycle 2, refresh count 64, scan 32 and blank 4:
                // (2,070,833 − 80) / 64 = 32,355.5, minus 4 gives 32,351.5, then /32 /2 = 505.49,
                // minus 4 gives 501.49, which truncates to 501.
                return (int)((((usefulTime - upTime) / _refNumPerVs - cblanktime) / _scanCount / _dclkUnitCycle) - _blackingTime);
            }
            catch (Exception exp) 
            {
                LogError("GetTotalGclkUnitNumPerScan", exp.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 每个子场实际传输像素数
        /// </summary>
        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                if (_receiverCard == null)
                {
                    return 0;
                }
                // The shift count is recomputed from the card rather than read from the
                // `ShiftUnitCount` that `UpdateCapability` stored earlier.
                int shiftcount = ChipCommon.Helper.ChipCaculatorHelper.GetShiftUnitCount( _receiverCard);
                float usefulTime = 125 * (_fieldPeriod  - _fieldWaitTime ) * 1000;//场周期-场刷新未补空时间
                float upTime = (22 + shiftcount * 6) * _dclkUnitCycle;
                float cblanktime = 2 * _dclkUnitCycle;//出闭消消隐
                
                //每场实际传输单位数
                return (int)((((usefulTime - upTime) / _scanCount - cblanktime) / (16 * _dclkUnitCycle)));
            }
            catch (Exception exp) 
            {
                LogError("GetTotalUnitNumPerSubfield", exp.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 计算灰阶范围
        /// </summary>
        public uint GetMaxGamma(ReceiverCard receiverCard)
        {
            int refNumPerVs;
            try
            {
                RegisterValue value = (RegisterValue)RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.RefreshNum);
                switch (value)
                {
                    case RegisterValue.Bit64: refNumPerVs = 64; break;
                    case RegisterValue.Bit32: refNumPerVs = 32; break;
                    case RegisterValue.Bit128: refNumPerVs = 128; break;
                    // Same mapping as in `GetRefNumPerVs`, but the cached field is not touched.
                    default: refNumPerVs = 128; break;
                }
                int DclkCntperGclkCnt = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GclkNumLines) * 4;
                int lowgrayref = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.LowGrayHighRef);
                // Integer arithmetic is used here. A LowGrayHighRef of 0 throws a divide-by-zero
                // exception, which is caught and returns 0. For example, 128 × 128 / 1 − 1 gives
                // 16383.
                int maxGamma = refNumPerVs * DclkCntperGclkCnt / lowgrayref - 1;
                // Values above 65535 are clamped to 65535.
                return (uint)(maxGamma > UInt16.MaxValue ? UInt16.MaxValue : maxGamma);//最大灰阶值不会超过65535
            }
            catch (Exception exp) 
            {
                LogError("GetMaxGamma",exp.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 获取灰度深度
        /// </summary>
        public byte GetGrayDepth(ReceiverCard receiverCard)
        {
            //根据最大灰度值计算表16380 p174
            byte grayDepth = 15;
            // This reads the stored capability value, so `MaxGamma` must already have been
            // written. For example, 16383 gives 14, and 5000 gives 13.
            uint maxGamma = receiverCard.ConstData.CapabilityParam.MaxGamma;
            if (maxGamma <= 4095)
            {
                grayDepth = 12;
            }
            else if (maxGamma >= 4096 && maxGamma <= 8191)
            {
                grayDepth = 13;
            }
            else if (maxGamma >= 8192 && maxGamma <= 16383)
            {
                grayDepth = 14;
            }
            else if (maxGamma >= 16384 && maxGamma <= 32767)
            {
                grayDepth = 15;
            }
            else if (maxGamma >= 32768 && maxGamma <= (int)Math.Pow(2, 16))
            {
                grayDepth = 16;
            }
            return grayDepth;
        }

        /// <summary>
        /// 获取给定场频下最大的扫描线数对应的最小DCLK频率(MHz)
        /// </summary>
        public Double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            try
            {
                //T =  (1000/V ×1000000-[D])/[(20+[S]×6) +16×[N] × [S] + [PW] × 2 +2]；
                //DCLK频率　= 1000/ T；
                double TDlck = GetTDclkFreMin(receiverCard, filedRate);
                // The period in nanoseconds is converted to MHz and rounded to two decimals. For
                // example, a period of 50 ns gives 20 MHz.
                return Math.Round(1 / TDlck*1000, 2);
            }
            catch (Exception exp)
            {
                LogError("GetDclkFreMin", exp.ToString());
                return 0;
            }
            
        }
        /// <summary>
        /// 获取DCLK周期(纳秒)
        /// </summary>
        /// <returns></returns>
        public Double GetTDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            try
            {
                if (receiverCard == null)
                {
                    return 0;
                }
                // A non-positive field rate is treated as 60 Hz rather than rejected.
                if (filedRate <= 0) { filedRate = 60; }

                int blankTime = receiverCard.ConstData.CapabilityParam.BlankOptPreSet;//对应d：消隐区预置时间
                UInt32 shiftCount = receiverCard.ConstData.CapabilityParam.ShiftUnitCount;//对应S：每行移位单位数
                int scanCount = (int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
                //对应 (1000/V
                return (1000F / filedRate * 1000 * 1000 - blankTime * 1000) / ((20 + (UInt32)(shiftCount * 6)) + 16 * scanCount * (UInt32)(shiftCount) + scanCount * 2 + 2);
            }
            catch (Exception exp)
            {
                LogError("GetTDclkFreMin", exp.ToString());
                return 0;
            }
        }
        /// <summary>
        /// 灰度校正方式1下M2次数
        /// </summary>
        /// <returns></returns>
        public int GetM1TranCntNum()
        {
            // Both transfer counts are fixed at 3 and do not depend on the card.
            return 3;
        }
        /// <summary>
        /// 灰度校正方式2下M2次数
        /// </summary>
        /// <returns></returns>
        public int GetM2TranCntNum()
        {
            return 3;
        }

        private void LogError(string functionName, string content)
        {
            // Every log entry is prefixed with the class name, so failing getters can be told
            // apart in the log.
            LogHelper.WriteLog(new MsgInfo { Caption = "Chip_SM16380SK_Caculator." + functionName, Content = "Exception = " + content, ErrLevel = ErrLevel.Error });
        }
    }
}
