/*
 * Computes CFD325S timing capabilities from a receiver card and a field frequency, and writes them
 * into the card's CapabilityParam. UpdateCapability is the entry point: Init caches card values in
 * fields, then each Get method runs in a fixed order and stores its result in a field that later
 * ones read. The order runs from shift count and GCLK grid, through GCLK units per scan, refreshes
 * per field and total GCLK per scan, to brightness efficiency, MaxGamma and gray depth. Running
 * the steps out of that order uses stale or zero fields. Field-level times are in ms and
 * clock-level times in ns.
 */
namespace Chip_CFD325S_Pro.SupportFrequency2_1
{
    using System;
    using Chip_CFD325S_Pro.Utils;
    using Nova.SampleFrameWork.Common;
    using ChipCommon.Helper;
    using Nova.DMLayer.Object.ScanBoard;
    using Common.Log;
    using Nova.SelnoTor.Plugins.ChipCommon.Helper;
    using ChipCommon.Interfaces;

    /// <summary>
    /// CFD325S芯片参数计算类
    /// </summary>
    class Chip_CFD325S_Caculator : IUpdateCapability
    {
        #region 字段和常量
        /// <summary>
        /// Count of 16 that is either multiplied by a clock cycle or added to unit counts in the
        /// timing formulas below.
        /// </summary>
        private const int Channel = 16;
        /// <summary>
        /// Card whose CapabilityParam receives the results; Init and UpdateCapability both set it.
        /// </summary>
        private Nova.DMLayer.Object.ScanBoard.ReceiverCard _receiverCard = default(Nova.DMLayer.Object.ScanBoard.ReceiverCard);

        /// <summary>
        /// Field到位的冗余时间,单位:ms
        /// </summary>
        private float _fieldWaitTime = 0;

        /// <summary>
        /// 场频周期,单位:ms
        /// </summary>
        private float _fieldPeriod = 0f;

        /// <summary>
        /// DCLK周期,单位:ns
        /// </summary>
        private byte _dclkUnitCycle = 0;
        /// <summary>
        /// GCLK周期,单位:ns
        /// </summary>
        private byte _gclkUnitCycle = 0;
        /// <summary>
        /// 扫描次数
        /// </summary>
        private int _scanCount = 0;
        /// <summary>
        /// 单次扫描过程中需要输出的DCLK数，每次扫描固定输出 BLANK_OPT_PRESET(4us)
        /// </summary>
        private int _blankUnitNumPerScan = 0;
        /// <summary>
        /// 每场blank前预置，单位:ms
        /// </summary>
        private float _blankOptPreSet = 0f;
        /// <summary>
        /// 单次shiftcount 数量
        /// </summary>
        private int _shiftNumPerSubField = 0;

        /// <summary>
        /// GCLK grid count chosen from RefreshNum (1024, 512, 256 or 128); GetBrightEfficiency and
        /// GetMaxGamma read it.
        /// </summary>
        private int _gclkNumPerScan = 0;
        /// <summary>
        /// 单次扫描过程中实际输出的GCLK数
        /// </summary>
        private int _gclkUnitNumPerScan = 0;
        /// <summary>
        /// Ref在每场Field扫描内完成的次数
        /// </summary>
        private int _refNumPerVs = 0;

        /// <summary>
        /// 每场Field扫描GCLK次数合计
        /// </summary>
        private int _totalGclkUintNumPerScan = 0;
        #endregion

        #region 私有方法

        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="functionName">函数名</param>
        /// <param name="content">错误内容</param>
        private void LogError(string functionName, string content)
        {
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CFD325S芯片计算参数",
                Content = $"Function = {functionName}, Exception = {content}",
                ErrLevel = ErrLevel.错误
            });
        }

        /// <summary>
        /// Caches the per-field inputs and must run before any method that reads these fields. At
        /// 60 Hz the field period is 1000/60 ≈ 16.667 ms, and the 0.1 ms wait time is later
        /// subtracted from it.
        /// </summary>
        public void Init(Nova.DMLayer.Object.ScanBoard.ReceiverCard scanBdProperty, float vsFreq)
        {
            _receiverCard = scanBdProperty;
            _fieldWaitTime = 0.1f;
            _fieldPeriod = 1000f / vsFreq;
            _dclkUnitCycle = (byte)scanBdProperty.ConstData.CapabilityParam.DclkUnitCycle;
            // A GCLK cycle of 0 in the capability falls back to the DCLK cycle.
            _gclkUnitCycle = (byte)(scanBdProperty.ConstData.CapabilityParam.GclkUnitCycle == 0 ? _dclkUnitCycle : scanBdProperty.ConstData.CapabilityParam.GclkUnitCycle);
            // The scan count is the enum value of the first module's ScanType, so ModuleInfos must
            // hold at least one entry.
            _scanCount = (int)scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            // Integer division truncates, so a BlankTime of 90 with a 20 ns GCLK cycle gives 4
            // blank units.
            _blankUnitNumPerScan = scanBdProperty.ConstData.DecodeParamCBB.BlankTime / _gclkUnitCycle;
            // Dividing by 1000 puts the preset in the same ms unit as _fieldPeriod; for example, 4
            // becomes 0.004 ms.
            _blankOptPreSet = scanBdProperty.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
            _shiftNumPerSubField = ChipCaculatorHelper.GetShiftUnitCount(scanBdProperty);
        }

        /// <summary>
        /// 获取Gclk倍乘系数：GCLK倍乘系的不同值，GCLK扫描频率与刷新频率之间的倍数关系样会发生变化
        /// GCLK_MULTIPLY == 0 时，系数为1，0：输出GCLK为2倍FC；
        /// 1：GCLK 为 FCLK*2 倍，输出GCLK为4倍FC；
        /// 2 或 3：GCLK 为 FCLK*4 倍，输出GCLK为8倍FC；
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns>GclkMultipFactor</returns>
        private static int GetGclkMultiplyFactor(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // With fewer than three register groups the register is not read and the factor stays
            // 1.
            if (receiverCard?.ConstData?.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < 3)
            {
                return 1; // 默认值
            }
            int gclkMultiply = RegisterAddressHelper.GetReceiveCardValue(receiverCard, Utils.RegisterMapper.GclkMultiply);
            // Register values 0 and 1 map to factors 1 and 2, and every other value, including 2
            // and 3, maps to 4. The factor is used only as a divisor in GetBrightEfficiency.
            switch (gclkMultiply)
            {
                case 0:
                    return 1;
                case 1:
                    return 2;
                default:
                    return 4;
            }
        }

        /// <summary>
        /// 获取根据DCLK模式调整后的DCLK周期
        /// 驱动板在DCLK模式为1时，DclkUnitCycle需要除以2作为内部计算
        /// </summary>
        /// <returns>调整后的DCLK周期</returns>
        private float GetEffectiveDclkUnitCycle()
        {
            int driverDclkMode = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, Utils.RegisterMapper.DriverDclkMode);
            // Any nonzero DriverDclkMode halves the cycle, not only mode 1; for example, 20 ns
            // becomes 10 ns.
            return driverDclkMode == 0 ? _dclkUnitCycle : _dclkUnitCycle / 2f;
        }

        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                float effectiveDclkUnitCycle = GetEffectiveDclkUnitCycle();
                // One eighth of the usable field time in ns: at 60 Hz, (16.667 − 0.1) × 125000 ≈
                // 2,070,833 ns.
                float fieldPeriodNs = 125 * (_fieldPeriod - _fieldWaitTime) * 1000; // 场频1/8周期ns
                // With a shift count of 3 and a 20 ns effective cycle, this is (16 + 34 × 4 + 2) ×
                // 20 = 3,080 ns.
                float msk_hs_off = ((Channel + (31 + _shiftNumPerSubField) * 4) + 2) * effectiveDclkUnitCycle; // 每个扫描周期内，除去MSK掩模信号和ledoff掩模后，剩余的时间ns
                float Blank = 2 * effectiveDclkUnitCycle; // 扫描周期内Blank间隔

                // Continuing with 16 scans, (2,070,833 − 3,080) / 16 − 40 ≈ 129,195 ns per scan.
                // Dividing by 16 × 20 = 320 ns gives 403 units after flooring.
                return (int)Math.Floor((((fieldPeriodNs - msk_hs_off) / _scanCount) - Blank) / (Channel * effectiveDclkUnitCycle)); // 每场扫描总时间/场时间
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetTotalUnitNumPerSubfield", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Depends on _shiftNumPerSubField and _scanCount cached earlier; the card argument is used
        /// only to read DriverDclkMode. A rate of zero or below is treated as 60.
        /// </summary>
        public double GetDclkFreMin(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard, float filedRate)
        {
            if (filedRate <= 0)
            {
                filedRate = 60;
            }
            var fieldPeriod = 1000f / filedRate;                    // 场周期，单位：ms
            double fieldPeriodNs = fieldPeriod * 1000000d;          // 转换为纳秒(ns)
            double signalTime1 = Channel + (31 + _shiftNumPerSubField) * 4 + 2;         // SHIFT_COUNT, MSK_HC_GAP, MSK_H_HC_DELAY, HS Signal, plus 1 extra DCLK unit for sync
            double signalTime2 = Channel * _scanCount * _shiftNumPerSubField;           // Total 16 MSK unit per scan, 3 per shift count
            double signalTime3 = _scanCount * 2;                    // BLANK: 1 (before scan) + 1 (after scan)
            // At 60 Hz with shift count 3 and 16 scans, this is (16,666,667 − 100,000) / (154 +
            // 768 + 32) ≈ 17,366.
            double dclkFre = (fieldPeriodNs - 100000) / (signalTime1 + signalTime2 + signalTime3);
            // 驱动板在DCLK模式为1时，需要乘以2                
            int dclkMode = RegisterAddressHelper.GetReceiveCardValue(receiverCard, Chip_CFD325S_Pro.Utils.RegisterMapper.DriverDclkMode);
            // Any nonzero mode doubles the value, the counterpart of the halving in
            // GetEffectiveDclkUnitCycle.
            if (dclkMode != 0)
            {
                dclkFre *= 2;
            }
            //ns转换ms：1000ns=1us;1000us=1ms
            //Hz转换MHz：1000kHz=1MHz
            var ms = 1000d / dclkFre;           // 1s=1000ms 1000/Megahz = ms
            // Continuing the example with mode 0, 1000 / 17,366 ≈ 0.0576, which is returned as
            // 0.06 after rounding to two places.
            return Math.Round(ms, 2);
        }

        public int GetGclkNumPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // A null card returns 0 without updating _gclkNumPerScan; a card with no register
            // groups gets the 1024 default.
            if (null == receiverCard)
            {
                return 0;
            }

            if (receiverCard.ConstData?.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length == 0)
            {
                _gclkNumPerScan = 1024;
                return _gclkNumPerScan;
            }

            int refNumMode = RegisterAddressHelper.GetReceiveCardValue(receiverCard, Chip_CFD325S_Pro.Utils.RegisterMapper.RefreshNum);

            int num;

            // RefreshNum values 0 to 3 halve the grid at each step, from 1024 down to 128; any
            // other value falls back to 1024.
            switch (refNumMode)
            {
                case 0:
                    num = 1024;
                    break;
                case 1:
                    num = 512;
                    break;
                case 2:
                    num = 256;
                    break;
                case 3:
                    num = 128;
                    break;
                default:
                    num = 1024;
                    break;
            }

            _gclkNumPerScan = num;
            return _gclkNumPerScan;
        }

        /// <summary>
        /// 根据设定值，获得每次扫描实际输出的GCLK个数
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetGclkUnitNumPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            if (null == receiverCard)
            {
                return 0;
            }
            else
            {
                try
                {
                    int refreshnum = RegisterAddressHelper.GetReceiveCardValue(receiverCard, Chip_CFD325S_Pro.Utils.RegisterMapper.RefreshNum);
                    int gclkmultiply = RegisterAddressHelper.GetReceiveCardValue(receiverCard, Chip_CFD325S_Pro.Utils.RegisterMapper.GclkMultiply);

                    // Shift binds tighter than &, so sel is bit 1 of the multiply value: 1 for
                    // values 2 and 3, otherwise 0.
                    int sel = gclkmultiply >> 1 & 0x01;
                    // For RefreshNum 0 and GclkMultiply 0, termA = 32 × 8 × 4 = 1024 and termB =
                    // 3, so termC = 8 and the result is 1032. GclkMultiply 1 gives 512 + 2 = 514
                    // and 2 gives 256 + 1 = 257. With 3, termB is −2, so termC is 0 and the result
                    // is 256. RefreshNum 3 with GclkMultiply 0 gives 128 + 8 = 136.
                    int termA = 32 * (1 << (3 - refreshnum)) * (1 << (2 - Math.Min(gclkmultiply, 2)));
                    int termB = 3 - 2 * gclkmultiply + sel;
                    int termC = termB >= 0 ? 1 << termB : 0;
                    _gclkUnitNumPerScan = termA + termC;

                    return _gclkUnitNumPerScan;
                }
                catch (DivideByZeroException ex)
                {
                    LogError("GetGclkUnitNumPerScan", ex.StackTrace);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Needs _gclkUnitNumPerScan from GetGclkUnitNumPerScan and the blank values from Init. It
        /// uses the raw DCLK cycle, not the mode-adjusted one.
        /// </summary>
        public int GetRefNumPerVs(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            if (null == receiverCard)
            {
                return 0;
            }

            try
            {
                // Subtracts the blank preset as well as the wait time: at 60 Hz with a 0.004 ms
                // preset, (16.667 − 0.004 − 0.1) × 125000 ≈ 2,070,333 ns.
                float fieldPeriodNs = 125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000; // 场频1/8周期ns
                float msk_hs_off = 21 * _dclkUnitCycle + Channel * _gclkUnitCycle;
                float oneScan = (_gclkUnitNumPerScan + _blankUnitNumPerScan) * _gclkUnitCycle; // 每扫描周期ns
                float Blank = 2 * _dclkUnitCycle; // 扫描周期内Blank间隔

                // With 20 ns cycles, 1032 GCLK units and 4 blank units, msk_hs_off = 740 and one
                // scan = 1036 × 20 = 20,720 ns. Then (2,070,333 − 740) / (20,720 × 16 + 40) ≈
                // 6.24, floored to 6.
                _refNumPerVs = (int)Math.Floor((fieldPeriodNs - msk_hs_off) / ((oneScan * _scanCount) + Blank)); // 每场扫描总时间/场时间
                // A negative result, which occurs when the fixed overhead exceeds the field time,
                // is clamped to 0.
                if (_refNumPerVs < 0)
                {
                    _refNumPerVs = 0;
                }

                return _refNumPerVs;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetRefNumPerVs", ex.StackTrace);
                return 0;
            }
        }

        public int GetTotalGclkUnitNumPerScan()
        {

            try
            {
                // Returning here means the division by _refNumPerVs below only runs with a
                // positive count.
                if (_refNumPerVs <= 0)
                {
                    return 0;
                }
                float fieldPeriodNs = 125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000; // 场频1/8周期ns
                float msk_hs_off = 21 * _dclkUnitCycle + Channel * _gclkUnitCycle;
                float Blank = 2 * _dclkUnitCycle; // 扫描周期内Blank间隔

                // Spreads one refresh slot over the scans. With the numbers above, (2,069,593 / 6
                // − 40) / (16 × 20) − 4 ≈ 1073.8, floored to 1073.
                _totalGclkUintNumPerScan = (int)Math.Floor(((fieldPeriodNs - msk_hs_off) / _refNumPerVs - Blank) / (_scanCount * _gclkUnitCycle) - _blankUnitNumPerScan);
                if (_totalGclkUintNumPerScan < 0)
                {
                    _totalGclkUintNumPerScan = 0;
                }
                return _totalGclkUintNumPerScan;
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetTotalGclkUnitNumPerScan", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// 亮度效率： GCLK个数(ns)/场频周期(us，为亮度均值除以)/GCLK倍乘系数
        /// 亮度均值=Blank输出* refnum+数据帧， 这里只考虑数据帧的亮度，Blank芯片内部优化
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public float GetBrightEfficiency(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            try
            {
                // Uses the grid count, not the per-scan unit count. With GclkMultiply 0, 1024 × 16
                // × 6 × 8 × 20 / (16.667 × 10^6) / 1 ≈ 0.944; the first three factors multiply as
                // int before 8.0 makes the rest double.
                int gclkMultFactor = GetGclkMultiplyFactor(receiverCard);
                return (float)(_gclkNumPerScan * _scanCount * _refNumPerVs * 8.0 * _gclkUnitCycle / (_fieldPeriod * Math.Pow(10, 6)) / (gclkMultFactor));
            }
            catch (DivideByZeroException ex)
            {
                LogError("GetBrightEfficiency", ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// MaxGamma(参考频率次数 REF_NUM_PER_VS+1)合理设定值，满足条件：
        /// 1：MaxGamma+1是2的幂，
        /// 2: MaxGamma=2^n-1. 
        /// 最大不能大于65535，即MaxGamma的最大值是65535，当MaxGamma/REF_NUM_PER_VS的Bits超过16的时候，需要修改芯片硬件
        /// </summary>
        /// <returns></returns>
        public uint GetMaxGamma()
        {
            try
            {
                // Grid steps across all refreshes in a field, minus one. With 6 refreshes and a
                // 1024 grid this is 6,143; any product below 2 returns 0.
                int refNumTimes = _refNumPerVs * _gclkNumPerScan - 1;
                if (refNumTimes < 1)
                {
                    return 0;
                }

                // Rounds up to a power of two: log2(6,144) ≈ 12.58 gives n = 13 and MaxGamma
                // 8,191. A product that is already a power of two, such as 8,192, also gives
                // 8,191. Because n is clamped to 1–16, the result stays at or below 65,535.
                int n = (int)Math.Ceiling(Math.Log(refNumTimes + 1, 2));
                if (n < 1)
                {
                    n = 1;
                }
                if (n > 16)
                {
                    n = 16;
                }

                uint pow = (1U << n) - 1;
                return pow > 65535 ? 65535U : pow;
            }
            catch (Exception ex)
            {
                LogError("GetMaxGamma", ex.StackTrace);
                return 0;
            }
        }

        public byte GetGrayDepth(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            if (null == receiverCard)
            {
                return 0;
            }
            // Reads MaxGamma back from the card, so this must run after UpdateCapability stores
            // GetMaxGamma's result. A MaxGamma of 8,191 gives 13 bits.
            uint maxGamma = receiverCard.ConstData.CapabilityParam.MaxGamma;
            if (maxGamma == 0)
            {
                return 0;
            }

            byte n = (byte)Math.Ceiling(Math.Log(maxGamma + 1, 2));
            if (n < 1)
            {
                n = 1;
            }
            if (n > 16)
            {
                n = 16;
            }

            return n;
        }

        public uint GetShiftUnitPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard)
        {
            // The helper's count is the same one Init caches in _shiftNumPerSubField.
            return (uint)ChipCaculatorHelper.GetShiftUnitCount(receiverCard);
        }
        #endregion

        /// <summary>
        /// 更新Capability参数
        /// </summary>
        public object UpdateCapability<T>(params object[] param)
        {
            // Expects the card at index 0 and the field frequency at index 1; fewer arguments log
            // an error and return null.
            if (null == param || param.Length < 2)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CFD325S传参错误",
                    Content = $"Function = UpdateCapability",
                    ErrLevel = ErrLevel.错误
                });
                return null;
            }
            _receiverCard = (Nova.DMLayer.Object.ScanBoard.ReceiverCard)param[0];
            // Unboxing needs an exact boxed float; a boxed double or int throws
            // InvalidCastException.
            float vsFreq = (float)param[1];

            // 初始化参数
            Init(_receiverCard, vsFreq);

            //// 计算所有能力值

            // GCLK周期
            _gclkUnitCycle = (byte)(_receiverCard.ConstData.CapabilityParam.GclkUnitCycle == 0 ? _dclkUnitCycle : _receiverCard.ConstData.CapabilityParam.GclkUnitCycle);
            // 每次扫描的shiftcount数目
            _shiftNumPerSubField = (int)GetShiftUnitPerScan(_receiverCard);
            // Results go both into the fields, which later steps read, and into CapabilityParam,
            // from which GetGrayDepth reads MaxGamma back.
            _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)_shiftNumPerSubField;
            // 获取GCLK格点数
            _gclkNumPerScan = GetGclkNumPerScan(_receiverCard);
            // 单次扫描过程中实际输出的GCLK数
            _gclkUnitNumPerScan = GetGclkUnitNumPerScan(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)_gclkUnitNumPerScan;
            // 计算REFRESH_NUM决定Ref在每场Field扫描内完成的次数
            _refNumPerVs = GetRefNumPerVs(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)_refNumPerVs;
            // 理论上每场扫描 GCLK次数合计
            _totalGclkUintNumPerScan = GetTotalGclkUnitNumPerScan();
            _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (ushort)_totalGclkUintNumPerScan;
            // 总的DCLK数，理论上不用设置，初始为0
            _receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
            // 亮度效率：等于 GCLK_UNIT_NUM_PER_SCAN*SCAN_NUM*REF_NUM_PER_VS*8*Gclk_UNITC/FVTIME*10000;单位：1%
            _receiverCard.ConstData.CapabilityParam.BrightEfficiency = GetBrightEfficiency(_receiverCard);
            // MaxGamma(参考频率次数 REF_NUM_PER_VS+1)合理设定值，满足条件：
            // 1：MaxGamma+1是2的幂1，2: MaxGamma=2^n-1.
            _receiverCard.ConstData.CapabilityParam.MaxGamma = GetMaxGamma();
            // 灰阶深度。max_gama表示的最大值，满足2^n>max_gama
            _receiverCard.ConstData.CapabilityParam.GrayDepth = GetGrayDepth(_receiverCard);
            // Success is returned as a boxed true, while the input-error path returns null.
            return true;
        }
    }
}
