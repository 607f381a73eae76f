namespace Chip_C8485_Pro.SupportFrequency2_1;

using System;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;

/// <summary>
/// C8485 capability figures (frame-rate framework 2.1), written after its register-compatible
/// sibling 022 (Chip_CFD455J_ND_Caculator: PLL M = group 4 bits 3..0 + 1, N = bits 7..6 + 1, GCLK =
/// DCLK × M / N, grey enhance group 5 bit 2, scan count group 0 bits 11..6, sub-field group 0 bits
/// 13..12; the same 02 byte 425). Low-grey optimisation is the bit the C8485 capability writes
/// (group 1 VRed bit 3). The shift count is the card's (the plug-in sets 320). SetPreNumer and
/// GetK must run before the other figures.
/// </summary>
internal class Chip_C8485_Caculator : IUpdateCapability
{
    private ReceiverCard _receiverCard;
    private byte _dclkUnitCycle;
    private int _scanCount;
    private float _fieldPeriod;
    private float _fieldWaitTime;
    private float _blankOptPreSet;
    private int _blackingTime;
    private int _shiftNumPerSubField;
    private float _k = 1;
    private int _gclkNumPerScan;
    private int _refNumPerVs;

    /// <summary>
    /// param[0] the card, param[1] the frame rate (a float above 0); a further flag (the capability
    /// passes false) is not used. A bad call returns false.
    /// </summary>
    public object UpdateCapability<T>(params object[] param)
    {
        if (param == null || param.Length < 2 || !(param[0] is ReceiverCard card) || !(param[1] is float vsFreq) || vsFreq <= 0)
        {
            LogHelper.WriteLog(new MsgInfo { Caption = "C8485传参错误", Content = "Function = UpdateCapability", ErrLevel = ErrLevel.Error });
            return false;
        }
        SetPreNumer(card, vsFreq);
        GetK(card);
        var capability = card.ConstData.CapabilityParam;
        capability.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
        GetGclkNumPerScan(card);
        capability.GclkCountPerScan = (uint)GetGclkUnitNumPerScan(card);
        capability.RefNumPerVs = (uint)GetRefNumPerVs(card);
        capability.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
        capability.BrightEfficiency = GetBrightEfficiency();
        capability.GrayDepth = GetGrayDepth(card);
        return true;
    }

    public void SetPreNumer(ReceiverCard receiverCard, float vsFreq)
    {
        _receiverCard = receiverCard;
        _fieldWaitTime = 0.1f;
        _fieldPeriod = 1000f / vsFreq;
        _scanCount = (int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
        _dclkUnitCycle = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
        _shiftNumPerSubField = (int)receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
        _blackingTime = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / _dclkUnitCycle);
        _blankOptPreSet = receiverCard.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
    }

    /// <summary>DCLKs a GCLK takes, N / M (GCLK = DCLK × M / N), which scales the GCLK counts below.</summary>
    public float GetK(ReceiverCard receiverCard)
    {
        uint group4 = receiverCard.ConstData.ChipRegisterGroups[4].Red;
        _k = (UIntOperation.GetBitsValue(group4, 7, 6) + 1f) / (UIntOperation.GetBitsValue(group4, 3, 0) + 1f);
        return _k;
    }

    /// <summary>⌈K × 512/256/128/64⌉ for sub-field 2/4/8/other (022).</summary>
    public int GetGclkNumPerScan(ReceiverCard receiverCard)
    {
        _gclkNumPerScan = (int)Math.Ceiling(_k * (1024 / GetSubField(receiverCard)));
        return _gclkNumPerScan;
    }

    /// <summary>As GetGclkNumPerScan with 8 added to each base (022).</summary>
    private int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
    {
        return (int)Math.Ceiling(_k * (1024 / GetSubField(receiverCard) + 8));
    }

    /// <summary>
    /// Refreshes a field holds: (125·(field − blank preset − 0.1 ms)·1000 − (16 + ⌈40·K⌉)·DCLK) over
    /// (GCLK units + blank units)·scans·DCLK + 2·DCLK; at most 128, or 256 rounded down to even
    /// with low-grey optimisation (022).
    /// </summary>
    public int GetRefNumPerVs(ReceiverCard receiverCard)
    {
        int count = (int)((UsefulTime() - RowOverhead()) / ((GetGclkUnitNumPerScan(receiverCard) + _blackingTime) * _scanCount * _dclkUnitCycle + 2 * _dclkUnitCycle));
        _refNumPerVs = GetLowGrayOptimize(receiverCard) ? (count > 256 ? 256 : count / 2 * 2) : Math.Min(count, 128);
        return _refNumPerVs;
    }

    /// <summary>Units a scan can have per refresh at that refresh count, less the blank units (022).</summary>
    public int GetTotalGclkUnitNumPerScan()
    {
        if (_refNumPerVs <= 0)
        {
            return 0;
        }
        return (int)(((UsefulTime() - RowOverhead()) / _refNumPerVs - 2 * _dclkUnitCycle) / _scanCount / _dclkUnitCycle - _blackingTime);
    }

    /// <summary>((125·(field − 0.1 ms)·1000 − (49 + shift)·DCLK)/scans − 2·DCLK)/(16·DCLK) (022).</summary>
    public int GetTotalUnitNumPerSubfield()
    {
        float field = 125f * (_fieldPeriod - _fieldWaitTime) * 1000f;
        return (int)(((field - (49 + _shiftNumPerSubField) * _dclkUnitCycle) / _scanCount - 2 * _dclkUnitCycle) / (16 * _dclkUnitCycle));
    }

    /// <summary>GCLKs·scans·refreshes·8·DCLK / field (ns) (022).</summary>
    public float GetBrightEfficiency()
    {
        return (float)(_gclkNumPerScan * _scanCount * _refNumPerVs * 8f * _dclkUnitCycle / (_fieldPeriod * Math.Pow(10.0, 6.0)));
    }

    /// <summary>
    /// Bits of refreshes × (1024 / sub-field) − 1, doubled with grey enhance, halved with low-grey
    /// optimisation, within 11..16; MaxGamma becomes 2^depth − 1 (022).
    /// </summary>
    public byte GetGrayDepth(ReceiverCard receiverCard)
    {
        int maxGamma = _refNumPerVs * (1024 / GetSubField(receiverCard));
        maxGamma = UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 2, 2) > 0 ? maxGamma * 2 - 1 : maxGamma - 1;
        if (GetLowGrayOptimize(receiverCard))
        {
            maxGamma /= 2;
        }
        int grayDepth = Math.Min(16, Math.Max(11, (int)Math.Ceiling(Math.Log(maxGamma + 1.0, 2))));
        receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)Math.Pow(2, grayDepth) - 1;
        return (byte)grayDepth;
    }

    /// <summary>2^(group 0 bits 13..12 + 1): 2, 4, 8 or 16.</summary>
    private static int GetSubField(ReceiverCard receiverCard)
    {
        return 2 << (int)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[0].Red, 13, 12);
    }

    private static bool GetLowGrayOptimize(ReceiverCard receiverCard)
    {
        return UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[1].VRed, 3, 3) > 0;
    }

    private float UsefulTime()
    {
        return 125f * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000f;
    }

    /// <summary>(16 + ⌈40·K⌉)·DCLK: 022's MN40 term.</summary>
    private float RowOverhead()
    {
        return (16 + (float)Math.Ceiling(40 * _k)) * _dclkUnitCycle;
    }
}
