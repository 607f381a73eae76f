/*
 * Connects one driver chip's register list and receiver-card capability parameters to the bindable
 * properties of a frequency-capability editor. It reads register values into the UI (gray-depth
 * multiplier, part count per refresh, P, M, driven DCLK edge mode and the visual-refresh-rate
 * selection) and writes user edits back through register helpers. `Init` stores the registers,
 * chip and frequency model, builds the option lists on the first call, pulls register values into
 * the UI and then calls `UpdateCapability`. `UpdateCapability` runs the calculator to get
 * `RefNumMax`, derives the refresh-rate options and the selected RefNum count, and stores that
 * count in the calculator and the register. Two flags coordinate this:
 * `_suppressRefreshRateCallback` stops programmatic `RefreshRate` writes from being written back,
 * and `_uiParamSyncedFromRegister` blocks saving the visual-rate fields until the registers have
 * been read once.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Chip_XM18160G_Pro.SupportFrequency2_1;
using Chip_XM18160G_Pro.Utils;
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Controls;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using GalaSoft.MvvmLight;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using LangStrResource;


#endregion

namespace Chip_XM18160G_Pro.SupportFrequency
{
    /// <summary>
    /// XM18160G
    /// </summary>
    [ChipChild("Chip_XM18160G_Pro.ViewModel.UC_XM18160G_Extend")]
    public class Chip_XM18160G_Capability : Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// Shift 单位数最小值（包含 4 行）。
        /// </summary>
        public const byte ShiftUnitMin = 4;

        /// <summary>
        /// Shift 单位数最大值（包含 64 行）。
        /// </summary>
        public const byte ShiftUnitMax = 64;

        #region 【配置字段】
        /// <summary>
        /// Options for `PartNumPerRef`. Keys 0 to 5 carry the multipliers 1 to 32, and key 6 (value
        /// 255) marks the custom mode, in which `CustomRefreshRate` is written directly.
        /// </summary>
        private ObservableCollection<KeyAndValue> _partNumPerRef_ItemSourse;

        /// <summary>
        /// Two options, single edge and double edge. Each key equals the value written to the
        /// `DriverDclkMode` register.
        /// </summary>
        private ObservableCollection<KeyAndValue> _drivedDclkMode_ItemSourse;

        /// <summary>
        /// Options with keys 0 to 4 carrying the multipliers 1, 2, 4, 8 and 16. Register reads
        /// match on `Value`, while selections and language refreshes match on `Key`.
        /// </summary>
        private ObservableCollection<KeyAndValue> _grayDepthMultiplier_ItemSourse;

        /// <summary>
        /// Refresh rates in Hz, one entry for each RefNum count from 1 to `RefNumMax`, each
        /// computed as count × field rate.
        /// </summary>
        private ObservableCollection<int> _refreshRate_ItemSourse;

        /// <summary>
        /// Refresh rate at the largest RefNum count, `RefNumMax` × field rate rounded. For example,
        /// 4 × 60 gives 240. It is shown instead of the dropdown while the visual selection is
        /// unchecked.
        /// </summary>
        private int _maxVisualRefreshRate;

        /// <summary>
        /// Set while `RefreshRate` is assigned from registers or from a calculation, so the
        /// override setter does not call `ApplySelectedRefreshRate` and write back a value it has
        /// just read.
        /// </summary>
        private bool _suppressRefreshRateCallback;

        /// <summary>
        /// False from the start of `Init` until `UpdateReceiverCardToUIParam` completes. While it
        /// is false, `SaveVisualRefreshRateFields` does nothing, so a save cannot overwrite the
        /// visual-rate registers with values that were never loaded.
        /// </summary>
        private bool _uiParamSyncedFromRegister;

        /// <summary>
        /// 用户选择的可视刷新率数量最小值。
        /// </summary>
        private const int RefreshRateMinCount = 1;

        /// <summary>
        /// Holds 1 when checked and 0 otherwise. It mirrors the `VisualRefreshRateSelect` register,
        /// which is read back through `IsVisualRefreshRateSelectChecked`.
        /// </summary>
        private int _visualRefreshRateSelect;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Chip_XM18160G_Capability()
        {
            _chip = null;
            // This calculator instance produces `RefNumMax`, the GCLK frequency and the validation
            // limits used throughout this class.
            _caculator = new Chip_XM18160G_Caculator();
            // Captured once, at construction. `SyncLinkedCapabilityUi` tests this reference for
            // null but reads its values through `_receiverCard`.
            _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
            // Removing the handler before adding it leaves exactly one subscription for this
            // instance. `ClearReferences` removes it again.
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
            Common.Params.ConstValue.SwitchLanguage += UpdateLanguage;
        }

        /// <summary>
        /// The chip option passed to `Init`. `UpdateCapability` returns early while it is null, and
        /// `RegisterUpdateCapability` compares its `ModeName` with the card's selected chip.
        /// </summary>
        object _chip;

        private readonly Chip_XM18160G_Caculator _caculator;

        private readonly ReceiverCardConstData _receiverConstData;

        private int _grayDepth;
        public int GrayDepth
        {
            get { return this._grayDepth; }
            set
            {
                this._grayDepth = value;
                RaisePropertyChanged("GrayDepth");
            }
        }
        private int _grayDepth18Bit;
        /// <summary>
        /// Detaches this instance: it clears the chip, so `UpdateCapability` then returns
        /// immediately, and it unsubscribes from the static language event.
        /// </summary>
        public void ClearReferences()
        {
            _chip = null;
            FrequencyModel = null;
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
        }

        public int GrayDepth18Bit
        {
            get => _grayDepth18Bit;
            set
            {
                // Raises a change only when the value actually differs. The `GrayDepth` setter
                // above, by contrast, raises on every assignment.
                if (_grayDepth18Bit == value)
                    return;
                _grayDepth18Bit = value;
                RaisePropertyChanged(nameof(GrayDepth18Bit));
            }
        }

        private decimal _brightEfficiencyXm;

        public decimal BrightEfficiency
        {
            get => _brightEfficiencyXm;
            set
            {
                // Rounds to two decimals through the formatted string, so 87.456 is stored as
                // 87.46. There is no equality check, so every assignment also raises
                // `CapParamChangeComplete`.
                _brightEfficiencyXm = (decimal)float.Parse(value.ToString("f2"));
                RaisePropertyChanged(nameof(BrightEfficiency));
                CapParamChangeComplete(ReceiverParamEnum.BrightEfficiency, MessengerToken.UpdateCapabilityParam);
            }
        }

        public ObservableCollection<KeyAndValue> PartNumPerRef_ItemSourse
        {
            get => _partNumPerRef_ItemSourse;
            set
            {
                _partNumPerRef_ItemSourse = value;
                RaisePropertyChanged("PartNumPerRef_ItemSourse");
            }
        }

        public ObservableCollection<KeyAndValue> DrivedDclkMode_ItemSourse
        {
            get => _drivedDclkMode_ItemSourse;
            set
            {
                _drivedDclkMode_ItemSourse = value;
                RaisePropertyChanged(nameof(DrivedDclkMode_ItemSourse));
            }
        }

        public ObservableCollection<KeyAndValue> GrayDepthMultiplier_ItemSourse
        {
            get => _grayDepthMultiplier_ItemSourse;
            set
            {
                _grayDepthMultiplier_ItemSourse = value;
                RaisePropertyChanged("GrayDepthMultiplier_ItemSourse");
            }
        }

        /// <summary>
        /// 指定场频下的最大可视帧率档位（刷新率下拉上限）
        /// </summary>
        public ObservableCollection<int> RefreshRate_ItemSourse
        {
            get => _refreshRate_ItemSourse;
            set
            {
                _refreshRate_ItemSourse = value;
                RaisePropertyChanged(nameof(RefreshRate_ItemSourse));
            }
        }

        public int MaxVisualRefreshRate
        {
            get => _maxVisualRefreshRate;
            set
            {
                _maxVisualRefreshRate = value;
                RaisePropertyChanged(nameof(MaxVisualRefreshRate));
            }
        }

        public override int RefreshRate
        {
            get => base.RefreshRate;
            set
            {
                // Assigning the same value does nothing. In particular, it does not write to any
                // register.
                if (value == base.RefreshRate) return;
                base.RefreshRate = value;
                // Programmatic assignments made under suppression stop here, after the base value
                // and its notification are updated.
                if (_suppressRefreshRateCallback)
                    return;
                // A user choice is converted to a RefNum count and stored in the calculator and
                // the register.
                ApplySelectedRefreshRate(value);
            }
        }

        /// <summary>
        /// 可视帧率选择（复选框勾选值）
        /// </summary>
        public int VisualRefreshRateSelect
        {
            get => _visualRefreshRateSelect;
            set
            {
                if (_visualRefreshRateSelect == value) return;
                _visualRefreshRateSelect = value;
                // The register is saved before `UpdateCapability` because that method reads the
                // checked state back from the register, not from this field.
                SaveVisualRefreshRateSelect();
                UpdateCapability();
                RaisePropertyChanged(nameof(VisualRefreshRateSelect));
            }
        }
        #endregion

        #region 【配置参数】

        private int _customRefreshRate;

        private KeyAndValue _drivedDclkMode;

        private KeyAndValue _dclkClock;

        private string _gclkFreq;

        private int _p;

        private int _m;

        private KeyAndValue _grayDepthMultiplier;

        private KeyAndValue _partNumPerRef;

        #endregion

        #region 【配置参数-位置】

        /// <summary>
        /// Row 1
        /// </summary>
        /// <returns></returns>
        public override int Line1Col4Empty { get; set; }


        /// <summary>
        /// Row 1
        /// </summary>
        public override KeyAndValue DclkClock
        {
            get => _dclkClock;
            set
            {
                // The assignment is ignored when the value or its list is missing, so the current
                // selection is kept.
                if (value == null || DclkClock_ItemSourse == null)
                    return;
                // Rebuilds an empty DCLK list first, so the key lookup below has entries to
                // search.
                if (IsItemSourceNullOrEmpty(DclkClock_ItemSourse))
                {
                    InitDclkItemList();
                }
                // Stores the list's own instance that has the same key, so the combo box's
                // selection matches. The stored value is null if no entry has that key.
                _dclkClock = DclkClock_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                RaisePropertyChanged("DclkClock");
                // The frequency is saved before the phase list is rebuilt and the capability is
                // recalculated, because both depend on the saved DCLK value.
                SaveDclkFreq();
                InitDclkPhaseItemList();
                UpdateCapability();
                CapParamChangeComplete(ReceiverParamEnum.DclkUnitCycle, MessengerToken.UpdateCapabilityParam);
            }
        }


        /// <summary>
        /// Row 2
        /// </summary>
        /// <returns></returns>
        public string GclkFreq
        {
            get => _gclkFreq;
            set
            {
                _gclkFreq = value;
                RaisePropertyChanged("GclkFreq");
                // Assigned by `UpdateCapability` after each calculation. `SaveGclk` then copies
                // the DCLK unit cycle and the parsed target GCLK into the capability parameters.
                SaveGclk();
                if (!CommonConstValue.Instance.IsSending) SetControlEnable();
            }
        }

        /// <summary>
        /// Row 3
        /// </summary>
        /// <returns></returns>
        public int P
        {
            get => _p;
            set
            {
                // The equality check matters because `UpdatePUI` assigns through this setter. An
                // unchanged register value therefore triggers no save and no recalculation.
                if (_p == value) return;
                _p = value;
                RaisePropertyChanged("P");
                SaveP();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Row 4
        /// </summary>
        public int M
        {
            get => _m;
            set
            {
                if (_m == value) return;
                _m = value;
                RaisePropertyChanged("M");
                SaveM();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Row 3
        /// </summary>
        /// <returns></returns>
        public int Line3Col4Empty { get; set; }


        /// <summary>
        /// Row 5
        /// </summary>
        /// <returns></returns>
        public KeyAndValue DrivedDclkMode
        {
            get => _drivedDclkMode;
            set
            {
                if (value == null || (DrivedDclkMode_ItemSourse == null))
                    return;
                // Selects the list entry whose key matches. That key is the value
                // `SaveDrivedDclkMode` writes to the register.
                _drivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                RaisePropertyChanged(nameof(DrivedDclkMode));
                SaveDrivedDclkMode();
                UpdateCapability();
                // Sends the DCLK-mode-specific token rather than the generic capability token used
                // by the other parameters.
                CapParamChangeComplete(ReceiverParamEnum.DriverDclkMode, MessengerToken.UpdateDriverDclkMode);
            }
        }

        /// <summary>
        /// Row 6
        /// </summary>
        public KeyAndValue GrayDepthMultiplier
        {
            get => _grayDepthMultiplier;
            set
            {
                if (value == null || GrayDepthMultiplier_ItemSourse == null)
                    return;
                _grayDepthMultiplier =
                    GrayDepthMultiplier_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                RaisePropertyChanged("GrayDepthMultiplier");
                SaveGrayDepthMultiplier();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Row 6
        /// </summary>
        public KeyAndValue PartNumPerRef
        {
            get => _partNumPerRef;
            set
            {
                if (value == null || PartNumPerRef_ItemSourse == null)
                    return;
                // Selects by key from the list. The save that follows chooses between the preset
                // path and the custom path (key 6).
                _partNumPerRef = _partNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                RaisePropertyChanged("PartNumPerRef");
                SavePartNumPerRef();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Row 6
        /// </summary>
        public int CustomRefreshRate
        {
            get => _customRefreshRate;
            set
            {
                // Skips unchanged values. In preset mode, `SavePartNumPerRef` updates the field
                // directly and raises its notification without passing through this setter.
                if (_customRefreshRate == value) return;
                _customRefreshRate = value;
                RaisePropertyChanged("CustomRefreshRate");
                SaveCustomRefreshRate();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Row 3
        /// </summary>
        /// <returns></returns>
        public int Line4Col3Empty { get; set; }


        /// <summary>
        /// Row 3
        /// </summary>
        /// <returns></returns>
        public int Line4Col4Empty { get; set; }

        #endregion

        #region 【函数】

        private void InitGrayDepthMultiplierList()
        {
            // The list is replaced with a new collection each time. `UpdateLanguage` relies on
            // this and reselects the entry by key afterwards.
            GrayDepthMultiplier_ItemSourse = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue() { Key = 0, Value = 1, DispalyName = "1" },
                new KeyAndValue() { Key = 1, Value = 2, DispalyName = "2" },
                new KeyAndValue() { Key = 2, Value = 4, DispalyName = "4" },
                new KeyAndValue() { Key = 3, Value = 8, DispalyName = "8" },
                new KeyAndValue() { Key = 4, Value = 16, DispalyName = "16" },
            };
        }

        private void InitPartNumPerRefList()
        {
            // Key 6 is the custom entry. Its value of 255 is not a multiplier, so
            // `UpdatePartNumPerRef` reaches it only through the explicit `Key == 6` lookup.
            PartNumPerRef_ItemSourse = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue() { Key = 0, Value = 1, DispalyName = "1" },
                new KeyAndValue() { Key = 1, Value = 2, DispalyName = "2" },
                new KeyAndValue() { Key = 2, Value = 4, DispalyName = "4" },
                new KeyAndValue() { Key = 3, Value = 8, DispalyName = "8" },
                new KeyAndValue() { Key = 4, Value = 16, DispalyName = "16" },
                new KeyAndValue() { Key = 5, Value = 32, DispalyName = "32" },
                new KeyAndValue()
                    { Key = 6, Value = 255, DispalyName = ModeBase.GetLangStrEx("自定义", "chip_Custom") },
            };
        }

        private void InitDrivedDclkModeList()
        {
            DrivedDclkMode_ItemSourse = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue()
                    { Key = 0, Value = 0, DispalyName = ModeBase.GetLangStrEx("单沿", "chip_SingleEdge") },
                new KeyAndValue()
                    { Key = 1, Value = 1, DispalyName = ModeBase.GetLangStrEx("双沿", "chip_DoubleEdge") },
            };
        }

        private void UpdateGrayDepthMultiplier()
        {
            // A register count that is not larger than the multiplier's address means that
            // register is absent, so the current selection is kept.
            if (_receiverCard == null || Registers == null ||
                Registers.Count <= RegisterMapper.GrayDepthMultiplier.Address ||
                IsItemSourceNullOrEmpty(GrayDepthMultiplier_ItemSourse))
            {
                return;
            }

            // The raw register value is matched against each option's `Value`. A value that
            // matches no option, such as 3, falls back to the first entry (×1).
            int multiplier = ChipHelper.ReadGrayDepthMultiplierFromRegisters(Registers);
            _grayDepthMultiplier = GrayDepthMultiplier_ItemSourse.FirstOrDefault(x =>
                Convert.ToInt32(x.Value) == multiplier) ?? GrayDepthMultiplier_ItemSourse.FirstOrDefault();
            RaisePropertyChanged("GrayDepthMultiplier");
        }

        private void SaveGrayDepthMultiplier()
        {
            if (_receiverCard == null || Registers == null ||
                Registers.Count <= RegisterMapper.GrayDepthMultiplier.Address ||
                GrayDepthMultiplier == null)
            {
                return;
            }

            ChipHelper.SaveGrayDepthMultiplier(_receiverCard, Registers,
                Convert.ToInt32(GrayDepthMultiplier.Value));
        }

        private void UpdatePartNumPerRef()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                IsItemSourceNullOrEmpty(PartNumPerRef_ItemSourse))
            {
                return;
            }

            // The line GCLK count is converted to the reg10 form. If that form corresponds to a
            // preset multiplier, the preset is selected; otherwise the custom entry (key 6) is
            // chosen.
            int currentRef = ChipHelper.ReadLineGclkFromRegisters(Registers);
            int currentReg = ChipHelper.UiToReg10(currentRef);
            int multiplier;
            if (ChipHelper.TryGetMultiplierByReg10(currentReg, out multiplier))
            {
                _partNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x =>
                                     Convert.ToInt32(x.Value) == multiplier) ??
                                 PartNumPerRef_ItemSourse.FirstOrDefault();
            }
            else
            {
                _partNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == 6) ??
                                 PartNumPerRef_ItemSourse.FirstOrDefault();
            }

            // The raw line GCLK value is always kept as the custom count, even when a preset
            // matched. Backing fields are written here so that loading triggers no save and no
            // recalculation.
            _customRefreshRate = currentRef;
            RaisePropertyChanged("PartNumPerRef");
            RaisePropertyChanged(nameof(CustomRefreshRate));
        }

        private void UpdatePUI()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0) return;
            // Clamps the register value into 1–31, so 0 becomes 1 and 40 becomes 31. Because it
            // assigns through the `P` setter, a changed value is saved back and the capability is
            // recalculated.
            P = Math.Min(
                Math.Max(RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GclkP, default(RGBType)), 1),
                31);
        }

        private void UpdateMUI()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0) return;
            // Clamps the register value into 1–127 before assigning through the `M` setter, which
            // saves the value and recalculates only when it changes.
            M = Math.Min(
                Math.Max(
                    RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GclkM, default(RGBType)), 1),
                127);
        }

        private void UpdateDrivedDclkMode()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                DrivedDclkMode_ItemSourse == null) return;
            // The register value is used directly as the list key. An unknown value falls back to
            // the first entry, single edge.
            int modeValue = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.DriverDclkMode, RGBType.Base);
            _drivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == modeValue) ??
                              DrivedDclkMode_ItemSourse.FirstOrDefault();
            RaisePropertyChanged(nameof(DrivedDclkMode));
        }

        /// <summary>
        /// 从寄存器加载可视刷新率复选框状态
        /// </summary>
        private void UpdateVisualRefreshRateSelect()
        {
            if (Registers == null || Registers.Count <= RegisterMapper.VisualRefreshRateSelect.Address) return;
            // Only a register value of exactly 1 counts as checked. Any other value loads as 0.
            _visualRefreshRateSelect = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.VisualRefreshRateSelect, RGBType.Base) == 1 ? 1 : 0;
            RaisePropertyChanged("VisualRefreshRateSelect");
        }

        private bool IsVisualRefreshRateSelectChecked()
        {
            // A missing register reads as unchecked. In that case the maximum visual refresh rate
            // is shown and no RefNum count is applied.
            if (Registers == null || Registers.Count <= RegisterMapper.VisualRefreshRateSelect.Address) return false;
            return RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.VisualRefreshRateSelect, RGBType.Base) == 1;
        }

        /// <summary>
        /// 从寄存器读取已选 RefNum。
        /// </summary>
        private void UpdateSelectedRefNumCount()
        {
            // The stored count matters only while the selection is checked. Otherwise
            // `UpdateCapability` always uses `RefNumMax`.
            if (!IsVisualRefreshRateSelectChecked())
                return;

            int selectedCount = ReadStoredSelectedRefNumCount();
            int refNumMax = _caculator != null ? _caculator.RefNumMax : 0;
            // A `RefNumMax` below 1, or a stored count the mapper rejects, leaves `RefreshRate`
            // unchanged.
            if (refNumMax < 1 || !RegisterMapper.IsValidSelectedRefNum(selectedCount, refNumMax))
                return;

            float fieldRate = FrequencyModel != null ? FrequencyModel.FixedValue : 0f;
            // Returns when there is no frequency model or its rate is not positive, because no
            // refresh rate can be derived.
            if (fieldRate <= 0f)
                return;

            // Under suppression, the loaded count is shown (count × field rate) without being
            // written back. The finally block resets the flag even if the setter throws.
            _suppressRefreshRateCallback = true;
            try
            {
                RefreshRate = ToRefreshRateHz(selectedCount, fieldRate);
            }
            finally
            {
                _suppressRefreshRateCallback = false;
            }
        }

        private void SavePartNumPerRef()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                PartNumPerRef == null)
            {
                return;
            }

            // Preset path: the multiplier goes into `SubFields`, and the preset's line GCLK count
            // goes into the register.
            if (PartNumPerRef.Key != 6)
            {
                int preset = Convert.ToInt32(PartNumPerRef.Value);
                int inferredRef = ChipHelper.GetPresetLineGclk(preset);
                _receiverCard.ConstData.CapabilityParam.SubFields = (uint)preset;
                ChipHelper.SaveLineGclkReg10(_receiverCard, Registers, inferredRef);
                // Updates the displayed custom count to the preset's value through the field, so
                // the `CustomRefreshRate` setter does not save it again.
                if (_customRefreshRate != inferredRef)
                {
                    _customRefreshRate = inferredRef;
                    RaisePropertyChanged(nameof(CustomRefreshRate));
                }
                return;
            }

            // Custom path (key 6): the user's count is written to the register unchanged.
            ChipHelper.SaveLineGclkReg10(_receiverCard, Registers, CustomRefreshRate);
        }

        private void SaveCustomRefreshRate()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                PartNumPerRef == null)
            {
                return;
            }

            // Only custom mode writes the user's count. In preset mode, `SavePartNumPerRef` owns
            // this register.
            if (PartNumPerRef.Key == 6)
            {
                ChipHelper.SaveLineGclkReg10(_receiverCard, Registers, CustomRefreshRate);
            }
        }

        public void SaveGclk()
        {
            if (_receiverCard == null || DclkClock == null || _gclkFreq == null) return;
            // The DCLK option's key is stored as the GCLK unit cycle.
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)DclkClock.Key;
            // Strips the unit suffix before parsing, so "12.5MHz" becomes 12.5. If parsing fails,
            // `TargetGclk` keeps its previous value.
            string freq = _gclkFreq.Replace("MHz", "");
            if (Single.TryParse(freq, out float result))
                _receiverCard.ConstData.CapabilityParam.TargetGclk = result;
        }

        private void SaveP()
        {
            if (Registers != null)
                RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GclkP, RGBType.R,
                    (uint)_p);
        }

        private void SaveM()
        {
            if (Registers != null && Registers.Count > 0)
                RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GclkM, RGBType.R,
                    (uint)_m);
        }

        private void SaveDrivedDclkMode()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                DrivedDclkMode == null)
            {
                return;
            }

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers,
                RegisterMapper.DriverDclkMode, RGBType.Base, (uint)DrivedDclkMode.Key);
        }

        /// <summary>
        /// 保存已选 RefNum。
        /// </summary>
        private void SaveSelectedRefNumCount(int? selectedCount = null)
        {
            if (_receiverCard == null || Registers == null ||
                Registers.Count <= RegisterMapper.SelectedRefNumCount.Address)
            {
                return;
            }

            // With no argument, the stored count is read back and rewritten. The count is clamped
            // into 0–255 before `RegisterMapper` encodes it.
            int count = selectedCount ?? ReadStoredSelectedRefNumCount();
            if (count < 0)
                count = 0;
            if (count > 255)
                count = 255;

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers,
                RegisterMapper.SelectedRefNumCount, RGBType.R,
                (uint)RegisterMapper.RefNumCountToRegister(count));
        }

        private int ReadStoredSelectedRefNumCount()
        {
            if (Registers == null || Registers.Count <= RegisterMapper.SelectedRefNumCount.Address)
                return 0;
            // A missing register reads as 0. The mapper then decodes the raw value into a count.
            return RegisterMapper.RegisterToRefNumCount(
                RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.SelectedRefNumCount, default(RGBType)));
        }

        /// <summary>
        /// 保存可视帧率选择
        /// </summary>
        private void SaveVisualRefreshRateSelect()
        {
            if (_receiverCard == null || Registers == null ||
                Registers.Count <= RegisterMapper.VisualRefreshRateSelect.Address)
            {
                return;
            }

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers,
                RegisterMapper.VisualRefreshRateSelect, RGBType.Base,
                (uint)(_visualRefreshRateSelect == 1 ? 1 : 0));
        }

        private void SaveVisualRefreshRateFields()
        {
            // Nothing is written until the registers have been loaded into the UI at least once.
            if (!_uiParamSyncedFromRegister)
                return;
            SaveVisualRefreshRateSelect();
            // Checked: the current `RefreshRate` is converted back into a RefNum count and saved.
            // Unchecked: the count is reset to `RefNumMax`, with a minimum of 1.
            if (IsVisualRefreshRateSelectChecked())
            {
                ApplySelectedRefreshRate(RefreshRate);
            }
            else
            {
                SaveSelectedRefNumCount(Math.Max(_caculator.RefNumMax, 1));
            }
        }
        #endregion

        /// <summary>
        /// 初始化函数
        /// </summary>
        /// <param name="chipTemp">驱动芯片选项</param>
        /// <param name="regs">对应当前驱动芯片的寄存器集合</param>
        /// <param name="frequencyModel">默认场频配置</param>
        /// <param name="isFirst">是否初始化</param>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel,
            bool isFirst = true)
        {
            // The flag is cleared before anything else, so saves triggered by setters during
            // loading cannot write the visual-rate fields.
            _uiParamSyncedFromRegister = false;
            Registers = regs;
            _chip = chipTemp;
            FrequencyModel = frequencyModel;
            // Option lists are built only on the first initialization. Later calls keep the
            // existing lists and selections.
            if (isFirst)
            {
                InitDclkItemList();
                InitDclkPhaseItemList();
                InitGrayDepthMultiplierList();
                InitPartNumPerRefList();
                InitDrivedDclkModeList();
            }

            // Register values must be in the UI before the recalculation, because
            // `UpdateCapability` reads the checked state and the stored count from those
            // registers.
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        /// <summary>
        /// 设置扫描数到寄存器值
        /// </summary>
        /// <param name="registers"></param>
        /// <param name="index"></param>
        /// <param name="startBit"></param>
        /// <param name="endBit"></param>
        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5,
            byte endBit = 0)
        {
            if (registers == null || registers.Count < 1)
                return;
            // The scan count comes from the cabinet's module scan type, narrowed to a byte.
            byte scanCountToRegister = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType;

            WriteRegisterHelper.SaveRegister(_receiverCard, registers, RGBType.R, 0x08, 5, 0, scanCountToRegister);
        }

        public override void RegisterUpdateCapability(float vsfreq = -1)
        {
            // Runs only when `vsfreq` equals this instance's field rate, and never while sending
            // or while chip parameters are being calculated.
            if (_receiverCard.ConstData.CabinetConstructionInfo == null ||
                _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null || vsfreq != FrequencyModel.FixedValue ||
                CommonConstValue.Instance.IsSending || CommonConstValue.Instance.IsCaculateChipParam)
                return;

            if (_receiverCard.ChipList == null ||
                _receiverCard.SelectChipModelIndex < 0 || _receiverCard.SelectChipModelIndex >=
                _receiverCard.ChipList.Count)
            {
                return;
            }

            // Continues only when the card's selected chip and this instance's chip have the same
            // `ModeName`.
            if (((List<object>)(_receiverCard.ChipList))?[_receiverCard.SelectChipModelIndex] is not IChipCommon chip1 ||
                _chip is not IChipCommon chip2 || chip1.ModeName != chip2.ModeName)
            {
                return;
            }

            // The register data is synced first, then the visual selection and the stored count
            // are reloaded, and only then is the capability recalculated.
            SyncRegisterData();
            UpdateVisualRefreshRateSelect();
            UpdateSelectedRefNumCount();
            UpdateCapability();
        }

        public override AddFrequencyModel GetFrequencyModel()
        {
            // This instance's position in the chip's `CardParam` list selects the matching default
            // frequency. The result is null when the instance is absent or the index is out of
            // range.
            var chipTemp = (Chip_XM18160G)ChipCommon.ConstValue.NowSelectChipCommon;
            int index = chipTemp.CardParam.IndexOf(this);
            if (index < 0 || index >= chipTemp.FrequencyDefaults.Count)
            {
                return null;
            }

            return chipTemp.FrequencyDefaults[index];
        }


        public override void SaveUIParamToReceiverCard()
        {
            if (_receiverCard == null) return;
            // The register data is synced before the base save and the individual field saves.
            SyncRegisterData();
            base.SaveUIParamToReceiverCard();
            SaveP();
            SaveM();
            SaveGclk();
            SaveGrayDepthMultiplier();
            // The part count is saved before the custom count, so the preset or custom mode is
            // known when `SaveCustomRefreshRate` checks the key.
            SavePartNumPerRef();
            SaveCustomRefreshRate();
            SaveDrivedDclkMode();
            // The visual-rate fields are saved last and are skipped until
            // `_uiParamSyncedFromRegister` is set.
            SaveVisualRefreshRateFields();
        }

        public override void UpdateReceiverCardToUIParam()
        {
            // Each `Update` step writes a backing field or a guarded setter. `P` and `M` go
            // through their setters and may save and recalculate when clamping changes them.
            UpdateGrayDepthMultiplier();
            UpdatePartNumPerRef();
            UpdatePUI();
            UpdateMUI();
            UpdateDrivedDclkMode();
            UpdateVisualRefreshRateSelect();
            UpdateSelectedRefNumCount();
            base.UpdateReceiverCardToUIParam();
            // Set last, so the visual-rate saves are enabled only after every register value has
            // been loaded.
            _uiParamSyncedFromRegister = true;
        }

        /// <summary>
        /// receiverParam发生改变重新计算控制器的参数范围。
        /// </summary>
        /// <param name="vsfreq"></param>
        public override void UpdateCapability(float vsfreq = -1.0f)
        {
            // Defaults to 60 Hz when there is neither a frequency model nor an explicit rate.
            float vsFreq = 60f;
            if (_chip == null || _receiverCard == null || Registers == null)
                return;

            SyncRegisterData();

            if (FrequencyModel != null)
            {
                vsFreq = FrequencyModel.FixedValue;
            }

            // An explicit `vsfreq` overrides the model's fixed rate. -1 is the default that means
            // no override.
            if (vsfreq != -1)
            {
                vsFreq = vsfreq;
            }

            _caculator.UpdateCapability<ModuleChipType>(_receiverCard, vsFreq, false);

            try
            {
                var refNumMax = _caculator.RefNumMax;
                // For example, `RefNumMax` 4 at 60 Hz gives a maximum of 240, and the dropdown
                // then lists 60, 120, 180 and 240.
                MaxVisualRefreshRate = ToRefreshRateHz(refNumMax, vsFreq);
                BuildRefreshRateItemSource(vsFreq, refNumMax);

                // The count is shown under suppression and then applied to the calculator and the
                // register, so all three hold the same value.
                var selectedRefNumCount = ResolveSelectedRefNumCount(refNumMax);
                _suppressRefreshRateCallback = true;
                try
                {
                    RefreshRate = ToRefreshRateHz(selectedRefNumCount, vsFreq);
                }
                finally
                {
                    _suppressRefreshRateCallback = false;
                }

                _caculator.ApplySelectedRefNum(selectedRefNumCount);
                SaveSelectedRefNumCount(selectedRefNumCount);

                if (DclkClock != null && DclkClock.Value != null)
                {
                    // Derives the GCLK frequency from 125 divided by the DCLK unit cycle; for
                    // example, a cycle of 5 gives 25. Assigning `GclkFreq` also saves it into the
                    // capability parameters.
                    GclkFreq = _caculator.GetGclkFreq(_receiverCard, 125f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                }

                SyncLinkedCapabilityUi();
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "Chip_XM18160G_Capability.UpdateCapability",
                    Content = e.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }

            UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");
            SetControlStatus();
        }

        public override void SetControlStatus()
        {
            // Visibility is updated every time. Error highlighting and enable states change only
            // when no send is in progress.
            SyncVisualRefreshRateControlVisibility();
            if (!CommonConstValue.Instance.IsSending)
            {
                SetControlRed();
                SetControlEnable();
            }
        }

        /// <summary>
        /// 按 RefNum 档位（1~最大值）生成刷新率下拉列表；实际帧速=档位×场频。
        /// </summary>
        private void BuildRefreshRateItemSource(float fieldRate, int refNumMax)
        {
            // `refNumMax` is raised to at least 1. A non-positive field rate produces an empty
            // list; otherwise the list has at least one entry.
            int maxCount = Math.Max(refNumMax, 1);
            var items = new ObservableCollection<int>();
            if (fieldRate <= 0f)
            {
                RefreshRate_ItemSourse = items;
                return;
            }

            for (int partNumPerRef = RefreshRateMinCount; partNumPerRef <= maxCount; partNumPerRef++)
            {
                items.Add(ToRefreshRateHz(partNumPerRef, fieldRate));
            }

            RefreshRate_ItemSourse = items;
        }

        private int ResolveSelectedRefNumCount(int refNumMax)
        {
            int minCount = Math.Max(refNumMax, 1);
            // Unchecked: the maximum count is used, raised to at least 1, so a `RefNumMax` of 0
            // yields 1.
            if (!IsVisualRefreshRateSelectChecked())
                return ClampRefNumCount(refNumMax, refNumMax);

            int selectedCount = ReadStoredSelectedRefNumCount();
            // A stored count the mapper rejects falls back to `RefNumMax`, or to 1 when
            // `RefNumMax` is below 1.
            if (!RegisterMapper.IsValidSelectedRefNum(selectedCount, refNumMax))
            {
                selectedCount = refNumMax >= 1 ? refNumMax : minCount;
            }

            return ClampRefNumCount(selectedCount, refNumMax);
        }

        /// <summary>
        /// 未勾选可视帧率选择时显示最大可视帧率；勾选时显示刷新率下拉。
        /// </summary>
        private void SyncVisualRefreshRateControlVisibility()
        {
            // The controls are looked up by bound property name. A control that is not found is
            // skipped.
            Control maxRate = ExpandHelper.FindFrequencyControl("MaxVisualRefreshRate",
                FreqyencyGroupEnum.CapabilityGroup);
            Control refreshRate = ExpandHelper.FindFrequencyControl("RefreshRate",
                FreqyencyGroupEnum.CapabilityGroup);

            // Exactly one of the two controls is visible: the dropdown when the selection is
            // checked, the maximum value otherwise.
            if (IsVisualRefreshRateSelectChecked())
            {
                if (maxRate != null)
                    maxRate.Visibility = Visibility.Collapsed;
                if (refreshRate != null)
                    refreshRate.Visibility = Visibility.Visible;
            }
            else
            {
                if (maxRate != null)
                    maxRate.Visibility = Visibility.Visible;
                if (refreshRate != null)
                    refreshRate.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clamps into [1, max(`refNumMax`, 1)]. For example, (0, 5) gives 1, (9, 5) gives 5 and
        /// (3, 0) gives 1.
        /// </summary>
        private static int ClampRefNumCount(int count, int refNumMax)
        {
            int upperBound = Math.Max(refNumMax, 1);
            if (count < RefreshRateMinCount)
                count = RefreshRateMinCount;
            if (count > upperBound)
                count = upperBound;
            return count;
        }

        /// <summary>
        /// 刷新率（Hz）= RefNum × 场频
        /// </summary>
        private static int ToRefreshRateHz(int refNumCount, float fieldRate)
        {
            if (fieldRate <= 0f)
                return 0;
            // The result is rounded to whole Hz. For example, 3 × 59.94 = 179.82 becomes 180.
            return (int)Math.Round(refNumCount * fieldRate);
        }

        private static int ToRefNumCount(int refreshRateHz, float fieldRate)
        {
            if (fieldRate <= 0f)
                return 0;
            // The inverse conversion: 180 / 59.94 ≈ 3.003 gives 3. `Math.Round` rounds exact
            // midpoints to the even integer.
            return (int)Math.Round(refreshRateHz / fieldRate);
        }

        private void ApplySelectedRefreshRate(int refreshRateHz)
        {
            // Does nothing without capability parameters or while the visual selection is
            // unchecked.
            if (_receiverCard?.ConstData?.CapabilityParam == null || !IsVisualRefreshRateSelectChecked())
                return;

            // Falls back to 60 Hz when the model is missing or its rate is not positive.
            float fieldRate = FrequencyModel != null ? FrequencyModel.FixedValue : 60f;
            if (fieldRate <= 0f)
                fieldRate = 60f;

            // For example, choosing 250 Hz at 60 Hz gives 4.17, which rounds to 4. That count is
            // then clamped to 1..`RefNumMax` before the calculator and the register receive it.
            int refNumCount = ClampRefNumCount(ToRefNumCount(refreshRateHz, fieldRate), _caculator.RefNumMax);
            _caculator.ApplySelectedRefNum(refNumCount);
            SaveSelectedRefNumCount(refNumCount);
            // The linked gray depth and brightness are refreshed, and the control states are
            // recomputed for the new count.
            SyncLinkedCapabilityUi();
            SetControlStatus();
        }

        private void SyncLinkedCapabilityUi()
        {
            if (_receiverConstData?.CapabilityParam == null)
                return;

            // Copies the gray depth that the calculator produced for the current selection.
            GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;
            // Brightness is shown as a percentage and only when it is positive. For example,
            // 0.8734 shows as 87.34. Assigning it also raises `CapParamChangeComplete`.
            if (_receiverConstData.CapabilityParam.BrightEfficiency > 0f)
            {
                BrightEfficiency =
                    decimal.Parse((_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100).ToString("f2"));
            }
        }

        public override void SetControlRed()
        {
            if (_receiverCard == null) return;
            NovaComboBox dclkClock =
                ExpandHelper.FindFrequencyControl("DclkClock", FreqyencyGroupEnum.CapabilityGroup) as
                    NovaComboBox;
            // GCLK in MHz is 125 divided by the DCLK unit cycle.
            var gclkFreq = 125f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            if (dclkClock != null && DclkClock != null && FrequencyModel != null)
            {
                var dclkFreMin = _caculator.GetDclkFreMin(_receiverCard, FrequencyModel.FixedValue);
                // The DCLK field is marked as an error when its MHz value (125 divided by the key)
                // is below the calculator's minimum for the field rate, or when GCLK is below 4.
                dclkClock.IsError = 125f / DclkClock.Key < dclkFreMin || gclkFreq < 4;
            }
            if (DclkClock != null && DclkClock.Key > 0 && _caculator != null)
            {
                // For example, a key of 5 gives 25 MHz. `P` is then validated alone, and `M` is
                // validated together with `P`.
                var dclkMhz = 125f / DclkClock.Key;
                var pControl = ExpandHelper.FindFrequencyControl("P", FreqyencyGroupEnum.CapabilityGroup) as NovaNumberField;
                if (pControl != null)
                {
                    pControl.IsError = !_caculator.IsValidGclkP(dclkMhz, P);
                }

                var nControl = ExpandHelper.FindFrequencyControl("M", FreqyencyGroupEnum.CapabilityGroup) as NovaNumberField;
                if (nControl != null)
                {
                    nControl.IsError = !_caculator.IsValidGclkN(dclkMhz, P, M);
                }
            }

            if (ExpandHelper.FindFrequencyControl("BrightEfficiency", FreqyencyGroupEnum.CapabilityGroup) is NovaTextBlock
                brightEfficiency)
            {
                // The brightness display is marked as an error outside 0–100.
                brightEfficiency.IsError = BrightEfficiency < 0 || BrightEfficiency > 100;
            }
        }

        public override void SetControlEnable()
        {
            if (_receiverCard == null) return;
            if (ExpandHelper.FindFrequencyControl("LineStartTime", FreqyencyGroupEnum.CapabilityGroup) is
                NovaNumberField minField)
            {
                // The maximum line start time is the blank time in DCLK cycles, rounded up. For
                // example, 101 / 10 gives 11.
                var maxValue = (int)Math.Ceiling((double)_receiverCard.ConstData.DecodeParamCBB.BlankTime /
                                                 _receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                NovaNumFiledControlOperation.SetControlMaxValue(minField, maxValue);
            }

            if (ExpandHelper.FindFrequencyControl("CustomRefreshRate", FreqyencyGroupEnum.CapabilityGroup) is
                    not NovaNumberField rowCountField ||
                PartNumPerRef == null)
            {
                return;
            }

            // The custom count field is editable only while the custom entry (key 6) is selected.
            bool isCustom = PartNumPerRef.Key == 6;
            NovaNumFiledControlOperation.SetControlEnableValue(rowCountField, isCustom);
        }

        public override void UpdateLanguage()
        {
            // Each list is rebuilt with new localized names, and the previous selection is
            // restored by key from the new list.
            if (_grayDepthMultiplier != null && GrayDepthMultiplier_ItemSourse != null)
            {
                InitGrayDepthMultiplierList();
                _grayDepthMultiplier = GrayDepthMultiplier_ItemSourse.FirstOrDefault(x => x.Key == _grayDepthMultiplier.Key);
                RaisePropertyChanged("GrayDepthMultiplier");
            }

            // When there is no part-count selection or list, the method returns here, so the DCLK
            // mode list is not rebuilt either.
            if (_partNumPerRef == null || PartNumPerRef_ItemSourse == null) return;
            InitPartNumPerRefList();
            _partNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == _partNumPerRef.Key);
            RaisePropertyChanged("PartNumPerRef");
            if (_drivedDclkMode != null && DrivedDclkMode_ItemSourse != null)
            {
                InitDrivedDclkModeList();
                // Reselects the DCLK mode by key, so the selection is an instance from the freshly
                // built list.
                _drivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == _drivedDclkMode.Key);
                RaisePropertyChanged("DrivedDclkMode");
            }
        }
    }
}
