using System;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Frame-rate calculator of the DP (Depuw) driver chips. The chip calculators derive from it
    /// without overriding anything (026 Chip_DP3365SCBB_Caculator); the DP plug-ins (013, 025, 058)
    /// call <c>new Chip_X_Caculator().UpdateCapability&lt;T&gt;(card, frameRate, flag, chipSetting)</c>
    /// and then read RefNumPerVs (stored minus one in eight register bits, so at most 256),
    /// TotalGclkUintCountPerScan, GrayDepth and BrightEfficiency from the card; 013 also asks
    /// GetDclkFreMin for the slowest DCLK its frame rate allows.
    /// The figures follow the formulas the family's calculators share (022, 030, 039): time in
    /// ticks of the 125 MHz base clock (125 per µs), the frame period less the blank preset and the
    /// 0.1 ms field wait, one refresh being every scan line's GCLK units and blank in DCLK cycles;
    /// the blank is counted in whole DCLK cycles by integer division, as the DP packages write it.
    /// </summary>
    public abstract class Chip_DP_CaculatorBase : IUpdateCapability, ICommonCaculator
    {
        /// <summary>Field wait after the sync (ms).</summary>
        protected const float FieldWaitTime = 0.1f;

        /// <summary>Most refreshes per frame: the count minus one is stored in eight bits.</summary>
        public const int RefNumPerVsMax = 256;

        /// <summary>GCLKs of one scan line per refresh when the card names none (CapabilityParam.GclkCountPerScan 0).</summary>
        public const int DefaultGclkNumPerScan = 256;

        protected ReceiverCard _receiverCard;
        protected float _fieldPeriod;       // ms
        protected int _scanCount;
        protected int _dclkUnitCycle;       // base-clock ticks per DCLK
        protected int _shiftNumPerSubField; // DCLK shift units per scan line
        protected int _blackingTime;        // blank, in DCLK cycles
        protected float _blankOptPreSet;    // ms
        protected int _gclkNumPerScan;
        protected int _refNumPerVs;

        /// <summary>
        /// param[0] the receiving card, param[1] the frame rate (Hz, any number type: the plug-ins pass
        /// 20 and 60f); the plug-ins' further arguments (a flag and the DP chip setting) are not used
        /// here. Returns true once the card's figures are filled; null for missing arguments, a frame
        /// rate that is not above 0, or a card without modules or DCLK cycle.
        /// </summary>
        public virtual object UpdateCapability<T>(params object[] param)
        {
            if (param == null || param.Length < 2 || !(param[0] is ReceiverCard card) || param[1] == null)
            {
                Log("UpdateCapability", "missing card or frame rate");
                return null;
            }
            float vsFreq = Convert.ToSingle(param[1]);
            if (vsFreq <= 0 || float.IsNaN(vsFreq) || float.IsInfinity(vsFreq))
            {
                Log("UpdateCapability", "frame rate out of range: " + vsFreq);
                return null;
            }
            if (!SetPreNumer(card, vsFreq))
            {
                Log("UpdateCapability", "card without modules or DCLK cycle");
                return null;
            }
            var capability = card.ConstData.CapabilityParam;
            capability.ShiftUnitCount = (uint)_shiftNumPerSubField;
            capability.TotalUnitCount = (uint)Math.Max(0, GetTotalUnitNumPerSubfield());
            capability.GclkCountPerScan = (uint)GetGclkUnitNumPerScan(card);
            _refNumPerVs = GetRefNumPerVs(card);
            capability.RefNumPerVs = (uint)_refNumPerVs;
            capability.TotalGclkUintCountPerScan = (ushort)Math.Max(0, GetTotalGclkUnitNumPerScan());
            capability.BrightEfficiency = GetBrightEfficiency();
            capability.GrayDepth = GetGrayDepth(card);
            capability.GclkUnitCycle = (uint)_dclkUnitCycle;
            return true;
        }

        /// <summary>UpdateCapability&lt;T&gt; as 013 calls it, without the type argument.</summary>
        public object UpdateCapability(params object[] param)
        {
            return UpdateCapability<object>(param);
        }

        /// <summary>Reads the card's timing into the fields; false when the card has no module or no DCLK cycle.</summary>
        protected virtual bool SetPreNumer(ReceiverCard card, float vsFreq)
        {
            var modules = card.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (modules == null || modules.Length == 0 || modules[0] == null || card.ConstData.CapabilityParam == null
                || card.ConstData.CapabilityParam.DclkUnitCycle <= 0 || (int)modules[0].ScanType <= 0)
            {
                return false;
            }
            _receiverCard = card;
            _fieldPeriod = 1000f / vsFreq;
            _scanCount = (int)modules[0].ScanType;
            _dclkUnitCycle = (int)card.ConstData.CapabilityParam.DclkUnitCycle;
            _shiftNumPerSubField = ChipCaculatorHelper.GetShiftUnitCount(card);
            _blackingTime = (int)(card.ConstData.DecodeParamCBB.BlankTime / (long)_dclkUnitCycle);
            _blankOptPreSet = card.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
            _gclkNumPerScan = GetGclkNumPerScan(card);
            return true;
        }

        /// <summary>Base-clock ticks of the frame left for refreshes: period less blank preset and field wait.</summary>
        protected float UsefulTicks => 125f * (_fieldPeriod - _blankOptPreSet - FieldWaitTime) * 1000f;

        /// <summary>DCLK units (16 DCLKs each) of one scan line: ⌊((125·(T − 0.1)·1000 − (shift + 2)·dclk)/scan − 2·dclk)/(16·dclk)⌋.</summary>
        public virtual int GetTotalUnitNumPerSubfield()
        {
            float field = 125f * (_fieldPeriod - FieldWaitTime) * 1000f;
            float shift = (_shiftNumPerSubField + 2) * _dclkUnitCycle;
            return (int)(((field - shift) / _scanCount - 2 * _dclkUnitCycle) / (16 * _dclkUnitCycle));
        }

        /// <summary>
        /// Refreshes per frame: ⌊(useful ticks − shift·dclk)/((GCLK + blank)·scan·dclk + 2·dclk)⌋, from 1 to 256.
        /// </summary>
        public virtual int GetRefNumPerVs(ReceiverCard receiverCard)
        {
            float perRefresh = (float)(_gclkNumPerScan + _blackingTime) * _scanCount * _dclkUnitCycle + 2 * _dclkUnitCycle;
            int count = (int)((UsefulTicks - _shiftNumPerSubField * _dclkUnitCycle) / perRefresh);
            return Math.Max(1, Math.Min(RefNumPerVsMax, count));
        }

        /// <summary>GCLK units of one scan line that fit the refreshes: the reverse of GetRefNumPerVs, less the blank.</summary>
        public virtual int GetTotalGclkUnitNumPerScan()
        {
            if (_refNumPerVs <= 0)
            {
                return 0;
            }
            float perRefresh = (UsefulTicks - _shiftNumPerSubField * _dclkUnitCycle) / _refNumPerVs;
            return (int)((perRefresh - 2 * _dclkUnitCycle) / _scanCount / _dclkUnitCycle - _blackingTime);
        }

        /// <summary>Share of the frame the LEDs are driven: GCLK·scan·refreshes·8·dclk / (T·10⁶).</summary>
        public virtual float GetBrightEfficiency()
        {
            return (float)((double)_gclkNumPerScan * _scanCount * _refNumPerVs * 8 * _dclkUnitCycle / (_fieldPeriod * 1e6));
        }

        /// <summary>GCLKs of one scan line per refresh: the card's GclkCountPerScan, or 256.</summary>
        public virtual int GetGclkNumPerScan(ReceiverCard receiverCard)
        {
            uint fromCard = receiverCard?.ConstData?.CapabilityParam?.GclkCountPerScan ?? 0;
            return fromCard > 0 ? (int)fromCard : DefaultGclkNumPerScan;
        }

        /// <summary>The DP chips count their GCLK units one GCLK each.</summary>
        public virtual int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
        {
            return _gclkNumPerScan;
        }

        /// <summary>
        /// Grey levels refreshes·GCLK − 1, stored as the card's MaxGamma; the depth is the bits they need,
        /// from 11 to 16.
        /// </summary>
        public virtual byte GetGrayDepth(ReceiverCard receiverCard)
        {
            long levels = (long)_refNumPerVs * _gclkNumPerScan;
            int depth = 11;
            while (depth < 16 && levels > (1L << depth))
            {
                depth++;
            }
            long maxGamma = Math.Min(levels, 1L << 16) - 1;
            receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)Math.Max(0, maxGamma);
            return (byte)depth;
        }

        /// <summary>
        /// Slowest DCLK (MHz) that shifts one frame's data in the frame period:
        /// 1000 / ((T − 0.1)·10⁶ / (shift + 16·scan·shift + 2·scan)), rounded to 2 places; 0 without a card.
        /// </summary>
        public virtual double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
        {
            if (receiverCard == null || !SetPreNumer(receiverCard, filedRate > 0 ? filedRate : 60f))
            {
                return 0;
            }
            double dclks = _shiftNumPerSubField + 16.0 * _scanCount * _shiftNumPerSubField + 2.0 * _scanCount;
            double nsPerDclk = (_fieldPeriod - FieldWaitTime) * 1e6 / dclks;
            return Math.Round(1000 / nsPerDclk, 2);
        }

        /// <summary>The DP chips have no M1 transfer count.</summary>
        public virtual int GetM1TranCntNum()
        {
            return 0;
        }

        /// <summary>The DP chips have no M2 transfer count.</summary>
        public virtual int GetM2TranCntNum()
        {
            return 0;
        }

        private void Log(string function, string content)
        {
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = GetType().Name + "." + function,
                Content = content,
                ErrLevel = ErrLevel.Warn
            });
        }
    }
}
