/*
 * Computes timing and gray-depth capability values for the CFD455J_ND chip and writes them into
 * the receiver card's CapabilityParam. UpdateCapability is the entry point. SetPreNumer caches the
 * field period, scan count, DCLK cycle, blank time and the DLL m/n values, and then the getters
 * run in a fixed order. That order matters because several getters read fields an earlier one
 * wrote: _totalUnitNumPerSubField, _gclkNumPerScan, _gclkUnitNumPerScan and _refNumPerVs. The
 * static register readers return fixed defaults when the card has fewer than REG_COUNT register
 * groups. CreateInitialized builds a calculator and runs UpdateCapability on it in one call.
 */
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Chip_CFD455J_ND_Pro.Utils;
using Common.Log;
using Common.Params;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.Common;
using System;

namespace Chip_CFD455J_ND_Pro.SupportFrequency2_1
{
    internal class Chip_CFD455J_ND_Caculator : IUpdateCapability, ICommonCaculator
    {
        /// <summary>
        /// 接收卡信息
        /// </summary>
        private ReceiverCard _receiverCard;
        private byte _dclkUnitCycle = 0;//Dclk数据刷新周期，单位拍
        private int _scanCount = 0;//扫描数
        private float _fieldPeriod = 0;//场周期，单位us
        /// <summary>
        /// Loaded from CapabilityParam by SetPreNumer, then replaced by the computed value in
        /// GetRefNumPerVs. Later getters use the computed value.
        /// </summary>
        private int _refNumPerVs = 0;//场周期计算参考值
        private int _shiftNumPerSubField = 0;//场周期计单元列数asCK
        protected float _gclkNumPerScan = 0;//每行时钟数
        protected int _gclkNumPerRef = 0;//场周期计算灰度级数
        private float _fieldWaitTime = 0;//场同步有切待机时间，单位ms
        private int _blackingTime = 0;
        protected float _blankOptPreSet = 0;//消隐优化预设
        protected int _totalUnitNumPerSubField = 0;//每个子场总单元数
        protected int _gclkUnitNumPerScan = 0;
        protected int _maxUnitNumPerScan = 0;
        /// <summary>
        /// _m and _n hold the DLL M and N register values plus one, cached by SetPreNumer. The gclk
        /// getters scale by the ratio _n/_m.
        /// </summary>
        protected int _m = 0;
        protected int _n = 0;
        /// <summary>
        /// The minimum number of register groups a card needs before the static readers query
        /// registers instead of returning defaults.
        /// </summary>
        private const int REG_COUNT = 6;


        /// <summary>
        /// Indexes ModuleInfos[0], so at least one module entry must exist. If that entry is null,
        /// the method returns before assigning any field, and earlier values (or zeros on a new
        /// instance) remain.
        /// </summary>
        public void SetPreNumer(ReceiverCard scanBdProperty, float vsFreq)
        {
            if (scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0] == null) return;
            _receiverCard = scanBdProperty;
            _fieldWaitTime = 0.1f;
            _shiftNumPerSubField = ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            // For example, vsFreq 60 gives 16.67. A vsFreq of 0 gives float infinity rather than
            // an exception.
            _fieldPeriod = 1000f / vsFreq;
            _scanCount = (int)scanBdProperty.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            _dclkUnitCycle = (byte)scanBdProperty.ConstData.CapabilityParam.DclkUnitCycle;
            _refNumPerVs = (int)scanBdProperty.ConstData.CapabilityParam.RefNumPerVs;
            // Rounds the blank time up to whole DCLK units. For example, BlankTime 100 with a
            // cycle of 8 gives ceil(12.5) = 13.
            _blackingTime = (int)Math.Ceiling((double)scanBdProperty.ConstData.DecodeParamCBB.BlankTime / (double)_dclkUnitCycle);
            // Divides the preset by 1000, so 500 becomes 0.5. This value is subtracted from
            // _fieldPeriod in the two ref-count calculations.
            _blankOptPreSet = scanBdProperty.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
            _m = GetDLLM(_receiverCard);
            _n = GetDLLN(_receiverCard);
        }
        /// <summary>
        /// Also stores the result in _totalUnitNumPerSubField, which UpdateCapability reads next.
        /// Example: 60 Hz gives (16.6667 − 0.1) × 125000 = 2,070,833. With shift 16, cycle 8 and
        /// scan 32, dclkmax is 65 × 8 = 520. Then ((2,070,833 − 520) / 32 − 16) / 128 = 505.3,
        /// which truncates to 505.
        /// </summary>
        public int GetTotalUnitNumPerSubfield()
        {
            try
            {
                float field = 125f * (_fieldPeriod - _fieldWaitTime) * 1000f;
                float dclkmax = (47 + _shiftNumPerSubField + 2) * _dclkUnitCycle;
                float mn40 = 2 * _dclkUnitCycle;
                _totalUnitNumPerSubField = (int)((((field - dclkmax) / _scanCount - mn40) / (16 * _dclkUnitCycle)));
                return _totalUnitNumPerSubField;
            }
            catch (DivideByZeroException ex)
            {
                // A DivideByZeroException is logged and 0 is returned; _totalUnitNumPerSubField
                // then keeps its previous value.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CFD455J_ND芯片计算参数错误",
                    Content = "Function = GetTotalUnitNumPerSubField, Exception=" + ex.StackTrace
                });
                return 0;
            }
        }
        /// <summary>
        /// Divides the usable field time by the cost of one reference: (_gclkUnitNumPerScan +
        /// _blackingTime) × scans × cycle + mn40. _gclkUnitNumPerScan must already be set, which
        /// UpdateCapability does just before this call.
        /// </summary>
        public int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            try
            {
                float field = 125f * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000f;
                float dclkmax = (16 * _dclkUnitCycle) + (GetMN40(receiverCard) * _dclkUnitCycle);
                float mn40 = 2 * _dclkUnitCycle;
                int count = (int)((field - dclkmax) / ((_gclkUnitNumPerScan + _blackingTime) * _scanCount * _dclkUnitCycle + mn40));
                // Only an upper cap is applied. With low-gray optimize on, 301 becomes 256 and 131
                // becomes the even number 130. With it off, 150 becomes 128 and 97 stays 97.
                if (GetLowGrayOptimize(receiverCard))
                {
                    _refNumPerVs = count > 256 ? 256 : ((count / 2) * 2);
                }
                else
                {
                    _refNumPerVs = count > 128 ? 128 : count;
                }
                return _refNumPerVs;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CFD455J_ND芯片计算参数错误",
                    Content = "Function = GetRefNumPerVs, Exception=" + ex.StackTrace
                });
                return 0;
            }
        }
        /// <summary>
        /// Works back from the computed _refNumPerVs to the gclk units one scan can hold, after
        /// subtracting the blank units. It uses the same field and dclkmax terms as GetRefNumPerVs,
        /// so it must run after that method.
        /// </summary>
        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                float field = 125f * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000f;
                float dclkmax = (16 * _dclkUnitCycle) + (GetMN40(_receiverCard) * _dclkUnitCycle);
                float mn40 = 2 * _dclkUnitCycle;
                int maxUnit = (int)((((field - dclkmax) / _refNumPerVs) - mn40) / _scanCount / _dclkUnitCycle - _blackingTime);
                return maxUnit;
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CFD455J_ND芯片计算参数错误",
                    Content = "Function = GetTotalGclkUnitNumPerScan, Exception=" + ex.StackTrace
                });
                return 0;
            }
        }
        //亮度效率(cd/m²)
        public float GetBrightEfficiency()
        {
            // Depends on _gclkNumPerScan and _refNumPerVs, both of which UpdateCapability sets
            // before calling this method.
            return (float)(_gclkNumPerScan * _scanCount * _refNumPerVs * 8f * _dclkUnitCycle / (_fieldPeriod * Math.Pow(10.0, 6.0)));
        }
        /// <summary>
        /// Not supported for this chip. The method logs a warning and returns 0; GetM2TranCntNum
        /// below does the same.
        /// </summary>
        public int GetM1TranCntNum()
        {
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CFD455J_ND M1TranCntNum不支持",
                Content = "返回默认值0",
                ErrLevel = ErrLevel.Warnning
            });
            return 0;
        }
        public int GetM2TranCntNum()
        {
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CFD455J_ND M2TranCntNum不支持",
                Content = "返回默认值0",
                ErrLevel = ErrLevel.Warnning
            });
            return 0;
        }
        /// <summary>
        /// The subfield count is read from the card, but the ratio comes from the cached _m and _n.
        /// Example: n=3, m=2 and 4 subfields give 1.5 × 256 = 384. Any count other than 2, 4 or 8
        /// uses 64.
        /// </summary>
        public int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            int subField = GetSubField(receiverCard);
            int gclkNumPerScan;
            switch (subField)
            {
                case 2:
                    gclkNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 512);
                    break;
                case 4:
                    gclkNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 256);
                    break;
                case 8:
                    gclkNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 128);
                    break;
                default:
                    gclkNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 64);
                    break;
            } return gclkNumPerScan;
        }
        /// <summary>
        /// Each base value is 8 above the one in GetGclkNumPerScan. With n=3, m=2 and 4 subfields
        /// this gives 1.5 × 264 = 396.
        /// </summary>
        public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            int subField = GetSubField(receiverCard);
            int gclkUnitNumPerScan;
            switch (subField)
            {
                case 2:
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 520);
                    break;
                case 4:
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 264);
                    break;
                case 8:
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 136);
                    break;
                default:
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 72);
                    break;
            }
            return gclkUnitNumPerScan;
        }
        /// <summary>
        /// Caps the real depth at 16 and rewrites MaxGamma to match. A real depth of 17 becomes 16,
        /// with MaxGamma 65535, which replaces the value GetRealGrayDepth wrote.
        /// </summary>
        public byte GetGrayDepth(ReceiverCard receiverCard)
        {
            int maxGamma = GetGammaMax(receiverCard);
            int grayDepth = GetRealGrayDepth(receiverCard);
            if (grayDepth > 16) grayDepth = 16;
            receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)Math.Pow(2, grayDepth) - 1;
            return (byte)grayDepth;
        }
        /// <summary>
        /// 获取芯片底层真实灰度(12bit-17bit)
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public byte GetRealGrayDepth(ReceiverCard receiverCard)
        {
            // Picks the smallest depth from 11 to 17 for which 2^depth − 1 covers maxGamma. For
            // example, 5000 gives 13 and MaxGamma 8191.
            int maxGamma = GetGammaMax(receiverCard);
            int grayDepth;
            if (maxGamma <= 2047) grayDepth = 11;
            else if (maxGamma <= 4095) grayDepth = 12;
            else if (maxGamma <= 8191) grayDepth = 13;
            else if (maxGamma <= 16383) grayDepth = 14;
            else if (maxGamma <= 32767) grayDepth = 15;
            else if (maxGamma <= 65535) grayDepth = 16;
            else grayDepth = 17;
            receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)Math.Pow(2, grayDepth) - 1;
            return (byte)grayDepth;
        }


        /// <summary>
        /// Combines GetGclkNumPerScan and GetGclkUnitNumPerScan in one switch. It returns true for
        /// every subfield value.
        /// </summary>
        public bool GetGclkNumPerScanfloat(ReceiverCard receiverCard, out float gclkNumPerScan, out int gclkUnitNumPerScan)
        {
            int subField = GetSubField(receiverCard);
            switch (subField)
            {
                case 2:
                    gclkNumPerScan = (float)Math.Ceiling(_n * 1.0f / _m * 512);
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 520);
                    break;
                case 4:
                    gclkNumPerScan = (float)Math.Ceiling(_n * 1.0f / _m * 256);
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 264);
                    break;
                case 8:
                    gclkNumPerScan = (float)Math.Ceiling(_n * 1.0f / _m * 128);
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 136);
                    break;
                default:
                    gclkNumPerScan = (float)Math.Ceiling(_n * 1.0f / _m * 64);
                    gclkUnitNumPerScan = (int)Math.Ceiling(_n * 1.0f / _m * 72);
                    break;
            }
            return true;
        }


        /// <summary>
        /// 显示灰度值
        /// (_refNumPerVs*_gclkNumPerRef) -1 , 其中_gclkNumPerRef为 512/256/128/64，这里采用Vs的倍数
        /// </summary>
        /// <returns></returns>
        private int GetGammaMax(ReceiverCard receiverCard)
        {
            // A subfield count of 16 maps to 64, and any unmatched count maps to 128. Example:
            // _refNumPerVs 128 with 4 subfields gives 32768. Gray enhance turns this into 65535,
            // otherwise it is 32767. Low-gray optimize then halves it by integer division, so
            // 32767 becomes 16383.
            int subField = GetSubField(receiverCard);
            int gclkNumPerRef;
            switch (subField)
            {
                case 2:
                    gclkNumPerRef = 512;
                    break;
                case 4:
                    gclkNumPerRef = 256;
                    break;
                case 8:
                    gclkNumPerRef = 128;
                    break;
                case 16:
                    gclkNumPerRef = 64;
                    break;
                default:
                    gclkNumPerRef = 128;
                    break;
            }
            int maxGamma = _refNumPerVs * gclkNumPerRef;
            if (GetGrayEnhance(_receiverCard))
            {
                maxGamma = maxGamma * 2 - 1;
            }
            else
            {
                maxGamma = maxGamma - 1;
            }
            if (GetLowGrayOptimize(receiverCard))
            {
                maxGamma /= 2;
            }
            return maxGamma;
        }

        /// <summary>
        /// Reads m and n from the card's registers, not the cached fields. n=3, m=2 gives ceil(60)
        /// = 60, and a null card gives 0.
        /// </summary>
        public float GetMN40(ReceiverCard receiverCard)
        {
            if (receiverCard == null) return 0;
            int m = GetDLLM(receiverCard);
            int n = GetDLLN(receiverCard);
            return (float)Math.Ceiling(n * 1.0f / m * 40);
        }
        /// <summary>
        /// Converts DCLK to GCLK by m/n. For example, 25 with m=2, n=3 gives "16.67MHz". A null
        /// first module gives "0.00Hz".
        /// </summary>
        public string GetGclkFreq(ReceiverCard receiverCard, float dclkFreq)
        {
            if (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0] == null)
            {
                return "0.00Hz";
            }
            int m = GetDLLM(receiverCard);
            int n = GetDLLN(receiverCard);
            return ((dclkFreq * m / n).ToString("f2") + "MHz");
        }
        /// <summary>
        /// Takes the reciprocal of GetTDclkFreMin, scaled by 1000 and rounded to two decimals. For
        /// example, 2002.96 gives 0.50.
        /// </summary>
        public double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            double fdclkrate = GetTDclkFreMin(receiverCard, filedRate);
            return Math.Round(1 / fdclkrate * 1000, 2);
        }
        /// <summary>
        /// A non-positive rate falls back to 60. The divisor uses _shiftNumPerSubField and
        /// _scanCount from the last SetPreNumer. Example: 60 Hz, preset 0, shift 16 and scan 32
        /// give 16,666,666.7 / (47 + 16 + 8192 + 64 + 2 = 8321) = 2002.96.
        /// </summary>
        public double GetTDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            if (filedRate <= 0)
            {
                filedRate = 60;
            }
            uint blankOptPreSet = receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 1000u;
            double frame = (Math.Pow(10.0, 9.0) / filedRate - blankOptPreSet) / (47 + _shiftNumPerSubField + 16 * _scanCount * _shiftNumPerSubField + _scanCount * 2 + 2);
            return frame;
        }

        /// <summary>
        /// vsFreq is passed boxed as a float, which matches the cast UpdateCapability applies to
        /// param[1].
        /// </summary>
        public static Chip_CFD455J_ND_Caculator CreateInitialized(ReceiverCard receiverCard, float vsFreq = 20)
        {
            var chipCaculator = new Chip_CFD455J_ND_Caculator();
            chipCaculator.UpdateCapability<ModuleChipType>(receiverCard, vsFreq, false);
            return chipCaculator;
        }
        /// <summary>
        /// Only param[0] (the card) and param[1] (a boxed float) are read. Boxing any other numeric
        /// type in the second slot makes the unboxing cast throw. A null or short array is logged
        /// and returns null; otherwise the method returns true.
        /// </summary>
        public object UpdateCapability<T>(params object[] param)
        {
            if (param == null || param.Length < 2)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CFD455J_ND传参错误",
                    Content = "Function = UpdateCapability"
                });
                return null;
            }
            _receiverCard = (ReceiverCard)param[0];
            float vsFreq = (float)param[1];
            SetPreNumer(_receiverCard, vsFreq);
            // Runs even when SetPreNumer returned early, so the shift count is always refreshed
            // from the card.
            _shiftNumPerSubField = ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)_shiftNumPerSubField;
            _receiverCard.ConstData.CapabilityParam.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
            _maxUnitNumPerScan = _totalUnitNumPerSubField - 3;
            _gclkNumPerScan = GetGclkNumPerScan(_receiverCard);
            _gclkUnitNumPerScan = GetGclkUnitNumPerScan(_receiverCard);
            // This stores the gclk unit count per scan, not the gclk count.
            _receiverCard.ConstData.CapabilityParam.GclkCountPerScan = (uint)_gclkUnitNumPerScan;
            // Must follow GetGclkUnitNumPerScan and precede GetTotalGclkUnitNumPerScan,
            // GetBrightEfficiency and GetGrayDepth, all of which read the _refNumPerVs it sets.
            _receiverCard.ConstData.CapabilityParam.RefNumPerVs = (uint)GetRefNumPerVs(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
            _receiverCard.ConstData.CapabilityParam.BrightEfficiency = GetBrightEfficiency();
            _receiverCard.ConstData.CapabilityParam.GrayDepth = GetGrayDepth(_receiverCard);
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            return true;
        }

        /// <summary>
        /// Returns the register value plus one, so a stored 0 means 1. Without a card or enough
        /// register groups it also returns 1, which leaves the n/m ratio at 1.
        /// </summary>
        public static int GetDLLM(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < REG_COUNT)
            {
                return 1;
            }

            return
                RegisterAddressHelper.GetReceiveCardValue(receiverCard,
                    RegisterMapper.M, RGBType.Red) + 1;
        }

        public static int GetDLLN(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < REG_COUNT)
            {
                return 1;
            }

            return
                RegisterAddressHelper.GetReceiveCardValue(receiverCard,
                    RegisterMapper.N, RGBType.Red) + 1;
        }

        public static bool GetGrayEnhance(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < REG_COUNT)
            {
                return false;
            }

            return
                RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.GrayEhanced,
                    RGBType.Red) > 0;
        }     
        /// <summary>
        /// Unlike the other readers, this one reads the Com channel rather than Red. Any non-zero
        /// value turns the option on.
        /// </summary>
        public static bool GetLowGrayOptimize(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < REG_COUNT)
            {
                return false;
            }

            return
                RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterMapper.LowGrayOptimize,
                    RGBType.Com) > 0;
        }

        /// <summary>
        /// The register value v selects 2^(v+1) subfields: 0 gives 2, 1 gives 4, 2 gives 8 and 3
        /// gives 16. Without a card or enough register groups it returns 2.
        /// </summary>
        public static int GetSubField(ReceiverCard receiverCard)
        {
            if (receiverCard == null || receiverCard.ConstData.ChipRegisterGroups == null || receiverCard.ConstData.ChipRegisterGroups.Length < REG_COUNT)
            {
                return 2;
            }

            var value =
                RegisterAddressHelper.GetReceiveCardValue(receiverCard,
                    RegisterMapper.PartNumPerRef,
                    RGBType.Red);
            return (int)Math.Pow(2, value + 1);
        }

        /// <summary>
        /// Uses the same ceil(n/m × 40) term as GetMN40, but from the cached _m and _n. For
        /// example, n=3, m=2 gives 16 + 60 = 76.
        /// </summary>
        public double GetTRfuDcyc()
        {
            return 16 + Math.Ceiling(_n * 1.0f / _m * 40);
        }
    }
}
