/*
 * Computes scan-board timing capabilities for the XM18160G driver chip from a ReceiverCard's
 * constant data and register values: refresh counts per frame, GCLK units per scan, brightness
 * efficiency, gray depth, and valid GCLK divider pairs. UpdateCapability is the entry point. It
 * loads frame-level inputs into private fields through SetPreNumer, then runs the per-scan and
 * refresh calculations in a fixed order and writes results back into CapabilityParam. The private
 * fields are state shared between methods, so most instance methods give meaningful values only
 * after SetPreNumer or UpdateCapability has filled them on the same instance. The p/n range
 * helpers depend only on their arguments and the class constants.
 */
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Chip_XM18160G_Pro.Utils;
using Common.Log;
using Common.Params;
using Nova.DMLayer.Object.CapabilityParam;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using System;

namespace Chip_XM18160G_Pro.SupportFrequency2_1
{
    internal class Chip_XM18160G_Caculator:IUpdateCapability,ICommonCaculator
    {
        /// <summary>
        /// Card read by the parameterless methods and by GetDclkFreMin; assigned in SetPreNumer and
        /// again at the start of UpdateCapability.
        /// </summary>
        ReceiverCard _receiverCard = null;
        /// <summary>
        /// DCLK = 2 UnitTime
        /// </summary>
        private byte _dclkUnitCycle = 0;
        /// <summary>
        /// scan数
        /// </summary>
        private int _scanCount = 0;
        /// <summary>
        /// 帧周期T
        /// </summary>
        private float _fieldPeriod = 0;
        /// <summary>
        /// Field刷新参考次数
        /// </summary>
        private int _refNumPerVs = 0;
        /// <summary>
        /// 最大刷新次数
        /// </summary>
        private int _refNumMax = 0;
        /// <summary>
        /// 积分时间=场频*软协议场频等待时间丢弃时间
        /// </summary>
        private float _fieldWaitTime = 0;
        /// <summary>
        /// 数据传输的时间 Scan1向Scan16传输数据时间
        /// </summary>
        private int _shiftNumPerSubField = 0;
        /// <summary>
        /// 最大等待时间
        /// </summary>
        private int _blackingTime = 0;
        /// <summary>
        /// 一行数据需要的时间
        /// </summary>
        private int _lineOpUnitNumPerScan = 0;
        /// <summary>
        /// 通道数
        /// </summary>
        private int _channel = 16;
        /// <summary>
        /// 前后置引导像素系数R
        /// </summary>
        private float _R = 0;
        /// <summary>
        /// 单亮点数
        /// </summary>
        protected float _gclkNumPerScan = 0;
        /// <summary>
        /// 应用残值的灰色传输时间（包括引导像素和空隙）
        /// </summary>
        protected int _gclkNumPerRef = 0;
        /// <summary>
        /// 像素点数
        /// </summary>
        protected int _totalUnitNumPerSubField = 0;
        /// <summary>
        /// 待传输的有效数据
        /// </summary>
        protected int _gclkUnitNumPerScan = 0;
        /// <summary>
        /// 预设的场消隐时间
        /// </summary>
        protected float _blankOptPreSet = 0;
        /// <summary>
        /// 单扫描周期最大可容纳总有效行数
        /// </summary>
        protected int _maxUnitNumPerScan = 0;
        /// <summary>
        /// gclk_p/n 高频端有效上限
        /// </summary>
        public const float GclkIntermediateMax = 1.25f;

        /// <summary>
        /// gclk_p/n 低频端有效下限
        /// </summary>
        public const float GclkIntermediateMin = 0.625f;

        /// <summary>
        /// GCLK 输出频率低频端限制（MHz）
        /// </summary>
        public const float GclkOutputMinMhz = 22.5f;

        /// <summary>
        /// GCLK 输出频率高频端限制（MHz）
        /// </summary>
        public const float GclkOutputMaxMhz = 45.0f;

        /// <summary>
        /// Register bounds for gclk_p and gclk_n; the range helpers clamp to them and the
        /// validators reject values outside them.
        /// </summary>
        public const int GclkPMin = 1;
        public const int GclkPMax = 31;
        public const int GclkNMin = 1;
        public const int GclkNMax = 127;

        /// <summary>
        /// Holds the result of the last GetRefNumPerVs call, and is 0 before any call.
        /// </summary>
        public int RefNumMax { get { return _refNumMax; } }      
        /// <summary>
        /// If the card is null or has no module info, it returns without touching any field, so
        /// values from an earlier call stay in place. _fieldPeriod is 1000 / vsFreq, i.e.
        /// milliseconds, so 60 gives about 16.67.
        /// </summary>
        public void SetPreNumer(ReceiverCard scanBdProperty, float vsFreq)
        {
            if (scanBdProperty == null || scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos == null || scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0) return;
            _receiverCard = scanBdProperty;
            _fieldWaitTime = 0.1f;
            _shiftNumPerSubField = (int)scanBdProperty.ConstData.CapabilityParam.ShiftUnitCount;
            _fieldPeriod = 1000 / vsFreq;
            // Only the first module's ScanType is used as the scan count.
            _scanCount = (int)scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            _dclkUnitCycle = (byte)scanBdProperty.ConstData.CapabilityParam.DclkUnitCycle;
            _refNumPerVs = (int)scanBdProperty.ConstData.CapabilityParam.RefNumPerVs;
            //场消隐时间:单位为像素  blankTime = blankT * gclkT
            //场消隐时间:单位为gclk的个数
            _blackingTime = (int)Math.Ceiling((double)scanBdProperty.ConstData.DecodeParamCBB.BlankTime / _dclkUnitCycle);
            // Scaled by 1/1000 before GetRefNumPerVs and GetTotalGclkUnitNumPerScan subtract it
            // from _fieldPeriod.
            _blankOptPreSet = scanBdProperty.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
            _lineOpUnitNumPerScan = GetLineOpUnitNumPerScan(_receiverCard);
        }
        /// <summary>
        /// Efficiency = _gclkNumPerScan × (p/n) × scans × refreshes × 8 × DCLK cycle / (field
        /// period × 10^6), with p and n from the RGBType.红色 registers; it returns 0 when p is not
        /// positive. _gclkNumPerScan and _refNumPerVs must already be set, which UpdateCapability
        /// does before ApplySelectedRefNum calls this.
        /// </summary>
        public float GetBrightEfficiency()
        {
            try
            {
                //寄存器提取为常量
                int gclk_p = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.GclkP, RGBType.红色);
                int gclk_n = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.GclkM, RGBType.红色);
                if (gclk_p <= 0) return 0;
                else return (float)(_gclkNumPerScan * ((float)gclk_p / gclk_n) * _scanCount * _refNumPerVs * 8 * _dclkUnitCycle / (_fieldPeriod * (Math.Pow(10, 6))));
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Chip_XM18160G_Caculator.GetBrightEfficiency", Content = e.ToString(), ErrLevel = ErrLevel.扫描卡});
                return 0;
            }
        }
        /// <summary>
        /// 读取行 GCLK 数。
        /// </summary>
        public int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            int gclkNum = 0;
            gclkNum = ChipHelper.ReadLineGclkFromReceiverCard(receiverCard);
            return gclkNum;
        }

        /// <summary>
        /// Also caches the result in _gclkUnitNumPerScan, which GetRefNumPerVs reads. A null card
        /// or a non-positive p or n resets the cache to 0.
        /// </summary>
        public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
            {
                _gclkUnitNumPerScan = 0;
                return 0;
            }

            int gclkP = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GclkP, RGBType.红色);
            int gclkN = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GclkM, RGBType.红色);
            if (gclkP <= 0 || gclkN <= 0)
            {
                _gclkUnitNumPerScan = 0;
                return 0;
            }

            // 按 RGB 逐通道计算 P/N 修正后的实际 GCLK 单元数，返回三通道中的最大值。
            int rNum = CalcGclkUnitNumPerScanForChannel(receiverCard, RGBType.红色, gclkP, gclkN);
            int gNum = CalcGclkUnitNumPerScanForChannel(receiverCard, RGBType.绿色, gclkP, gclkN);
            int bNum = CalcGclkUnitNumPerScanForChannel(receiverCard, RGBType.蓝色, gclkP, gclkN);

            // Keeping the largest channel count makes the refresh formulas budget for the longest
            // channel.
            _gclkUnitNumPerScan = Math.Max(Math.Max(rNum, gNum), bNum);
            return _gclkUnitNumPerScan;
        }

        /// <summary>
        /// 计算单个 RGB 通道在 P/N 修正后的实际 GCLK 单元数。
        /// 各项为整数相加，乘 p 后除以 n 四舍五入取整。
        /// </summary>
        private static int CalcGclkUnitNumPerScanForChannel(ReceiverCard receiverCard, RGBType rgbType, int p, int n)
        {
            int firstRowComp = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.FirstRowCompensationTime, rgbType);
            int lineGclk = ChipHelper.ReadLineGclkRegRawFromReceiverCard(receiverCard, rgbType);
            int blankTime = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.BlankTime, rgbType);
            int sumT = firstRowComp + lineGclk + blankTime;
            // Example: 5 + 128 + 3 = 136; with p 20 and n 36 that gives 2720 / 36 = 75.56, which
            // rounds to 76. Math.Round defaults to round-half-to-even, so an exact .5 goes to the
            // even integer.
            return (int)Math.Round((double)(sumT * p) / n);
        }

        /// <summary>
        /// 最大灰阶值 = (SelectedRefNumCount + 1) × (行 GCLK − 10) × 灰深倍率 − 1，上限 65535。
        /// </summary>
        private static int CalcMaxGammaValue(ReceiverCard receiverCard)
        {
            if (receiverCard == null)
            {
                return 0;
            }
            int n = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.SelectedRefNumCount, RGBType.红色);
            int n1 = ChipHelper.ReadLineGclkRegRawFromReceiverCard(receiverCard, RGBType.红色);
            int mult = ChipHelper.ReadGrayDepthMultiplierFromReceiverCard(receiverCard);
            // Line GCLK minus 10 is clamped at 0, so a short line makes max equal −1, which the
            // check below turns into 0.
            int line = n1 - 10;
            if (line < 0)
            {
                line = 0;
            }
            // The product is taken in long so it cannot overflow int before the 65535 cap.
            // Example: register 31, line GCLK 138, multiplier 1 gives 32 × 128 × 1 − 1 = 4095.
            long max = (long)(n+1) * line * (long)mult - 1;
            if (max < 0)
            {
                return 0;
            }
            return max > 65535 ? 65535 : (int)max;
        }

        /// <summary>
        /// 根据最大灰阶值确定灰深位数（11 ~ 16），并写回 MaxGamma。
        /// </summary>
        public byte GetGrayDepth(ReceiverCard receiverCard)
        {
            // Example: 4095 gives 12 bits and 4096 gives 13. Because max is already capped at
            // 65535, the final else yields the same 16.
            int max = CalcMaxGammaValue(receiverCard);

            // 11 → 2047 / 12 → 4095 / 13 → 8191 / 14 → 16383 /
            // 15 → 32767 / 16 → 65535
            int grayDe;
            if (max <= 2047) grayDe = 11;
            else if (max <= 4095) grayDe = 12;
            else if (max <= 8191) grayDe = 13;
            else if (max <= 16383) grayDe = 14;
            else if (max <= 32767) grayDe = 15;
            else if (max <= 65535)  grayDe = 16;
            else grayDe = 16;

            // Side effect: the capped maximum is written to MaxGamma on the passed card, so this
            // call changes card state as well as returning a value.
            receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)max;

            return (byte)grayDe;
        }
        /// <summary>
        /// Throws NotSupportedException on every call, as GetM2TranCntNum does; callers cannot get
        /// these counts from this calculator.
        /// </summary>
        public int GetM1TranCntNum()
        {
            throw new NotSupportedException();
        }

        public int GetM2TranCntNum()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// 计算最大扫描遍数，上限限制到 128
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            try
            {
                // Usable frame budget = 125 × (field period − preset blank − 0.1 wait) × 1000. At
                // 60 Hz with no preset blank this is 125 × 16.567 × 1000 ≈ 2,070,833.
                float afterAdjustOpTotal = (125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000);
                // Fixed per-field overhead in DCLK cycles: 112 plus 5 for each shift unit.
                float firstValue = (110 + _shiftNumPerSubField * 5 + 2) * _dclkUnitCycle;
                float secondValue = (_gclkUnitNumPerScan + _blackingTime) * _dclkUnitCycle;
                float thirdValue = 2 * _dclkUnitCycle;
                // Refreshes = (budget − overhead) / (per-scan cost × scans + 2 DCLK cycles per
                // refresh). With 16 shift units, cycle 2, 1000 GCLK units, blank 10 and 32 scans:
                // (2,070,833 − 384) / (2020 × 32 + 4) ≈ 32.03, which the cast truncates to 32.
                _refNumMax = (int)((afterAdjustOpTotal - firstValue) / (secondValue * _scanCount + thirdValue));
                // Capped at 128, the same value as RegisterMapper.RefNumMaxCap.
                _refNumMax = _refNumMax > 128 ? 128 : _refNumMax;
                return _refNumMax;
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Chip_XM18160G_Caculator.GetRefNumPerVs", Content = e.ToString(), ErrLevel = ErrLevel.扫描卡});
                return 0;
            }
        }
        /// <summary>
        /// Solves the same budget as GetRefNumPerVs in the other direction. With _refNumPerVs
        /// fixed, it finds GCLK units per scan, charging blank time and the unit cost (scans ×
        /// refreshes + 1) times. ApplySelectedRefNum stores the result as
        /// TotalGclkUintCountPerScan.
        /// </summary>
        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                float afterAdjustOpTotal = (125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000);
                float firstAndThirdValue = (110 + _shiftNumPerSubField * 5 + 2) * _dclkUnitCycle;
                float secondValue = 2 * _dclkUnitCycle;
                return (int)((afterAdjustOpTotal - firstAndThirdValue - _refNumPerVs * secondValue - _blackingTime * (_scanCount * _refNumPerVs + 1) * _dclkUnitCycle) / ((_scanCount * _refNumPerVs + 1) * _dclkUnitCycle));
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Chip_XM18160G_Caculator.GetTotalGclkUnitNumPerScan", Content = e.ToString(), ErrLevel = ErrLevel.扫描卡});
                return 0;
            }
        }
        /// <summary>
        /// Computes units per subfield spread over _channel (16) channels. Unlike the refresh
        /// formulas it does not subtract _blankOptPreSet. The result is cached in
        /// _totalUnitNumPerSubField, which UpdateCapability reduces by 3 to get _maxUnitNumPerScan.
        /// </summary>
        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                float afterAdjustOpTotal = (float)125 * (_fieldPeriod - _fieldWaitTime) * 1000;
                int dclkMode = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.DriverDclkMode, RGBType.全部);
                float firstValue, thirdValue;
                // Mode 0 is the 1× clock mode described on DriverDclkMode. Any other value halves
                // the overhead and per-scan terms.
                if (dclkMode == 0)
                {
                    firstValue = (110 + _shiftNumPerSubField * 5 + 2) * _dclkUnitCycle;
                    thirdValue = 2 * _dclkUnitCycle;
                }
                else
                {
                    firstValue = (float)(110 + _shiftNumPerSubField * 5 + 2) * _dclkUnitCycle / 2;
                    thirdValue = (float)2 * _dclkUnitCycle / 2;
                }
                _totalUnitNumPerSubField = (int)((((afterAdjustOpTotal - firstValue) / _scanCount) - thirdValue) / (_channel * _dclkUnitCycle));
                return _totalUnitNumPerSubField;
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Chip_XM18160G_Caculator.GetTotalUnitNumPerSubField", Content = e.ToString(), ErrLevel = ErrLevel.扫描卡});
                return 0;
            }
        }
        /// <summary>
        /// Returns the RGBType.红色 register ratio n / p, which GetGclkFreq multiplies by DCLK, and 0
        /// when p is not positive.
        /// </summary>
        public float GetPMN(ReceiverCard receiverCard)
        {
            int gclkP = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GclkP, RGBType.红色);
            int gclkN = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GclkM, RGBType.红色);
            if (gclkP <= 0) return 0;
            else return (float)gclkN / gclkP;
        }
        /// <summary>
        /// Example: DCLK 25 with p 20 and n 36 gives "45.00MHz". "f2" uses the current culture's
        /// decimal separator.
        /// </summary>
        public string GetGclkFreq(ReceiverCard receiverCard, float dclkFreq)
        {
            float pmn = GetPMN(receiverCard);
            return (dclkFreq * pmn).ToString("f2") + "MHz";
        }
        public float GetGclkFreqNum(ReceiverCard receiverCard, float dclkFreq)
        {
            float pmn = GetPMN(receiverCard);
            float result = dclkFreq * pmn;
            return result;
        }

        // =====================================================================
        // GCLK 合法 (p, n) 区间计算
        // =====================================================================

        /// <summary>
        /// 根据当前 dclk 频率推算合法的 gclk_p 区间（整数，闭区间 [pMin, pMax]）。
        /// dclk / p 必须落在 [GclkIntermediateMin, GclkIntermediateMax]。
        /// </summary>
        public void GetValidGclkPRange(float dclkMhz, out int pMin, out int pMax)
        {
            // A non-positive DCLK falls back to the full register range 1–31.
            if (dclkMhz <= 0f)
            {
                pMin = GclkPMin;
                pMax = GclkPMax;
                return;
            }
            // Example: DCLK 25 gives ceil(25/1.25) = 20 and floor(25/0.625) = 40, clamped to 31.
            // The range can come out empty, as with DCLK 50 where pMin is 40, so callers must
            // check pMin <= pMax.
            pMin = (int)Math.Ceiling(dclkMhz / GclkIntermediateMax);
            pMax = (int)Math.Floor(dclkMhz / GclkIntermediateMin);
            if (pMin < GclkPMin) pMin = GclkPMin;
            if (pMax > GclkPMax) pMax = GclkPMax;
        }

        /// <summary>
        /// 根据当前 dclk_mhz 与候选 p 推算合法的 gclk_n 区间（整数，闭区间 [nMin, nMax]）。
        /// GCLK 输出 = dclk × n/p 必须落在 [GclkOutputMinMhz, GclkOutputMaxMhz] 即 22.5 ~ 45 MHz。
        /// </summary>
        public void GetValidGclkNRange(float dclkMhz, int p, out int nMin, out int nMax)
        {
            if (dclkMhz <= 0f || p <= 0)
            {
                nMin = GclkNMin;
                nMax = GclkNMax;
                return;
            }
            // Example: DCLK 25 and p 20 give nMin = ceil(450/25) = 18 and nMax = floor(900/25) =
            // 36, keeping GCLK within 22.5–45 MHz.
            nMin = (int)Math.Ceiling(GclkOutputMinMhz * p / dclkMhz);
            nMax = (int)Math.Floor(GclkOutputMaxMhz * p / dclkMhz);
            if (nMin < GclkNMin) nMin = GclkNMin;
            if (nMax > GclkNMax) nMax = GclkNMax;
        }

        /// <summary>
        /// 校验候选 p 是否满足 dclk / p 在 [0.625, 1.25]。
        /// </summary>
        public bool IsValidGclkP(float dclkMhz, int p)
        {
            if (dclkMhz <= 0f || p < GclkPMin || p > GclkPMax) return false;
            int pMin, pMax;
            GetValidGclkPRange(dclkMhz, out pMin, out pMax);
            // pMin <= pMax rejects empty ranges; for example, DCLK 0.5 gives pMin 1 and pMax 0.
            return pMin <= pMax && p >= pMin && p <= pMax;
        }

        /// <summary>
        /// 校验候选 (p, n) 是否同时满足 p 合法且 GCLK 输出在 [22.5, 45] MHz。
        /// </summary>
        public bool IsValidGclkN(float dclkMhz, int p, int n)
        {
            if (!IsValidGclkP(dclkMhz, p)) return false;
            if (n < GclkNMin || n > GclkNMax) return false;
            int nMin, nMax;
            GetValidGclkNRange(dclkMhz, p, out nMin, out nMax);
            // Same empty-range guard for n after p has already passed.
            return nMin <= nMax && n >= nMin && n <= nMax;
        }
        /// <summary>
        /// Divides (field period − 0.1) × 10^6 by the per-field cycle count (overhead + channels ×
        /// scans × shift units + 2 per scan), inverts the result as 1000 / result and rounds it to
        /// two decimals. Example in mode 0 with 16 shift units and 32 scans: 192 + 8192 + 64 = 8448
        /// cycles.
        /// </summary>
        public double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            try
            {
                int dclkMode = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.DriverDclkMode, RGBType.全部);
                float firstValue, secondValue, thirdValue;
                if (dclkMode == 0)
                {
                    firstValue = 110 + _shiftNumPerSubField * 5 + 2;
                    secondValue = _channel * _scanCount * _shiftNumPerSubField;
                    thirdValue = 2 * _scanCount;
                }
                else
                {
                    firstValue = (float)(110 + _shiftNumPerSubField * 5 + 2) / 2;
                    secondValue = (float)_channel * _scanCount * _shiftNumPerSubField / 2;
                    thirdValue = 2* _scanCount / 2;
                }
                double result = (_fieldPeriod - _fieldWaitTime) * Math.Pow(10, 6) / (firstValue + secondValue + thirdValue);
                double frequency = 1000 / result;
                return Math.Round( frequency,2);
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Chip_XM18160G_Caculator.GetDclkFreMin", Content = e.ToString(), ErrLevel = ErrLevel.扫描卡});
                return 0;
            }
        }
        /// <summary>
        /// Takes the whole part of T1 in DCLK cycles; T1 = 10.25 with cycle 2 gives 20.
        /// </summary>
        public ushort GetOeScanExternTime(float vsFreq)
        {
            float t1 = GetT1(vsFreq);
            int t1Integer = (int)Math.Floor(t1);
            return (ushort)(t1Integer * _dclkUnitCycle);
        }
        /// <summary>
        /// Spreads the fractional part of T1 over the scans: 0.25 × 32 = 8, and × 2 gives 16.
        /// </summary>
        public ushort GetOeRefExternTime(float vsFreq)
        {
            float t1 = GetT1(vsFreq);
            int t1Integer = (int)Math.Floor(t1);
            float t1Decimal = t1 - t1Integer;
            float t1DecimalFix = t1Decimal * _scanCount;
            int t1ExternTime = (int)Math.Floor(t1DecimalFix);
            return (ushort)(t1ExternTime * _dclkUnitCycle);
        }
        /// <summary>
        /// Computes the budget left per scan and per refresh after 21 cycles of overhead and the
        /// per-refresh cost built from TotalGclkUintCountPerScan, so ApplySelectedRefNum must have
        /// written that value first. UpdateCapability passes _fieldPeriod here, and it enters the
        /// same 125 × (x − 0.1) × 1000 budget.
        /// </summary>
        public float GetT1(float vsFreq)
        {
            float firstValue = 125 * (vsFreq - _fieldWaitTime) * 1000;
            float secondValue = 21 * _dclkUnitCycle;
            float thirdValue = (_blackingTime + _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan) * _dclkUnitCycle;
            float fourthValue = 2 * _dclkUnitCycle;
            try
            {
                float result = (firstValue - secondValue - (thirdValue * _scanCount + fourthValue) * _refNumPerVs) / (_scanCount * _refNumPerVs * _dclkUnitCycle);
                return result;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Chip_XM18160G_Caculator.GetT1", Content = e.ToString(), ErrLevel = ErrLevel.扫描卡});
                return 0;
            }
        }
        /// <summary>
        /// 消隐时间折算的单元数
        /// </summary>
        /// <returns></returns>
        public int GetLineOpUnitNumPerScan(ReceiverCard receiverCard)
        {
            // Uses the same ceiling conversion as _blackingTime in SetPreNumer. Any exception,
            // such as from a null card, is logged and yields 0.
            try
            {
                int lineOpUnitNumPerScan = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                return lineOpUnitNumPerScan;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "Chip_XM18160G_Caculator.GetLineOpUnitNumPerScan", Content = e.ToString(), ErrLevel = ErrLevel.扫描卡});
                return 0;
            }
        }

        /// <summary>
        /// 将所选可见刷新次数写入能力参数，并重新计算总 GCLK、亮度效率与灰深。
        /// </summary>
        /// <param name="refNumSelected">所选可见刷新次数。</param>
        public void ApplySelectedRefNum(int refNumSelected)
        {
            // A missing card or CapabilityParam leaves everything unchanged; a negative selection
            // becomes 0.
            if (_receiverCard?.ConstData?.CapabilityParam == null) return;
            if (refNumSelected < 0) refNumSelected = 0;
            // Must be set before the three calls below, because each of them reads _refNumPerVs.
            _refNumPerVs = refNumSelected;
            CapabilityParam cp = _receiverCard.ConstData.CapabilityParam;
            cp.RefNumPerVs = (uint)refNumSelected;
            cp.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
            cp.BrightEfficiency = GetBrightEfficiency();
            // GetGrayDepth also writes MaxGamma on the card.
            cp.GrayDepth = (uint)GetGrayDepth(_receiverCard);
        }

        /// <summary>
        /// 实际参与刷新的刷新次数：
        /// 未启用可见刷新率选择 → refNumMax（refNumMax <= 0 时为 0）；
        /// 启用 → SelectedRefNumCount + 1；超出范围时回退到 refNumMax。
        /// </summary>
        private int GetEffectiveRefNum()
        {
            // Example: register 15 means 16 refreshes, which is accepted when _refNumMax is 32.
            // Register 63 means 64, which exceeds 32, so 32 is used. When _refNumMax ≤ 0, an
            // out-of-range selection is returned unchanged.
            if (!RegisterMapper.IsVisualRefreshRateSelectEnabled(_receiverCard))
            {
                return _refNumMax > 0 ? _refNumMax : 0;
            }
            int r = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.SelectedRefNumCount, RGBType.红色);
            int selected = RegisterMapper.RegisterToRefNumCount(r);
            if (RegisterMapper.IsValidSelectedRefNum(selected, _refNumMax))
            {
                return selected;
            }
            return _refNumMax > 0 ? _refNumMax : selected;
        }

        /// <summary>
        /// param[0] must be a ReceiverCard and param[1] a boxed float; unboxing a boxed int or
        /// double throws InvalidCastException. Returns boxed true on success and null when fewer
        /// than two arguments are given.
        /// </summary>
        public object UpdateCapability<T>(params object[] param)
        {
            if (param == null || param.Length < 2)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "XM18160G传参错误", Content = "Function = UpdateCapability", ErrLevel = ErrLevel.扫描卡});
                return null;
            }
            _receiverCard = (ReceiverCard)param[0];
            float vsFreq = (float)param[1];
            SetPreNumer(_receiverCard, vsFreq);
            // Replaces the shift count loaded by SetPreNumer with the helper's value and writes it
            // back, so later formulas and CapabilityParam agree.
            _shiftNumPerSubField = ChipCommon.Helper.ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)_shiftNumPerSubField;
            _receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
            // Depends on _totalUnitNumPerSubField, which GetTotalUnitNumPerSubfield set on the
            // line above.
            _maxUnitNumPerScan = _totalUnitNumPerSubField - 3;
            _R = GetPMN(_receiverCard);
            _gclkNumPerScan = GetGclkNumPerScan(_receiverCard);
            // Must run before GetRefNumPerVs, whose divisor uses the cached _gclkUnitNumPerScan.
            _receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)GetGclkUnitNumPerScan(_receiverCard);
            // ref_num_per_vs 计算
            GetRefNumPerVs(_receiverCard);
            // 必须先以 SelectedRefNumCount / VisualRefreshRateSelect 做出 RefNumPerVs，再算 GrayDepth
            int refSelectDisplay = GetEffectiveRefNum();
            // Needs the _refNumMax just set by GetRefNumPerVs. It writes
            // TotalGclkUintCountPerScan, which GetT1 reads in the OE calls below.
            ApplySelectedRefNum(refSelectDisplay);
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            // The OE extern times are recomputed only when the ScanP615 feature is supported;
            // otherwise the card keeps its existing values.
            if(ConstFunctionList.Instance.IsSupportScanP615)
            {
                _receiverCard.ConstData.CapabilityParam.OeScanExternTime = GetOeScanExternTime(_fieldPeriod);
                _receiverCard.ConstData.CapabilityParam.OeRefExternTime = GetOeRefExternTime(_fieldPeriod);
            }
            return true;
        }
    }
}
