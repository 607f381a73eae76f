/*
 * Presents the HX8066 frequency settings as bindable properties and keeps them in step with the
 * register list and the receiver card. Init stores the registers, chip and frequency model, builds
 * the choice lists, loads register values into the properties through UpdateReceiverCardToUIParam,
 * and recomputes with UpdateCapability; until Init has run, UpdateCapability does nothing. The
 * DCLK divider selects which P/M/N table supplies the GCLK coefficient (R) list, and a custom item
 * at the end of that list lets the user edit P, M and N directly. The refresh rate is a whole
 * multiple of the field rate, and that multiple is stored as the scatter group count register. Two
 * flags, _suppressPmnUiCallbacks and _suppressRefreshRateCallback, let the code set properties
 * without setting off the save and recalculation that user edits cause.
 */
using Chip_HX8066_Pro.Utils;
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Controls;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Chip_HX8066_Pro.SupportFrequency2_1
{
    [ChipChild("Chip_HX8066_Pro.ViewModel.UC_HX8066_Extend")]
    public class Chip_HX8066_Capability : Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// Set by Init and cleared by ClearReferences; UpdateCapability returns while it is null,
        /// and RegisterUpdateCapability compares its ModeName with the chip selected on the card.
        /// </summary>
        object _chip;
        /// <summary>
        /// Chip calculator whose RefNumMax, ApplySelectedRefNum and GetBlankTime drive the refresh
        /// rate list, the stored scatter count and BlackFieldTime.
        /// </summary>
        private readonly Chip_HX8066_Caculator _caculator;
        private readonly ReceiverCardConstData _receiverConstData;
        /// <summary>
        /// Bounds on the DCLK list: InitDclkItemList turns them into divider limits, and
        /// SetControlRed uses the minimum as the lower error bound.
        /// </summary>
        private const float DclkFreqMinMhz = 2f;
        private const float DclkFreqMaxMhz = 31.3f;
        /// <summary>
        /// Used by GetCurrentDclkMhz when the card's DclkUnitCycle is 0; it equals the 125/20
        /// produced by the default divider 20.
        /// </summary>
        private const float DclkFreqDefaultMhz = 6.25f;
        /// <summary>
        /// R value GetDefaultPmnEntry looks for first; if the table has no entry within 0.001 of
        /// it, the first table entry is used.
        /// </summary>
        private const float DefaultGclkFreqCoefR = 5f;
        /// <summary>
        /// Key of the custom coefficient item; every check for custom mode compares against this
        /// key.
        /// </summary>
        private const int GclkFreqCoefCustomKey = 20;
        /// <summary>
        /// Value of the custom coefficient item, which SaveGclkFreqCoef also treats as custom;
        /// SaveScatterGroupCount uses it as its upper clamp.
        /// </summary>
        private const int GclkFreqCoefCustomValue = 255;
        /// <summary>
        /// While true, the setters of GclkFreqCoef, M, N and P only store and notify, with no
        /// register save and no UpdateCapability.
        /// </summary>
        private bool _suppressPmnUiCallbacks;

        public Chip_HX8066_Capability()
        {
            _chip = null;
            _caculator = new Chip_HX8066_Caculator();
            _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;

        
            // Defaults go into the backing fields so that no save or recalculation runs before
            // Init has supplied registers.
            _m = 2;
            _n = 1;
            _p = 10;
            _gclkNumLines = 4;

            // Removing before adding keeps UpdateLanguage subscribed at most once for this
            // instance; ClearReferences removes it again.
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
            Common.Params.ConstValue.SwitchLanguage += UpdateLanguage;
        }

        /// <summary>
        /// Drops the chip and frequency model and unsubscribes from the static language event, so
        /// that event no longer holds this instance.
        /// </summary>
        public void ClearReferences()
        {
            _chip = null;
            this.FrequencyModel = null;
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
        }

        /// <summary>
        /// Rebuilds the coefficient and part-number lists, then reselects the item whose key was
        /// selected before.
        /// </summary>
        public override void UpdateLanguage()
        {
            if (GclkFreqCoef != null && GclkFreqCoef_ItemSourse != null)
            {
                var key = GclkFreqCoef.Key;
                InitGclkFreqCoefList();
                if (GclkFreqCoef_ItemSourse != null)
                {
                    // The coefficient is set silently, so a language change writes no registers;
                    // if the old key has gone, the first item is taken.
                    SetGclkFreqCoefSilent(
                        GclkFreqCoef_ItemSourse.FirstOrDefault(x => x.Key == key) ??
                        GclkFreqCoef_ItemSourse.FirstOrDefault());
                }
            }

            if (PartNumPerRef != null && PartNumPerRef_ItemSourse != null)
            {
                var key = PartNumPerRef.Key;
                InitPartNumPerRefList();
                // This goes through the setter, which saves and recalculates; if the key is not
                // found, FirstOrDefault gives null, and the setter ignores it, so the previous
                // item stays selected.
                PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == key);
            }
        }
        private int _grayDepth;

        /// <summary>
        /// Filled from the card's calculated gray depth by SyncLinkedCapabilityUi; UpdateCapability
        /// passes this property's name, with GrayDepth18Bit, to UpdateGrayDepthWith18Bit.
        /// </summary>
        public int GrayDepth
        {
            get => _grayDepth;
            set => SetProperty(ref _grayDepth, value);
        }
        private int _grayDepth18Bit;

        public int GrayDepth18Bit
        {
            get => _grayDepth18Bit;
            set => SetProperty(ref this._grayDepth18Bit, value);
        }
        private int _line1Col4Empty;

        /// <summary>
        /// Plain field without change notification, unlike most properties here.
        /// </summary>
        public override int Line1Col4Empty
        {
            get => _line1Col4Empty;
            set => _line1Col4Empty = value;
        }


        private KeyAndValue _dclkClock;

        /// <summary>
        /// 时钟设置
        /// </summary>
        public override KeyAndValue DclkClock
        {
            get => this._dclkClock;
            // Only a key present in DclkClock_ItemSourse is accepted; a key that is not in the
            // list sets the selection to null.
            set
            {
                if (value == null || DclkClock_ItemSourse == null)
                {
                    return;
                }

                // An empty list is rebuilt before the lookup so that a key can still match.
                if (IsItemSourceNullOrEmpty(DclkClock_ItemSourse))
                {
                    InitDclkItemList();
                }

                // Read before the DCLK changes so that the coefficient list rebuilt for the new
                // DCLK can keep the same R when its table has it; in custom mode this is 0, and
                // nothing is rewritten.
                var preferR = GetSelectedR();
                _dclkClock =
                    DclkClock_ItemSourse.FirstOrDefault(x => value.Key == x.Key);

                RaisePropertyChanged(nameof(DclkClock));

                // SaveDclkFreq runs before the list refresh, which takes its DCLK from the card's
                // DclkUnitCycle through GetCurrentDclkMhz.
                SaveDclkFreq();
                // Passing writeIfAdjusted as true copies the matching table entry's P/M/N into the
                // properties and registers.
                RefreshGclkFreqCoefList(GetCurrentDclkMhz(), preferR, preferR > 0f);
                InitDclkPhaseItemList();
                UpdateCapability();
                CapParamChangeComplete(ReceiverParamEnum.SendTime, MessengerToken.UpdateBrightEfficiency);
            }
        }
        private int _line2Col4Empty;
        public int Line2Col4Empty
        {
            get => _line2Col4Empty;
            set => _line2Col4Empty = value;
        }

        private string _gclkFreq;
        public string GclkFreq
        {
            get => _gclkFreq;
            set => SetProperty(ref _gclkFreq, value);
        }

        private KeyAndValue _gclkFreqCoef;
        /// <summary>
        /// GCLK 系数
        /// </summary>
        public KeyAndValue GclkFreqCoef
        {
            get => _gclkFreqCoef;
            // Only items from the current list are accepted, matched by key, so a stale
            // KeyAndValue from an older list is mapped to the current instance.
            set
            {
                if (value == null || GclkFreqCoef_ItemSourse == null)
                {
                    return;
                }

                var item = GclkFreqCoef_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                if (item == null)
                {
                    return;
                }

                _gclkFreqCoef = item;
                RaisePropertyChanged(nameof(GclkFreqCoef));
                // When set silently, notification still happens, but the P/M/N registers are not
                // touched.
                if (_suppressPmnUiCallbacks)
                {
                    return;
                }

                // Writes the custom flag and, for a table item, replaces P/M/N with that entry's
                // values before recalculating.
                SaveGclkFreqCoef();
                this.UpdateCapability();
            }
        }
        private int _m;
        public int M
        {
            get => _m;
            // The callback runs through SetProperty; the M register keeps the exponent, so 4 is
            // saved as 2.
            set => SetProperty(ref _m, value, nameof(M), () =>
            {
                if (_suppressPmnUiCallbacks)
                {
                    return;
                }

                SaveM();
                // Outside custom mode the displayed GCLK comes from the selected R, not from M, so
                // a recalculation is needed only in custom mode.
                if (IsGclkPmnCustomSelected())
                {
                    this.UpdateCapability();
                }
            });
        }
        private int _n;
        public int N
        {
            get => _n;
            // Same flow as M: the exponent is saved, and a recalculation runs only in custom mode.
            set => SetProperty(ref _n, value, nameof(N), () =>
            {
                if (_suppressPmnUiCallbacks)
                {
                    return;
                }

                SaveN();
                if (IsGclkPmnCustomSelected())
                {
                    this.UpdateCapability();
                }
            });
        }

        private KeyAndValue _partNumPerRef;
        /// <summary>
        /// 每驱动芯片驱动的片数1x,2x,8x,16x
        /// </summary>
        public KeyAndValue PartNumPerRef
        {
            get => _partNumPerRef;
            // Same lookup rule as GclkFreqCoef but with no silent path, so every accepted value is
            // saved and recalculated, including those set during loading.
            set
            {
                if (value == null || PartNumPerRef_ItemSourse == null)
                {
                    return;
                }

                var item = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                if (item == null)
                {
                    return;
                }

                _partNumPerRef = item;
                RaisePropertyChanged(nameof(PartNumPerRef));
                SavePartNumPerRef();
                this.UpdateCapability();
            }
        }
        private int _p;
        public int P
        {
            get => _p;
            // The register holds P minus 9, and a recalculation runs only in custom mode, where P
            // feeds R = P / (M·N).
            set => SetProperty(ref _p, value, nameof(P), () =>
            {
                if (_suppressPmnUiCallbacks)
                {
                    return;
                }

                SaveP();
                if (IsGclkPmnCustomSelected())
                {
                    this.UpdateCapability();
                }
            });
        }


        private int _line4Col3Empty;
        public int Line4Col3Empty
        {
            get => _line4Col3Empty;
            set => _line4Col3Empty = value;
        }
        private int _line4Col4Empty;
        public int Line4Col4Empty
        {
            get => _line4Col4Empty;
            set => _line4Col4Empty = value;
        }
        public override int BlankTime
        {
            get => base.BlankTime;
            set => base.BlankTime = value;
        }
        public override int RowCtrlEndCbb
        {
            get => base.RowCtrlEndCbb;
            set => base.RowCtrlEndCbb = value;
        }
        public override int RowChangPointEndLabCbb
        {
            get => base.RowChangPointEndLabCbb;
            set => base.RowChangPointEndLabCbb = value;
        }
        private int _gclkNumLines;
        public int GclkNumLines
        {
            get => _gclkNumLines;
            // SaveGclkNumLines writes nothing, so a change only reruns UpdateCapability.
            set => SetProperty(ref _gclkNumLines, value, nameof(GclkNumLines), () =>
            {
                SaveGclkNumLines();
                this.UpdateCapability();
            });
        }
        /// <summary>
        /// Set while code assigns RefreshRate, so the value is shown without being converted back
        /// into a scatter group count.
        /// </summary>
        private bool _suppressRefreshRateCallback;

        /// <summary>
        /// Smallest multiple of the field rate offered; also the least RefNumMax for which a stored
        /// scatter count is applied at load.
        /// </summary>
        private const int RefreshRateMinCount = 3;

        public override int RefreshRate
        {
            get => base.RefreshRate;
            // An unchanged value returns before the base property is touched, so setting the same
            // rate again does no work.
            set
            {
                if (value == base.RefreshRate)
                {
                    return;
                }

                base.RefreshRate = value;
                if (_suppressRefreshRateCallback)
                {
                    return;
                }

                // A user choice is turned into a group count, saved, and pushed through the
                // calculator.
                ApplySelectedRefreshRate(value);
            }
        }

        private float _blackFieldTime;
        public float BlackFieldTime
        {
            get => _blackFieldTime;
            set => SetProperty(ref _blackFieldTime, value);
        }

        private ObservableCollection<int> _m_ItemSourse;
        public ObservableCollection<int> M_ItemSourse
        {
            get => _m_ItemSourse;
            set => SetProperty(ref _m_ItemSourse, value);
        }

        private ObservableCollection<int> _n_ItemSourse;
        public ObservableCollection<int> N_ItemSourse
        {
            get => _n_ItemSourse;
            set => SetProperty(ref _n_ItemSourse, value);
        }

        private ObservableCollection<int> _p_ItemSourse;
        public ObservableCollection<int> P_ItemSourse
        {
            get => _p_ItemSourse;
            set => SetProperty(ref _p_ItemSourse, value);
        }

        private ObservableCollection<KeyAndValue> _gclkFreqCoef_ItemSourse;
        public ObservableCollection<KeyAndValue> GclkFreqCoef_ItemSourse
        {
            get => _gclkFreqCoef_ItemSourse;
            set => SetProperty(ref _gclkFreqCoef_ItemSourse, value);
        }

        private ObservableCollection<KeyAndValue> _partNumPerRef_ItemSourse;
        public ObservableCollection<KeyAndValue> PartNumPerRef_ItemSourse
        {
            get => _partNumPerRef_ItemSourse;
            set => SetProperty(ref _partNumPerRef_ItemSourse, value);
        }

        private ObservableCollection<int> _refreshRate_ItemSourse;
        public ObservableCollection<int> RefreshRate_ItemSourse
        {
            get => _refreshRate_ItemSourse;
            set => SetProperty(ref _refreshRate_ItemSourse, value);
        }

        private void InitMItemList()
        {
            // Powers of two only, matching the two-bit exponent handled by BitsToPow2 and
            // Pow2ToBits.
            M_ItemSourse = new ObservableCollection<int>() {1, 2, 4, 8};
        }

        private void InitNItemList()
        {
            N_ItemSourse = new ObservableCollection<int>() {1, 2, 4, 8};
        }

        private void InitPItemList()
        {
            // 9 to 16 covers the register range 0..7 used by UpdateP and SaveP.
            P_ItemSourse = new ObservableCollection<int>();
            for (var i = 9; i <= 16; i++)
            {
                P_ItemSourse.Add(i);
            }
        }

        private void InitGclkFreqCoefList()
        {
            // The rebuild uses the DCLK in the card and the R currently selected, but with
            // writeIfAdjusted false, so it only selects.
            RefreshGclkFreqCoefList(GetCurrentDclkMhz(), GetSelectedR());
        }

        private void InitPartNumPerRefList()
        {
            // Keys 1, 2, 8 and 16 map to register codes 0 to 3 in UpdatePartNumPerRef and
            // SavePartNumPerRef.
            PartNumPerRef_ItemSourse = new ObservableCollection<KeyAndValue>()
            {
                new KeyAndValue {Key = 1, Value = 1, DispalyName = "1x"},
                new KeyAndValue {Key = 2, Value = 2, DispalyName = "2x"},
                new KeyAndValue {Key = 8, Value = 8, DispalyName = "8x"},
                new KeyAndValue {Key = 16, Value = 16, DispalyName = "16x"},
            };
        }

        public override void InitDclkItemList()
        {
            DclkClock_ItemSourse.Clear();
            // The bounds become divider limits: ceil(125/31.3) = 4 and floor(125/2) = 62.
            byte minDiv = (byte)Math.Ceiling(250d / 2 / DclkFreqMaxMhz);
            byte maxDiv = (byte)Math.Floor(250d / 2 / DclkFreqMinMhz);
            if (minDiv < 1) minDiv = 1;
            if (maxDiv < minDiv) maxDiv = minDiv;

            var items = new List<KeyAndValue>();
            var seen = new List<string>();
            // Counting down from the largest divider gives rising frequencies: 62 gives "2.02" and
            // 4 gives "31.25"; the Key stores the divider, not the MHz.
            for (int div = maxDiv; div >= minDiv; div--)
            {
                float mhz = 250f / 2f / div;
                string dispalyName = mhz.ToString("f2");
                // Two dividers that round to the same two-decimal text would show duplicate
                // entries, so only the first is kept.
                if (!seen.Contains(dispalyName))
                {
                    items.Add(new KeyAndValue
                    {
                        Key = div,
                        Value = dispalyName,
                        DispalyName = dispalyName + " MHz"
                    });
                    seen.Add(dispalyName);
                }
            }

            // A new collection is assigned, so the bound property raises its change rather than
            // the list only being cleared and refilled.
            DclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(items);
        }


        /// <summary>
        /// 初始化参数设定选择项目
        /// </summary>
        /// <param name="isFirst"></param>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel,
            bool isFirst = true)
        {
            // Registers must be set before the list builders, because RefreshGclkFreqCoefList
            // reads the custom-flag register.
            Registers = regs;
            _chip = chipTemp;
            this.FrequencyModel = frequencyModel;
            // With isFirst false the existing choice lists are kept, and only the values are
            // reloaded and recalculated.
            if (isFirst)
            {
                InitDclkItemList();
                InitDclkPhaseItemList();
                InitMItemList();
                InitNItemList();
                InitPItemList();
                InitGclkFreqCoefList();
                InitPartNumPerRefList();
            }

            UpdateReceiverCardToUIParam();
            UpdateCapability();
            // Runs last, after the register load, so a DCLK already selected is not replaced.
            EnsureDefaultDclkIfNeeded();
        }

        private void EnsureDefaultDclkIfNeeded()
        {
            if (DclkClock != null || DclkClock_ItemSourse == null)
            {
                return;
            }

            // Divider 20 gives 125/20 = 6.25 MHz; setting it through DclkClock runs the full save,
            // coefficient refresh and recalculation chain.
            var defaultKey = (int)Math.Round(20d);
            DclkClock = DclkClock_ItemSourse.FirstOrDefault(x => x.Key == defaultKey)
                ?? DclkClock_ItemSourse.FirstOrDefault();
        }

        public override void UpdateReceiverCardToUIParam()
        {
            // M, N and P are loaded before the coefficient, because UpdateSelectedGclkCoef finds R
            // from P / (M·N).
            UpdateM();
            UpdateN();
            UpdateP();
            UpdateSelectedGclkCoef();
            UpdatePartNumPerRef();
            UpdateGclkNumLines();
            UpdateScatterGroupCount();
            base.UpdateReceiverCardToUIParam();
        }

        private void UpdateM()
        {
            if (M_ItemSourse == null || Registers == null)
            {
                return;
            }

            // The flag keeps this load from saving M back or recalculating; the finally clears it
            // even if the read throws.
            _suppressPmnUiCallbacks = true;
            try
            {
                // The register holds the exponent: a value of 2 shows as 4.
                M = BitsToPow2(RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.M, RGBType.R));
            }
            finally
            {
                _suppressPmnUiCallbacks = false;
            }
        }

        private void UpdateN()
        {
            if (N_ItemSourse == null || Registers == null)
            {
                return;
            }

            _suppressPmnUiCallbacks = true;
            try
            {
                N = BitsToPow2(RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.N, RGBType.R));
            }
            finally
            {
                _suppressPmnUiCallbacks = false;
            }
        }

        private void UpdateP()
        {
            if (P_ItemSourse == null || Registers == null)
            {
                return;
            }

            var pRaw = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.P, RGBType.R);
            // The register is offset by 9 and clamped to 9..16; raw 1 gives P = 10, the
            // constructor default.
            var p = pRaw + 9;
            if (p < 9) p = 9;
            if (p > 16) p = 16;
            _suppressPmnUiCallbacks = true;
            try
            {
                P = p;
            }
            finally
            {
                _suppressPmnUiCallbacks = false;
            }
        }

        private void UpdateSelectedGclkCoef()
        {
            // The list is rebuilt for the current DCLK before the reads, so the selection below
            // picks from matching R values.
            RefreshGclkFreqCoefList(GetCurrentDclkMhz());
            if (_receiverCard == null || Registers == null || GclkFreqCoef_ItemSourse == null)
            {
                return;
            }

            // The custom flag set in the register overrides any R derived from P/M/N.
            if (RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GclkPmnCustom, RGBType.Ra) == 1)
            {
                SetGclkFreqCoefSilent(GclkFreqCoef_ItemSourse.LastOrDefault());
                return;
            }

            if (M <= 0 || N <= 0)
            {
                return;
            }

            // R is truncated to thousandths: P = 10, M = 2, N = 1 gives 5.000, which matches the
            // item whose R is 5.
            var currentR = Convert.ToSingle((int)(P * 1.0 / (M * N * 1.0) * 1000) / 1000d);
            foreach (var i in GclkFreqCoef_ItemSourse)
            {
                // Skipped because its value of 255 would otherwise be read as an R.
                if (i.Key == GclkFreqCoefCustomKey)
                {
                    continue;
                }

                // Both sides are compared as whole thousandths, so float noise below 0.001 does
                // not break a match.
                if ((int)(GetRFromCoefItem(i) * 1000) == (int)(currentR * 1000))
                {
                    SetGclkFreqCoefSilent(i);
                    return;
                }
            }

            // P/M/N values that match no table entry fall back to the custom item, which is last
            // in the list.
            SetGclkFreqCoefSilent(GclkFreqCoef_ItemSourse.LastOrDefault());
        }

        private void UpdatePartNumPerRef()
        {
            if (PartNumPerRef_ItemSourse == null || Registers == null)
            {
                return;
            }

            int mult;
            // Only the low two bits count: 0 is 1x, 1 is 2x, 2 is 8x and 3 is 16x.
            switch (RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.PartNumPerRef, RGBType.R) & 0x03)
            {
                case 1:
                    mult = 2;
                    break;
                case 2:
                    mult = 8;
                    break;
                case 3:
                    mult = 16;
                    break;
                default:
                    mult = 1;
                    break;
            }

            // The setter saves the same code back and recalculates, and an unknown key falls back
            // to 1x.
            PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == mult)
                            ?? PartNumPerRef_ItemSourse.FirstOrDefault();
        }

        private void UpdateGclkNumLines()
        {
            // Only values below 1 are repaired to 4; the setter then reruns UpdateCapability.
            if (GclkNumLines < 1)
            {
                GclkNumLines = 4;
            }
        }

        private void UpdateScatterGroupCount()
        {
            var stored = ReadStoredScatterGroupCount();
            var refNumMax = _caculator?.RefNumMax ?? 0;
            // A stored count is applied only when the calculator allows at least 3 groups and the
            // register value is valid for that maximum.
            if (refNumMax < RefreshRateMinCount ||
                !RegisterMapper.IsValidScatterRefNum(stored, refNumMax))
            {
                return;
            }

            _caculator.ApplySelectedRefNum(stored);
            // After the calculator takes the stored count, its gray depth is written so the
            // register matches.
            SyncCalculatedGrayDepthToRegisters();

            var fieldRate = FrequencyModel?.FixedValue ?? 0f;
            if (fieldRate <= 0f)
            {
                return;
            }

            // The rate shown is stored × field rate, for example 4 × 60 = 240; the flag keeps
            // ApplySelectedRefreshRate from running again.
            _suppressRefreshRateCallback = true;
            try
            {
                RefreshRate = ToRefreshRateHz(stored, fieldRate);
            }
            finally
            {
                _suppressRefreshRateCallback = false;
            }
        }

        public override void SaveUIParamToReceiverCard()
        {
            base.SaveUIParamToReceiverCard();
            SaveM();
            SaveN();
            // SaveM, SaveN and SaveP write the values shown; SaveGclkFreqCoef then overwrites them
            // with the table entry when a table R is selected.
            SaveP();
            SaveGclkFreqCoef();
            SavePartNumPerRef();
            SaveGclkNumLines();
            SaveScatterGroupCount();
        }

        private void SaveM()
        {
            if (Registers == null || _receiverCard == null)
            {
                return;
            }

            // The value is read from the R channel but written with RGBType.All.
            RegisterAddressHelper.SaveRegisterAndRecValue(
                _receiverCard, Registers, RegisterMapper.M, RGBType.All, (uint)Pow2ToBits(M));
        }

        private void SaveN()
        {
            if (Registers == null || _receiverCard == null)
            {
                return;
            }

            RegisterAddressHelper.SaveRegisterAndRecValue(
                _receiverCard, Registers, RegisterMapper.N, RGBType.All, (uint)Pow2ToBits(N));
        }

        private void SaveP()
        {
            if (Registers == null || _receiverCard == null)
            {
                return;
            }

            // P 10 is written as 1; out-of-range values are clamped to the 0..7 code range.
            var pRaw = Math.Max(0, Math.Min(7, P - 9));
            RegisterAddressHelper.SaveRegisterAndRecValue(
                _receiverCard, Registers, RegisterMapper.P, RGBType.All, (uint)pRaw);
        }

        private void SaveGclkFreqCoef()
        {
            if (GclkFreqCoef == null || Registers == null || _receiverCard == null)
            {
                return;
            }

            var isCustom = GclkFreqCoef.Key == GclkFreqCoefCustomKey;
            // The custom flag is always written, so leaving custom mode clears it.
            RegisterAddressHelper.SaveRegisterAndRecValue(
                _receiverCard, Registers, RegisterMapper.GclkPmnCustom, RGBType.Ra, (uint)(isCustom ? 1 : 0));

            // In custom mode the user's P/M/N stay in the registers as they are.
            if (isCustom || Convert.ToInt32(GclkFreqCoef.Value) == GclkFreqCoefCustomValue)
            {
                return;
            }

            var r = GetRFromCoefItem(GclkFreqCoef);
            var table = Chip_HX8066_Caculator.GetPmnTableForDclkMhz(GetCurrentDclkMhz());
            // If the current DCLK's table has no entry with this R, the earlier P/M/N registers
            // are left unchanged.
            if (!Chip_HX8066_Caculator.FindPmnEntryByR(table, r, out var entry))
            {
                return;
            }

            ApplyPmnEntryToUiAndRegisters(entry);
        }

        private void SavePartNumPerRef()
        {
            if (PartNumPerRef == null || Registers == null || _receiverCard == null)
            {
                return;
            }

            // This is the inverse of UpdatePartNumPerRef, and any key other than 2, 8 or 16 is
            // written as code 0 (1x).
            var value = PartNumPerRef.Key switch
            {
                2 => 1,
                8 => 2,
                16 => 3,
                _ => 0
            };
            RegisterAddressHelper.SaveRegisterAndRecValue(
                _receiverCard, Registers, RegisterMapper.PartNumPerRef, RGBType.All, (uint)value);
        }

        private void SaveGclkNumLines()
        {
            // 保存行数时，通过UpdateCapability 来计算是否超限制
        }

        /// <summary>
        /// 把当前刷新率档位下计算出的灰度位数写寄存器，避免与界面或 DoCapability 不一致。
        /// </summary>
        private void SyncCalculatedGrayDepthToRegisters()
        {
            if (_receiverCard?.ConstData?.CapabilityParam == null ||
                Registers == null || Registers.Count <= 0)
            {
                return;
            }

            // The gray depth is clamped to 13..16 before GrayDepthToRegBits: 12 is written as 13
            // and 18 as 16.
            byte depth = (byte)_receiverCard.ConstData.CapabilityParam.GrayDepth;
            if (depth < 13)
            {
                depth = 13;
            }

            if (depth > 16)
            {
                depth = 16;
            }

            uint depthBits = (uint)Chip_HX8066_Caculator.GrayDepthToRegBits(depth);
            RegisterAddressHelper.SaveRegisterAndRecValue(
                _receiverCard, Registers, RegisterMapper.GrayDepth, RGBType.All, depthBits);
        }

        private void SaveScatterGroupCount(int? selectedCount = null)
        {
            if (_receiverCard == null || Registers == null ||
                Registers.Count <= RegisterMapper.ScatterGroupCount.Address)
            {
                return;
            }

            // With no count passed, the value already in the register is written again; the count
            // is clamped to 0..255.
            int count = selectedCount ?? ReadStoredScatterGroupCount();
            if (count < 0)
            {
                count = 0;
            }

            if (count > GclkFreqCoefCustomValue)
            {
                count = GclkFreqCoefCustomValue;
            }

            RegisterAddressHelper.SaveRegisterAndRecValue(
                _receiverCard, Registers, RegisterMapper.ScatterGroupCount, RGBType.All, (uint)count);
        }

        /// <summary>
        /// 读取寄存器中保存的分组数方数量。
        /// </summary>
        private int ReadStoredScatterGroupCount()
        {
            // A register list too short to hold the scatter address reads as 0.
            if (Registers == null || Registers.Count <= RegisterMapper.ScatterGroupCount.Address)
            {
                return 0;
            }

            return RegisterAddressHelper.GetRegisterValue(
                Registers, RegisterMapper.ScatterGroupCount, RGBType.R);
        }

        public override void RegisterUpdateCapability(float vsfreq = -1)
        {
            // This returns unless vsfreq equals the model's FixedValue; a null FrequencyModel
            // never compares equal, so it also returns.
            if (_receiverCard?.ConstData?.CabinetConstructionInfo == null ||
                _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null ||
                (vsfreq != FrequencyModel?.FixedValue))
            {
                return;
            }

            // A null ChipList gives a null chip here, which counts as a mismatch.
            var selectChip = _receiverCard.ChipList?[_receiverCard.SelectChipModelIndex] as IChipCommon;
            var currentChip = _chip as IChipCommon;
            if (selectChip == null || currentChip == null || selectChip.ModeName != currentChip.ModeName)
            {
                // 不是同一芯片，不更新
                return;
            }

            this.SyncRegisterData();

            // 重新计算参数，因为从选择卡时，只加载寄存器数据，并未进行参数计算
            UpdateCapability();
        }

        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5,
            byte endBit = 0)
        {
            // The passed index and bit range are ignored; index 0 and bits 5..0 are always used.
            base.SetScanCountToRegister(registers, 0, 5, 0);
        }

        public override AddFrequencyModel GetFrequencyModel()
        {
            var chip = ChipCommon.ConstValue.NowSelectChipCommon as Chip_HX8066;
            if (chip == null)
            {
                return null;
            }

            // This object's position in the current chip's CardParam picks the matching entry in
            // FrequencyDefaults; null is returned if the chip is not an HX8066 or the index is out
            // of range.
            var index = chip.CardParam.IndexOf(this);
            if (index < 0 || index >= chip.FrequencyDefaults.Count)
            {
                return null;
            }

            return chip.FrequencyDefaults[index];
        }

        public override void UpdateCapability(float vsfreq = -1f)
        {
            // Field rate priority: an explicit vsfreq, then the model's FixedValue, then 60.
            var fieldRate = 60f;
            if (_chip == null || _receiverCard == null || Registers == null)
            {
                return;
            }

            if (FrequencyModel != null)
            {
                fieldRate = FrequencyModel.FixedValue;
            }

            if (vsfreq != -1f)
            {
                fieldRate = vsfreq;
            }

            // The calculator runs first, so RefNumMax and the card's capability values below are
            // fresh.
            _caculator.UpdateCapability<ModuleChipType>(_receiverCard, fieldRate, false);

            try
            {
                var refNumMax = _caculator.RefNumMax;
                BuildRefreshRateItemSource(fieldRate, refNumMax);

                // A valid stored count is kept; otherwise the largest allowed count is used, and
                // the result is always clamped to 3..max(RefNumMax, 3).
                var selectedRefNumCount = ResolveSelectedRefNumCount(fieldRate, refNumMax);
                _suppressRefreshRateCallback = true;
                try
                {
                    // Assigned with the callback suppressed, because the count is applied and
                    // saved directly below.
                    RefreshRate = ToRefreshRateHz(selectedRefNumCount, fieldRate);
                }
                finally
                {
                    _suppressRefreshRateCallback = false;
                }

                _caculator.ApplySelectedRefNum(selectedRefNumCount);
                SaveScatterGroupCount(selectedRefNumCount);
                SyncCalculatedGrayDepthToRegisters();
                SyncLinkedCapabilityUi();

                if (DclkClock != null)
                {
                    // DCLK is 125 divided by the divider key: key 20 with R = 5 shows "31.25MHz".
                    var gclk = 250f / 2 / DclkClock.Key;
                    var selectedR = GetSelectedR();
                    // In custom mode R comes from P / (M·N); M = 2, N = 1, P = 10 give 5.
                    if (selectedR <= 0f && M > 0 && N > 0 && P > 0)
                    {
                        selectedR = (float)P / (M * N);
                    }

                    if (selectedR > 0f)
                    {
                        GclkFreq = (gclk * selectedR).ToString("f2") + "MHz";
                    }
                }

                BlackFieldTime = _caculator.GetBlankTime(selectedRefNumCount);
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "Chip_HX8066_Capability.UpdateCapability",
                    Content = "Function = UpdateCapability, Exception=" + e.StackTrace,
                    ErrLevel = ErrLevel.Exception
                });
            }

            this.UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");
            SetControlStatus();
        }

        private void BuildRefreshRateItemSource(float fieldRate, int refNumMax)
        {
            // Offers multiples 3..max(RefNumMax, 3) of the field rate: RefNumMax 5 at 60 gives
            // 180, 240 and 300.
            var maxCount = Math.Max(refNumMax, RefreshRateMinCount);
            var items = new ObservableCollection<int>();
            if (fieldRate <= 0f)
            {
                // A field rate that is zero or negative leaves the rate list empty.
                RefreshRate_ItemSourse = items;
                return;
            }

            for (var refNumCount = RefreshRateMinCount; refNumCount <= maxCount; refNumCount++)
            {
                items.Add(ToRefreshRateHz(refNumCount, fieldRate));
            }

            RefreshRate_ItemSourse = items;
        }

        private int ResolveSelectedRefNumCount(float fieldRate, int refNumMax)
        {
            var maxCount = Math.Max(refNumMax, RefreshRateMinCount);
            var stored = ReadStoredScatterGroupCount();
            if (!RegisterMapper.IsValidScatterRefNum(stored, refNumMax))
            {
                // An invalid stored count becomes RefNumMax, or 3 when RefNumMax is below 3.
                stored = refNumMax >= RefreshRateMinCount ? refNumMax : maxCount;
            }

            return ClampRefNumCount(stored, refNumMax);
        }

        private static int ClampRefNumCount(int count, int refNumMax)
        {
            // When RefNumMax is below 3 the range shrinks to exactly 3.
            var maxCount = Math.Max(refNumMax, RefreshRateMinCount);
            if (count < RefreshRateMinCount)
            {
                count = RefreshRateMinCount;
            }

            if (count > maxCount)
            {
                count = maxCount;
            }

            return count;
        }

        private static int ToRefreshRateHz(int refNumCount, float fieldRate)
        {
            if (fieldRate <= 0f)
            {
                return 0;
            }

            // Rounded to the nearest hertz: 4 × 59.94 gives 240.
            return (int)Math.Round(refNumCount * fieldRate);
        }

        private static int ToRefNumCount(int refreshRateHz, float fieldRate)
        {
            if (fieldRate <= 0f)
            {
                return 0;
            }

            // Rounded to the nearest multiple: 250 Hz at 60 gives 4.17, so 4.
            return (int)Math.Round(refreshRateHz / fieldRate);
        }

        private void ApplySelectedRefreshRate(int refreshRateHz)
        {
            if (_receiverCard?.ConstData?.CapabilityParam == null)
            {
                return;
            }

            // Unlike UpdateCapability, a non-positive field rate falls back to 60 here.
            var fieldRate = FrequencyModel?.FixedValue ?? 60f;
            if (fieldRate <= 0f)
            {
                fieldRate = 60f;
            }

            // The user path: the calculator is not rerun; the chosen count is clamped, applied,
            // saved and reflected in the gray depth, efficiency and blank time.
            var refNumCount = ClampRefNumCount(ToRefNumCount(refreshRateHz, fieldRate), _caculator.RefNumMax);
            _caculator.ApplySelectedRefNum(refNumCount);
            SaveScatterGroupCount(refNumCount);
            SyncCalculatedGrayDepthToRegisters();
            SyncLinkedCapabilityUi();
            BlackFieldTime = _caculator.GetBlankTime(refNumCount);
            SetControlStatus();
        }

        private void SyncLinkedCapabilityUi()
        {
            if (_receiverConstData?.CapabilityParam == null)
            {
                return;
            }

            if (_receiverConstData.CapabilityParam.BrightEfficiency > 0f)
            {
                // The efficiency fraction becomes a percentage with two decimals: 0.8532 becomes
                // 85.32.
                this.BrightEfficiency = decimal.Parse((_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100f).ToString("f2"));
            }
            else
            {
                this.BrightEfficiency = 0m;
            }

            GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;
        }

        public override void SetControlStatus()
        {
            // 固定隐藏黑场时间控件
            HideFrequencyControl("RowBlankingTime");
            // These two controls are always hidden; colouring and enabling are skipped while
            // sending.
            HideFrequencyControl("BalnkStartTimecbb");

            if (!CommonConstValue.Instance.IsSending)
            {
                SetControlRed();
                SetControlEnable();
            }
        }

        public override void SetControlEnable()
        {
            // P, M and N can be edited only in custom mode; otherwise the table entry for the
            // selected R sets them.
            var isCustomPmn = IsGclkPmnCustomSelected();
            var cbbP = ExpandHelper.FindFrequencyControl("P", FreqyencyGroupEnum.Line4_5_6) as NovaComboBox;
            if (cbbP != null)
            {
                ComboxControlOperation.SetControlEnableValue(cbbP, isCustomPmn);
            }

            var cbbM = ExpandHelper.FindFrequencyControl("M", FreqyencyGroupEnum.Line4_5_6) as NovaComboBox;
            if (cbbM != null)
            {
                ComboxControlOperation.SetControlEnableValue(cbbM, isCustomPmn);
            }

            var cbbN = ExpandHelper.FindFrequencyControl("N", FreqyencyGroupEnum.Line4_5_6) as NovaComboBox;
            if (cbbN != null)
            {
                ComboxControlOperation.SetControlEnableValue(cbbN, isCustomPmn);
            }
        }

        private static void HideFrequencyControl(string bindProName)
        {
            // The control is looked for in the Line4_5_6 group first, then in Line3.
            var control = ExpandHelper.FindFrequencyControl(bindProName, FreqyencyGroupEnum.Line4_5_6)
                          ?? ExpandHelper.FindFrequencyControl(bindProName, FreqyencyGroupEnum.Line3);
            if (control != null)
            {
                control.Visibility = Visibility.Collapsed;
            }
        }

        public override void SetControlRed()
        {
            var cbbDclk = ExpandHelper.FindFrequencyControl("DclkClock", FreqyencyGroupEnum.Line4_5_6) as NovaComboBox;
            if (cbbDclk != null && DclkClock != null)
            {
                var dclkMhz = 250f / 2 / DclkClock.Key;
                cbbDclk.IsError = dclkMhz < DclkFreqMinMhz;
            }

            var cbbM = ExpandHelper.FindFrequencyControl("M", FreqyencyGroupEnum.Line4_5_6) as NovaComboBox;
            var cbbN = ExpandHelper.FindFrequencyControl("N", FreqyencyGroupEnum.Line4_5_6) as NovaComboBox;
            if ((cbbM != null || cbbN != null) && DclkClock != null && M > 0 && N > 0)
            {
                var dclkMhz = 250f / 2 / DclkClock.Key;
                // GCLK here is DCLK × M / N, without P, and is red outside 2 to 120 MHz: 31.25 × 8
                // / 1 = 250 is red.
                var gclkMhz = dclkMhz * M / N;
                var isError = gclkMhz < DclkFreqMinMhz || gclkMhz > 120f;
                if (cbbM != null) cbbM.IsError = isError;
                if (cbbN != null) cbbN.IsError = isError;
            }
        }

        public override void SetParamStatus()
        {
            base.SetParamStatus();
        }

        private float GetCurrentDclkMhz()
        {
            var mhz = DclkFreqDefaultMhz;
            // DCLK is 125 divided by the card's DclkUnitCycle, with 6.25 MHz used when the cycle
            // is 0.
            if (_receiverCard != null && _receiverCard.ConstData.CapabilityParam.DclkUnitCycle != 0)
            {
                mhz = 250f / 2 / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            }

            return mhz;
        }

        private float GetSelectedR()
        {
            // Custom mode gives 0, which tells callers there is no preferred R.
            if (IsGclkPmnCustomSelected())
            {
                return 0f;
            }

            return GetRFromCoefItem(GclkFreqCoef);
        }

        private bool IsGclkPmnCustomSelected()
        {
            return GclkFreqCoef != null && GclkFreqCoef.Key == GclkFreqCoefCustomKey;
        }

        private static KeyAndValue CreateCustomCoefItem()
        {
            return new KeyAndValue
            {
                Key = GclkFreqCoefCustomKey,
                Value = GclkFreqCoefCustomValue,
                DispalyName = "自定义"
            };
        }

        /// <summary>
        /// The custom item's Value 255 parses like any R, which is why callers check the custom key
        /// first.
        /// </summary>
        private static float GetRFromCoefItem(KeyAndValue item)
        {
            if (item == null)
            {
                return 0f;
            }

            if (item.Value != null && float.TryParse(item.Value.ToString(), out var r))
            {
                return r;
            }

            // Used when Value is missing or not numeric: key 500 gives 5.
            return item.Key / 100f;
        }

        /// <summary>
        /// The key is R × 100 rounded, so R 5 has key 500 and display "5".
        /// </summary>
        private static KeyAndValue CreateCoefItem(PMNRStruct entry)
        {
            return new KeyAndValue
            {
                Key = (int)Math.Round(entry.R * 100f),
                Value = entry.R,
                DispalyName = entry.R.ToString("0.##")
            };
        }

        private static PMNRStruct GetDefaultPmnEntry(PMNRStruct[] table)
        {
            if (table == null || table.Length == 0)
            {
                return null;
            }

            for (var i = 0; i < table.Length; i++)
            {
                if (Math.Abs(table[i].R - DefaultGclkFreqCoefR) < 0.001f)
                {
                    return table[i];
                }
            }

            return table[0];
        }

        /// <summary>
        /// 按当前 DCLK 刷新 GCLK·R 下拉项。
        /// </summary>
        private void RefreshGclkFreqCoefList(float dclkMhz, float preferR = 0f, bool writeIfAdjusted = false)
        {
            // The custom item is always appended last, which is why LastOrDefault selects custom
            // throughout.
            var table = Chip_HX8066_Caculator.GetPmnTableForDclkMhz(dclkMhz);
            var items = new ObservableCollection<KeyAndValue>();
            for (var i = 0; i < table.Length; i++)
            {
                items.Add(CreateCoefItem(table[i]));
            }

            items.Add(CreateCustomCoefItem());
            GclkFreqCoef_ItemSourse = items;

            // Selection order: the custom-flag register, then the custom item already selected,
            // then an empty table, then the entry matching preferR, then the default entry.
            if (Registers != null &&
                RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GclkPmnCustom, RGBType.Ra) == 1)
            {
                SetGclkFreqCoefSilent(items.LastOrDefault());
                return;
            }

            // _gclkFreqCoef still holds the previous item here, so custom mode survives the
            // rebuild.
            if (IsGclkPmnCustomSelected())
            {
                SetGclkFreqCoefSilent(items.LastOrDefault());
                return;
            }

            if (table.Length == 0)
            {
                SetGclkFreqCoefSilent(items.LastOrDefault());
                return;
            }

            var entry = GetDefaultPmnEntry(table);
            if (preferR > 0f &&
                Chip_HX8066_Caculator.FindPmnEntryByR(table, preferR, out var selected))
            {
                entry = selected;
            }

            if (entry == null)
            {
                SetGclkFreqCoefSilent(items.LastOrDefault());
                return;
            }

            SetGclkFreqCoefSilent(items.FirstOrDefault(
                x => x.Key == (int)Math.Round(entry.R * 100f)) ?? items[0]);
            // P/M/N are written only when the caller asks for it and gave an R; the DCLK setter
            // does this.
            if (writeIfAdjusted && preferR > 0f)
            {
                ApplyPmnEntryToUiAndRegisters(entry);
            }
        }

        private void SetGclkFreqCoefSilent(KeyAndValue item)
        {
            _suppressPmnUiCallbacks = true;
            try
            {
                // The field is set directly, with no list membership check and no save.
                _gclkFreqCoef = item;
                RaisePropertyChanged(nameof(GclkFreqCoef));
                // The flag is held during these notifications, so a setter of GclkFreqCoef, M, N
                // or P reached while they run does not save or recalculate.
                RaisePropertyChanged(nameof(P));
                RaisePropertyChanged(nameof(M));
                RaisePropertyChanged(nameof(N));
            }
            finally
            {
                _suppressPmnUiCallbacks = false;
            }
        }

        private void ApplyPmnEntryToUiAndRegisters(PMNRStruct entry)
        {
            _suppressPmnUiCallbacks = true;
            try
            {
                // SetProperty without a callback updates the fields; the saves below then write
                // the registers explicitly.
                SetProperty(ref _m, (int)entry.M, nameof(M));
                SetProperty(ref _n, (int)entry.N, nameof(N));
                SetProperty(ref _p, (int)entry.P, nameof(P));
                SaveM();
                SaveN();
                SaveP();
            }
            finally
            {
                _suppressPmnUiCallbacks = false;
            }
        }

        /// <summary>
        /// 寄存器 bit0..bit1 → 下拉值 2^bits（1,2,4,8）。
        /// </summary>
        private static int BitsToPow2(int bits)
        {
            // Bits are clamped to 0..3, so 5 gives 8 and −1 gives 1.
            bits = Math.Max(0, Math.Min(3, bits));
            return 1 << bits;
        }

        /// <summary>
        /// 下拉值 1,2,4,8 → 写入寄存器位 0,1,2,3。
        /// </summary>
        private static int Pow2ToBits(int value)
        {
            // A value between powers rounds up to the next code: 3 is written as 2, like 4; 0 or
            // less gives 0.
            return value <= 1 ? 0 : value <= 2 ? 1 : value <= 4 ? 2 : 3;
        }
    }
}
