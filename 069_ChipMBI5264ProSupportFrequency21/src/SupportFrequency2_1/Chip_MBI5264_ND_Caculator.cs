using System;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_MBI5264_Pro.SupportFrequency2_1
{
    /// <summary>
    /// MBI5264_ND capability figures (frame-rate framework 2.1), written for the capability from the
    /// registers it reads and writes, after the sibling calculators (062, 071) for the timing sums:
    /// grey depth 16 − group 0 bit 7 − 2·group 1 bit 14 (+1 at 14/15 with group 7 bit 15, the
    /// extreme-pixel mode); GCLK = (125/DCLK divider)·M/(N·DIV) MHz with M (13..7), N (6..2) and
    /// DIV 2^(3 − bits 1..0) of group 12; a scan line takes 2^(depth − 6) GCLKs per refresh plus the
    /// added GCLKs (group 7 bits 4..0, blue); the refreshes are the GCLK time of the field left after
    /// the blank preset and the 0.1 ms wait, over the scans.
    /// </summary>
    internal class Chip_MBI5264_ND_Caculator : IUpdateCapability
    {
        private ReceiverCard _receiverCard;
        private int _dclkUnitCycle;
        private int _scanCount;
        private float _fieldPeriod;
        private float _fieldWaitTime;
        private int _blackingTime;
        private int _refNumPerVs;

        /// <summary>
        /// param[0] the card, param[1] the frame rate (anything that parses to a float above 0); the
        /// capability's further flag is not used. A bad call returns false.
        /// </summary>
        public object UpdateCapability<T>(params object[] param)
        {
            float filedRate;
            if (param == null || param.Length < 2 || !(param[0] is ReceiverCard card) || param[1] == null
                || !float.TryParse(param[1].ToString(), out filedRate) || filedRate <= 0)
            {
                LogError("UpdateCapability", "param invalid");
                return false;
            }

            SetPreNumer(card, filedRate);
            var capability = card.ConstData.CapabilityParam;
            capability.ShiftUnitCount = (uint)ChipCaculatorHelper.GetShiftUnitCount(card);
            capability.GrayDepth = (uint)GetGrayDepth(card);
            int gclkPerScan = GetGclkNumPerScan(card);
            capability.GclkCountPerScan = (uint)gclkPerScan;
            _refNumPerVs = GetRefNumPerVs(card, gclkPerScan);
            capability.RefNumPerVs = (uint)_refNumPerVs;
            capability.MaxGamma = (uint)Math.Min(Math.Pow(2, capability.GrayDepth) - 1, ushort.MaxValue);
            capability.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
            capability.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
            capability.BrightEfficiency = GetBrightEfficiency(card, gclkPerScan);
            return true;
        }

        public void SetPreNumer(ReceiverCard receiverCard, float vsFreq)
        {
            _receiverCard = receiverCard;
            _fieldWaitTime = 100 * 0.001F; // 100 µs, in ms
            _fieldPeriod = 1000 / vsFreq;   // ms
            _scanCount = (int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            _dclkUnitCycle = (int)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            _blackingTime = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / _dclkUnitCycle);
        }

        private static uint Bits(ReceiverCard card, int group, byte high, byte low, bool blue = false)
        {
            var groups = card?.ConstData?.ChipRegisterGroups;
            if (groups == null || group >= groups.Length || groups[group] == null)
            {
                return 0;
            }
            return UIntOperation.GetBitsValue(blue ? groups[group].Blue : groups[group].Red, high, low);
        }

        /// <summary>Grey depth as the capability decodes it from the registers.</summary>
        public int GetGrayDepth(ReceiverCard card)
        {
            int depth = 16 - (int)Bits(card, 0, 7, 7) - ((int)Bits(card, 1, 14, 14) << 1);
            if (Bits(card, 7, 15, 15) != 0 && (depth == 14 || depth == 15))
            {
                depth++;
            }
            return depth;
        }

        /// <summary>GCLK frequency (MHz): (125 / DCLK divider)·M/(N·DIV); without a PLL setting (N 0) the DCLK.</summary>
        public double GetGclkMHz(ReceiverCard card)
        {
            double dclk = 125.0 / card.ConstData.CapabilityParam.DclkUnitCycle;
            uint m = Bits(card, 12, 13, 7);
            uint n = Bits(card, 12, 6, 2);
            double div = Math.Pow(2, 3 - Bits(card, 12, 1, 0));
            return n == 0 ? dclk : dclk * m / (n * div);
        }

        /// <summary>GCLKs of one scan line per refresh: 2^(depth − 6) and the added GCLKs.</summary>
        public int GetGclkNumPerScan(ReceiverCard card)
        {
            return (1 << (GetGrayDepth(card) - 6)) + (int)Bits(card, 7, 4, 0, true);
        }

        /// <summary>Refreshes a field holds: ⌊(field − blank preset − 0.1 ms)·GCLK / (scans·GCLKs per scan)⌋.</summary>
        public int GetRefNumPerVs(ReceiverCard card, int gclkPerScan)
        {
            double usefulNs = (_fieldPeriod - card.ConstData.CapabilityParam.BlankOptPreSet * 0.001F - _fieldWaitTime) * 1e6;
            return (int)Math.Floor(usefulNs * GetGclkMHz(card) / 1000 / (_scanCount * gclkPerScan));
        }

        /// <summary>GCLK units a scan can have per refresh (as 062 and 071).</summary>
        public int GetTotalGclkUnitNumPerScan()
        {
            try
            {
                float usefulTime = 125 * (_fieldPeriod - _receiverCard.ConstData.CapabilityParam.BlankOptPreSet * 0.001F - _fieldWaitTime) * 1000;
                return (int)((((usefulTime - 40 * _dclkUnitCycle) / _refNumPerVs - 2 * _dclkUnitCycle) / _scanCount / _dclkUnitCycle) - _blackingTime);
            }
            catch (Exception exp)
            {
                LogError("GetTotalGclkUnitNumPerScan", exp.ToString());
                return 0;
            }
        }

        /// <summary>Units a subfield can shift (as 062 and 071).</summary>
        public int GetTotalUnitNumPerSubfield()
        {
            int shiftcount = ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            float usefulTime = 125 * (_fieldPeriod - _fieldWaitTime) * 1000;
            float upTime = (22 + shiftcount * 6) * _dclkUnitCycle;
            return (int)(((usefulTime - upTime) / _scanCount - 2 * _dclkUnitCycle) / (16 * _dclkUnitCycle));
        }

        /// <summary>Share of the field the GCLK drives the LEDs: refreshes·scans·GCLKs per scan / (field·GCLK).</summary>
        public float GetBrightEfficiency(ReceiverCard card, int gclkPerScan)
        {
            return (float)(_refNumPerVs * _scanCount * gclkPerScan / (_fieldPeriod * 1000 * GetGclkMHz(card)));
        }

        private static void LogError(string functionName, string content)
        {
            LogHelper.WriteLog(new MsgInfo { Caption = "Chip_MBI5264_ND_Caculator." + functionName, Content = "Exception = " + content, ErrLevel = ErrLevel.Error });
        }
    }
}
