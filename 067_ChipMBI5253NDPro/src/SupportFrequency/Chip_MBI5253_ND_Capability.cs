/*
 * Binds the driver chip's timing settings (DCLK and GCLK divisors, phases, duty ratios, gray
 * depth, row multiplier, GCLK extension values, refresh repeat count) to the inherited
 * _receiverCard capability parameters and to a shared register list. Init stores the registers,
 * chip and frequency model, builds the option lists on a first call, pulls current values into the
 * properties through UpdateReceiverCardToUIParam, then runs UpdateCapability. Each property setter
 * writes its value back at once through a matching Save method, into CapabilityParam, into
 * Registers through RegisterAddressHelper, or both, and many setters then rerun UpdateCapability.
 * UpdateCapability recomputes refresh rate and brightness efficiency and marks out-of-range
 * controls as errors.
 */
namespace Chip_MBI5253_ND_Pro.SupportFrequency;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChipCommon;
using ChipCommon.Attributes;

using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Newtonsoft.Json;

using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;

using Chip_MBI5253_ND_Pro.SupportFrequency2_1;


/// <summary>
/// Holds the selected values and option lists for this chip's frequency settings; assigning most
/// properties has side effects, because the setters persist the value and may trigger a full
/// recalculation.
/// </summary>
[ChipChild("Chip_MBI5253_ND_Pro.UC_MBI5253_NDDrive")]
public class Chip_MBI5253_ND_Capability : Chip_CapabilityBase
{
    /// <summary>
    /// The chip object passed to Init; UpdateCapability returns early while it is null, and
    /// RegisterUpdateCapability compares its ModeName with the card's selected chip.
    /// </summary>
    private object Chip = null;
    private AddFrequencyModel frequencyModel;
    /// <summary>
    /// Used by UpdateCapability to recompute the card's derived capability values and by
    /// SetControlRed to get the lowest allowed DCLK frequency.
    /// </summary>
    private readonly Chip_MBI5253_ND_Caculator _caculator = new Chip_MBI5253_ND_Caculator();
    /// <summary>
    /// Captured once at construction from the CommonConstValue singleton; UpdateCapability uses
    /// this object's BrightEfficiency only as the gate, while the displayed value is read from
    /// _receiverCard.
    /// </summary>
    private readonly ReceiverCardConstData _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
    private ObservableCollection<KeyAndValue> _refershMult_ItemSourse = new ObservableCollection<KeyAndValue>();
    private ObservableCollection<KeyAndValue> _grayDepth_ItemSourse = new ObservableCollection<KeyAndValue>();
    private ObservableCollection<KeyAndValue> _dclkClock_ItemSourse = new ObservableCollection<KeyAndValue>();
    private ObservableCollection<int> _dclkPhase_ItemSourse = new ObservableCollection<int>();
    private ObservableCollection<KeyAndValue> _gclkFreq_ItemSourse = new ObservableCollection<KeyAndValue>();
    private ObservableCollection<int> _gclkPhase_ItemSourse = new ObservableCollection<int>();
    /// <summary>
    /// Shown until UpdateCapability computes RefNumPerVs times the frame frequency.
    /// </summary>
    private int _refreshRate = 720;
    private KeyAndValue _grayDepth;
    /// <summary>
    /// Fixed 13 and 14 bit choices; UpdateGrayDepthWith18BitCallBack picks from this list.
    /// </summary>
    private ObservableCollection<KeyAndValue> grayDepth18Bit_ItemSourse = new ObservableCollection<KeyAndValue> { new KeyAndValue { Key = 13, Value = 13, DispalyName = "13 Bit" }, new KeyAndValue { Key = 14, Value = 14, DispalyName = "14 Bit" } };
    private KeyAndValue grayDepth18Bit;
    private decimal _brightEfficiency;
    private KeyAndValue _dclkClock;
    private int _dclkPhase;
    /// <summary>
    /// Duty values are percentages; SaveDclkHighRatio and SaveGclkDuty turn them into high-time
    /// counts of the unit cycle.
    /// </summary>
    private int _dclkDuty = 50;
    private KeyAndValue _refershMult;
    private KeyAndValue _gclkFreq;
    private int _gclkPhase;
    private int _gclkDuty = 50;
    private bool _gclkMutiplier = true;
    /// <summary>
    /// These three defaults are replaced by register values when UpdateReceiverCardToUIParam runs
    /// with a non-null register list.
    /// </summary>
    private uint _tGclkExtendCycleNum = 64;
    private uint _tGclkExTendSequece = 64;
    private uint _tMBI515xDhT = 64;
    /// <summary>
    /// Kept one above the register value: a register value of 0 shows as 1 here, and
    /// SaveNTimesRefreshFun subtracts 1 again.
    /// </summary>
    private int nTimesRefreshFun = 1;

    public AddFrequencyModel FrequencyModel
    {
        get => this.frequencyModel;

        set => this.frequencyModel = value;
    }

    /// <summary>
    /// Register list handed in by Init; every Save method that writes registers returns early while
    /// it is null.
    /// </summary>
    public List<Register> Registers { get; set; }

    /// <summary>
    /// After this, UpdateCapability returns early because Chip is null, and SetControlRed returns
    /// because FrequencyModel is null.
    /// </summary>
    public void ClearReferences()
    {
        this.Chip = null;
        this.FrequencyModel = null;
    }

    #region UI屏幕亮度模式

    #region 加行数选择

    public ObservableCollection<KeyAndValue> RefershMult1_ItemSourse
    {
        get => this._refershMult_ItemSourse;
        set
        {
            // The Init methods replace whole collections through these setters, so the
            // notification is what makes bound controls show the new list.
            this._refershMult_ItemSourse = value;
            this.RaisePropertyChanged("RefershMult1_ItemSourse");
        }
    }

    public ObservableCollection<KeyAndValue> GrayDepth_ItemSourse
    {
        get => this._grayDepth_ItemSourse;
        set
        {
            this._grayDepth_ItemSourse = value;
            this.RaisePropertyChanged("GrayDepth_ItemSourse");
        }
    }

    /// <summary>
    /// 时钟的值列表
    /// </summary>
    [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
    public ObservableCollection<KeyAndValue> DclkClock_ItemSourse
    {
        get
        {
            return this._dclkClock_ItemSourse;
        }
        set
        {
            this._dclkClock_ItemSourse = value;
            this.RaisePropertyChanged("DclkClock_ItemSourse");
        }
    }


    /// <summary>
    /// 时钟相位列表
    /// </summary>
    public ObservableCollection<int> DclkPhase_ItemSourse
    {
        get
        {
            return this._dclkPhase_ItemSourse;
        }
        set
        {
            this._dclkPhase_ItemSourse = value;
            this.RaisePropertyChanged("DclkPhase_ItemSourse");
        }
    }


    public ObservableCollection<KeyAndValue> GclkFreq_ItemSourse
    {
        get
        {
            return this._gclkFreq_ItemSourse;
        }
        set
        {
            this._gclkFreq_ItemSourse = value;
            this.RaisePropertyChanged("GclkFreq_ItemSourse");
        }
    }

    public ObservableCollection<int> GclkPhase_ItemSourse
    {
        get
        {
            return this._gclkPhase_ItemSourse;
        }
        set
        {
            this._gclkPhase_ItemSourse = value;
            this.RaisePropertyChanged("GclkPhase_ItemSourse");
        }
    }

    /// <summary>
    /// Display only: the setter does not persist anything, and UpdateCapability is the normal
    /// writer.
    /// </summary>
    public int RefreshRate
    {
        get
        {
            return this._refreshRate;
        }

        set
        {
            this._refreshRate = value;
            this.RaisePropertyChanged(nameof(RefreshRate));
        }
    }

    #endregion

    public KeyAndValue GrayDepth
    {
        get => this._grayDepth;
        set
        {
            // Null and the same instance are ignored; any other value is resolved by Key against
            // the list, so the stored object is the list's own instance.
            if (this._grayDepth != value && this.GrayDepth_ItemSourse != null)
            {
                // 当前的值不在设置的值的变化范围**** 设置为第一个值
                if (value != null)
                {
                    // Rebuilds the list when empty so the Key lookup below can find a match.
                    if (IsItemSourceNullOrEmpty(this.GrayDepth_ItemSourse))
                    {
                        this.InitGrayDepthList();
                    }

                    // Example: assigning a new KeyAndValue with Key 1 selects the list's "13Bit"
                    // item; an unknown Key stores null, and SaveGrayDepth then returns without
                    // writing.
                    this._grayDepth = this.GrayDepth_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                    this.RaisePropertyChanged("GrayDepth");

                    this.SaveGrayDepth();
                    this.UpdateCapability();
                }
            }
        }
    }
    public ObservableCollection<KeyAndValue> GrayDepth18Bit_ItemSourse
    {
        get => this.grayDepth18Bit_ItemSourse;
        set
        {
            this.grayDepth18Bit_ItemSourse = value;
            this.RaisePropertyChanged("GrayDepth18Bit_ItemSourse");
        }
    }
    /// <summary>
    /// Only stores and notifies; unlike GrayDepth it neither saves to the card nor recalculates.
    /// </summary>
    public KeyAndValue GrayDepth18Bit
    {
        get => this.grayDepth18Bit;
        set
        {
            if (this.grayDepth18Bit == value)
            {
                return;
            }

            this.grayDepth18Bit = value;
            this.RaisePropertyChanged("GrayDepth18Bit");
        }
    }
    /// <summary>
    /// Picks the largest 18-bit option whose Value does not exceed the current GrayDepth.Value plus
    /// DefaultGrayDepthIncrement, capped at the list maximum. Example: if the sum is 17 it is
    /// capped to 14 and "14 Bit" is chosen; if the sum is 13, "13 Bit" is chosen; if it is 12, no
    /// option qualifies and GrayDepth18Bit is left unchanged. The two string parameters are not
    /// read here.
    /// </summary>
    public override void UpdateGrayDepthWith18BitCallBack(string realGrayDepth, string grayDepthWith18Bit)
    {
        if (this.GrayDepth != null && this.GrayDepth18Bit_ItemSourse != null && this.GrayDepth18Bit_ItemSourse.Count > 0)
        {
            // With the default list this is 14.
            int maxValue = this.GrayDepth18Bit_ItemSourse.Max(item => Convert.ToInt32(item.Value));
            // 原深度 + 4, 取最小值。
            int targetValue = Convert.ToInt32(this.GrayDepth.Value) + this.DefaultGrayDepthIncrement;
            // Capping guarantees that the largest option still passes the filter when the sum runs
            // past it.
            targetValue = Math.Min(targetValue, maxValue);

            // 取<=targetValue并且最大值。 （顺序输出）
            var targetDepth = this.GrayDepth18Bit_ItemSourse.Where(item => Convert.ToInt32(item.Value) <= targetValue).OrderByDescending(item => Convert.ToInt32(item.Value)).FirstOrDefault();

            // Null only when every option is above the target.
            if (targetDepth != null)
            {
                this.GrayDepth18Bit = targetDepth;
            }
        }
    }


    public decimal BrightEfficiency
    {
        get => this._brightEfficiency;

        set
        {
            // Rounds to two decimals by formatting and parsing, e.g. 87.456 becomes 87.46.
            this._brightEfficiency = (decimal)float.Parse(value.ToString("f2"));
            this.RaisePropertyChanged("BrightEfficiency");
        }
    }

    public int Line1Col4Empty { get; set; }


    #endregion

    public KeyAndValue DclkClock
    {
        get => this._dclkClock;

        set
        {
            // There is no equality check, so assigning the same item again still saves, rebuilds
            // the phase list and recalculates.
            if (value != null && this.DclkClock_ItemSourse != null)
            {
                if (IsItemSourceNullOrEmpty(this.DclkClock_ItemSourse))
                {
                    this.InitDclkItemList();
                }

                // Resolved by Key; an unknown Key stores null, and SaveDclkFreq then writes
                // nothing.
                this._dclkClock = this.DclkClock_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                this.RaisePropertyChanged("DclkClock");

                // The save has to come first: InitDclkPhaseItemList sizes the phase list from the
                // DclkUnitCycle that this call writes.
                this.SaveDclkFreq();
                this.InitDclkPhaseItemList();
                this.UpdateCapability();
            }
        }
    }

    public int DclkPhase
    {
        get => this._dclkPhase;
        set
        {
            // The value is not checked against the list; it is written straight to
            // CapabilityParam.DclkPhase without a recalculation.
            if (this._dclkPhase != value && this.DclkPhase_ItemSourse != null)
            {
                this._dclkPhase = value;
                this.RaisePropertyChanged("DclkPhase");
                this.SaveDclkPhase();
            }
        }
    }


    public int DclkDuty
    {
        get => this._dclkDuty;

        set
        {
            if (this._dclkDuty == value)
            {
                return;
            }

            this._dclkDuty = value;
            this.RaisePropertyChanged("DclkDuty");
            // Writes the percentage to the BLUE register and the derived DclkHigh count; no
            // recalculation follows.
            this.SaveDclkHighRatio();
        }
    }


    public KeyAndValue RefershMult1
    {
        get => this._refershMult;
        set
        {
            // Same pattern as GrayDepth: the value is resolved by Key to the list's own item, then
            // saved to the register and recalculated.
            if (this._refershMult != value && this.RefershMult1_ItemSourse != null)
            {
                // 当前的值不在设置的值的变化范围**** 设置为第一个值
                if (value != null)
                {
                    if (IsItemSourceNullOrEmpty(this.RefershMult1_ItemSourse))
                    {
                        this.InitPartNumPerRefList();
                    }

                    this._refershMult = this.RefershMult1_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                    this.RaisePropertyChanged("RefershMult1");

                    this.SaveRefershMult();
                    this.UpdateCapability();
                }
            }
        }
    }



    public KeyAndValue GclkFreq
    {
        get => this._gclkFreq;

        set
        {
            // Like DclkClock there is no equality check, so reassigning repeats the save, the
            // phase rebuild and the recalculation.
            if (value != null && this.GclkFreq_ItemSourse != null)
            {
                if (IsItemSourceNullOrEmpty(this.GclkFreq_ItemSourse))
                {
                    this.InitGclkItemList();
                }

                if (value != null)
                {
                    this._gclkFreq = this.GclkFreq_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                }

                this.RaisePropertyChanged("GclkFreq");

                // The save must come before the phase rebuild, which reads GclkUnitCycle from the
                // card to size the phase list.
                this.SaveGclkFreq();
                // Rebuilding the list also reassigns GclkPhase through its setter, so a clamped
                // phase is saved back to the card.
                this.InitGclkPhaseItemList();
                this.UpdateCapability();
            }
        }
    }

    public int GclkPhase
    {
        get => this._gclkPhase;
        set
        {
            if (this._gclkPhase != value && this.GclkPhase_ItemSourse != null)
            {
                // Rebuilds the phase list when empty; the value itself is not checked against the
                // list.
                if (IsItemSourceNullOrEmpty(this.GclkPhase_ItemSourse))
                {
                    this.InitGclkPhaseItemList();
                }

                this._gclkPhase = value;
                this.RaisePropertyChanged("GclkPhase");
                this.SaveGclkPhase();
            }
        }
    }

    public int GclkDuty
    {
        get => this._gclkDuty;

        set
        {
            if (this._gclkDuty == value)
            {
                return;
            }

            this._gclkDuty = value;
            this.RaisePropertyChanged("GclkDuty");
            // Writes the percentage to the register and the clamped GclkHigh count, with no
            // recalculation.
            this.SaveGclkDuty();
        }
    }

    public bool GclkMutiplier
    {
        get => this._gclkMutiplier;

        set
        {
            if (this._gclkMutiplier == value)
            {
                return;
            }

            this._gclkMutiplier = value;
            this.RaisePropertyChanged("GclkMutiplier");
            // Stored in the register as 1 or 0 on all colour channels, then the capability is
            // recalculated.
            this.SaveGclkMutiplier();
            this.UpdateCapability();
        }
    }


    public uint TGclkExtendCycleNum
    {
        get => this._tGclkExtendCycleNum;

        set
        {
            // The notification is raised on every assignment, but the value is saved and
            // recalculated only when it changes.
            this.RaisePropertyChanged("TGclkExtendCycleNum");

            if (this._tGclkExtendCycleNum != value)
            {
                this._tGclkExtendCycleNum = value;
                this.SaveTGclkExtendCycleNum();
                this.UpdateCapability();
            }
        }
    }

    public uint TGclkExTendSequece
    {
        get => this._tGclkExTendSequece;

        set
        {
            if (this._tGclkExTendSequece != value)
            {
                this._tGclkExTendSequece = value;
                this.RaisePropertyChanged("TGclkExTendSequece");
                // The save writes both the register and
                // CapabilityParam.GradualTransitionOptimizationL.
                this.SaveTGclkExTendSequece();
                this.UpdateCapability();
            }
        }
    }

    public uint TMBI515xDhT
    {
        get => this._tMBI515xDhT;

        set
        {
            if (this._tMBI515xDhT != value)
            {
                this._tMBI515xDhT = value;
                this.RaisePropertyChanged("TMBI515xDhT");
                // The save writes both the register and CapabilityParam.LowAshCompensationOne.
                this.SaveTMBI515xDhT();
                this.UpdateCapability();
            }
        }
    }


    /// <summary>
    /// N次刷新功能 (默认0，1次刷新，值加1)
    /// </summary>
    public int NTimesRefreshFun
    {
        get => this.nTimesRefreshFun;

        // The value is one-based here and zero-based in the register, so 3 is stored as 2.
        set
        {
            if (this.nTimesRefreshFun != value)
            {
                this.nTimesRefreshFun = value;
                this.RaisePropertyChanged(nameof(NTimesRefreshFun));
                this.SaveNTimesRefreshFun();
                this.UpdateCapability();
            }
        }
    }

    /// <summary>
    /// Reads card and register values into the properties. Because the setters persist, this also
    /// writes the same values back, and several setters rerun UpdateCapability. Each clock is set
    /// before its phase: assigning the clock rebuilds the phase list from the card's unit cycle,
    /// and only then is the phase clamped against that list.
    /// </summary>
    public override void UpdateReceiverCardToUIParam()
    {
        base.UpdateReceiverCardToUIParam();
        this.UpdateDclkClock();
        this.UpdateDclkPhase();
        this.UpdateDclkDuty();

        this.UpdateGclkClock();
        this.UpdateGclkPhase();
        this.UpdateGclkDuty();
        this.UpdateGrayDepth();
        this.UpdateRefershMult();

        this.UpdateGclkMutiplier();
        this.UpdateTGclkExtendCycleNum();
        this.UpdateTGclkExTendSequece();
        this.UpdateTMBI515xDhT();
        this.UpdateNTimesRefreshFun();
    }


    /// <summary>
    /// Selects the option whose Key equals the card's DclkUnitCycle, e.g. a unit cycle of 10
    /// selects "12.50 MHz". With no match the previous selection is kept, and only when none exists
    /// does it fall back to the first entry, which is Key 64 ("1.95 MHz") in the list
    /// InitDclkItemList builds.
    /// </summary>
    private void UpdateDclkClock()
    {
        if (this._receiverCard == null || this.DclkClock_ItemSourse == null)
        {
            return;
        }

        foreach (KeyAndValue dclkItem in this.DclkClock_ItemSourse)
        {
            if (dclkItem.Key == this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle)
            {
                this.DclkClock = dclkItem;
                break;
            }
        }

        if (this.DclkClock == null)
        {
            this.DclkClock = this.DclkClock_ItemSourse[0];
        }
    }

    /// <summary>
    /// The phase list runs from 0 to DclkUnitCycle - 1, so a stored phase above the last entry is
    /// clamped to it: unit cycle 10 and phase 12 give 9.
    /// </summary>
    private void UpdateDclkPhase()
    {
        if (this._receiverCard == null || this.DclkPhase_ItemSourse == null)
        {
            return;
        }

        if (this._receiverCard.ConstData.CapabilityParam.DclkPhase > this.DclkPhase_ItemSourse[this.DclkPhase_ItemSourse.Count - 1])
        {
            this.DclkPhase = this.DclkPhase_ItemSourse[this.DclkPhase_ItemSourse.Count - 1];
        }
        else
        {
            this.DclkPhase = (int)this._receiverCard.ConstData.CapabilityParam.DclkPhase;
        }
    }

    private void UpdateDclkDuty()
    {
        if (this.Registers == null)
        {
            return;
        }

        // Reads the BLUE channel value of the DCLK duty register as the duty percentage.
        this.DclkDuty = RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.DclkDuty, RGBType.BLUE);
    }


    /// <summary>
    /// Same matching as UpdateDclkClock, against GclkUnitCycle; with no match the previous
    /// selection is kept, or the first entry is used when none exists.
    /// </summary>
    private void UpdateGclkClock()
    {
        if (this._receiverCard == null || this.GclkFreq_ItemSourse == null)
        {
            return;
        }

        foreach (KeyAndValue gclkItem in this.GclkFreq_ItemSourse)
        {
            if (gclkItem.Key == this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle)
            {
                this.GclkFreq = gclkItem;
                break;
            }
        }

        if (this.GclkFreq == null)
        {
            this.GclkFreq = this.GclkFreq_ItemSourse[0];
        }
    }

    private void UpdateGclkPhase()
    {
        if (this._receiverCard == null || this.GclkPhase_ItemSourse == null)
        {
            return;
        }

        // Clamped the same way as the DCLK phase, against 0 to GclkUnitCycle - 1.
        if (this._receiverCard.ConstData.CapabilityParam.GclkPhase > this.GclkPhase_ItemSourse[this.GclkPhase_ItemSourse.Count - 1])
        {
            this.GclkPhase = this.GclkPhase_ItemSourse[this.GclkPhase_ItemSourse.Count - 1];
        }
        else
        {
            this.GclkPhase = (int)this._receiverCard.ConstData.CapabilityParam.GclkPhase;
        }
    }

    private void UpdateGclkDuty()
    {
        if (this.Registers == null)
        {
            return;
        }

        this.GclkDuty = RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.GclkDuty, RGBType.BLUE);
    }

    /// <summary>
    /// The register holds the list Key (0 or 1), not the bit count; a value with no matching Key
    /// leaves GrayDepth unchanged.
    /// </summary>
    private void UpdateGrayDepth()
    {
        if (this._receiverCard == null || this.GrayDepth_ItemSourse == null)
        {
            return;
        }

        int grayDepthResult = RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.GrayDepth, RGBType.RED);

        KeyAndValue item = this.GrayDepth_ItemSourse.FirstOrDefault(item => item.Key == grayDepthResult);
        if (item != null)
        {
            this.GrayDepth = item;
        }
    }

    /// <summary>
    /// The register holds the Key: 0 selects the "1" option and 1 selects "2"; other values leave
    /// the selection unchanged.
    /// </summary>
    private void UpdateRefershMult()
    {
        if (this.RefershMult1_ItemSourse == null || this.Registers == null)
        {
            return;
        }

        uint result = (uint)RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.RefershMult, RGBType.RED);

        var refershMult = this.RefershMult1_ItemSourse.FirstOrDefault(item => item.Key == result);
        if (refershMult != null)
        {
            this.RefershMult1 = refershMult;
        }
    }


    private void UpdateGclkMutiplier()
    {
        if (this.Registers == null)
        {
            return;
        }

        // Any non-zero RED channel value means enabled.
        this.GclkMutiplier = RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.GclkMultiplier, RGBType.RED) > 0;
    }

    private void UpdateTGclkExtendCycleNum()
    {
        if (this.Registers == null)
        {
            return;
        }

        // The BLUE channel value is taken unchanged, and the setter saves it back and recalculates
        // only if it differs.
        this.TGclkExtendCycleNum = (uint)RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.TGclkExtendCycleNum, RGBType.BLUE);
    }

    private void UpdateTGclkExTendSequece()
    {
        if (this.Registers == null)
        {
            return;
        }

        this.TGclkExTendSequece = (uint)RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.TGclkExTendSequece, RGBType.BLUE);
    }

    private void UpdateTMBI515xDhT()
    {
        if (this.Registers == null)
        {
            return;
        }

        this.TMBI515xDhT = (uint)RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.TMBI515xDhT, RGBType.BLUE);
    }

    /// <summary>
    /// 刷屏次数
    /// </summary>
    private void UpdateNTimesRefreshFun()
    {
        if (this.Registers == null)
        {
            return;
        }

        // Register value 0 becomes 1 in the property.
        int value = RegisterAddressHelper.GetRegisterValue(this.Registers, RegisterAddressMap.NTimesRefreshFun, RGBType.BLUE);
        this.NTimesRefreshFun = value + 1;
    }

    /// <summary>
    /// 加行数
    /// </summary>
    /// <returns></returns>
    private void InitPartNumPerRefList()
    {
        // Key is the value written to the register, and Value is the multiplier shown to the user.
        this.RefershMult1_ItemSourse = new ObservableCollection<KeyAndValue>{
                      new KeyAndValue(){ Key=0,Value=1, DispalyName="1" },
                       new KeyAndValue(){ Key=1,Value=2, DispalyName="2" }
                    };
    }

    /// <summary>
    /// 灰度点数
    /// </summary>
    /// <returns></returns>
    private void InitGrayDepthList()
    {
        // Key 0 means 14 bits and Key 1 means 13 bits, which is the same mapping SaveGrayDepth
        // uses when it fills CapabilityParam.GrayDepth.
        this.GrayDepth_ItemSourse = new ObservableCollection<KeyAndValue>{
                       new KeyAndValue(){ Key=0,Value=14, DispalyName="14Bit" },
                       new KeyAndValue(){ Key=1,Value=13, DispalyName="13Bit" }
                    };
    }

    /// <summary>
    /// 初始化时钟列表
    /// </summary>
    private void InitDclkItemList()
    {
        // Clears the collection that is currently bound before a new one replaces it below.
        this.DclkClock_ItemSourse.Clear();
        const byte minCycle = 4;
        const byte maxCycle = 64; // 0x40 MBI5253是6位
        var tempList = new List<KeyAndValue>();
        var stringList = new List<string>();
        // Counting the divisor down from 64 to 4 orders the list from the lowest frequency to the
        // highest; with these bounds every divisor gives a distinct label, so 61 entries are
        // built, from Key 64 ("1.95 MHz") to Key 4 ("31.25 MHz").
        for (int i = maxCycle; i >= minCycle; i--)
        {
            // Example: i = 10 gives 12.5, formatted as "12.50". The Value stored here is the
            // formatted string, whereas the GCLK list stores the float.
            var x = 125 / (float)i;
            var value = x.ToString("f2");
            // When two divisors round to the same label, the larger divisor, which comes first, is
            // kept.
            if (!stringList.Contains(value))
            {
                tempList.Add(new KeyAndValue() { Key = i, Value = value, DispalyName = value + " MHz" });
                stringList.Add(value);
            }
        }

        this.DclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(tempList);

    }

    /// <summary>
    /// 初始化GCLK相位(数据列表和显示值)
    /// </summary>
    /// <returns></returns>
    private void InitGclkPhaseItemList()
    {
        // Builds the phases 0 to GclkUnitCycle - 1 from the card's current unit cycle, so
        // SaveGclkFreq has to run first when the clock changes. The previous phase is clamped into
        // that range and assigned through the setter, which saves it.
        if (this._receiverCard == null)
        {
            return;
        }

        int gclkPhaseBefore = (int)this._receiverCard.ConstData.CapabilityParam.GclkPhase;
        List<int> tempMultiList = new List<int>();
        for (int i = 0; i < this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle; i++)
        {
            tempMultiList.Add(i);
        }

        this.GclkPhase_ItemSourse = new ObservableCollection<int>(tempMultiList);

        if (gclkPhaseBefore > this.GclkPhase_ItemSourse[this.GclkPhase_ItemSourse.Count - 1])
        {
            gclkPhaseBefore = this.GclkPhase_ItemSourse[this.GclkPhase_ItemSourse.Count - 1];
        }

        // The clamped value is already in the list, so this yields that value; the setter skips
        // the save when it equals the current phase.
        this.GclkPhase = this.GclkPhase_ItemSourse.FirstOrDefault(x => x == gclkPhaseBefore);
    }


    /// <summary>
    /// 初始化GCLK时钟列表
    /// </summary>
    private void InitGclkItemList()
    {
        const byte minCycle = 4;
        const byte maxCycle = 64; // 0x40,6位。
        this.GclkFreq_ItemSourse.Clear();
        var tempList = new List<KeyAndValue>();
        var stringList = new List<string>();
        for (int i = maxCycle; i >= minCycle; i--)
        {
            // Example: i = 64 gives 1.953125, labelled "1.95 MHz"; unlike the DCLK list, Value
            // keeps the unrounded float.
            var x = 125 / (float)i;
            string value = x.ToString("f2");
            if (!stringList.Contains(value))
            {
                tempList.Add(new KeyAndValue() { Key = i, Value = x, DispalyName = value + " MHz" });
                stringList.Add(value);
            }
        }

        this.GclkFreq_ItemSourse = new ObservableCollection<KeyAndValue>(tempList);
    }

    /// <summary>
    /// 初始化DCLK相位
    /// </summary>
    public void InitDclkPhaseItemList()
    {
        // Builds the phases 0 to DclkUnitCycle - 1 and clamps the card's phase into that range. It
        // sets the backing field and notifies directly, so unlike the GCLK version it does not
        // call SaveDclkPhase.
        if (this._receiverCard == null)
        {
            return;
        }

        List<int> tempMultiList = new List<int>();

        var dclkPhaseBefore = (int)this._receiverCard.ConstData.CapabilityParam.DclkPhase;
        for (int i = 0; i < this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle; i++)
        {
            tempMultiList.Add(i);
        }

        this.DclkPhase_ItemSourse = new ObservableCollection<int>(tempMultiList);

        if (dclkPhaseBefore > this.DclkPhase_ItemSourse[this.DclkPhase_ItemSourse.Count - 1])
        {
            dclkPhaseBefore = this.DclkPhase_ItemSourse[this.DclkPhase_ItemSourse.Count - 1];
        }

        this._dclkPhase = this.DclkPhase_ItemSourse.FirstOrDefault(x => x == dclkPhaseBefore);
        this.RaisePropertyChanged("DclkPhase");
    }

    /// <summary>
    /// With isFirst false the existing option lists are reused and only the values are reloaded.
    /// When the lists are built, each clock list comes before its phase list, and all lists exist
    /// before UpdateReceiverCardToUIParam selects items from them.
    /// </summary>
    public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
    {
        this.Registers = regs;
        this.Chip = chipTemp;
        this.frequencyModel = frequencyModel;

        if (isFirst)
        {
            this.InitDclkItemList();
            this.InitDclkPhaseItemList();

            this.InitPartNumPerRefList();

            this.InitGclkItemList();
            this.InitGclkPhaseItemList();

            this.InitGrayDepthList();
        }

        this.UpdateReceiverCardToUIParam();
        this.UpdateCapability();
    }

    /// <summary>
    /// Pushes every property back to the card and registers. The last three lines repeat what the
    /// matching Save methods write, but they do not depend on Registers, so those CapabilityParam
    /// fields are set even when the register list is null.
    /// </summary>
    public override void SaveUIParamToReceiverCard()
    {
        base.SaveUIParamToReceiverCard();
        this.SaveDclkFreq();
        this.SaveDclkPhase();
        this.SaveDclkHighRatio();

        this.SaveGrayDepth();
        this.SaveRefershMult();

        this.SaveGclkFreq();
        this.SaveGclkPhase();
        this.SaveGclkDuty();
        this.SaveGclkMutiplier();

        this.SaveTMBI515xDhT();
        this.SaveTGclkExTendSequece();
        this.SaveTGclkExtendCycleNum();

        this.SaveNTimesRefreshFun();

        this._receiverCard.ConstData.CapabilityParam.LowAshCompensationOne = this.TMBI515xDhT;
        this._receiverCard.ConstData.CapabilityParam.GradualTransitionOptimizationH = this.TGclkExtendCycleNum;
        this._receiverCard.ConstData.CapabilityParam.GradualTransitionOptimizationL = this.TGclkExTendSequece;
    }

    private void SaveDclkFreq()
    {
        if (this.DclkClock == null || this._receiverCard == null)
        {
            return;
        }

        // Stores the divisor Key, not the displayed frequency, e.g. 10 for "12.50 MHz".
        this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle = (uint)this.DclkClock.Key;
    }

    private void SaveDclkPhase()
    {
        if (this._receiverCard == null)
        {
            return;
        }

        this._receiverCard.ConstData.CapabilityParam.DclkPhase = (uint)this.DclkPhase;
    }

    private void SaveDclkHighRatio()
    {
        if (this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        // 写入到寄存器集合
        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.DclkDuty, RGBType.BLUE, (uint)this.DclkDuty);
        // The high time is the unit cycle scaled by the duty and truncated: unit cycle 10 and 50
        // percent give 5.
        this._receiverCard.ConstData.CapabilityParam.DclkHigh = (uint)(this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle * this.DclkDuty / 100.0f);
    }

    private void SaveNTimesRefreshFun()
    {
        if (this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.NTimesRefreshFun, RGBType.BLUE, (uint)(this.NTimesRefreshFun - 1));
    }

    private void SaveGrayDepth()
    {
        if (this._receiverCard == null || this.Registers == null || this.GrayDepth == null)
        {
            return;
        }

        // Key 0 stores 14 bits and any other Key stores 13 bits, while the register receives the
        // raw Key on all colour channels.
        this._receiverCard.ConstData.CapabilityParam.GrayDepth = this.GrayDepth.Key == 0 ? (uint)14 : 13;
        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.GrayDepth, RGBType.All, (uint)this.GrayDepth.Key);
    }

    private void SaveRefershMult()
    {
        if (this._receiverCard == null || this.Registers == null || this.RefershMult1 == null)
        {
            return;
        }

        // The register receives the Key, 0 or 1, rather than the displayed multiplier.
        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.RefershMult, RGBType.All, (uint)this.RefershMult1.Key);
    }

    public void SaveGclkFreq()
    {
        if (this.GclkFreq == null || this._receiverCard == null)
        {
            return;
        }

        this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)this.GclkFreq.Key;
    }

    public void SaveGclkPhase()
    {
        if (this._receiverCard == null)
        {
            return;
        }

        // Written without checking it against the phase list; InitGclkPhaseItemList and
        // UpdateGclkPhase are where the phase is clamped.
        this._receiverCard.ConstData.CapabilityParam.GclkPhase = (uint)this.GclkPhase;
    }

    private void SaveGclkDuty()
    {
        if (this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        // 寄存器
        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.GclkDuty, RGBType.BLUE, (uint)this.GclkDuty);
        // 参数保存
        byte duty = Convert.ToByte(this.GclkDuty * this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle / 100);
        // Integer scaling truncates, then the count is capped below the unit cycle: 50 percent of
        // 10 gives 5, while 100 percent gives 10, which is capped to 9.
        duty = (byte)Math.Min(duty, this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle - 1);
        this._receiverCard.ConstData.CapabilityParam.GclkHigh = duty;
    }

    private void SaveGclkMutiplier()
    {
        if (this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        // The bool is stored as 1 or 0 on all colour channels.
        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.GclkMultiplier, RGBType.All, this.GclkMutiplier ? (uint)1 : 0);
    }

    private void SaveTMBI515xDhT()
    {
        if (this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.TMBI515xDhT, RGBType.BLUE, this.TMBI515xDhT);
        this._receiverCard.ConstData.CapabilityParam.LowAshCompensationOne = this.TMBI515xDhT;
    }

    private void SaveTGclkExTendSequece()
    {
        if (this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.TGclkExTendSequece, RGBType.BLUE, this.TGclkExTendSequece);
        this._receiverCard.ConstData.CapabilityParam.GradualTransitionOptimizationL = this.TGclkExTendSequece;
    }

    private void SaveTGclkExtendCycleNum()
    {
        if (this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        RegisterAddressHelper.SaveRegisterAndRecValue(this._receiverCard, this.Registers, RegisterAddressMap.TGclkExtendCycleNum, RGBType.BLUE, this.TGclkExtendCycleNum);
        this._receiverCard.ConstData.CapabilityParam.GradualTransitionOptimizationH = this.TGclkExtendCycleNum;
    }

    public override void RegisterUpdateCapability(float vsfreq = -1)
    {
        // Runs only when module construction info exists and vsfreq equals the model's FixedValue;
        // with no FrequencyModel the comparison is false, so nothing happens.
        if (this._receiverCard.ConstData.CabinetConstructionInfo != null && this._receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos != null && vsfreq == this.FrequencyModel?.FixedValue)
        {
            // 屏卡接口类型发生改变(UI类型不变的情况)，由于寄存器是通用的进行同步
            var chips = this._receiverCard.ChipList?[this._receiverCard.SelectChipModelIndex] as IChipCommon;
            // Registers are resynced only when the card's selected chip has the same ModeName as
            // the chip given to Init.
            if (chips != null && this.Chip is IChipCommon chip && chips.ModeName == chip.ModeName)
            {
                this.SyncRegisterData();
                this.UpdateCapability();
            }
        }
    }

    /// <summary>
    /// The index and bit arguments are ignored; the base call always uses index 0 and bits 12 down
    /// to 8.
    /// </summary>
    public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
    {
        // 从12bit到8bit

        base.SetScanCountToRegister(registers, 0, 12, 8);
    }

    /// <summary>
    /// Finds this instance's position in the current chip's CardParam and returns the
    /// FrequencyDefaults entry at the same position, or null when it is not found or that list is
    /// shorter.
    /// </summary>
    public override AddFrequencyModel GetFrequencyModel()
    {
        Chip_MBI5253_ND chip = (Chip_MBI5253_ND)ConstValue.NowSelectChipCommon;
        int pos = chip.CardParam.IndexOf(this);
        if (pos < 0 || pos >= chip.FrequencyDefaults.Count)
        {
            return null;
        }

        return chip.FrequencyDefaults[pos];
    }

    /// <summary>
    /// The frame frequency starts at 60 and is replaced by the model's FixedValue, then by vsfreq
    /// unless vsfreq is -1. Nothing runs without a chip, a card and registers.
    /// </summary>
    public override void UpdateCapability(float vsfreq = -1)
    {
        float frequency = 60;

        if (this.Chip == null || this._receiverCard == null || this.Registers == null)
        {
            return;
        }

        // 原先的计算方法
        if (this.FrequencyModel != null)
        {
            frequency = this.FrequencyModel.FixedValue;
        }

        if (vsfreq != -1)
        {
            frequency = vsfreq;
        }

        // The calculator updates the card's derived parameters, which the lines below read.
        this._caculator.UpdateCapability<ModuleChipType>(this._receiverCard, frequency, false);

        try
        {
            // The product is truncated to an int: 12 refreshes per frame at 60 gives 720, and at
            // 59.94 gives 719.
            this.RefreshRate = (int)(this._receiverCard.ConstData.CapabilityParam.RefNumPerVs * frequency);
            // The gate reads the singleton's value while the displayed value is scaled from
            // _receiverCard's, e.g. 0.8734 becomes 87.34.
            if (this._receiverConstData.CapabilityParam.BrightEfficiency > 0)
            {
                // 这里的亮度效率需要赋值到UI
                this.BrightEfficiency = decimal.Parse((this._receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100).ToString("f2"));
            }
        }
        catch (DivideByZeroException ex)
        {
            // Only a DivideByZeroException is caught; it is logged as fatal and the remaining
            // steps still run.
            LogHelper. WriteLog(new MsgInfo { Caption = "计算参数错误", Content = "Function = UpdateCapability, Exception=" + ex.StackTrace, ErrLevel = ErrLevel.Fatal });
        }

        // Passes the two property names to the base class so the 18-bit gray depth can follow the
        // current GrayDepth.
        this.UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");

        this.SetControlStatus();
    }

    /// <summary>
    /// 控件的颜色处理
    /// </summary>
    public override void SetControlStatus()
    {
        //  当前未在发送
        if (!CommonConstValue.Instance.IsSending)
        {
            // Error highlighting is refreshed only when no send is in progress.
            this.SetControlRed();
        }
    }

    public void SetControlRed()
    {
        // The three controls are looked up by name in the basic parameter group; if any is
        // missing, or a needed value is null, nothing is marked.
        var comboBoxDclkHds = ExpandHelper.FindFrequencyControl("DclkClock", FreqyencyGroupEnum.BasicParam) as NovaComboBox;
        var comboBoxGclk = ExpandHelper.FindFrequencyControl("GclkFreq", FreqyencyGroupEnum.BasicParam) as NovaComboBox;
        var textBlockBrightEfficiencyList = ExpandHelper.FindFrequencyControl("BrightEfficiency", FreqyencyGroupEnum.BasicParam) as NovaTextBlock;
        if (this.GclkFreq == null || this.DclkClock == null || comboBoxDclkHds == null || comboBoxGclk == null || textBlockBrightEfficiencyList == null || this._receiverCard == null || this.FrequencyModel == null)
        {
            return;
        }

        var dclkFreqValue = 125 / (float)this.GclkFreq.Key;
        var gclkFreqValue = 125 / (float)this.DclkClock.Key;
        // The ratio reduces to DclkClock.Key divided by GclkFreq.Key: DCLK Key 4 with GCLK Key 32
        // gives 0.125, which is below 0.2, so the GCLK box is marked.
        var comboBoxGclkIsRed = dclkFreqValue / gclkFreqValue < 0.2;
        // Also marked when the total GCLK unit count per scan is below the GCLK count the scan
        // needs.
        var TotalGclkUintCountPerScanErr = this._receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan < this._receiverCard.ConstData.CapabilityParam.GclkCountPerScan;
        comboBoxGclk.IsError = comboBoxGclkIsRed || TotalGclkUintCountPerScanErr;

        double data = this._caculator.GetDclkFreMin(this._receiverCard, this.FrequencyModel.FixedValue);
        // The DCLK box is marked when its frequency, 125 divided by the Key, is below the
        // calculator's minimum for the model's fixed frequency.
        comboBoxDclkHds.IsError = 125 / (float)this.DclkClock.Key < data;

        // The efficiency is shown as a percentage, so a value above 100 is marked.
        textBlockBrightEfficiencyList.IsError = this.BrightEfficiency > 100;
    }

    public static bool IsItemSourceNullOrEmpty<T>(ObservableCollection<T> itemSource)
    {
        // True for a null collection or a count of zero, which are the cases where the setters
        // rebuild their lists.
        return itemSource == null || !(itemSource.Count > 0);
    }
}
