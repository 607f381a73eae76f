namespace Chip_MBI5253_ND_Pro.SupportFrequency2_1;

using System;
using ChipCommon.Interfaces;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;
using ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

/// <summary>
/// MBI5253_ND capability figures (frame-rate framework 2.1), written after the sibling calculators
/// (062 SM16380SK, 071 SM16239): the timing sums are theirs; the chip part reads the registers the
/// capability writes (RegisterAddressMap): GrayDepth code 0 = 14 bit, 1 = 13 bit; RefershMult code
/// 0 = ×1, 1 = ×2; NTimesRefreshFun (blue) + 1; GclkMultiplier doubles the GCLKs of a scan.
/// A scan line takes one 8-bit segment (256 GCLKs, 512 with the multiplier) per refresh, so a
/// field needs 2^(depth−8) refreshes for the full grey scale, times the refresh multipliers.
/// </summary>
internal class Chip_MBI5253_ND_Caculator : IUpdateCapability
{
    private ReceiverCard _receiverCard;
    private byte _dclkUnitCycle;
    private int _scanCount;
    private float _fieldPeriod;
    private float _fieldWaitTime;
    private int _blackingTime;
    private int _refNumPerVs;

    /// <summary>
    /// param[0] the card, param[1] the frame rate (anything that parses to a float above 0); a
    /// further flag (the capability passes false) is not used. A bad call returns false.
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
        capability.GrayDepth = GetGrayDepth(card);
        capability.GclkCountPerScan = (uint)GetGclkUnitNumPerScan(card);
        _refNumPerVs = GetRefNumPerVs(card);
        capability.RefNumPerVs = (uint)_refNumPerVs;
        capability.MaxGamma = (uint)(Math.Pow(2, capability.GrayDepth) - 1);
        capability.TotalGclkUintCountPerScan = (ushort)GetTotalGclkUnitNumPerScan();
        capability.TotalUnitCount = (uint)GetTotalUnitNumPerSubfield();
        capability.BrightEfficiency = GetBrightEfficiency();
        return true;
    }

    public void SetPreNumer(ReceiverCard receiverCard, float vsFreq)
    {
        _receiverCard = receiverCard;
        _fieldWaitTime = 100 * 0.001F; // 100 µs, in ms
        _fieldPeriod = 1000 / vsFreq;   // ms
        _scanCount = (int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
        _dclkUnitCycle = (byte)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
        _blackingTime = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / _dclkUnitCycle);
    }

    /// <summary>Grey depth of the GrayDepth register: code 0 = 14 bit, 1 = 13 bit (as the capability saves it).</summary>
    public uint GetGrayDepth(ReceiverCard receiverCard)
    {
        return RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterAddressMap.GrayDepth) == 0 ? 14u : 13u;
    }

    /// <summary>GCLKs of one scan line per refresh: an 8-bit segment, doubled by GclkMultiplier.</summary>
    public int GetGclkNumPerScan(ReceiverCard receiverCard)
    {
        if (receiverCard == null)
        {
            return 0;
        }
        return RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterAddressMap.GclkMultiplier) > 0 ? 512 : 256;
    }

    /// <summary>GCLK units of a scan: its GCLKs and the blanking units.</summary>
    public int GetGclkUnitNumPerScan(ReceiverCard receiverCard)
    {
        return GetGclkNumPerScan(receiverCard) + _blackingTime;
    }

    /// <summary>
    /// Refreshes per field: 2^(depth − 8) segments, times RefershMult (code 0 ×1, 1 ×2) and
    /// NTimesRefreshFun (blue bits + 1).
    /// </summary>
    public int GetRefNumPerVs(ReceiverCard receiverCard)
    {
        int segments = 1 << ((int)GetGrayDepth(receiverCard) - 8);
        int mult = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterAddressMap.RefershMult) + 1;
        int nTimes = RegisterAddressHelper.GetReceiveCardValue(receiverCard, RegisterAddressMap.NTimesRefreshFun, RGBType.B) + 1;
        return segments * mult * nTimes;
    }

    /// <summary>
    /// GCLK units a scan can have per refresh: (125·(field − blank preset − 0.1 ms)·1000 − 40·cycle)
    /// / refreshes − 2·cycle, over scans and cycle, less the blanking units (as 062 and 071).
    /// </summary>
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

    /// <summary>Units a subfield can shift: ((125·(field − 0.1 ms)·1000 − (22 + 6·shift)·cycle)/scans − 2·cycle)/(16·cycle).</summary>
    public int GetTotalUnitNumPerSubfield()
    {
        try
        {
            int shiftcount = ChipCaculatorHelper.GetShiftUnitCount(_receiverCard);
            float usefulTime = 125 * (_fieldPeriod - _fieldWaitTime) * 1000;
            float upTime = (22 + shiftcount * 6) * _dclkUnitCycle;
            return (int)(((usefulTime - upTime) / _scanCount - 2 * _dclkUnitCycle) / (16 * _dclkUnitCycle));
        }
        catch (Exception exp)
        {
            LogError("GetTotalUnitNumPerSubfield", exp.ToString());
            return 0;
        }
    }

    /// <summary>Share of the field the LEDs are driven: GCLKs·scans·refreshes·8·cycle / field (ns).</summary>
    public float GetBrightEfficiency()
    {
        return (float)(GetGclkNumPerScan(_receiverCard) * _scanCount * _refNumPerVs * 8 * _dclkUnitCycle / (_fieldPeriod * Math.Pow(10, 6)));
    }

    /// <summary>
    /// Lowest DCLK (MHz) that shifts a field's data: period T = (10⁹/rate − blank preset·1000) /
    /// ((20 + 6·shift) + 16·scans·shift + 2·scans + 2) ns, 1000/T rounded to 2 places (as 062).
    /// A rate of 0 or less counts as 60 Hz.
    /// </summary>
    public double GetDclkFreMin(ReceiverCard receiverCard, float filedRate)
    {
        if (receiverCard == null)
        {
            return 0;
        }
        if (filedRate <= 0)
        {
            filedRate = 60;
        }
        int blankTime = receiverCard.ConstData.CapabilityParam.BlankOptPreSet;
        uint shiftCount = receiverCard.ConstData.CapabilityParam.ShiftUnitCount;
        int scanCount = (int)receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
        double t = (1000F / filedRate * 1000 * 1000 - blankTime * 1000) / ((20 + shiftCount * 6) + 16 * scanCount * shiftCount + scanCount * 2 + 2);
        return Math.Round(1 / t * 1000, 2);
    }

    private static void LogError(string functionName, string content)
    {
        LogHelper.WriteLog(new MsgInfo { Caption = "Chip_MBI5253_ND_Caculator." + functionName, Content = "Exception = " + content, ErrLevel = ErrLevel.Error });
    }
}
