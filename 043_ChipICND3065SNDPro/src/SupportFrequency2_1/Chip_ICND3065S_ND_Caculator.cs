/*
 * Derives timing and capability values for one receiver card's driver chip from its register
 * groups and field rate, and writes them back into the card's CapabilityParam. UpdateCapability is
 * the entry point: it checks its arguments, caches card constants through SetPreNumer, then calls
 * the calculators in a fixed order, because each step reads instance fields or card values set by
 * the step before it. The shared state is the set of private and protected fields plus the card
 * itself. The public getters that take no card argument only give meaningful results after
 * SetPreNumer or UpdateCapability has filled those fields.
 */
using ChipCommon;
using ChipCommon.Helper;
using Common.Params;
using Nova.DMLayer.Object.ScanBoard;
using Log = Common.Log;
using Nova.SelnoTor.Plugins.ChipCommon;
using System;
using System.Linq;

namespace Chip_ICND3065S_ND_Pro.SupportFrequency2_1
{
    /// <summary>
    /// ICND3065S_ND_Caculator
    /// </summary>
    class Chip_ICND3065S_ND_Caculator : ChipCommon.Interfaces.IUpdateCapability, ChipCommon.Interfaces.ICommonCaculator
    {
        /// <summary>
        /// Card whose ConstData is read and updated; set by SetPreNumer and UpdateCapability, and
        /// read by the methods that take no card argument (GetBrightEfficiency,
        /// GetTotalUnitNumPerSubfield, GetT1).
        /// </summary>
        private Nova.DMLayer.Object.ScanBoard.ReceiverCard _receiverCard;
        /// <summary>
        /// Assigned in UpdateCapability from GetGclkNumPerScanfloat and read only by
        /// GetBrightEfficiency, so that call must come first.
        /// </summary>
        protected float _gclkNumPerScan = 0;

        /// <summary>
        /// DCLK UNIT CYCLE
        /// </summary>
        private byte _dclkUnitCycle = 0;//dclk单位周期
        /// <summary>
        /// SCAN COUNT
        /// </summary>
        private int _scanCount = 0;//每场扫描次数
        /// <summary>
        /// FIELD PERIOD
        /// </summary>
        private float _fieldPeriod = 0;//场周期
        /// <summary>
        /// REF NUM PER VS
        /// </summary>
        private int _refNumPerVs = 0;//每场参考时钟数
        /// <summary>
        /// SHIFT NUM PER SUB FIELD
        /// </summary>
        private int _shiftNumPerSubField = 0;//每子场移位时钟数
        /// <summary>
        /// FIELD WAIT TIME
        /// </summary>
        private float _fieldWaitTime = 0;//场等待时间
        /// <summary>
        /// GCLK NUM PER REF
        /// </summary>
        protected int _gclkNumPerRef = 0;//每行gclk个数
        /// <summary>
        /// BLACKING TIME
        /// </summary>
        private int _blackingTime = 0;//消影时间
        /// <summary>
        /// LINE OP UNIT NUM PER SCAN
        /// </summary>
        private int _lineOpUnitNumPerScan = 0;//行开单位数
        /// <summary>
        /// BLANK OPT PRE SET
        /// </summary>
        protected float _blankOptPreSet = 0;
        /// <summary>
        /// TOTAL UNIT NUM PER SUB FIELD
        /// </summary>
        protected int _totalUnitNumPerSubField = 0;//每场总单位时间数
        /// <summary>
        /// GCLK UNIT NUM PER SCAN
        /// </summary>
        protected int _gclkUnitNumPerScan;//每行gclk单位数
        /// <summary>
        /// R
        /// </summary>
        private float _R;
        /// <summary>
        /// MAX UNIT NUM PER SCAN
        /// </summary>
        protected int _maxUnitNumPerScan;//每行最大单位时间数
        /// <summary>
        /// LITTLE REF NUM PER VS
        /// </summary>
        private int _littleRefNumPerVs;
        /// <summary>
        /// GET LITTLE REF NUM PER VS
        /// </summary>
        public int LittleRefNumPerVs { get { return _littleRefNumPerVs; } }

        /// <summary>
        /// GET PRE NUMER
        /// </summary>
        /// <param name="scanBdProperty"></param>
        /// <param name="vsFreq"></param>
        public void SetPreNumer(Nova.DMLayer.Object.ScanBoard.ReceiverCard scanBdProperty, float vsFreq)
        {
            // Returns without touching any field when there is no card or no module info; a
            // non-empty ModuleInfos is required because the scan count is taken from element 0.
            if (scanBdProperty == null || scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos == null || scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                return;
            }

            _receiverCard = scanBdProperty;
            // Fixed 0.1 that GetRefNumPerVs, GetTotalGclkUnitNumPerScan,
            // GetTotalUnitNumPerSubfield and GetT1 subtract from the field period before scaling
            // it.
            _fieldWaitTime = 0.1f;
            _shiftNumPerSubField = (int)scanBdProperty.ConstData.CapabilityParam.ShiftUnitCount;
            // Field period from the rate, for example 60 gives 16.667. A zero rate gives float
            // infinity rather than an exception.
            _fieldPeriod = 1000f / vsFreq;
            // Only the first module's scan type is used, even when several modules are listed.
            _scanCount = (int)scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            _dclkUnitCycle = (byte)scanBdProperty.ConstData.CapabilityParam.DclkUnitCycle;
            _refNumPerVs = (int)scanBdProperty.ConstData.CapabilityParam.RefNumPerVs;
            // Blank time is converted to whole dclk units, rounded up: BlankTime 100 with
            // DclkUnitCycle 8 gives 12.5, stored as 13.
            _blackingTime = (int)Math.Ceiling((1.0 * scanBdProperty.ConstData.DecodeParamCBB.BlankTime) / _dclkUnitCycle);
            // Scaled by 1/1000 before it is subtracted from _fieldPeriod in GetRefNumPerVs and
            // GetTotalGclkUnitNumPerScan.
            _blankOptPreSet = scanBdProperty.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
            // Computed from the card's own BlankTime and GetPMN, not from _blackingTime above.
            _lineOpUnitNumPerScan = GetLineOpUnitNumPerScan(_receiverCard);
        }

        /// <summary>
        /// GET BRIGHT EFFICIENCY
        /// </summary>
        /// <returns></returns>
        public float GetBrightEfficiency()
        {
            try
            {
                // Uses the cached card, so it returns 0 until SetPreNumer or UpdateCapability has
                // stored one.
                if (_receiverCard == null || _receiverCard.ConstData?.ChipRegisterGroups == null)
                {
                    return 0;
                }
                int gmtFactor = (int)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].Red, 4, 0));
                int pmtFactorM = (int)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[2].Red, 4, 0));
                // N is a 2-bit field, 0 to 3; the next mapping turns 3 into 4, so N ends up as 0,
                // 1, 2 or 4.
                int pmtFactorN = (int)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[4].Red, 1, 0));
                int Q = GetGrayCoefficientQ(_receiverCard);
                pmtFactorN = pmtFactorN == 3 ? 4 : pmtFactorN;
                // A zero M or N is logged and yields 0, whereas GetPMN silently treats zero as 1.
                if (pmtFactorM == 0 || pmtFactorN == 0)
                {
                    Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetBrightEfficiency, M or N cannot be zero", ErrLevel = Log.ErrLevel.Error });
                    return 0;
                }
                // Reciprocal of the GetPMN ratio: (N*M)/G.
                float pmnFactor = (float)(pmtFactorN * pmtFactorM) / gmtFactor;
                // Percentage from cached fields. With 256 gclk per scan, factor 1, 32 scans, 10
                // refs, dclk unit 8 and period 16.667: 256*32*10*8*8 = 5,242,880, divided by
                // 16.667e6 and times 100, gives about 31.46.
                float result = (float)((_gclkNumPerScan * pmnFactor) * _scanCount * _refNumPerVs * 8 * _dclkUnitCycle / (_fieldPeriod * Math.Pow(10, 6)) * 100);
                return result;
            }
            catch (DivideByZeroException ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetBrightEfficiency, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
            catch (Exception ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetBrightEfficiency, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        /// <summary>
        /// GET GCLK NUM PER SCAN
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            try
            {
                if (receiverCard == null || receiverCard.ConstData?.ChipRegisterGroups == null)
                {
                    return 0;
                }
                // wup is bits 7..0 of group 5's red value, so the count is 0 to 1020 in steps of
                // 4; wup 64 gives 256.
                int wup = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 0));
                int gclkNumPerScan = wup * 4;
                return gclkNumPerScan;
            }
            catch (Exception ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetGclkNumPerScan, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }
        /// <summary>
        /// GET GCLK NUM PER SCAN
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public float GetGclkNumPerScanfloat(ReceiverCard receiverCard)
        {
            // Same value as GetGclkNumPerScan but as a float, with no null guard or catch; a null
            // card or missing register groups throws to the caller.
            return (float)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 0) * 4);
        }

        /// <summary>
        /// GET GCLK UNIT NUM PER SCAN
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            try
            {
                // For each colour, rb puts bit 7 of group 12 into bit 5 above bits 4..0, giving 0
                // to 63. For example, hlb 1 and hsb 3 give 35.
                int hlb1 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 7, 7));
                int hsb1 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Red, 4, 0));
                int rb1 = (hlb1 << 5) | hsb1;
                int wup1 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 0));
                int sup1 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[13].Red, 3, 0));
                int pmtFactorNB1 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].Red, 4, 0));

                int hlb2 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Green, 7, 7));
                int hsb2 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Green, 4, 0));
                int rb2 = (hlb2 << 5) | hsb2;
                int wup2 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Green, 7, 0));
                int sup2 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[13].Green, 3, 0));
                int pmtFactorNB2 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].Green, 4, 0));

                int hlb3 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Blue, 7, 7));
                int hsb3 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[12].Blue, 4, 0));
                int rb3 = (hlb3 << 5) | hsb3;
                int wup3 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Blue, 7, 0));
                int sup3 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[13].Blue, 3, 0));
                int pmtFactorNB3 = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[11].Blue, 4, 0));

                int Q = GetGrayCoefficientQ(receiverCard);

                // Per channel: ceil((rb + 4*wup + 4*sup + 2*NB + 4)/_R + 1) + 3. For rb 0, wup 64,
                // sup 2, NB 1 and _R 1: 270/1 + 1 = 271, then +3 = 274. _R is read from the field,
                // which UpdateCapability assigns from GetPMN before calling this.
                int unit1 = (int)(Math.Ceiling(((rb1 + wup1 * 4 + sup1 * 4 + pmtFactorNB1 * 2 + 4) / _R + 1))) + 3;
                int unit2 = (int)(Math.Ceiling(((rb2 + wup2 * 4 + sup2 * 4 + pmtFactorNB2 * 2 + 4) / _R + 1))) + 3;
                int unit3 = (int)(Math.Ceiling(((rb3 + wup3 * 4 + sup3 * 4 + pmtFactorNB3 * 2 + 4) / _R + 1))) + 3;

                // Keeps the largest of the three channels and stores it in the field that
                // GetRefNumPerVs uses for per-scan time.
                _gclkUnitNumPerScan = Math.Max(Math.Max(unit1, unit2), unit3);
                return _gclkUnitNumPerScan;
            }
            catch (DivideByZeroException ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetGclkUnitNumPerScan, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        /// <summary>
        /// GET GRAY DEPTH
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public byte GetGrayDepth(ReceiverCard receiverCard)
        {
            // 16 is returned when registers are missing or any step throws; in those cases
            // MaxGamma is left unchanged.
            byte gray_depth = 16;
            try
            {
                if (receiverCard == null || receiverCard.ConstData?.ChipRegisterGroups == null)
                {
                    return gray_depth;
                }
                int wupe = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[0].Red, 7, 7));
                int wup = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0));
                // Rebuilds an 8-bit value: bit 7 of group 0 above bits 6..0 of group 1, giving 0
                // to 255. tgp is therefore 1 to 256.
                int WUP = (wupe << 7) | wup;
                int tgp = WUP + 1;
                int wupSmall = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 0));
                int Q = GetGrayCoefficientQ(receiverCard);
                // Bit 3 of group 6 selects a multiplier of 1 when clear and 2 when set.
                int CLKDIV_MODE = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[6].Red, 3, 3) == 0 ? 1 : 2;

                // The product is computed in long to avoid int overflow. For tgp 64, wupSmall 64,
                // Q 1 and mode 1: 64*64*4 = 16384, so the result is 14 and maxGama is 16383.
                long totalG1 = (long)tgp * wupSmall * 4 * Q * CLKDIV_MODE;
                long maxGama = totalG1 - 1;
                // Caps the value so it fits the 16-bit range written to MaxGamma; totalG1 of 0
                // gives -1 here, which then becomes a large uint on the cast below.
                maxGama = maxGama > 65535 ? 65535 : maxGama;
                byte result1;
                // Picks the smallest n from 11 to 18 with totalG1 <= 2^n; anything up to 2048
                // gives 11, and anything above 131072 gives 18.
                if (totalG1 <= 4096)
                {
                    if (totalG1 <= 2048)
                    {
                        result1 = 11;
                    }
                    else
                    {
                        result1 = 12;
                    }
                }
                else
                {
                    if (totalG1 <= 8192)
                    {
                        result1 = 13;
                    }
                    else
                    {
                        if (totalG1 <= 16384)
                        {
                            result1 = 14;
                        }
                        else
                        {
                            if (totalG1 <= 32768)
                            {
                                result1 = 15;
                            }
                            else
                            {
                                if (totalG1 <= 65536)
                                {
                                    result1 = 16;
                                }
                                else
                                {
                                    if (totalG1 <= 131072)
                                    {
                                        result1 = 17;
                                    }
                                    else
                                    {
                                        result1 = 18;
                                    }

                                }
                            }
                        }
                    }
                }
                // Side effect: the card's MaxGamma is updated on every successful call, not only
                // inside UpdateCapability.
                receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)maxGama;
                return result1;
            }
            catch (Exception ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetGrayDepth, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return gray_depth;
            }
        }

        /// <summary>
        /// GET M1 TRAN CNT NUM
        /// </summary>
        /// <returns></returns>
        public int GetM1TranCntNum()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GET M2 TRAN CNT NUM
        /// </summary>
        /// <returns></returns>
        public int GetM2TranCntNum()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GET REF NUM PER VS
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            try
            {
                // Available time in scaled units. For period 16.667, preset 0 and wait 0.1:
                // 16.567*125*1000 gives about 2,070,833.
                float totalDclk = 125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000;
                float averageTimeLow = 85 * _dclkUnitCycle;
                // Cost of one scan line: gclk units plus line-open units, times the dclk unit.
                // Both fields must already be set; UpdateCapability sets them through
                // GetGclkUnitNumPerScan and SetPreNumer.
                float averageTimeHigh = (_gclkUnitNumPerScan + _lineOpUnitNumPerScan) * _dclkUnitCycle;
                float offsetTime = 2 * _dclkUnitCycle;

                // Truncates toward zero. Example: gclk units 274, line-open 10, dclk 8 gives 2272
                // per scan; times 32 scans plus 16 is 72720. Then (2,070,833 - 680)/72720 is about
                // 28.47, giving 28. This overwrites the value SetPreNumer read from the card.
                _refNumPerVs = (int)((totalDclk - averageTimeLow) / (averageTimeHigh * _scanCount + offsetTime));
                // Bit 5 of group 54 selects the split mode below.
                int stable_mu_en = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[54].Red, 5, 5));
                if (stable_mu_en > 0)
                {
                    // Even count: half minus 1, or 255 once half exceeds 256. For example, 28
                    // gives 13.
                    if (_refNumPerVs % 2 == 0)
                    {
                        _littleRefNumPerVs = (_refNumPerVs / 2) > 256 ? 255 : (_refNumPerVs / 2) - 1;

                    }
                    else
                    {
                        // Odd count: drops one ref first, so 29 gives 13 and _refNumPerVs becomes
                        // 28; in this mode the returned count is always even.
                        _littleRefNumPerVs = ((_refNumPerVs - 1) / 2) > 256 ? 255 : ((_refNumPerVs - 1) / 2) - 1;
                        _refNumPerVs -= 1;
                    }
                }
                else
                {
                    // Without the split mode the exposed value is simply one less than the count.
                    _littleRefNumPerVs = _refNumPerVs - 1;
                }

                return _refNumPerVs;
            }
            catch (DivideByZeroException ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetRefNumPerVs, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        /// <summary>
        /// GET TOTAL GCLK UNIT NUM PER SCAN
        /// </summary>
        /// <returns></returns>
        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                float totalDclk = 125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000;
                float averageTimeLow = 85 * _dclkUnitCycle;
                float offsetTime = 2 * _dclkUnitCycle;

                // Solves the GetRefNumPerVs formula for gclk units given the current ref count.
                // Continuing that example: 2,070,153/28 - 16 = 73918.0; /32 = 2309.9; /8 = 288.7;
                // minus 10 = 278.7, giving 278. The result is later cast to ushort in
                // UpdateCapability.
                return (int)((((totalDclk - averageTimeLow) / _refNumPerVs - offsetTime) / _scanCount / _dclkUnitCycle) - _lineOpUnitNumPerScan);
            }
            catch (DivideByZeroException ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetTotalGclkUnitNumPerScan, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        /// <summary>
        /// GET TOTAL UNIT NUM PER SUB FIELD
        /// </summary>
        /// <returns></returns>
        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                float totalDclk;
                float averageTimeLow;
                float offsetTime;
                // Bit 2 of group 6's VRed value chooses the mode. When set, the overhead, offset
                // and unit divisor are all halved, so roughly twice as many units fit.
                if (UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[6].VRed, 2, 2) == 0)
                {
                    // Unlike the ref calculations, BlankOptPreSet is not subtracted here.
                    totalDclk = 125 * (_fieldPeriod - _fieldWaitTime) * 1000;
                    averageTimeLow = (114 + _shiftNumPerSubField * 6 + 2) * _dclkUnitCycle;
                    offsetTime = 2 * _dclkUnitCycle;
                    // Example with period 16.667, wait 0.1, shift 4, scans 32, dclk 8: overhead
                    // (114+24+2)*8 = 1120; (2,070,833-1120)/32 - 16 is about 64662.5; /128 is
                    // about 505.2, giving 505. The halved branch gives about 1010.7, giving 1010.
                    _totalUnitNumPerSubField = (int)(((totalDclk - averageTimeLow) / _scanCount - offsetTime) / (16 * _dclkUnitCycle));
                }
                else
                {
                    totalDclk = 125 * (_fieldPeriod - _fieldWaitTime) * 1000;
                    averageTimeLow = (float)((114 + _shiftNumPerSubField * 6 + 2) * _dclkUnitCycle) / 2;
                    offsetTime = (float)(2 * _dclkUnitCycle) / 2;
                    // 16 * _dclkUnitCycle / 2 is integer arithmetic but always exact, because 16
                    // times any byte is even.
                    _totalUnitNumPerSubField = (int)(((totalDclk - averageTimeLow) / _scanCount - offsetTime) / (16 * _dclkUnitCycle / 2));
                }
                return _totalUnitNumPerSubField;
            }
            catch (DivideByZeroException ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetTotalUnitNumPerSubField, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        /// <summary>
        /// P/（M*N）
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public static float GetPMN(ReceiverCard receiverCard)
        {
            // Returns G/(M*N) from the same register bits GetBrightEfficiency reads, with N 3
            // mapped to 4 and zero M or N treated as 1. For example, G 8, M 2, N 3 gives 8/(2*4) =
            // 1.0; G 0 gives 0.
            int gmtFactor = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].Red, 4, 0));
            int pmtFactorM = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[2].Red, 4, 0));
            int pmtFactorN = (int)(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 1, 0));
            pmtFactorN = pmtFactorN == 3 ? 4 : pmtFactorN;
            if (pmtFactorN == 0)
            {
                pmtFactorN = 1;
            }

            if (pmtFactorM == 0)
            {
                pmtFactorM = 1;
            }

            return (float)gmtFactor / (pmtFactorM * pmtFactorN);
        }

        /// <summary>
        /// 获取灰度系数Q
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        private int GetGrayCoefficientQ(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData?.ChipRegisterGroups == null)
            {
                return 1;
            }
            try
            {
                // Two bits give Q = 2^bits, so Q is 1, 2, 4 or 8. 1 is used on missing data or
                // error.
                int globalBit = (int)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[38].Red, 1, 0);
                int Q = (int)Math.Pow(2, globalBit);
                return Q;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("Chip_ICND3065S_ND_Caculator.GetGrayCoefficientQ", ex);
                return 1;
            }
        }

        public string GetGclkFreq(ReceiverCard receiverCard, float dclkFreq)
        {
            try
            {
                if (receiverCard == null)
                {
                    return "0.00MHz";
                }
                float pmnFactor = GetPMN(receiverCard);
                int Q = GetGrayCoefficientQ(receiverCard);

                // For example, dclkFreq 25, ratio 1.0 and Q 2 give 50, returned as "50.00MHz"; the
                // "f2" format follows the current culture's decimal separator.
                float gclkFreq = dclkFreq * pmnFactor * Q;

                return gclkFreq.ToString("f2") + "MHz";
            }
            catch (Exception ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetGclkFreq, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return "0.00MHz";
            }
        }
        /// <summary>
        /// GET GCLK FREQ NUM
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <param name="dclkFreq"></param>
        /// <returns></returns>
        public float GetGclkFreqNum(ReceiverCard receiverCard, float dclkFreq)
        {
            try
            {
                if (receiverCard == null)
                {
                    return 0;
                }
                float pmnFactor = GetPMN(receiverCard);
                int Q = GetGrayCoefficientQ(receiverCard);

                // Same arithmetic as GetGclkFreq, returned as a number; a null card gives 0.
                float gclkFreq = dclkFreq * pmnFactor * Q;
                return gclkFreq;
            }
            catch (Exception ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetGclkFreqNum, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        public double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            try
            {
                if (receiverCard == null)
                {
                    return 0;
                }
                if (filedRate <= 0)
                {
                    // A non-positive rate falls back to 60.
                    filedRate = 60;
                }
                // 60 gives 16,666,666.7; preTime below is BlankOptPreSet times 1000, truncated to
                // uint, in the same scale.
                double fieldPeriod = (Math.Pow(10, 9) / filedRate);
                uint preTime = (uint)(receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 1000);
                // Uses cached _shiftNumPerSubField and _scanCount, so it depends on an earlier
                // SetPreNumer or UpdateCapability. For shift 4 and 32 scans: 114 + 24 + 2048 + 64
                // + 2 = 2252.
                int f0 = 114 + _shiftNumPerSubField * 6 + 16 * _scanCount * _shiftNumPerSubField + _scanCount * 2 + 2;
                double f1;
                if (UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[6].VRed, 2, 2) == 0)
                {
                    f1 = (fieldPeriod - preTime) / f0;
                }
                else
                {
                    // Same mode bit as GetTotalUnitNumPerSubfield; when set, f1 doubles and the
                    // result halves.
                    f1 = (fieldPeriod - preTime) / f0 * 2;
                }

                // Continuing the example: f1 is 16,666,666.7/2252, about 7400.8, so f2 is about
                // 0.1351, rounded to 0.14; the halved mode gives 0.07.
                double f2 = 1 / f1 * 1000;
                return Math.Round(f2, 2);
            }
            catch (DivideByZeroException ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetDclkFreMin, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
            catch (Exception ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND芯片计算参数错误", Content = "Function = GetDclkFreMin, Exception=" + ex.StackTrace, ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        public ushort GetOeScanExternTime(float vsFreq)
        {
            float t1 = GetT1(vsFreq);
            int t1Low = (int)(Math.Floor(t1));
            // Whole part of T1 times the dclk unit, truncated to 16 bits; T1 3.4 with unit 8 gives
            // 24.
            UInt16 oeScanExternTime = (UInt16)((t1Low) * _dclkUnitCycle);
            return oeScanExternTime;
        }

        public ushort GetOeRefExternTime(float vsFreq)
        {
            float t1 = GetT1(vsFreq);
            int t1Low = (int)(Math.Floor(t1));
            float t1Point = t1 - t1Low;
            float t1Temp = t1Point * _scanCount;
            // Fractional part of T1 spread over the scans: T1 3.4 with 32 scans gives 12.8,
            // floored to 12, times unit 8 gives 96.
            int oeRefExternTime = (int)Math.Floor(t1Temp);
            return (UInt16)(oeRefExternTime * (_dclkUnitCycle));
        }

        public float GetT1(float vsFreq)
        {
            // UpdateCapability passes _fieldPeriod into vsFreq, so this mirrors the period scaling
            // in GetRefNumPerVs, with 21 units of overhead instead of 85 and no preset subtracted.
            float totalDclk = 125 * (vsFreq - _fieldWaitTime) * 1000;
            float averageTimeLow = 21 * _dclkUnitCycle;
            // Reads TotalGclkUintCountPerScan from the card, so UpdateCapability must write that
            // value before calling the Oe getters.
            float averageTimeHigh = (_blackingTime + _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan) * _dclkUnitCycle;
            float offsetTime = 2 * _dclkUnitCycle;

            try
            {
                // Leftover time after all refs, divided by scans times refs times the dclk unit,
                // giving extra dclk units per scan slot.
                float t1 = (totalDclk - averageTimeLow - ((averageTimeHigh * _scanCount + offsetTime) * _refNumPerVs)) / (_scanCount * _refNumPerVs * _dclkUnitCycle);
                return t1;
            }
            catch (Exception ex)
            {
                Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND 公式计算异常", Content = $"Function = GetT1, ex = ${ex.StackTrace}", ErrLevel = Log.ErrLevel.Error });
                return 0;
            }
        }

        public int GetLineOpUnitNumPerScan(ReceiverCard receiverCard)
        {
            try
            {
                // Recomputes the rounded-up blank time directly from the card, matching
                // _blackingTime in SetPreNumer.
                int blackingTime = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                float pGama = GetPMN(receiverCard);
                // Blank units minus (3 + floor(4/ratio)). For example, 13 blank units with ratio
                // 1.0 gives 13 - 7 = 6.
                int lineOpUnitNumPerScan = (int)(blackingTime - (3 + Math.Floor(4 / pGama)));
                // Any result below 2 is raised to 2; only the error path returns less, namely 0.
                lineOpUnitNumPerScan = lineOpUnitNumPerScan >= 2 ? lineOpUnitNumPerScan : 2;
                return lineOpUnitNumPerScan;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(new Log.MsgInfo()
                {
                    Caption = "公式计算异常",
                    Content = $"Function = GetLineOpUnitNumPerScan, ex = ${ex.StackTrace}",
                    ErrLevel = Log.ErrLevel.Error
                });
                return 0;
            }
        }

        public object UpdateCapability<T>(params object[] param)
        {
            if (param == null || param.Length < 2)
            {
                Common.Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND传参错误", Content = "Function = UpdateCapability", ErrLevel = Log.ErrLevel.Error });
                return null;
            }

            // param[1] must be a boxed float; a boxed double or int throws InvalidCastException on
            // unboxing.
            ReceiverCard card = (ReceiverCard)param[0];
            float vsFreq = (float)param[1];
            if (card == null || card.ConstData.CabinetConstructionInfo.ModuleInfos == null || card.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
            {
                Common.Log.LogHelper.WriteLog(new Log.MsgInfo() { Caption = "ICND3065S_ND传参错误", Content = "Function = UpdateCapability", ErrLevel = Log.ErrLevel.Error });
                return null;
            }
            _receiverCard = card;
            // SetPreNumer also rechecks the card and refreshes every cached constant from it.
            SetPreNumer(_receiverCard, vsFreq);
            // Replaces the shift count SetPreNumer read with the helper's value and stores it on
            // the card, so later steps and later calls see the same number.
            _shiftNumPerSubField = ChipCommon.Helper.ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)_shiftNumPerSubField;
            // GetTotalUnitNumPerSubfield also sets _totalUnitNumPerSubField, which the next line
            // reads.
            _receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
            _maxUnitNumPerScan = _totalUnitNumPerSubField - 3;
            // Must precede GetGclkUnitNumPerScan, which divides by _R.
            _R = GetPMN(_receiverCard);
            _gclkNumPerScan = GetGclkNumPerScanfloat(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)GetGclkUnitNumPerScan(_receiverCard);
            // Depends on _gclkUnitNumPerScan from the previous line; it also updates
            // LittleRefNumPerVs and replaces _refNumPerVs, which the next three steps read.
            _receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)GetRefNumPerVs(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
            _receiverCard.ConstData.CapabilityParam.BrightEfficiency = GetBrightEfficiency();
            // Besides the depth, this also writes MaxGamma to the card.
            _receiverCard.ConstData.CapabilityParam.GrayDepth = GetGrayDepth(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            // Runs only when the global function list enables this feature; these values are
            // computed after TotalGclkUintCountPerScan is written, because GetT1 reads it from the
            // card.
            if (ConstFunctionList.Instance.IsSupportScanP615)
            {
                _receiverCard.ConstData.CapabilityParam.OeScanExternTime = this.GetOeScanExternTime(this._fieldPeriod);
                _receiverCard.ConstData.CapabilityParam.OeRefExternTime = this.GetOeRefExternTime(this._fieldPeriod);
            }
            // Returns boxed true on success, and null when fewer than two parameters are given or
            // the card is null or has no module infos.
            return true;
        }
    }
}
