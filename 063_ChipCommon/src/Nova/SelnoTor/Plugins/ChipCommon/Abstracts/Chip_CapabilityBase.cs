using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of a chip's capability: the frame-rate parameters of one preset, shown on the
    /// frame-rate page and kept in step with the shared receiving card. It holds what every chip
    /// has (the preset, its register set, the DCLK divider and phase, refresh rate, brightness
    /// efficiency) and the ICapabilityBase steps a chip extends.
    /// </summary>
    public abstract class Chip_CapabilityBase : ObservableObject, ICapabilityBase
    {
        /// <summary>The DCLK and GCLK come from a 125 MHz base clock divided by the unit cycle.</summary>
        protected const float BaseClockMHz = 125F;

        private KeyAndValue _dclkClock;
        private int _dclkPhase;
        private int _refreshRate;
        private decimal _brightEfficiency;
        private ObservableCollection<KeyAndValue> _dclkClock_ItemSourse = new ObservableCollection<KeyAndValue>();
        private ObservableCollection<int> _dclkPhase_ItemSourse = new ObservableCollection<int>();

        /// <summary>The card the capability reads and writes: the shared receiving card.</summary>
        protected ReceiverCard _receiverCard;

        protected Chip_CapabilityBase()
        {
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        }

        /// <summary>Register set of the preset.</summary>
        public List<Register> Registers { get; set; }

        /// <summary>The preset (frame rate) this capability is for.</summary>
        public AddFrequencyModel FrequencyModel { get; set; }

        /// <summary>Grey-depth bits added in 18-bit mode (ILctBitEighteen).</summary>
        public int DefaultGrayDepthIncrement { get; set; } = 2;

        public bool CtrEndPointVisibility { get; set; }

        public bool RowChangPointVisibility { get; set; }

        public bool RowBlankingTimeVisibility { get; set; }

        public virtual int Line1Col4Empty { get; set; }

        /// <summary>DCLK divider chosen (Key = unit cycle).</summary>
        public virtual KeyAndValue DclkClock
        {
            get => _dclkClock;
            set => SetProperty(ref _dclkClock, value, nameof(DclkClock), () => UpdateCapability());
        }

        public ObservableCollection<KeyAndValue> DclkClock_ItemSourse
        {
            get => _dclkClock_ItemSourse;
            set => SetProperty(ref _dclkClock_ItemSourse, value, nameof(DclkClock_ItemSourse));
        }

        public int DclkPhase
        {
            get => _dclkPhase;
            set => SetProperty(ref _dclkPhase, value, nameof(DclkPhase));
        }

        public ObservableCollection<int> DclkPhase_ItemSourse
        {
            get => _dclkPhase_ItemSourse;
            set => SetProperty(ref _dclkPhase_ItemSourse, value, nameof(DclkPhase_ItemSourse));
        }

        /// <summary>Refresh rate (Hz): refreshes per frame × frame rate.</summary>
        public virtual int RefreshRate
        {
            get => _refreshRate;
            set => SetProperty(ref _refreshRate, value, nameof(RefreshRate));
        }

        /// <summary>Brightness efficiency in percent.</summary>
        public decimal BrightEfficiency
        {
            get => _brightEfficiency;
            set => SetProperty(ref _brightEfficiency, value, nameof(BrightEfficiency));
        }

        /// <summary>
        /// Sets the field and raises PropertyChanged when the value differs, then runs the
        /// follow-up (saving to the card, recalculating); false when nothing changed. Without a
        /// name, the calling property's own name is raised.
        /// </summary>
        protected bool SetProperty<TValue>(ref TValue field, TValue value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null, Action onChanged = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            RaisePropertyChanged(propertyName);
            onChanged?.Invoke();
            return true;
        }

        #region ICapabilityBase

        public virtual void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Registers = regs;
            FrequencyModel = frequencyModel;
            if (isFirst)
            {
                InitDclkItemList();
                InitDclkPhaseItemList();
            }
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        /// <summary>The DCLK divider and phase written into the card (high time half the cycle).</summary>
        public virtual void SaveUIParamToReceiverCard()
        {
            if (_receiverCard?.ConstData?.CapabilityParam == null || DclkClock == null)
            {
                return;
            }
            var capability = _receiverCard.ConstData.CapabilityParam;
            capability.DclkUnitCycle = (uint)DclkClock.Key;
            capability.DclkPhase = (uint)Math.Min(DclkPhase, Math.Max(0, DclkClock.Key - 1));
            capability.DclkHigh = (uint)(DclkClock.Key / 2);
        }

        /// <summary>The card's DCLK divider and phase shown (the divider's item, the phase clamped to the list).</summary>
        public virtual void UpdateReceiverCardToUIParam()
        {
            if (_receiverCard?.ConstData?.CapabilityParam == null)
            {
                return;
            }
            var capability = _receiverCard.ConstData.CapabilityParam;
            KeyAndValue item = DclkClock_ItemSourse?.FirstOrDefault(x => x.Key == capability.DclkUnitCycle);
            if (item != null)
            {
                _dclkClock = item;
                RaisePropertyChanged(nameof(DclkClock));
            }
            InitDclkPhaseItemList();
            if (DclkPhase_ItemSourse.Count > 0)
            {
                DclkPhase = (int)Math.Min(capability.DclkPhase, (uint)DclkPhase_ItemSourse[DclkPhase_ItemSourse.Count - 1]);
            }
        }

        public virtual void UpdateDecodeParamRange()
        {
        }

        /// <summary>Scan count − 1 of the card's first module written into the field (high bit startBit, low bit endBit) of register index, all colours, in the list and in the card.</summary>
        public virtual void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            var modules = _receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (registers == null || index >= registers.Count || modules == null || modules.Length == 0 || (int)modules[0].ScanType < 1)
            {
                return;
            }
            WriteRegisterHelper.SaveRegister(_receiverCard, registers, RGBType.All, index, startBit, endBit, (uint)modules[0].ScanType - 1);
        }

        /// <summary>Recalculates the figures for the frame rate (the preset's when -1).</summary>
        public virtual void UpdateCapability(float vsfreq = -1f)
        {
        }

        /// <summary>Recalculation after a register change.</summary>
        public virtual void RegisterUpdateCapability(float vsfreq = -1f)
        {
            UpdateCapability(vsfreq);
        }

        /// <summary>Head bytes of the preset; this base has none.</summary>
        public virtual byte[] HeadToArray(int index)
        {
            return new byte[0];
        }

        public virtual AddFrequencyModel GetFrequencyModel()
        {
            return FrequencyModel;
        }

        /// <summary>Marks the figures out of range (outside sending).</summary>
        public virtual void SetControlStatus()
        {
            if (!CommonConstValue.Instance.IsSending)
            {
                SetControlRed();
            }
        }

        public virtual void SetParamStatus()
        {
            SetControlEnable();
        }

        public virtual void SetControlRed()
        {
        }

        public virtual void SetControlEnable()
        {
        }

        public virtual void ClearReference()
        {
            Registers = null;
            FrequencyModel = null;
        }

        public virtual void UpdateDecodeRamTable()
        {
        }

        public virtual byte[] CbbHeadToArray(float fre)
        {
            return new byte[0];
        }

        public virtual byte[] CbbHeadToArrayOf3_1(int index)
        {
            return new byte[0];
        }

        #endregion

        /// <summary>Hook: texts that depend on the language.</summary>
        public virtual void UpdateLanguage()
        {
        }

        /// <summary>DCLK dividers 4..64 of the 125 MHz base clock, lowest frequency first, one per shown frequency.</summary>
        public virtual void InitDclkItemList()
        {
            List<KeyAndValue> items = new List<KeyAndValue>();
            for (int divider = 64; divider >= 4; divider--)
            {
                string text = (BaseClockMHz / divider).ToString("f2");
                if (items.All(x => (string)x.Value != text))
                {
                    items.Add(new KeyAndValue { Key = divider, Value = text, DispalyName = text + " MHz" });
                }
            }
            DclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(items);
        }

        /// <summary>DCLK phases 0..unit cycle − 1 of the card's divider.</summary>
        public virtual void InitDclkPhaseItemList()
        {
            int cycle = (int)(_receiverCard?.ConstData?.CapabilityParam?.DclkUnitCycle ?? 0);
            DclkPhase_ItemSourse = new ObservableCollection<int>(Enumerable.Range(0, Math.Max(cycle, 0)));
        }

        /// <summary>
        /// The 18-bit grey depth (property grayDepthWith18Bit) follows the real one (realGrayDepth)
        /// plus DefaultGrayDepthIncrement, at most 18, when both are int properties; then the
        /// chip's own callback runs.
        /// </summary>
        public virtual void UpdateGrayDepthWith18Bit(string realGrayDepth = "GrayDepth", string grayDepthWith18Bit = "GrayDepth18Bit")
        {
            var real = GetType().GetProperty(realGrayDepth);
            var bit18 = GetType().GetProperty(grayDepthWith18Bit);
            if (real != null && bit18 != null && real.PropertyType == typeof(int) && bit18.PropertyType == typeof(int) && bit18.CanWrite)
            {
                bit18.SetValue(this, Math.Min((int)real.GetValue(this) + DefaultGrayDepthIncrement, 18));
            }
            UpdateGrayDepthWith18BitCallBack(realGrayDepth, grayDepthWith18Bit);
        }

        public virtual void UpdateGrayDepthWith18BitCallBack(string realGrayDepth, string grayDepthWith18Bit)
        {
        }

        /// <summary>The card's chip register groups copied into this capability's registers
        /// (red, green, blue, virtual red), for a card whose register set is shared with the chip.</summary>
        public virtual void SyncRegisterData()
        {
            var groups = _receiverCard?.ConstData?.ChipRegisterGroups;
            if (groups == null || Registers == null)
            {
                return;
            }
            for (int i = 0; i < Registers.Count && i < groups.Length; i++)
            {
                if (Registers[i] == null || groups[i] == null)
                {
                    continue;
                }
                Registers[i].R = groups[i].Red;
                Registers[i].G = groups[i].Green;
                Registers[i].B = groups[i].Blue;
                Registers[i].V = groups[i].VRed;
            }
        }

        /// <summary>
        /// A capability parameter finished changing: the parameter is sent to whoever listens on
        /// the token (MvvmLight Messenger; no token: the parameter's own listeners).
        /// </summary>
        protected virtual void CapParamChangeComplete(global::ChipCommon.Enums.ReceiverParamEnum param = default, string token = null)
        {
            if (token == null)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(param);
            }
            else
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(param, token);
            }
        }

        /// <summary>
        /// DCLK phases for a DCLK item (its key is the divider of the base clock): 0 .. min(key − 1,
        /// maxPhase). The phase is clamped into the list, and its property is raised when that moves it.
        /// </summary>
        protected ObservableCollection<int> BuildDclkPhaseItems(KeyAndValue dclk, int maxPhase, ref int phase, string phasePropertyName)
        {
            int last = Math.Min((dclk?.Key ?? 1) - 1, maxPhase);
            var items = new ObservableCollection<int>(Enumerable.Range(0, Math.Max(last, 0) + 1));
            int clamped = Math.Max(0, Math.Min(phase, items[items.Count - 1]));
            if (clamped != phase)
            {
                phase = clamped;
                RaisePropertyChanged(phasePropertyName);
            }
            return items;
        }
    }
}
