namespace Chip_C8485_Pro.SupportFrequency2_1;

using System;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.DMLayer.Object.ScanBoard;

/// <summary>
/// C8485 capability figures (frame-rate framework 2.1), written after the sibling calculators: the
/// timing sums and the grey scale from the refreshes are 030's (CFD325S), the 8-bit segment of 256
/// GCLKs a scan line per refresh and the subfield sum are 067's (MBI5253_ND). The chip's own part
/// is the register the capability writes: GCLK = DCLK × PLLM / PLLN (group 4, bits 3..0 = PLLM − 1,
/// bits 7..6 = PLLN − 1), which GetK reads. The shift count is the card's (the plug-in sets 320).
/// SetPreNumer and GetK must run before the other figures.
/// </summary>
internal class Chip_C8485_Caculator : IUpdateCapability
{
    private const int Channel = 16;
    private ReceiverCard _receiverCard;
    private float _fieldPeriod;
    private float _fieldWaitTime;
    private float _blankOptPreSet;
    private byte _dclkUnitCycle;
    private float _gclkUnitCycle;
    private int _scanCount;
    private int _blankUnitNumPerScan;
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
            LogError("UpdateCapability", "param invalid");
            return false;
        }
        SetPreNumer(card, vsFreq);
        GetK(card);
        var capability = card.ConstData.CapabilityParam;
        capability.GclkCountPerScan = (uint)(GetGclkNumPerScan(card) + _blankUnitNumPerScan);
        capability.RefNumPerVs = (uint)GetRefNumPerVs(card);
        capability.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
        capability.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
        capability.BrightEfficiency = GetBrightEfficiency();
        capability.MaxGamma = GetMaxGamma();
        capability.GrayDepth = GetGrayDepth(card);
        return true;
    }

    public void SetPreNumer(ReceiverCard receiverCard, float vsFreq)
    {
        _receiverCard = receiverCard;
        _fieldWaitTime = 0.1f;          // ms
        _fieldPeriod = 1000f / vsFreq;  // ms
        _blankOptPreSet = receiverCard.ConstData.CapabilityParam.BlankOptPreSet / 1000f;
        _scanCount = (int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
        _dclkUnitCycle = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
        _gclkUnitCycle = _dclkUnitCycle;
        _blankUnitNumPerScan = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / _dclkUnitCycle);
    }

    /// <summary>GCLKs a DCLK: PLLM / PLLN of register group 4; the GCLK cycle becomes DCLK cycle / K.</summary>
    public float GetK(ReceiverCard receiverCard)
    {
        uint group4 = receiverCard.ConstData.ChipRegisterGroups[4].Red;
        float k = (UIntOperation.GetBitsValue(group4, 3, 0) + 1f) / (UIntOperation.GetBitsValue(group4, 7, 6) + 1f);
        _gclkUnitCycle = _dclkUnitCycle / k;
        return k;
    }

    /// <summary>GCLKs of one scan line per refresh: an 8-bit segment.</summary>
    public int GetGclkNumPerScan(ReceiverCard receiverCard)
    {
        _gclkNumPerScan = receiverCard == null ? 0 : 256;
        return _gclkNumPerScan;
    }

    /// <summary>
    /// Refreshes a field holds: (125·(field − blank preset − 0.1 ms)·1000 − 21·DCLK − 16·GCLK) over
    /// the scans' GCLKs and blank units plus 2·DCLK, floored, never below 0 (030).
    /// </summary>
    public int GetRefNumPerVs(ReceiverCard receiverCard)
    {
        float oneScan = _gclkNumPerScan * _gclkUnitCycle + _blankUnitNumPerScan * _dclkUnitCycle;
        _refNumPerVs = Math.Max(0, (int)Math.Floor(UsefulTime() / (oneScan * _scanCount + 2 * _dclkUnitCycle)));
        return _refNumPerVs;
    }

    /// <summary>GCLK units a scan can have per refresh, less the blank units; 0 without a refresh (030).</summary>
    public int GetTotalGclkUnitNumPerScan()
    {
        if (_refNumPerVs <= 0)
        {
            return 0;
        }
        int total = (int)Math.Floor(((UsefulTime() / _refNumPerVs - 2 * _dclkUnitCycle) / _scanCount - _blankUnitNumPerScan * _dclkUnitCycle) / _gclkUnitCycle);
        return Math.Max(0, total);
    }

    /// <summary>Units a subfield can shift: ((125·(field − 0.1 ms)·1000 − (22 + 6·shift)·DCLK)/scans − 2·DCLK)/(16·DCLK) (067).</summary>
    public int GetTotalUnitNumPerSubfield()
    {
        float usefulTime = 125 * (_fieldPeriod - _fieldWaitTime) * 1000;
        float upTime = (22 + _receiverCard.ConstData.CapabilityParam.ShiftUnitCount * 6) * _dclkUnitCycle;
        return (int)(((usefulTime - upTime) / _scanCount - 2 * _dclkUnitCycle) / (Channel * _dclkUnitCycle));
    }

    /// <summary>Share of the field the LEDs are driven: GCLKs·scans·refreshes·8·GCLK cycle / field (ns).</summary>
    public float GetBrightEfficiency()
    {
        return (float)(_gclkNumPerScan * _scanCount * _refNumPerVs * 8.0 * _gclkUnitCycle / (_fieldPeriod * Math.Pow(10, 6)));
    }

    /// <summary>Grey levels of the field's GCLK steps, rounded up to 2^n − 1, n within 1..16 (030); 0 without a refresh.</summary>
    public uint GetMaxGamma()
    {
        int steps = _refNumPerVs * _gclkNumPerScan;
        if (steps < 2)
        {
            return 0;
        }
        int n = Math.Min(16, Math.Max(1, (int)Math.Ceiling(Math.Log(steps, 2))));
        return (1U << n) - 1;
    }

    /// <summary>Bits of the card's MaxGamma (16383 gives 14), within 1..16; 0 for none (030).</summary>
    public byte GetGrayDepth(ReceiverCard receiverCard)
    {
        uint maxGamma = receiverCard.ConstData.CapabilityParam.MaxGamma;
        if (maxGamma == 0)
        {
            return 0;
        }
        return (byte)Math.Min(16, Math.Max(1, Math.Ceiling(Math.Log(maxGamma + 1.0, 2))));
    }

    /// <summary>The field time left for refreshes, in 8 ns units, less the row overheads.</summary>
    private float UsefulTime()
    {
        return 125 * (_fieldPeriod - _blankOptPreSet - _fieldWaitTime) * 1000 - 21 * _dclkUnitCycle - Channel * _gclkUnitCycle;
    }

    private static void LogError(string functionName, string content)
    {
        LogHelper.WriteLog(new MsgInfo { Caption = "Chip_C8485_Caculator." + functionName, Content = "Exception = " + content, ErrLevel = ErrLevel.Error });
    }
}
