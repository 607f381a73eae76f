/*
 * Backs the refresh and frequency settings panel for one chip type. It exposes bound properties
 * for DCLK frequency, phase and duty, the PLLM/PLLN multipliers, single or double edge drive, high
 * and low gray options and data-write time. Each setter writes its value into the receiver card's
 * capability parameters or chip register groups, mirrors the same bits into the Registers list
 * when one was given, and then calls UpdateCapability. Init builds the dropdown lists, reads the
 * card back into the UI and recomputes. UpdateCapability runs the chip calculator, derives gray
 * depth, refresh rate and brightness efficiency, and flags out-of-range controls through
 * CheckData.
 */
using Chip_C8485_Pro.ExtendProperties;
using Chip_C8485_Pro.SupportFrequency2_1;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using LangStrResource;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using Common.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Chip_C8485_Pro.SupportFrequency
{
    /// <summary>
    /// The attribute names a companion type by its full name string.
    /// </summary>
    [ChipChild("Chip_C8485_Pro.ExtendProperties.UC_C8485_Extend")]
    public class Chip_C8485_Capability : Chip_CapabilityBase
    {
        /// <summary>
        /// Subscribes UpdateLanguage to the static language-switch event. Removing the same
        /// instance's delegate before adding it means this instance's handler is attached only
        /// once.
        /// </summary>
        public Chip_C8485_Capability()
        {
            Common.Params.ConstValue.SwitchLanguage -= new Action(this.UpdateLanguage);
            Common.Params.ConstValue.SwitchLanguage += new Action(this.UpdateLanguage);
        }

        /// <summary>
        /// Drops the card, chip and model references and detaches from the static event, which
        /// would otherwise keep this instance reachable. After this, most Save and Update helpers
        /// return early because receiverCard is null.
        /// </summary>
        public void ClearReferences()
        {
            this.receiverCard = null;
            this.Chip = null;
            this.FrequencyModel = null;
            Common.Params.ConstValue.SwitchLanguage -= new Action(this.UpdateLanguage);
        }

        #region 公共属性

        /// <summary>
        /// Supplies FixedValue, the vertical-sync frequency that UpdateCapability uses. When it is
        /// null, 60 is used.
        /// </summary>
        public AddFrequencyModel FrequencyModel { get; set; }

        /// <summary>
        /// Register list handed to Init. When it is non-empty, bits written to the card's register
        /// groups are also written here at the same index. This class reads or writes indices 0, 1,
        /// 4 and 5.
        /// </summary>
        public List<Register> Registers { get; set; }

        /// <summary>
        /// Set by Init and Update. While it is null, UpdateCapability calculates with 60 instead of
        /// the model or argument frequency.
        /// </summary>
        private Chip_C8485 Chip = null; 
        /// <summary>
        /// Read from the shared instance once, when this object is built. ClearReferences sets it
        /// to null, and nothing in this class assigns it again.
        /// </summary>
        private ReceiverCard receiverCard = Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance;  //receiverCard对象是在插件Init的时候赋值的 因此可以直接调用CommonConstValue中的属性

        #endregion

        #region SupportFrequency2.0

        /// <summary>
        /// Computed in UpdateCapability as refreshes per VS times the VS frequency, e.g. 12 × 60 =
        /// 720. The setter raises a change notification even when the value is unchanged.
        /// </summary>
        private int _refreshRate = 720;
        /// <summary>
        /// 刷新率
        /// </summary>
        public int RefreshRate
        {
            get
            {
                return _refreshRate;
            }

            set
            {
                _refreshRate = value;
                this.RaisePropertyChanged("RefreshRate");
            }
        }

        /// <summary>
        /// Holds the final depth after UpdateCapability applies the high and low gray adjustments.
        /// CheckData flags values above 14.
        /// </summary>
        private int _grayDepth = 14;
        /// <summary>
        /// 灰阶深度
        /// </summary>
        public int GrayDepth
        {
            get
            {
                return _grayDepth;
            }
            set
            {
                if (_grayDepth == value)
                    return;
                _grayDepth = value;
                this.RaisePropertyChanged("GrayDepth");
            }
        }

        /// <summary>
        /// This property's name is passed, together with GrayDepth, to UpdateGrayDepthWith18Bit at
        /// the end of UpdateCapability.
        /// </summary>
        private int _grayDepth18Bit;
        public int GrayDepth18Bit
        {
            get { return _grayDepth18Bit; }
            set { if (_grayDepth18Bit == value)return;_grayDepth18Bit = value;RaisePropertyChanged("GrayDepth18Bit");} 
        }

        private decimal _brightEfficiency = 0M;
        /// <summary>
        /// 亮效
        /// </summary>
        public Decimal BrightEfficiency
        {
            get
            {
                return _brightEfficiency;
            }

            set
            {
                // Rounds to two decimals through a text round trip: 87.456 becomes "87.46" and
                // then 87.46.
                _brightEfficiency = (decimal)Single.Parse(value.ToString("f2"));
                this.RaisePropertyChanged("BrightEfficiency");
            }
        }

        /// <summary>
        /// 89XX  控制器上第1行第4格为空
        /// </summary>
        public int Line1Col4Empty { get; set; }

        /// <summary>
        /// Built by InitDclkClockItemSourse. Each Key is a divider (DCLK unit cycle) and each Value
        /// is the frequency text in MHz.
        /// </summary>
        private ObservableCollection<KeyAndValue> _dclkClock_ItemSourse;
        /// <summary>
        /// DCLK频率下拉列表数据源
        /// </summary>
        public ObservableCollection<KeyAndValue> DclkClock_ItemSourse
        {
            get
            {
                return _dclkClock_ItemSourse;
            }
            set
            {
                _dclkClock_ItemSourse = value;
                this.RaisePropertyChanged("DclkClock_ItemSourse");
            }
        }

        private KeyAndValue _dclkClock;
        /// <summary>
        /// DCLK频率 Key=下拉单位周期 值=频率
        /// </summary>
        public KeyAndValue DclkClock
        {
            get
            {
                return _dclkClock;
            }

            set
            {
                // Ignored when the value is null or before the list exists. The stored item is
                // looked up by Key, so the selection is an instance from the current list, or null
                // when the key is not in it.
                if (value == null || DclkClock_ItemSourse == null)
                    return;
                _dclkClock = DclkClock_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                this.RaisePropertyChanged("DclkClock");

                // Order matters: SaveDclkClock first writes the new unit cycle to the card, and
                // UpdateGclkClock and the duty limits below read that cycle back.
                SaveDclkClock();
                UpdateGclkClock();

                Common.Controls.NovaNumberField nud = (Nova.SelnoTor.Plugins.ChipCommon.Helper.ExpandHelper.FindFrequencyControl("DclkDuty", FreqyencyGroupEnum.GroupRefresh) as Common.Controls.NovaNumberField);
                if (nud != null)
                {
                    // Duty limits in percent leave at least one unit cycle for each of the high
                    // and low parts. With a cycle of 8: max = 7 × 100 / 8 = 87 after truncation,
                    // min = 100 / 8 = 12.
                    NovaNumFiledControlOperation.SetControlMaxValue(nud, (decimal)((int)(((double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle - 1) * 100 / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle)));
                    NovaNumFiledControlOperation.SetControlMinValue(nud, (decimal)((int)(100 / (double)receiverCard.ConstData.CapabilityParam.DclkUnitCycle)));
                }
                UpdateCapability();
            }
        }

        /// <summary>
        /// 初始化Dclk频率下拉列表
        /// </summary>
        private void InitDclkClockItemSourse()
        {
            // Empties the old list first; the new list built below replaces the property value.
            if (DclkClock_ItemSourse != null)
            {
                DclkClock_ItemSourse.Clear();
            }

            const byte minDclkCountPerLine = 4;
            const byte maxDclkCountPerLine = 64;
            float itemDclk;
            string itemDclkStr;
            List<KeyAndValue> tempDclks = new List<KeyAndValue>();
            List<string> tempDclkStrs = new List<string>();

            // Walks dividers from 64 down to 4, so frequencies rise. Each entry is 125 MHz divided
            // by the divider, e.g. 125 / 5 = 25.0.
            for (int i = maxDclkCountPerLine; i >= minDclkCountPerLine; --i)
            {
                itemDclk = 125.0f / i;
                itemDclkStr = itemDclk.ToString("f1");

                // Large neighbouring dividers round to the same one-decimal text (125/64 and
                // 125/63 both give 2.0). Only the first, and so largest, divider for each shown
                // value is kept.
                if (!tempDclkStrs.Contains(itemDclkStr))
                {
                    tempDclks.Add(new KeyAndValue() { Key = i, Value = itemDclkStr, DispalyName = itemDclkStr + " MHz" });
                    tempDclkStrs.Add(itemDclkStr);
                }
            }

            // Assigning a new collection raises the change notification for bound dropdowns.
            DclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(tempDclks);
        }

        /// <summary>
        /// 根据接收卡刷新Dclk频率
        /// </summary>
        private void UpdateDclkClock()
        {
            // Selects the list entry whose divider equals the card's current unit cycle.
            if (receiverCard == null)
                return;

            // Assigning through the DclkClock setter also saves the cycle and phase back to the
            // card and recomputes capability.
            foreach (var item in DclkClock_ItemSourse)
            {
                if (item.Key == receiverCard.ConstData.CapabilityParam.DclkUnitCycle)
                {
                    DclkClock = item;
                    this.RaisePropertyChanged("DclkClock");
                    break;
                }
            }

            // Falls back to the first entry, the largest divider, only when no selection exists at
            // all after the search.
            if (DclkClock == null)
            {
                DclkClock = DclkClock_ItemSourse[0];
                this.RaisePropertyChanged("DclkClock");
            }
        }

        /// <summary>
        /// 根据控制器刷新设置接收卡参数
        /// </summary>
        private void SaveDclkClock()
        {
            // Needs both a card and a selection. The phase list is rebuilt here because valid
            // phases run from 0 to cycle − 1.
            if (receiverCard == null || DclkClock == null)
                return;

            //先保存Dclk单位周期
            receiverCard.ConstData.CapabilityParam.DclkUnitCycle = (uint)DclkClock.Key;

            //保存相移
            InitDclkPhaseItemSourse();

            // Keeps the card's phase when it is still in the new list; otherwise the largest
            // listed phase is used.
            bool hadValue = false;
            for (int i = 0; i < _dclkPhase_ItemSourse.Count; ++i)
            {
                if (_dclkPhase_ItemSourse[i] == receiverCard.ConstData.CapabilityParam.DclkPhase)//如果接收卡上相移参数大于最大值，则直接取最大值
                {
                    DclkPhase = _dclkPhase_ItemSourse[i];
                    this.RaisePropertyChanged("DclkPhase");
                    hadValue = true;
                    break;
                }
            }

            if (hadValue == false)
            {
                // Writes the backing field rather than the setter, so this clamp does not run
                // SaveDclkPhase and another capability recompute. The line after stores the phase
                // on the card.
                _dclkPhase = _dclkPhase_ItemSourse[_dclkPhase_ItemSourse.Count - 1];
                this.RaisePropertyChanged("DclkPhase");
            }
            receiverCard.ConstData.CapabilityParam.DclkPhase = (uint)DclkPhase;
        }

        /// <summary>
        /// Phase offset in DCLK unit cycles. The allowed values come from DclkPhase_ItemSourse.
        /// </summary>
        private int _dclkPhase = 2;
        /// <summary>
        /// Dclk相移
        /// </summary>
        public int DclkPhase
        {
            get
            {
                return _dclkPhase;
            }

            set
            {
                // Unchanged values stop here, so re-selecting the same phase writes nothing.
                if (_dclkPhase == value)
                    return;
                _dclkPhase = value;
                this.RaisePropertyChanged("DclkPhase");

                SaveDclkPhase();
                UpdateCapability();
            }
        }

        private ObservableCollection<int> _dclkPhase_ItemSourse;
        /// <summary>
        /// Dclk相移下拉列表数据源
        /// </summary>
        public ObservableCollection<int> DclkPhase_ItemSourse
        {
            get
            {
                return _dclkPhase_ItemSourse;
            }
            set
            {
                _dclkPhase_ItemSourse = value;
                this.RaisePropertyChanged("DclkPhase_ItemSourse");
            }
        }

        /// <summary>
        /// 初始化相移下拉列表
        /// </summary>
        private void InitDclkPhaseItemSourse()
        {
            if (receiverCard == null)
                return;
            List<int> newItemSourse = new List<int>();
            // One entry per unit cycle: a cycle of 5 gives phases 0 to 4.
            for (int i = 0; i < receiverCard.ConstData.CapabilityParam.DclkUnitCycle; ++i)
            {
                newItemSourse.Add(i);
            }

            DclkPhase_ItemSourse = new ObservableCollection<int>(newItemSourse);
        }

        /// <summary>
        /// 根据接收卡刷新Dcl相移
        /// </summary>
        private void UpdateDclkPhase()
        {
            if (receiverCard == null)
                return;

            // Unlike SaveDclkClock, this goes through the setter, so a changed phase is saved back
            // and capability is recomputed.
            bool hadValue = false;
            for (int i = 0; i < _dclkPhase_ItemSourse.Count; ++i)
            {
                if (_dclkPhase_ItemSourse[i] == receiverCard.ConstData.CapabilityParam.DclkPhase)//如果接收卡上相移参数大于最大值，则直接取最大值
                {
                    DclkPhase = _dclkPhase_ItemSourse[i];
                    hadValue = true;
                    break;
                }
            }

            if (hadValue == false)
            {
                DclkPhase = _dclkPhase_ItemSourse[_dclkPhase_ItemSourse.Count - 1];
            }
        }

        /// <summary>
        /// 根据控制器刷新设置接收卡参数
        /// </summary>
        private void SaveDclkPhase()
        {
            if (receiverCard == null)
                return;

            receiverCard.ConstData.CapabilityParam.DclkPhase = (uint)DclkPhase;
        }

        /// <summary>
        /// Duty cycle in percent, limited by the DclkClock setter to the range that leaves one unit
        /// cycle high and one low.
        /// </summary>
        private int _dclkDuty = 50;
        /// <summary>
        /// Dclk占空比
        /// </summary>
        public int DclkDuty
        {
            get
            {
                return _dclkDuty;
            }

            set
            {
                if (_dclkDuty == value)
                    return;
                _dclkDuty = value;
                this.RaisePropertyChanged("DclkDuty");

                SaveDclkDuty();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 根据接收卡刷新Dclk占空比
        /// </summary>
        private void UpdateDclkDuty()
        {
            if (receiverCard == null)
                return;

            // Goes through the setter, so a differing value also recalculates the high-level
            // length and recomputes capability.
            DclkDuty = (int)receiverCard.ConstData.CapabilityParam.DclkHighRatio;
        }

        /// <summary>
        /// 根据控制器刷新设置接收卡参数
        /// </summary>
        private void SaveDclkDuty()
        {
            if (receiverCard == null)
                return;

            // Stores the percentage itself, then converts it into a high-level length in unit
            // cycles.
            receiverCard.ConstData.CapabilityParam.DclkHighRatio = (uint)DclkDuty;

            //保存Dclk低电平参数
            byte dclkHigh = Convert.ToByte(_dclkDuty * receiverCard.ConstData.CapabilityParam.DclkUnitCycle / 100);
            // High length = duty × cycle / 100 in integer math, capped at cycle − 1 so some low
            // time remains. For example, 50% of 8 gives 4, and 100% of 8 gives 8, which is capped
            // to 7.
            dclkHigh = (byte)Math.Min(dclkHigh, receiverCard.ConstData.CapabilityParam.DclkUnitCycle - 1);

            receiverCard.ConstData.CapabilityParam.DclkHigh = (uint)dclkHigh;
        }

        /// <summary>
        /// 89XX  控制器上第2行第4格为空
        /// </summary>
        public int Line2Col4Empty { get; set; }

        /// <summary>
        /// Derived from the DCLK frequency and PLLM/PLLN. It is never set from the UI.
        /// </summary>
        private decimal _gclkClock;
        /// <summary>
        /// 数据输出时钟
        /// </summary>
        public decimal GclkClock
        {
            get
            {
                return _gclkClock;
            }

            set
            {
                _gclkClock = value;
                this.RaisePropertyChanged("GclkClock");
            }
        }

        /// <summary>
        /// 更新Gclk频率
        /// </summary>
        private void UpdateGclkClock()
        {
            if (receiverCard == null)
                return;

            // DCLK = 125 / cycle MHz, and GCLK = DCLK × PLLM / PLLN, shown to one decimal.
            // Example: cycle 5 gives 25 MHz, and with PLLM 4 and PLLN 2 this gives 50.0 MHz.
            float dclkClock = 125.0f / receiverCard.ConstData.CapabilityParam.DclkUnitCycle;//Dclk频率
            GclkClock = decimal.Parse(((dclkClock * PLLM * 1.0f) / (PLLN * 1.0f)).ToString("f1"));

            // The GCLK unit cycle stored on the card is 125 divided by that frequency, truncated
            // to a byte: 125 / 50 = 2.5, stored as 2.
            receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (byte)(125.0f / (dclkClock * PLLM / PLLN));
        }

        private ObservableCollection<int> _PLLN_ItemSourse;
        /// <summary>
        /// PLLN下拉列表数据源
        /// </summary>
        public ObservableCollection<int> PLLN_ItemSourse
        {
            get
            {
                return _PLLN_ItemSourse;
            }
            set
            {
                _PLLN_ItemSourse = value;
                this.RaisePropertyChanged("PLLN_ItemSourse");
            }
        }

        /// <summary>
        /// 初始化PLLN下拉列表
        /// </summary>
        private void InitPLLNItemSourse()
        {
            List<int> newItemSourse = new List<int>();

            // PLLN choices are 1 to 4, matching the two register bits written by SavePLLN.
            for (int i = 1; i <= 4; ++i)
            {
                newItemSourse.Add(i);
            }

            PLLN_ItemSourse = new ObservableCollection<int>(newItemSourse);
        }

        private int _PLLN = 5;
        /// <summary>
        /// PLLN
        /// </summary>
        public int PLLN
        {
            get
            {
                return _PLLN;
            }

            set
            {
                // A change is saved to the registers before GCLK is recalculated, and capability
                // is recomputed last.
                if (_PLLN == value)
                    return;
                _PLLN = value;
                this.RaisePropertyChanged("PLLN");

                SavePLLN();
                UpdateGclkClock();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 根据控制器刷新设置接收卡参数
        /// </summary>
        private void SavePLLN()
        {
            // PLLN is stored minus one in bits 7..6 of register group 4, so values 1–4 become 0–3.
            SaveValueToreceiverCardAndRegisters(4, 7, 6, (byte)(PLLN - 1));
        }

        /// <summary>
        /// 根据接收卡刷新PLLN 
        /// </summary>
        private void UpdatePLLN()
        {
            if (receiverCard == null)
                return;
            foreach (var item in PLLN_ItemSourse)
            {
                // Reads the same two bits of the card's red register and adds one to match a list
                // entry.
                if (item == (UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 7, 6) + 1))
                {
                    PLLN = item;
                    this.RaisePropertyChanged("PLLN");
                    break;
                }
            }

            // Falls back to the first list entry only when PLLN is still 0 after the search.
            if (PLLN == 0)
            {
                PLLN = PLLN_ItemSourse[0];
                this.RaisePropertyChanged("PLLN");
            }
        }

        private ObservableCollection<int> _PLLM_ItemSourse;
        /// <summary>
        /// PLLM下拉列表数据源
        /// </summary>
        public ObservableCollection<int> PLLM_ItemSourse
        {
            get
            {
                return _PLLM_ItemSourse;
            }
            set
            {
                _PLLM_ItemSourse = value;
                this.RaisePropertyChanged("PLLM_ItemSourse");
            }
        }

        /// <summary>
        /// Starts at 0. UpdatePLLM replaces it with a value from 1 to 16.
        /// </summary>
        private int _PLLM = 0;
        /// <summary>
        /// PLLM
        /// </summary>
        public int PLLM
        {
            get
            {
                return _PLLM;
            }

            set
            {
                // Same order as PLLN: save the bits, recalculate GCLK, then recompute capability.
                if (_PLLM == value)
                    return;
                _PLLM = value;
                this.RaisePropertyChanged("PLLM");

                SavePLLM();
                UpdateGclkClock();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 初始化PLLM下拉列表
        /// </summary>
        private void InitPLLMItemSourse()
        {
            List<int> newItemSourse = new List<int>();

            // PLLM choices are 1 to 16, matching the four register bits.
            for (int i = 0; i < 16; ++i)
            {
                newItemSourse.Add(i + 1);
            }

            PLLM_ItemSourse = new ObservableCollection<int>(newItemSourse);
        }

        /// <summary>
        /// 根据接收卡刷新PLLM 
        /// </summary>
        private void UpdatePLLM()
        {
            if (receiverCard == null)
                return;
            foreach (var item in PLLM_ItemSourse)
            {
                // Bits 3..0 of register group 4 hold PLLM − 1.
                if (item == (UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 3, 0) + 1))
                {
                    PLLM = item;
                    this.RaisePropertyChanged("PLLM");
                    break;
                }
            }

            if (PLLM == 0)
            {
                PLLM = PLLM_ItemSourse[0];
                this.RaisePropertyChanged("PLLM");
            }
        }

        /// <summary>
        /// 根据控制器刷新设置接收卡参数
        /// </summary>
        private void SavePLLM()
        {
            // Stores PLLM minus one in bits 3..0 of group 4, so 1–16 become 0–15.
            SaveValueToreceiverCardAndRegisters(4, 3, 0, (byte)(PLLM - 1));
        }

        /// <summary>
        /// 89XX  控制器上第3行第4格为空
        /// </summary>
        public int Line3Col4Empty { get; set; }

        private ObservableCollection<KeyAndValue> drivedDclkMode_ItemSourse;
        /// <summary>
        /// 驱动模式下拉列表
        /// </summary>
        public ObservableCollection<KeyAndValue> DrivedDclkMode_ItemSourse
        {
            get
            {
                return drivedDclkMode_ItemSourse;
            }
            set
            {
                drivedDclkMode_ItemSourse = value;
                this.RaisePropertyChanged("DrivedDclkMode_ItemSourse");
            }
        }

        /// <summary>
        /// Drive edge mode. The Key is the register bit and the Value is the card-side mode code.
        /// </summary>
        private KeyAndValue drivedDclkMode;
        /// <summary>
        /// 驱动模式
        /// </summary>
        public KeyAndValue DrivedDclkMode
        {
            get
            {
                return drivedDclkMode;
            }
            set
            {
                // A null value or the same instance is ignored.
                if (drivedDclkMode == value || value == null)
                    return;
                if (DrivedDclkMode_ItemSourse == null)
                    return;
                // The selection is taken from the current list by Key, so an item from a rebuilt
                // list can still be matched.
                drivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == value.Key);

                // Re-selects the DCLK entry for the card's current cycle, which runs the DclkClock
                // setter's save, GCLK update and duty limits again. If no entry matches, that
                // setter receives null and ignores it.
                DclkClock = DclkClock_ItemSourse.FirstOrDefault(x => x.Key == receiverCard.ConstData.CapabilityParam.DclkUnitCycle);

                this.RaisePropertyChanged("DrivedDclkMode");

                SaveDrivedDclkModeList();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 切换语言的时候
        /// </summary>
        private void UpdateLanguage()
        {
            //反馈方式下拉，列表和小卡显示的不一致，需要做一次数据处理
            InitDrivedDclkModeList();
            // A language change rebuilds the list with new display names, and the selection is
            // re-picked by Key so it belongs to the new list. This writes the backing field, so no
            // register write happens. Nothing is re-picked while no drive mode is selected.
            if (drivedDclkMode != null)
                drivedDclkMode = drivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == drivedDclkMode.Key);
            RaisePropertyChanged("DrivedDclkMode");
        }

        private void InitDrivedDclkModeList()
        {
            // Key 0/1 is the register bit for single or double edge. Value 1/3 is the card-side
            // code. Display names come from the language resource, which is why UpdateLanguage
            // rebuilds this list.
            ObservableCollection<KeyAndValue> drivedDclkModeList = new ObservableCollection<KeyAndValue>()
            {
                //驱动模式
                //驱动模式下拉框中只保存单沿跟双沿两种.
                new KeyAndValue() { Key = 0, Value = 1, DispalyName = LangStrResource.ModeBase.GetLangStrEx("单沿", "chip_SingleEdge") },
                new KeyAndValue() { Key = 1, Value = 3, DispalyName = LangStrResource.ModeBase.GetLangStrEx("双沿", "chip_DoubleEdge") }
            };

            DrivedDclkMode_ItemSourse = new ObservableCollection<KeyAndValue>(drivedDclkModeList);
        }

        private void SaveDrivedDclkModeList()
        {
            if (receiverCard == null || DrivedDclkMode == null)
                return;

            receiverCard.Scanboard02Info.DriverDclkMode = (byte)(DrivedDclkMode.Key == 0 ? 1 : 3);//0:单沿 对应 1 1:双沿 对应 3

            // The Key goes into bit 5 of register group 1, on the card and in Registers.
            SaveValueToreceiverCardAndRegisters(
                1,
                5,
                5,
                (byte)DrivedDclkMode.Key
                );
        }

        /// <summary> 0 单沿  1 双沿 </summary>
        private void UpdateDriveDclkMode()
        {
            // Needs a non-empty register list, because the mode is read from bit 5 of
            // Registers[1].R and not from the card's groups.
            if (receiverCard == null || Registers == null || Registers.Count == 0)
                return;
            uint modeValue = UIntOperation.GetBitsValue(Registers[1].R, 5, 5);//0:单沿 对应 1 1:双沿 对应 3
            foreach (var item in DrivedDclkMode_ItemSourse)
            {
                if (item.Key == modeValue)
                {
                    // Goes through the setter, which saves the mode and re-selects DCLK.
                    DrivedDclkMode = item;
                    this.RaisePropertyChanged("DrivedDclkMode");
                    break;
                }
            }

            if (DrivedDclkMode == null)
            {
                DrivedDclkMode = DclkClock_ItemSourse[0];
                this.RaisePropertyChanged("DrivedDclkMode");
            }
        }
        
        /// <summary>
        /// High gray enable, 0 or 1. While it is 1, UpdateCapability adds one bit of gray depth.
        /// </summary>
        private int grayEnable;
        /// <summary>
        /// 高灰使能
        /// </summary>
        public int GrayEnable
        {
            get
            {
                return grayEnable;
            }
            set
            {
                if (grayEnable == value)
                    return;
                grayEnable = value;

                // The field is already updated when UpdateCapability runs. The enable bit in group
                // 5 is written after that.
                UpdateCapability();
                UpdateGrayEnable(grayEnable);

                this.RaisePropertyChanged("GrayEnable");
            }
        }

        private void UpdateGrayEnable(int enabledInt)
        {
            // Copies the GrayDepth property to the card, then sets bit 2 of group 5 to the enable
            // flag.
            receiverCard.ConstData.CapabilityParam.GrayDepth = (uint)GrayDepth;
            SaveValueToreceiverCardAndRegisters(5, 2, 2, (byte)enabledInt);
        }

        /// <summary>
        /// Low gray mode, 0 or 1. It takes effect in UpdateCapability only when the depth is above
        /// 11 bits.
        /// </summary>
        private int lowGrayOptime;
        /// <summary>
        /// 低灰刷新率
        /// </summary>
        public int LowGrayOptime
        {
            get
            {
                return lowGrayOptime;
            }
            set
            {
                if (lowGrayOptime == value)
                    return;
                lowGrayOptime = value;
                // The register bit is written before capability is recomputed.
                UpdateLowGrayOptime(lowGrayOptime);
                UpdateCapability();
                this.RaisePropertyChanged("LowGrayOptime");
            }
        }

        private void UpdateLowGrayOptime(int lowGrayOptime)
        {
            if (receiverCard == null)
                return;
            // Writes bit 3 of the VRed word of group 1 and of V in Registers[1]. Only this one
            // word is set, unlike SaveValueToreceiverCardAndRegisters, which writes red, green and
            // blue.
            receiverCard.ConstData.ChipRegisterGroups[1].VRed = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[1].VRed, 3, 3, (byte)lowGrayOptime);
            if (Registers != null && Registers.Count > 0)
            {
                Registers[1].V = UIntOperation.SetBitsValue(Registers[1].V, 3, 3, (byte)lowGrayOptime);
            }
        }

        /// <summary>
        /// Data-write time in GCLK counts. The register stores it minus one.
        /// </summary>
        private int _gclkNumTime = 32;
        /// <summary>
        /// 数据写入时间
        /// </summary>        
        public int GclkNumTime
        {
            get
            {
                return _gclkNumTime;
            }

            set
            {
                if (_gclkNumTime == value)
                    return;
                _gclkNumTime = value;
                this.RaisePropertyChanged("GclkNumTime");
                SaveLineGclkTime();
                UpdateCapability();
            }
        }

        private void SaveLineGclkTime()
        {
            // Stored minus one in bits 5..0 of group 0, so values 1–64 fit. For example, 32 is
            // written as 31.
            SaveValueToreceiverCardAndRegisters(
             index: 0,
             index1: 5,
             index2: 0,
             value: (byte)(_gclkNumTime - 1)
             );
        }

        /// <summary>
        /// Writes value into the bit range of the given register group, identically for red, green
        /// and blue, on the card and, when present, in Registers. Callers pass the higher bit
        /// first, e.g. (4, 7, 6) for PLLN.
        /// </summary>
        private void SaveValueToreceiverCardAndRegisters(int index, byte index1, byte index2, byte value)
        {
            if (receiverCard == null)
                return;

            receiverCard.ConstData.ChipRegisterGroups[index].Red = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[index].Red, index1, index2, value);
            receiverCard.ConstData.ChipRegisterGroups[index].Green = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[index].Green, index1, index2, value);
            receiverCard.ConstData.ChipRegisterGroups[index].Blue = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[index].Blue, index1, index2, value);

            if (Registers != null && Registers.Count > 0)
            {
                Registers[index].R = UIntOperation.SetBitsValue(Registers[index].R, index1, index2, value);
                Registers[index].G = UIntOperation.SetBitsValue(Registers[index].G, index1, index2, value);
                Registers[index].B = UIntOperation.SetBitsValue(Registers[index].B, index1, index2, value);
            }
        }
        #endregion

        public override void RegisterUpdateCapability(float vsfreq = -1.0f)
        {
            // Only prints a message. Capability work goes through UpdateCapability.
            Console.WriteLine("no support");
        }

        /// <summary>
        /// Finds bound controls by property name and sets their error flags. Each lookup may return
        /// null, so each flag is guarded.
        /// </summary>
        private void CheckData()
        {
            NovaTextBlock efficiencyNumberBox = ExpandHelper.FindFrequencyControl("BrightEfficiency", FreqyencyGroupEnum.GroupRefresh) as NovaTextBlock;
            NovaTextBlock refreshRateNumberBox = ExpandHelper.FindFrequencyControl("RefreshRate", FreqyencyGroupEnum.GroupRefresh) as NovaTextBlock;
            NovaTextBlock gclkClockNumberBox = ExpandHelper.FindFrequencyControl("GclkClock", FreqyencyGroupEnum.GroupRefresh) as NovaTextBlock;
            NovaTextBlock gclkNumTimeNumberBox = ExpandHelper.FindFrequencyControl("GclkNumTime", FreqyencyGroupEnum.GroupRefresh) as NovaTextBlock;
            NovaTextBlock Line2Col4Label = ExpandHelper.FindFrequencyControl("GclkClock", FreqyencyGroupEnum.GroupRefresh) as NovaTextBlock;


            #region 检查刷新率  

            // Refresh rate, GCLK and write-time fields are all flagged when the total GCLK units
            // per scan are fewer than the GCLK count per scan.
            if (refreshRateNumberBox != null)
                refreshRateNumberBox.IsError = _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan < _receiverCard.ConstData.CapabilityParam.GclkCountPerScan;
            if (gclkClockNumberBox != null)
                gclkClockNumberBox.IsError = _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan < _receiverCard.ConstData.CapabilityParam.GclkCountPerScan;
            if (gclkNumTimeNumberBox != null)
                gclkNumTimeNumberBox.IsError = _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan < _receiverCard.ConstData.CapabilityParam.GclkCountPerScan;
            // This label is flagged when GclkClock exceeds 200.
            if (Line2Col4Label != null)
                Line2Col4Label.IsError = GclkClock > new decimal(200);
            #endregion

            #region 检查亮效  
            if (efficiencyNumberBox != null)
            {
                // Brightness efficiency is a percentage and is flagged above 100.
                efficiencyNumberBox.IsError = BrightEfficiency > new decimal(100);
                this.RaisePropertyChanged("BrightEfficiency");
            }
            #endregion

            // Re-raises notifications so bound fields refresh along with their new error flags.
            this.RaisePropertyChanged("RefreshRate");
            this.RaisePropertyChanged("GclkClock");
            this.RaisePropertyChanged("GclkNumTime");
            this.RaisePropertyChanged("BrightEfficiency");
            var txtGrayDepth = ExpandHelper.FindFrequencyControl("GrayDepth", FreqyencyGroupEnum.GroupRefresh) as NovaTextBlock;
            // The gray depth check and unit text are skipped when that control is not found.
            if (txtGrayDepth == null)
                return;

            // Depth above 14 is an error, except exactly 15 with high gray enabled, which matches
            // the one extra bit UpdateCapability adds when grayEnable is 1.
            if (GrayDepth > 14)
            {
                txtGrayDepth.IsError = true;

                //检查特殊情况特殊处理
                if (grayEnable == 1 && GrayDepth == 15)
                {
                    txtGrayDepth.IsError = false;
                }
            }
            else
            {
                txtGrayDepth.IsError = false;
            }
            txtGrayDepth.DescWidth = new System.Windows.GridLength(100);
            // The unit text shows max gamma plus one, e.g. MaxGamma 16383 shows GammaMax:16384.
            txtGrayDepth.Unit = string.Format("Bit (GammaMax:{0})", receiverCard.ConstData.CapabilityParam.MaxGamma + 1);
        }

        /// <summary>
        /// With isFirst false, the existing dropdown lists are kept. The lists must exist before
        /// the Update steps, which search and index them.
        /// </summary>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Registers = regs;
            Chip = (Chip_C8485)chipTemp;
            FrequencyModel = frequencyModel;
            if (isFirst)
            {
                // The phase list is built from the card's current unit cycle. SaveDclkClock
                // rebuilds it whenever the cycle changes.
                InitDclkClockItemSourse();
                InitDclkPhaseItemSourse();
                InitDrivedDclkModeList();
                InitPLLNItemSourse();
                InitPLLMItemSourse();
            }
            // Reading the card first lets UpdateLanguage re-pick the drive mode by Key in the
            // freshly named list. Capability is recomputed last.
            UpdateReceiverCardToUIParam();
            UpdateLanguage();
            UpdateCapability();
        }

        public void Update(ReceiverCard receiver, AddFrequencyModel model)
        {
            // Takes the chip from the globally selected chip and stores the given model, then
            // re-reads the card and recomputes.
            Chip = (Chip_C8485)ChipCommon.ConstValue.NowSelectChipCommon;
            FrequencyModel = model;
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        public override void UpdateReceiverCardToUIParam()
        {
            // Order matters. Drive mode comes first, and its setter re-selects DCLK. Then come the
            // DCLK cycle, phase (its list is built by the DCLK save), duty, PLLM and PLLN, and
            // only then GCLK, which depends on the cycle and both multipliers.
            base.UpdateReceiverCardToUIParam();
            UpdateDriveDclkMode();
            UpdateDclkClock();
            UpdateDclkPhase();
            UpdateDclkDuty();
            UpdatePLLM();
            UpdatePLLN();
            UpdateGclkClock();
            // These go through the setters, so differing values are written back and capability is
            // recomputed. GclkNumTime adds one to the stored six bits.
            if (Registers != null && Registers.Count > 1)
            {
                GrayEnable = (int)UIntOperation.GetBitsValue(Registers[5].R, 2, 2);
                LowGrayOptime = (int)UIntOperation.GetBitsValue(Registers[1].V, 3, 3);
                GclkNumTime = (int)UIntOperation.GetBitsValue(Registers[0].R, 5, 0) + 1;
            }
        }

        public override void SaveUIParamToReceiverCard()
        {
            // Pushes the current selections back. Phase is written inside SaveDclkClock. High and
            // low gray are written only by their own setters.
            base.SaveUIParamToReceiverCard();
            SaveDclkClock();
            SaveDclkDuty();
            SavePLLM();
            SavePLLN();
            SaveLineGclkTime();
            SaveDrivedDclkModeList();
        }

        public AddFrequencyModel GetFrequencyModel()
        {
            // Finds this instance's position in the selected chip's CardParam list and returns the
            // FrequencyDefaults entry at the same position. Returns null when this instance is not
            // listed.
            Chip_C8485 chip = (Chip_C8485)ChipCommon.ConstValue.NowSelectChipCommon;
            int index = chip.CardParam.IndexOf(this);
            if (index < 0)
            {
                return null;
            }
            return chip.FrequencyDefaults[index];
        }

        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            if (registers == null || registers.Count < 1)
                return;
             // The scan count is stored minus one and split. The low six bits go into bits 11..6
             // of register 0, and the value shifted right by six goes into bit 2 of register 1.
             // For example, scan 32 gives 31, and bit 2 of register 1 gets 0.
             int v = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType - 1;
             WriteRegisterHelper.SaveRegister(_receiverCard, registers, RGBType.R, 0, 11, 6, (uint)v);
             WriteRegisterHelper.SaveRegister(_receiverCard, registers, RGBType.R, 1, 2, 2, (uint)(v >> 6));
        }
        public override void UpdateCapability(float vsfreq = -1.0f)
        {
            // Frequency precedence: the argument when it is positive, else the model's FixedValue,
            // else 60. It is forced to 60 for the calculator whenever no chip is set.
            float vsFreq = 60;
            if (FrequencyModel != null)
            {
                vsFreq = FrequencyModel.FixedValue;
            }
            if (receiverCard == null)
            {
                return;
            }

            if (vsfreq > 0)
            {
                vsFreq = vsfreq; 
            }

            // The calculator fills the card's capability parameters for the chosen frequency.
            // Everything below reads those results.
            Chip_C8485_Caculator calc = new Chip_C8485_Caculator();
            float capabilityFreq = Chip == null ? 60f : vsFreq;
            calc.UpdateCapability<ModuleChipType>(new object[]
            {
                receiverCard,
                capabilityFreq,
                false
            });
            // Starts from the calculator's gray depth. shift_num is how many bits that depth is
            // below 14.
            uint gray_depth = _receiverCard.ConstData.CapabilityParam.GrayDepth;
            uint shift_num = 14u - _receiverCard.ConstData.CapabilityParam.GrayDepth;
            var lowGray = ExpandHelper.FindFrequencyControl("LowGrayOptime", FreqyencyGroupEnum.GroupRefresh) as NovaCheckBox;
            if (lowGray != null)
            {
                // The low gray option is only offered when the calculated depth is above 11 bits.
                lowGray.IsEnabled = (gray_depth > 11u);
            }
            // High gray adds one bit. Low gray above 11 bits then gives one back and shifts one
            // more. Example: depth 13 with both options on goes to 14, then back to 13, and shift
            // goes from 1 to 2.
            if (grayEnable == 1)
            {
                gray_depth += 1u;
            }
            if (LowGrayOptime == 1 && gray_depth > 11u)
            {
                gray_depth -= 1u;
                shift_num += 1u;
            }
            _receiverCard.ConstData.CapabilityParam.GrayDepth = gray_depth;
            GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;
            // The shift is written into bits 1..0 of group 1.
            SaveValueToreceiverCardAndRegisters(1, 1, 0, (byte)shift_num);
            if (grayEnable == 1 || LowGrayOptime == 1)
            {
                // When either option is on, max gamma is 2^depth − 1 capped at 65535, e.g. depth
                // 14 gives 16383.
                _receiverCard.ConstData.CapabilityParam.MaxGamma = (uint)(Math.Pow(2.0, gray_depth) - 1.0) > 65535u ? 65535u : (uint)(Math.Pow(2.0, gray_depth) - 1.0);
            }
            // Example: 12 refreshes per VS at 60 Hz gives 720.
            RefreshRate = (int)((float)receiverCard.ConstData.CapabilityParam.RefNumPerVs * vsFreq);
            // The calculator's efficiency fraction is scaled to a percentage, e.g. 0.875 becomes
            // 87.5.
            BrightEfficiency = (decimal)(receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100f);
            CheckData();
            UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");

            // The base class receives the same frequency the calculator used.
            base.UpdateCapability(capabilityFreq);
        }

        public override void SetControlStatus()
        {
            // Only re-runs the error checks on the bound controls.
            CheckData();
        }
    }
}
