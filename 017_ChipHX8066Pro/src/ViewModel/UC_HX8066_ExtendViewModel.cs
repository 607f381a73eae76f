/*
 * Turns the bit fields of one driver chip's registers into bindable R, G, B and shared properties,
 * and turns edits to those properties back into bit-level change notices. Each setter stores its
 * value and passes the host a UCPropertyNotifyModel list (register index, colour, bit range,
 * value) through UCPropertyNotify, then raises PropertyChanged. SetUCPropertyValue works in the
 * other direction: it decodes a Register's R, G, B and V words into the same properties and, when
 * real-time sending is on, resends the whole register list. The current-gain and bad-point-gain
 * setters also keep percentage strings, a configuration array on the shared receiver card and,
 * optionally, all three colours in step. Commands push register groups and bad-point settings to
 * the scan board, request a data update, and restore defaults while keeping a few cabinet-specific
 * fields. SetAllRegisterToNormalMode hands over the register list, and restoring defaults and
 * real-time sending both need that list.
 */
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Common.Params;
using Controls.MessageBox;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using LangStrResource;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipsLoader;
using ProtocalLibComomon;
using Singleton;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Chip_HX8066_Pro.Utils;
using ThirdGenProtocolLib;

namespace Chip_HX8066_Pro.ViewModel
{
    /// <summary>
    /// Implements IUCPropertyNotify, which is the UCPropertyNotify callback, and IChipCurrentGain,
    /// which covers GainInfo exchange and the gain step tables, on top of the MVVM Light
    /// ViewModelBase.
    /// </summary>
    public class UC_HX8066_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        private DataAccessor dataAccessor;
        #region Ctor
        /// <summary>
        /// Step table behind GainStepInfo: 128 entries, one for each seven-bit current-gain
        /// register value.
        /// </summary>
        private CurrentGainStepInfo _currentGainStepInfo;
        /// <summary>
        /// Step table behind GainStepInfoBad: 64 entries, one for each six-bit bad-point gain
        /// value.
        /// </summary>
        private CurrentGainStepInfo _badPointGainStepInfo;
        /// <summary>
        /// Receiver card read once in the constructor. FailureLedEliminationEnable and
        /// Set0200AddrFirstGroup write into its Scanboard02Info, while OnSetConfigEn and
        /// OnRestoreDefault read CommonConstValue again instead.
        /// </summary>
        private readonly ReceiverCard card;

        /// <summary>
        /// Assigned by the host. Each setter passes it a one-element list with the register index,
        /// colour and bit range of the changed field. A null value is tolerated through ?.Invoke,
        /// and ClearReferences and the finalizer reset it to null.
        /// </summary>
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

        //常量
        private const byte CurrentGainRegMax = 127;
        /// <summary>
        /// Percentage shown for a full-scale current gain: register value 127 is displayed as 200%.
        /// CurrentGainRegMax (127) is also the seven-bit mask the current-gain setters apply.
        /// </summary>
        private const double CurrentGainPercentMax = 200;
        /// <summary>
        /// Six-bit mask and full-scale value for the bad-point gain; 63 is displayed as
        /// BadPointGainPercentMax, 100%.
        /// </summary>
        private const byte BadPointGainRegMax = 63;
        /// <summary>
        /// Same value as the 19 that OnRestoreDefault writes into the three bad-point gains and
        /// that forms the low bits of 531 in Set0200AddrFirstGroup.
        /// </summary>
        private const byte DefaultBadPointGain = 19;
        private const double BadPointGainPercentMax = 100;


        /// <summary>
        /// Helper that BtnBadPointRemoveCommond passes the package from
        /// PackageBuilder.GetBadPoint() to.
        /// </summary>
        private readonly GetBadPointHelper _getBadPointHelper = new GetBadPointHelper();
        /// <summary>
        /// Combo-box labels for the knee-voltage fields, filled by IntialComBoxControl. There are
        /// four entries, one for each value of the two-bit field (bits 7..6 at index 3) carried by
        /// the three KneeVoltage properties.
        /// </summary>
        public List<string> RKneeVoltageList { get; set; } = new List<string>();

        /// <summary>
        /// Combo-box labels for LowGrayHighRef. There are four entries for its two-bit field (bits
        /// 4..3 at index 10), and the setter clamps values to 3.
        /// </summary>
        public List<string> LowGrayHighRefList { get; set; } = new List<string>();

        /// <summary>
        /// Builds both gain step tables, takes the current receiver card from CommonConstValue and
        /// fills the combo-box lists. Nothing is read from hardware here; the properties keep their
        /// defaults until SetAllRegisterToNormalMode, SetUCPropertyValue or SetGainInfo supply
        /// values.
        /// </summary>
        public UC_HX8066_ExtendViewModel()
        {
            //初始化控制器的Gain调节器
            if (this.GainStepInfo == null)
            {
                this.GainStepInfo = CreateDefineCurrentGainStepInfo();
            }
            if (GainStepInfoBad == null)
            {
                GainStepInfoBad = CreateDefineBadPointGainStepInfo();
            }

            // The field is readonly and never refreshed, so the card must already be set in
            // CommonConstValue when this view model is created.
            card = CommonConstValue.Instance.ReceiverCardInstance;
            dataAccessor = new DataAccessor();
            IntialComBoxControl();
        }
        /// <summary>
        /// Clears the register list, the callback and the transfer list, the same three references
        /// that ClearReferences clears.
        /// </summary>
        ~UC_HX8066_ExtendViewModel()
        {
            this.RegisterList = null;
            this.UCPropertyNotify = null;
            this.ListTransfer = null;
        }
        #endregion

        #region Model
        /// <summary>
        /// Backing fields for the register bit fields below. Except for
        /// EnableBlackScreenEnergySaving and SavingEnergy, their setters return early on an
        /// unchanged value, so re-decoding an unchanged register sends nothing.
        /// </summary>
        private byte _rShadowEliminationLevel;
        private byte _gShadowEliminationLevel;
        private byte _bShadowEliminationLevel;
        private byte _rClampAdjustmentTime;
        private byte _gClampAdjustmentTime;
        private byte _bClampAdjustmentTime;

        private byte _RFirstLineCompensationLevel;
        private byte _GFirstLineCompensationLevel;
        private byte _BFirstLineCompensationLevel;

        private byte _RLowGrayGevelGptimization;
        private byte _GLowGrayGevelGptimization;
        private byte _BLowGrayGevelGptimization;
        private byte _rLowAshColorCompensation;
        private byte _gLowAshColorCompensation;
        private byte _bLowAshColorCompensation;
        private byte _Coupling1;
        private byte _RCouplingOptimization;
        private byte _GCouplingOptimization;
        private byte _BCouplingOptimization;
        private bool _rCouplingOptimizationSecondEnable;
        private bool _gCouplingOptimizationSecondEnable;
        private bool _bCouplingOptimizationSecondEnable;
        private byte _RInputVoltage;
        private byte _GInputVoltage;
        private byte _BInputVoltage;
        private bool _RInputVoltageEnable;
        private bool _GInputVoltageEnable;
        private bool _BInputVoltageEnable;
        private byte _RKneeVoltage;
        private byte _GKneeVoltage;
        private byte _BKneeVoltage;
        private bool _EnableBlackScreenEnergySaving;
        private bool _SavingEnergy;
        private byte _LowGrayHighRef;

        /// <summary>
        /// Red shadow elimination level in bits 3..0 at notification index 5, decoded in
        /// SetUCPropertyValue case 5. The value is not masked here, so any higher bits go into the
        /// notification as given.
        /// </summary>
        public byte RShadowEliminationLevel
        {
            get { return _rShadowEliminationLevel; }
            set
            {
                // This equality check keeps SetUCPropertyValue, which reassigns every field of a
                // register, from sending notices for fields that did not change.
                if (value == _rShadowEliminationLevel) return;
                _rShadowEliminationLevel = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 5,
                    RGBType = RGBType.R,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = value,
                });
                // The host is notified before PropertyChanged is raised; with no callback attached
                // only the UI update happens.
                UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RShadowEliminationLevel);
            }
        }
        /// <summary>
        /// Green shadow elimination level: same index and bits as the red one, applied to the G
        /// word.
        /// </summary>
        public byte GShadowEliminationLevel
        {
            get { return _gShadowEliminationLevel; }
            set
            {
                if (value == _gShadowEliminationLevel) return;
                _gShadowEliminationLevel = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 5,
                    RGBType = RGBType.G,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = value,
                });
                UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GShadowEliminationLevel);
            }
        }
        /// <summary>
        /// Blue shadow elimination level: same index and bits as the red one, applied to the B
        /// word.
        /// </summary>
        public byte BShadowEliminationLevel
        {
            get { return _bShadowEliminationLevel; }
            set
            {
                if (value == _bShadowEliminationLevel) return;
                _bShadowEliminationLevel = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 5,
                    RGBType = RGBType.B,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = value,
                });
                UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BShadowEliminationLevel);
            }
        }
        /// <summary>
        /// Five-bit red clamp adjustment time in bits 4..0 at index 1. The same word holds the
        /// low-gray optimisation in bits 7..5, so the two fields must not overlap if either range
        /// changes.
        /// </summary>
        public byte RClampAdjustmentTime
        {
            get { return _rClampAdjustmentTime; }
            set
            {
                if (value == _rClampAdjustmentTime) return;
                _rClampAdjustmentTime = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 1,
                    RGBType = RGBType.R,
                    StartBitIndex = 4,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RClampAdjustmentTime);
            }
        }
        /// <summary>
        /// Green clamp adjustment time in bits 4..0 of the G word at index 1.
        /// </summary>
        public byte GClampAdjustmentTime
        {
            get { return _gClampAdjustmentTime; }
            set
            {
                if (value == _gClampAdjustmentTime) return;
                _gClampAdjustmentTime = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 1,
                    RGBType = RGBType.G,
                    StartBitIndex = 4,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GClampAdjustmentTime);
            }
        }
        /// <summary>
        /// Blue clamp adjustment time in bits 4..0 of the B word at index 1.
        /// </summary>
        public byte BClampAdjustmentTime
        {
            get { return _bClampAdjustmentTime; }
            set
            {
                if (value == _bClampAdjustmentTime) return;
                _bClampAdjustmentTime = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 1,
                    RGBType = RGBType.B,
                    StartBitIndex = 4,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BClampAdjustmentTime);
            }
        }

        /// <summary>
        /// Red first-line compensation level in bits 5..1 at index 3. Bit 0 of that word is not
        /// part of this field, and bits 7..6 hold the knee voltage.
        /// </summary>
        public byte RFirstLineCompensationLevel
        {
            get => _RFirstLineCompensationLevel;
            set
            {
                if (value == _RFirstLineCompensationLevel) return;
                _RFirstLineCompensationLevel = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.R,
                    StartBitIndex = 5,
                    EndBitIndex = 1,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RFirstLineCompensationLevel);
            }
        }
        /// <summary>
        /// Green first-line compensation in bits 5..1 of the G word at index 3.
        /// </summary>
        public byte GFirstLineCompensationLevel
        {
            get => _GFirstLineCompensationLevel;
            set
            {
                if (value == _GFirstLineCompensationLevel) return;
                _GFirstLineCompensationLevel = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.G,
                    StartBitIndex = 5,
                    EndBitIndex = 1,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GFirstLineCompensationLevel);
            }
        }
        /// <summary>
        /// Blue first-line compensation in bits 5..1 of the B word at index 3.
        /// </summary>
        public byte BFirstLineCompensationLevel
        {
            get => _BFirstLineCompensationLevel;
            set
            {
                if (value == _BFirstLineCompensationLevel) return;
                _BFirstLineCompensationLevel = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.B,
                    StartBitIndex = 5,
                    EndBitIndex = 1,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BFirstLineCompensationLevel);
            }
        }

        /// <summary>
        /// Red low-gray optimisation in bits 7..5 at index 1. Only 1 to 5 are forwarded; any other
        /// value, including 6 and 7, which three bits can hold, is sent as 0. The field and the
        /// bound value still keep what was given: setting 7 stores 7 but notifies 0.
        /// </summary>
        public byte RLowGrayGevelGptimization
        {
            get => _RLowGrayGevelGptimization;
            set
            {
                if (value == _RLowGrayGevelGptimization) return;
                _RLowGrayGevelGptimization = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 1,
                    RGBType = RGBType.R,
                    StartBitIndex = 7,
                    EndBitIndex = 5,
                    Value = value <= 5 && value >= 1 ? value : 0,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RLowGrayGevelGptimization);
            }
        }
        /// <summary>
        /// Green low-gray optimisation: values outside 1..5 are sent as 0 but kept in the field, as
        /// for red.
        /// </summary>
        public byte GLowGrayGevelGptimization
        {
            get => _GLowGrayGevelGptimization;
            set
            {
                if (value == _GLowGrayGevelGptimization) return;
                _GLowGrayGevelGptimization = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 1,
                    RGBType = RGBType.G,
                    StartBitIndex = 7,
                    EndBitIndex = 5,
                    Value = value <= 5 && value >= 1 ? value : 0,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GLowGrayGevelGptimization);
            }
        }
        /// <summary>
        /// Blue low-gray optimisation: values outside 1..5 are sent as 0 but kept in the field, as
        /// for red.
        /// </summary>
        public byte BLowGrayGevelGptimization
        {
            get => _BLowGrayGevelGptimization;
            set
            {
                if (value == _BLowGrayGevelGptimization) return;
                _BLowGrayGevelGptimization = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 1,
                    RGBType = RGBType.B,
                    StartBitIndex = 7,
                    EndBitIndex = 5,
                    Value = value <= 5 && value >= 1 ? value : 0,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BLowGrayGevelGptimization);
            }

        }


        /// <summary>
        /// Red low-ash colour compensation in bits 7..5 at index 4. Bits 5..0 of that register's V
        /// word hold the blue bad-point gain, which SetUCPropertyValue decodes in the same case.
        /// </summary>
        public byte RLowAshColorCompensation
        {
            get => _rLowAshColorCompensation;
            set
            {
                if (_rLowAshColorCompensation == value) return;
                _rLowAshColorCompensation = value;
                var eventArgs = new List<UCPropertyNotifyModel>();

                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 4,
                    RGBType = RGBType.R,
                    StartBitIndex = 7,
                    EndBitIndex = 5,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RLowAshColorCompensation);
            }
        }
        /// <summary>
        /// Green low-ash colour compensation in bits 7..5 of the G word at index 4.
        /// </summary>
        public byte GLowAshColorCompensation
        {
            get => _gLowAshColorCompensation;
            set
            {
                if (_gLowAshColorCompensation == value) return;
                _gLowAshColorCompensation = value;
                var eventArgs = new List<UCPropertyNotifyModel>();

                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 4,
                    RGBType = RGBType.G,
                    StartBitIndex = 7,
                    EndBitIndex = 5,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GLowAshColorCompensation);
            }
        }
        /// <summary>
        /// Blue low-ash colour compensation in bits 7..5 of the B word at index 4.
        /// </summary>
        public byte BLowAshColorCompensation
        {
            get => _bLowAshColorCompensation;
            set
            {
                if (_bLowAshColorCompensation == value) return;
                _bLowAshColorCompensation = value;
                var eventArgs = new List<UCPropertyNotifyModel>();

                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 4,
                    RGBType = RGBType.B,
                    StartBitIndex = 7,
                    EndBitIndex = 5,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BLowAshColorCompensation);
            }
        }

        /// <summary>
        /// Single bit 7 at index 5, sent for all colours as RGBType.RGB; SetUCPropertyValue decodes
        /// it from the R word only.
        /// </summary>
        public byte Coupling1
        {
            get => _Coupling1;
            set
            {
                if (_Coupling1 == value) return;
                _Coupling1 = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 5,
                    RGBType = RGBType.RGB,
                    StartBitIndex = 7,
                    EndBitIndex = 7,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.Coupling1);
            }
        }
        /// <summary>
        /// Red coupling optimisation in bits 3..0 at index 6; bit 4 of the same word is
        /// RCouplingOptimizationSecondEnable.
        /// </summary>
        public byte RCouplingOptimization
        {
            get => _RCouplingOptimization;
            set
            {
                if (_RCouplingOptimization == value) return;
                _RCouplingOptimization = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 6,
                    RGBType = RGBType.R,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RCouplingOptimization);
            }
        }
        /// <summary>
        /// Green coupling optimisation in bits 3..0 of the G word at index 6.
        /// </summary>
        public byte GCouplingOptimization
        {
            get => _GCouplingOptimization;
            set
            {
                if (_GCouplingOptimization == value) return;
                _GCouplingOptimization = value;

                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 6,
                    RGBType = RGBType.G,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GCouplingOptimization);
            }
        }
        /// <summary>
        /// Blue coupling optimisation in bits 3..0 of the B word at index 6.
        /// </summary>
        public byte BCouplingOptimization
        {
            get => _BCouplingOptimization;
            set
            {
                if (_BCouplingOptimization == value) return;
                _BCouplingOptimization = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 6,
                    RGBType = RGBType.B,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BCouplingOptimization);
            }
        }

        /// <summary>
        /// Red flag in bit 4 at index 6, sent as 1 for true and 0 for false.
        /// </summary>
        public bool RCouplingOptimizationSecondEnable
        {
            get => _rCouplingOptimizationSecondEnable;
            set
            {
                if (_rCouplingOptimizationSecondEnable == value) return;
                _rCouplingOptimizationSecondEnable = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 6,
                    RGBType = RGBType.R,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = value ? 1 : 0
                });

                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RCouplingOptimizationSecondEnable);
            }
        }
        /// <summary>
        /// Green flag in bit 4 at index 6, sent as 1 or 0.
        /// </summary>
        public bool GCouplingOptimizationSecondEnable
        {
            get => _gCouplingOptimizationSecondEnable;
            set
            {
                if (_gCouplingOptimizationSecondEnable == value) return;
                _gCouplingOptimizationSecondEnable = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 6,
                    RGBType = RGBType.G,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = value ? 1 : 0
                });

                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GCouplingOptimizationSecondEnable);
            }
        }
        /// <summary>
        /// Blue flag in bit 4 at index 6, sent as 1 or 0.
        /// </summary>
        public bool BCouplingOptimizationSecondEnable
        {
            get => _bCouplingOptimizationSecondEnable;
            set
            {
                if (_bCouplingOptimizationSecondEnable == value) return;
                _bCouplingOptimizationSecondEnable = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 6,
                    RGBType = RGBType.B,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = value ? 1 : 0
                });

                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BCouplingOptimizationSecondEnable);
            }
        }
        /// <summary>
        /// Red input voltage in bits 4..1 at index 7. Bit 5 is its enable flag, and bit 0 of the R
        /// word is the black-screen energy-saving flag.
        /// </summary>
        public byte RInputVoltage
        {
            get => _RInputVoltage;
            set
            {
                if (_RInputVoltage == value) return;
                _RInputVoltage = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 7,
                    RGBType = RGBType.R,
                    StartBitIndex = 4,
                    EndBitIndex = 1,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RInputVoltage);
            }
        }

        /// <summary>
        /// Green input voltage in bits 4..1 of the G word at index 7.
        /// </summary>
        public byte GInputVoltage
        {
            get => _GInputVoltage;
            set
            {
                if (_GInputVoltage == value) return;
                _GInputVoltage = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 7,
                    RGBType = RGBType.G,
                    StartBitIndex = 4,
                    EndBitIndex = 1,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GInputVoltage);
            }
        }
        /// <summary>
        /// Blue input voltage in bits 4..1 of the B word at index 7.
        /// </summary>
        public byte BInputVoltage
        {
            get => _BInputVoltage;
            set
            {
                if (_BInputVoltage == value) return;
                _BInputVoltage = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 7,
                    RGBType = RGBType.B,
                    StartBitIndex = 4,
                    EndBitIndex = 1,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BInputVoltage);
            }
        }

        /// <summary>
        /// Red input-voltage enable in bit 5 at index 7, sent as 1 or 0.
        /// </summary>
        public bool RInputVoltageEnable
        {
            get => _RInputVoltageEnable;
            set
            {
                if (_RInputVoltageEnable == value) return;
                _RInputVoltageEnable = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 7,
                    RGBType = RGBType.R,
                    StartBitIndex = 5,
                    EndBitIndex = 5,
                    Value = value ? 1 : 0
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RInputVoltageEnable);
            }
        }
        /// <summary>
        /// Green input-voltage enable in bit 5 at index 7.
        /// </summary>
        public bool GInputVoltageEnable
        {
            get => _GInputVoltageEnable;
            set
            {
                if (_GInputVoltageEnable == value) return;
                _GInputVoltageEnable = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 7,
                    RGBType = RGBType.G,
                    StartBitIndex = 5,
                    EndBitIndex = 5,
                    Value = value ? 1 : 0
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GInputVoltageEnable);
            }
        }
        /// <summary>
        /// Blue input-voltage enable in bit 5 at index 7.
        /// </summary>
        public bool BInputVoltageEnable
        {
            get => _BInputVoltageEnable;
            set
            {
                if (_BInputVoltageEnable == value) return;
                _BInputVoltageEnable = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 7,
                    RGBType = RGBType.B,
                    StartBitIndex = 5,
                    EndBitIndex = 5,
                    Value = value ? 1 : 0
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BInputVoltageEnable);
            }
        }

        /// <summary>
        /// Red knee voltage in bits 7..6 at index 3, so values 0..3, one for each entry in
        /// RKneeVoltageList. This setter builds the model first and wraps it in a list at the call,
        /// which sends the same one-element list as the other setters.
        /// </summary>
        public byte RKneeVoltage
        {
            get { return _RKneeVoltage; }
            set
            {
                if (_RKneeVoltage == value) return;
                _RKneeVoltage = value;
                var eventArgs = new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.R,
                    StartBitIndex = 7,
                    EndBitIndex = 6,
                    Value = value,
                };
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { eventArgs });
                this.RaisePropertyChanged(() => this.RKneeVoltage);
            }
        }
        /// <summary>
        /// Green knee voltage in bits 7..6 of the G word at index 3.
        /// </summary>
        public byte GKneeVoltage
        {
            get { return _GKneeVoltage; }
            set
            {
                if (_GKneeVoltage == value) return;
                _GKneeVoltage = value;
                var eventArgs = new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.G,
                    StartBitIndex = 7,
                    EndBitIndex = 6,
                    Value = value,
                };
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { eventArgs });
                this.RaisePropertyChanged(() => this.GKneeVoltage);
            }
        }
        /// <summary>
        /// Blue knee voltage in bits 7..6 of the B word at index 3.
        /// </summary>
        public byte BKneeVoltage
        {
            get { return _BKneeVoltage; }
            set
            {
                if (_BKneeVoltage == value) return;
                _BKneeVoltage = value;
                var eventArgs = new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.B,
                    StartBitIndex = 7,
                    EndBitIndex = 6,
                    Value = value,
                };
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { eventArgs });
                this.RaisePropertyChanged(() => this.BKneeVoltage);
            }
        }
        /// <summary>
        /// Bit 0 at index 7 for all colours. There is no equality check, so every assignment,
        /// including each re-decode in SetUCPropertyValue, sends a notification.
        /// </summary>
        public bool EnableBlackScreenEnergySaving
        {
            get => _EnableBlackScreenEnergySaving;
            set
            {
                _EnableBlackScreenEnergySaving = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 7,
                    RGBType = RGBType.RGB,
                    StartBitIndex = 0,
                    EndBitIndex = 0,
                    Value = (byte)(value ? 1 : 0),
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.EnableBlackScreenEnergySaving);
            }
        }
        /// <summary>
        /// Bit 4 at index 5 for all colours, decoded from the R word. Like
        /// EnableBlackScreenEnergySaving, it notifies on every assignment.
        /// </summary>
        public bool SavingEnergy
        {
            get => _SavingEnergy;
            set
            {
                _SavingEnergy = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 5,
                    RGBType = RGBType.RGB,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = (byte)(value ? 1 : 0)
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.SavingEnergy);
            }
        }
        /// <summary>
        /// Two-bit field in bits 4..3 at index 10. Values above 3 are clamped before the equality
        /// check, so assigning 9 while 3 is held changes nothing and sends nothing.
        /// </summary>
        public byte LowGrayHighRef
        {
            get => _LowGrayHighRef;
            set
            {
                // This clamps rather than masks: 4 becomes 3, whereas masking with 3 would give 0.
                if (value > 3)
                {
                    value = 3;
                }
                if (_LowGrayHighRef == value) return;

                _LowGrayHighRef = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 10,
                    RGBType = RGBType.RGB,
                    StartBitIndex = 4,
                    EndBitIndex = 3,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.LowGrayHighRef);
            }
        }
        /// <summary>
        /// Clears each list before adding, so calling it again does not duplicate labels. The lists
        /// are plain List&lt;string&gt;, so later edits would not reach a bound view.
        /// </summary>
        private void IntialComBoxControl()
        {
            RKneeVoltageList.Clear();
            RKneeVoltageList.Add("0.25V");
            RKneeVoltageList.Add("0.3V");
            RKneeVoltageList.Add("0.35V");
            RKneeVoltageList.Add("0.45V");
            LowGrayHighRefList.Clear();
            LowGrayHighRefList.Add("1x");
            LowGrayHighRefList.Add("2x");
            LowGrayHighRefList.Add("4x");
            LowGrayHighRefList.Add("8x");
        }
        #endregion
        #region Model BadPointGain
        /// <summary>
        /// Current-gain fields hold seven-bit values; the *Bad fields hold six-bit bad-point gains.
        /// </summary>
        private bool _SmallGain;
        private ushort _rCurrentGain;
        private ushort _gCurrentGain;
        private ushort _bCurrentGain;
        private ushort _rCurrentGainBad;
        private ushort _gCurrentGainBad;
        private ushort _bCurrentGainBad;
        /// <summary>
        /// Stored inverted in bit 7 at index 2: true writes 0 and false writes 1.
        /// SetUCPropertyValue reverses this by treating a bit value of 0 as true.
        /// </summary>
        public bool SmallGain
        {
            get => _SmallGain;
            set
            {
                if (_SmallGain == value) return;
                _SmallGain = value;

                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 2,
                    RGBType = RGBType.RGB,
                    StartBitIndex = 7,
                    EndBitIndex = 7,
                    Value = (byte)(value ? 0 : 1)
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.SmallGain);
            }
        }

        /// <summary>
        /// Seven-bit red current gain in bits 6..0 at index 2. The setter masks rather than clamps,
        /// so 130 (0x82) becomes 2 and 128 becomes 0. After notifying it refreshes
        /// RCurrentGainPercent and, while SynAdjustEnable is on, copies the value to green and
        /// blue.
        /// </summary>
        public ushort RCurrentGain
        {
            get { return _rCurrentGain; }
            set
            {
                value &= CurrentGainRegMax;
                if (value == _rCurrentGain) return;

                _rCurrentGain = value;

                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 2,
                    RGBType = RGBType.R,
                    StartBitIndex = 6,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.RCurrentGain);
                UpdateRCurrentGainPercent(value);
                // The mirroring ends because every setter returns on an equal value. Setting red
                // to 40 sets green to 40; green's own mirror finds red unchanged and sets blue to
                // 40; blue's mirror then finds red and green already at 40.
                if (SynAdjustEnable)
                {
                    GCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// Seven-bit green current gain in bits 6..0 of the G word at index 2; while sync is on it
        /// is mirrored to red and blue the same way.
        /// </summary>
        public ushort GCurrentGain
        {
            get { return _gCurrentGain; }
            set
            {
                value &= CurrentGainRegMax;
                if (value == _gCurrentGain) return;

                _gCurrentGain = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 2,
                    RGBType = RGBType.G,
                    StartBitIndex = 6,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.GCurrentGain);
                UpdateGCurrentGainPercent(value);
                if (SynAdjustEnable)
                {
                    RCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// Seven-bit blue current gain in bits 6..0 of the B word at index 2; while sync is on it
        /// is mirrored to red and green.
        /// </summary>
        public ushort BCurrentGain
        {
            get { return _bCurrentGain; }
            set
            {
                value &= CurrentGainRegMax;
                if (value == _bCurrentGain) return;

                _bCurrentGain = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 2,
                    RGBType = RGBType.B,
                    StartBitIndex = 6,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.BCurrentGain);
                UpdateBCurrentGainPercent(value);
                if (SynAdjustEnable)
                {
                    RCurrentGain = value;
                    GCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// Display text refreshed by UpdateRCurrentGainPercent whenever RCurrentGain changes;
        /// nothing in this class sends it to hardware.
        /// </summary>
        private string _rCurrentGainPercent = "0%";

        public string RCurrentGainPercent
        {
            get { return _rCurrentGainPercent; }
            set
            {
                _rCurrentGainPercent = value;
                RaisePropertyChanged(() => this.RCurrentGainPercent);
            }
        }
        private string _gCurrentGainPercent = "0%";

        public string GCurrentGainPercent
        {
            get { return _gCurrentGainPercent; }
            set
            {
                _gCurrentGainPercent = value;
                RaisePropertyChanged(() => this.GCurrentGainPercent);
            }
        }
        private string _bCurrentGainPercent = "0%";

        public string BCurrentGainPercent
        {
            get { return _bCurrentGainPercent; }
            set
            {
                _bCurrentGainPercent = value;
                RaisePropertyChanged(() => this.BCurrentGainPercent);
            }
        }

        private bool _synAdjustEnable = false;

        /// <summary>
        /// Bit 0 of the V word at index 0. Turning it on does not re-align gains that already
        /// differ; mirroring starts with the next gain assignment.
        /// </summary>
        public bool SynAdjustEnable
        {
            get { return _synAdjustEnable; }
            set
            {
                if (_synAdjustEnable == value) return;
                _synAdjustEnable = value;

                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 0,
                    RGBType = RGBType.V,
                    StartBitIndex = 0,
                    EndBitIndex = 0,
                    Value = (byte)(value ? 1 : 0),
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.SynAdjustEnable);
            }
        }

        private bool _failureLedEliminationEnable = false;
        /// <summary>
        /// Bit 1 at index 12 for all colours. Each assignment, with no equality check, also copies
        /// the flag to the card's IsCommonStarSwipPoint and notifies. The flag gates
        /// BtnBadPointRemoveCommond and chooses the bytes OnSetConfigEn sends.
        /// </summary>
        public bool FailureLedEliminationEnable
        {
            get { return _failureLedEliminationEnable; }
            set
            {
                card.Scanboard02Info.IsCommonStarSwipPoint = value;
                _failureLedEliminationEnable = value;

                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 12,
                    RGBType = RGBType.RGB,
                    StartBitIndex = 1,
                    EndBitIndex = 1,
                    Value = (byte)(value ? 1 : 0),
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.FailureLedEliminationEnable);
            }
        }
        /// <summary>
        /// Six-bit red bad-point gain in V bits 5..0 at index 2; green uses index 3 and blue index
        /// 4. Masking turns 70 into 6. Besides notifying, the setter writes 0x200 | value into slot
        /// 0 of the card's FirstConfigRegister, refreshes the percentage text and, while
        /// SynAdjustEnableErr is on, copies the value to green and blue.
        /// </summary>
        public ushort RCurrentGainBad
        {
            get { return _rCurrentGainBad; }
            set
            {
                value &= BadPointGainRegMax;
                if (value == _rCurrentGainBad) return;

                _rCurrentGainBad = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 2,
                    RGBType = RGBType.V,
                    StartBitIndex = 5,
                    EndBitIndex = 0,
                    Value = value,
                });

                this.UCPropertyNotify?.Invoke(eventArgs);
                // Keeps the receiver card's configuration array in step with the property; the
                // helper masks the value to six bits again.
                Set0200AddrFirstGroup(RGBType.R, value);
                UpdateRCurrentGainPercentBad(value);
                this.RaisePropertyChanged(() => this.RCurrentGainBad);
                // Mirroring ends through the equality checks, as it does for the current gains.
                if (SynAdjustEnableErr)
                {
                    GCurrentGainBad = value;
                    BCurrentGainBad = value;
                }
            }
        }

        /// <summary>
        /// Green bad-point gain in V bits 5..0 at index 3, mirrored into slot 1 of
        /// FirstConfigRegister.
        /// </summary>
        public ushort GCurrentGainBad
        {
            get { return _gCurrentGainBad; }
            set
            {
                value &= BadPointGainRegMax;
                if (value == _gCurrentGainBad) return;

                _gCurrentGainBad = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.V,
                    StartBitIndex = 5,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                Set0200AddrFirstGroup(RGBType.G, value);
                UpdateGCurrentGainPercentBad(value);
                this.RaisePropertyChanged(() => this.GCurrentGainBad);
                if (SynAdjustEnableErr)
                {
                    RCurrentGainBad = value;
                    BCurrentGainBad = value;
                }
            }
        }

        /// <summary>
        /// Blue bad-point gain in V bits 5..0 at index 4, mirrored into slot 2 of
        /// FirstConfigRegister.
        /// </summary>
        public ushort BCurrentGainBad
        {
            get { return _bCurrentGainBad; }
            set
            {
                value &= BadPointGainRegMax;
                if (value == _bCurrentGainBad) return;

                _bCurrentGainBad = value;
                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 4,
                    RGBType = RGBType.V,
                    StartBitIndex = 5,
                    EndBitIndex = 0,
                    Value = value,
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                Set0200AddrFirstGroup(RGBType.B, value);
                UpdateBCurrentGainPercentBad(value);
                this.RaisePropertyChanged(() => this.BCurrentGainBad);
                if (SynAdjustEnableErr)
                {
                    RCurrentGainBad = value;
                    GCurrentGainBad = value;
                }
            }
        }

        private string _rCurrentGainPercentBad = "0%";
        /// <summary>
        /// 坏点语音的百分比（只进行界面显示）
        /// </summary>
        public string RCurrentGainPercentBad
        {
            get { return _rCurrentGainPercentBad; }
            set
            {
                _rCurrentGainPercentBad = value;
                RaisePropertyChanged(() => this.RCurrentGainPercentBad);
            }
        }
        private string _gCurrentGainPercentBad = "0%";
        /// <summary>
        /// 坏点语音的百分比（只进行界面显示）
        /// </summary>
        public string GCurrentGainPercentBad
        {
            get { return _gCurrentGainPercentBad; }
            set
            {
                _gCurrentGainPercentBad = value;
                RaisePropertyChanged(() => this.GCurrentGainPercentBad);
            }
        }
        private string _bCurrentGainPercentBad = "0%";
        /// <summary>
        /// 坏点语音的百分比（只进行界面显示）
        /// </summary>
        public string BCurrentGainPercentBad
        {
            get { return _bCurrentGainPercentBad; }
            set
            {
                _bCurrentGainPercentBad = value;
                RaisePropertyChanged(() => this.BCurrentGainPercentBad);
            }
        }

        /// <summary>
        /// Stored in bit 1 of the V word at index 0, next to SynAdjustEnable in bit 0.
        /// </summary>
        private bool _synAdjustEnableErr = false;
        /// <summary>
        /// 坏点语音同步调节使能
        /// </summary>
        public bool SynAdjustEnableErr
        {
            get { return _synAdjustEnableErr; }
            set
            {
                if (_synAdjustEnableErr == value) return;
                _synAdjustEnableErr = value;

                var eventArgs = new List<UCPropertyNotifyModel>();
                eventArgs.Add(new UCPropertyNotifyModel()
                {
                    Index = 0,
                    RGBType = RGBType.V,
                    StartBitIndex = 1,
                    EndBitIndex = 1,
                    Value = (byte)(value ? 1 : 0),
                });
                this.UCPropertyNotify?.Invoke(eventArgs);
                this.RaisePropertyChanged(() => this.SynAdjustEnableErr);
            }
        }
        // 将寄存器值格式化成百分比显示
        private static string FormatCurrentGainPercent(ushort reg)
        {
            // Scales the seven-bit value to 0–200% with two decimals: 127 gives "200.00%", and 64
            // gives 64×200/127 ≈ 100.79, shown as "100.79%". The mask keeps display in range even
            // if an unmasked value is passed.
            return ((reg & CurrentGainRegMax) * CurrentGainPercentMax / CurrentGainRegMax).ToString("f2") + "%";
        }
        private static string FormatBadPointCurrentGainPercent(ushort reg)
        {
            // Scales 0–63 to 0–100%: 19 gives 19×100/63 ≈ 30.16, shown as "30.16%", and 63 gives
            // "100.00%". "f2" formats with the current culture's decimal separator.
            return ((reg & BadPointGainRegMax) * BadPointGainPercentMax / BadPointGainRegMax).ToString("f2") + "%";
        }
        /// <summary>
        /// Each wrapper sets one display string; the gain setters call them after notifying, and
        /// SetAllRegisterToNormalMode calls the bad-point versions directly.
        /// </summary>
        private void UpdateRCurrentGainPercent(ushort rGain)
        {
            RCurrentGainPercent = FormatCurrentGainPercent(rGain);
        }
        private void UpdateGCurrentGainPercent(ushort gGain)
        {
            GCurrentGainPercent = FormatCurrentGainPercent(gGain);
        }
        private void UpdateBCurrentGainPercent(ushort bGain)
        {
            BCurrentGainPercent = FormatCurrentGainPercent(bGain);
        }
        /// <summary>
        /// Separate from the current-gain wrappers because bad-point gains use the six-bit, 100%
        /// scale.
        /// </summary>
        private void UpdateRCurrentGainPercentBad(ushort rGain)
        {
            RCurrentGainPercentBad = FormatBadPointCurrentGainPercent(rGain);
        }
        private void UpdateGCurrentGainPercentBad(ushort gGain)
        {
            GCurrentGainPercentBad = FormatBadPointCurrentGainPercent(gGain);
        }
        private void UpdateBCurrentGainPercentBad(ushort bGain)
        {
            BCurrentGainPercentBad = FormatBadPointCurrentGainPercent(bGain);
        }
        /// <summary>
        /// Sends the single byte 0x01 to scan-board address 0x0100009A through the shared accessor
        /// and reports success or failure in a message box. With no accessor it returns without any
        /// message. The 50 ms sleep blocks the calling thread before the completion box appears.
        /// </summary>
        private void UpdateDate()
        {
            if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor == null) return;
            IDataAccessor accessor = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor;
            PackageRequestV3 package = new PackageRequestV3 { ScanboardAddr = 0x0100009A, DataThree = new byte[] { 0x01 } };
            PackageResult processResult = accessor.SendData(package, true, null, false, 30000);
            if (processResult != PackageResult.Success)
            {
                NovaMessageBox.Show(ModeBase.GetLangStrEx("发送失败！", "CabinetStr_SendFail"), NovaMessageBoxImage.Error);
                return;
            }
            System.Threading.Thread.Sleep(50);
            NovaMessageBox.Show(ModeBase.GetLangStrEx("数据更新完成", "chip_DataUpdateComplete"), NovaMessageBoxImage.Information);
        }
        /// <summary>
        /// Pushes the selected chip's register groups to the scan board, then the bad-point removal
        /// settings. The steps run in order and stop at the first failed send: register groups,
        /// then six bad-point commands, then a final one-byte write chosen by
        /// FailureLedEliminationEnable. A missing accessor is logged; a missing chip model or
        /// register list returns without logging.
        /// </summary>
        private void OnSetConfigEn()
        {
            if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_HX8066_ExtendViewModel.OnSetConfigEn",
                    Content = "SendScanBoardParameters.Instance.Accessor为空",
                    ErrLevel = ErrLevel.Notify
                });
                return;
            }

            // A local card read again from CommonConstValue, hiding the field, so the chip list is
            // the one current when the command runs.
            var card = CommonConstValue.Instance.ReceiverCardInstance;
            // The as-cast yields null when the selected chip model is not IChipCommon, and the
            // next check then ends the method.
            var chipModel = card?.ChipList?[card.SelectChipModelIndex] as IChipCommon;
            if (chipModel?.Register == null)
            {
                return; // 如果寄存器为空，直接返回，不做任何操作
            }

            // --------------- 2. 发送 regsiter 组包并下发 CMD ---------------
            for (int ci = 0; ci < chipModel.Register.Count; ci++)
            {
                // Each group is packed by ChipRegisterHelper.GetSpecialGroupBytes and sent to its
                // own address, 0x37000400 plus 8192 (0x2000) per group: group 0 goes to 0x37000400
                // and group 1 to 0x37002400. The log line prints the same base, written as decimal
                // 922747904.
                var group = chipModel.Register[ci].Registers;
                byte[] allData = ChipRegisterHelper.GetSpecialGroupBytes(group);
                PackageResult result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(
                    new PackageRequestV3
                    {
                        ScanboardAddr = (uint)(0x37000400 + ci * 8192),
                        DataThree = allData
                    });

                // A failure is logged and stops the method; groups already sent are not rolled
                // back, and no bad-point command is sent.
                if (result != PackageResult.Success)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "UC_HX8066_ExtendViewModel.OnSetConfigEn",
                        Content = $"发送寄存器数据失败 Index={ci}, Addr=0x{922747904 + ci * 8192:X}",  ErrLevel = ErrLevel.Error
                    });
                    return;
                }
            }

          

            // 坏点去除寄存器件
            byte removeBadPoint = (byte)(FailureLedEliminationEnable ? 2 : 0);

            // Six commands of the same shape that differ in their leading bytes. Each ends with
            // removeBadPoint, which is 2 when elimination is on and 0 otherwise.
            byte[][] bprcomands = new byte[][]
            {
                new byte[] { 0x60, 0x00, 0x00, 0x1B, 0xFD, removeBadPoint },
                new byte[] { 0x62, 0x00, 0x00, 0x1B, 0xFD, removeBadPoint },
                new byte[] { 0x64, 0x00, 0x00, 0x1B, 0xFD, removeBadPoint },
                new byte[] { 0x60, 0x0E, 0x20, 0x37, 0xFD, removeBadPoint },
                new byte[] { 0x62, 0x0E, 0x20, 0x37, 0xFD, removeBadPoint },
                new byte[] { 0x64, 0x0E, 0x20, 0x37, 0xFD, removeBadPoint },
            };

            // Sent one at a time to 0x010000B5. A failure shows the send-failed message and skips
            // the remaining commands and the final write.
            foreach (var comand in bprcomands)
            {
                var processResult = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3
                {
                    ScanboardAddr = 0x010000B5,
                    DataThree = comand
                });
                if (processResult != PackageResult.Success)
                {
                    NovaMessageBox.Show(ModeBase.GetLangStrEx("发送失败！", "CabinetStr_SendFail"), NovaMessageBoxImage.Error);
                    return;
                }
            }
            // Final one-byte write to 0x020001A9: 0x55 when elimination is on, 0x54 when it is
            // off.
            ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3
            {
                ScanboardAddr = 0x020001A9,
                DataThree = new byte[]
                {
                        (byte)(FailureLedEliminationEnable ? 0x55 : 0x54)
                }
            });
        }
       
        /// <summary>
        /// Updates one colour's slot in card.Scanboard02Info.FirstConfigRegister to 0x200 | (data
        /// &amp; 0x3F), so bit 9 is set and bits 5..0 hold the gain; 19 gives 0x213, which is 531.
        /// A missing array, or one shorter than three, is first replaced by {531, 531, 531, 0}.
        /// Only R, G and B are handled; any other RGBType leaves the array unchanged.
        /// </summary>
        private void Set0200AddrFirstGroup(RGBType rGB, ushort data)
        {
            const ushort zeroBitMax = 0x3F;
            // Without a card nothing is updated; the caller has already sent its notification by
            // this point.
            if (card == null)
                return;
            data &= zeroBitMax;
            if (card.Scanboard02Info.FirstConfigRegister == null ||
                card.Scanboard02Info.FirstConfigRegister.Length < 3)
            {
                //1. [9] 默认为1.[7:6] 分别为00，[5:0]为坏点语音调节等级默认19
                card.Scanboard02Info.FirstConfigRegister = new short[] { 531, 531, 531, 00 };
            }

            // The array is changed in place, so the card sees the new slot value without the array
            // being reassigned.
            var address02Params = card.Scanboard02Info.FirstConfigRegister;

            switch (rGB)
            {
                case RGBType.R:
                    address02Params[0] = (short)(0x200 | data);
                    break;
                case RGBType.G:
                    address02Params[1] = (short)(0x200 | data);
                    break;
                case RGBType.B:
                    address02Params[2] = (short)(0x200 | data);
                    break;
            }
        }
        /// <summary>
        /// After the user confirms, resets the given registers to the defaults of the
        /// fourth-generation card for the first module's driver chip type, keeping a few
        /// cabinet-specific fields. Positions 0, 4 and 8 are read without a count check and 11 only
        /// when present, and ModuleInfos[0] is used, so at least nine registers and one module are
        /// expected. Afterwards every property is refreshed from the registers and all bad-point
        /// gains are set to 19.
        /// </summary>
        private void OnRestoreDefault(List<Register> registers)
        {
            if (registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_HX8066_ExtendViewModel.OnRestoreDefault",
                    Content = "Function = OnRestoreDefault",
                    ErrLevel = ErrLevel.Error
                });
                return;
            }
            // Cancelling leaves the registers untouched; nothing has been read or written before
            // this point.
            if (!NovaMessageBox.Show(ModeBase.GetLangStrEx("提示", "CabinetStr_Tip"), ModeBase.GetLangStrEx("确认将当前帧频寄存器参数恢复至默认吗？", "Cabinet_SendanryConfirm"), System.Windows.MessageBoxButton.OKCancel))
            {
                return;
            }
            int DriverChipType = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            // Looks up the default card by the first module's driver chip type. When none is found
            // the method logs and stops before changing anything.
            var defaultCard = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(DriverChipType));
            if (defaultCard == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_HX8066_ExtendViewModel.OnRestoreDefault",
                    Content = "未拿到默认接收卡对象 Function = OnRestoreDefault",
                    ErrLevel = ErrLevel.Error
                });
                return;
            }
            var ScanBoardType = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            // Saves the fields that must survive the reset before the defaults overwrite them: R
            // bits 3..2 of position 4, R bits 7..6 and V bits 8..2 of position 0, and three ranges
            // of position 8's R word. Example: if position 8's R word is 0b1011_0110, data4 =
            // 0b10, data5 = 0b11 and data6 = 0b011.
            var data1 = (int)(UIntOperation.GetBitsValue(registers[4].R, 3, 2));
            var data2 = (int)(UIntOperation.GetBitsValue(registers[0].R, 7, 6));
            var data3 = (int)(UIntOperation.GetBitsValue(registers[0].V, 8, 2));
            var data4 = (int)(UIntOperation.GetBitsValue(registers[8].R, 7, 6));
            var data5 = (int)(UIntOperation.GetBitsValue(registers[8].R, 5, 4));
            var data6 = (int)(UIntOperation.GetBitsValue(registers[8].R, 3, 1));
            // Position 11 is optional: 0 is used when it does not exist, and it is written back
            // only when it does.
            var data7 = registers.Count > 11 ? (int)UIntOperation.GetBitsValue(registers[11].R, 7, 0) : 0;
            var defaultregs = defaultCard.ConstData.ChipRegisterGroups;
            // 取最小长度，防止数组越界
            int len = Math.Min(defaultregs.Length, registers.Count);
            for (int i = 0; i < len; i++)
            {
                // Each default group's Red, Green, Blue and VRed go into the register's R, G, B
                // and V words.
                var g = defaultregs[i];
                var reg = registers[i];
                reg.R = g.Red;
                reg.G = g.Green;
                reg.B = g.Blue;
                reg.V = g.VRed;
            }
            // Position 0 bits 5..0 receive the scan type minus one, so a scan type of 16 writes
            // 15. The writes after it put the saved fields back on top of the defaults, using the
            // same bit ranges they were read from.
            WriteRegisterHelper.WriteRegister(registers, RGBType.All, 0, 5, 0, (byte)(ScanBoardType - 1));
            WriteRegisterHelper.WriteRegister(registers, RGBType.All, 4, 3, 2, (byte)data1);
            WriteRegisterHelper.WriteRegister(registers, RGBType.All, 0, 7, 6, (byte)data2);
            WriteRegisterHelper.WriteRegister(registers, RGBType.V, 0, 8, 2, (byte)data3);
            WriteRegisterHelper.WriteRegister(registers, RGBType.All, 8, 7, 6, (byte)data4);
            WriteRegisterHelper.WriteRegister(registers, RGBType.All, 8, 5, 4, (byte)data5);
            WriteRegisterHelper.WriteRegister(registers, RGBType.All, 8, 3, 1, (byte)data6);
            if (registers.Count > 11)
            {
                WriteRegisterHelper.WriteRegister(registers, RGBType.All, 11, 7, 0, (byte)data7);
            }

            // Refreshes every bound property from the restored words; in real-time mode each call
            // can also resend the whole list.
            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }
            // Bad-point gains are forced to 19 after the refresh, overriding the values just
            // decoded from the V words; these setters also update the FirstConfigRegister slots.
            RCurrentGainBad = 19;
            GCurrentGainBad = 19;
            BCurrentGainBad = 19;

            NovaMessageBox.Show(ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"), NovaMessageBoxImage.Error);
        }

        #endregion
        #region Command
        private RelayCommand _btnBadPointRemoveCommond;
        /// <summary>
        /// Created on first access and reused after that. It does nothing while
        /// FailureLedEliminationEnable is false; otherwise it passes PackageBuilder.GetBadPoint()
        /// to the helper's OnButtonSetConfig.
        /// </summary>
        public RelayCommand BtnBadPointRemoveCommond
        {
            get
            {
                if (_btnBadPointRemoveCommond == null)
                {
                    _btnBadPointRemoveCommond = new RelayCommand(() =>
                    {
                        if (!FailureLedEliminationEnable)
                            return;
                        _getBadPointHelper.OnButtonSetConfig(PackageBuilder.GetBadPoint());
                    });
                }
                return _btnBadPointRemoveCommond;
            }
        }


        private RelayCommand _clickFailureLEDEliminationEn;
        /// <summary>
        /// Created on first access; each execution runs the full OnSetConfigEn send sequence.
        /// </summary>
        public RelayCommand ClickFailureLEDEliminationEn
        {
            get
            {
                if (_clickFailureLEDEliminationEn == null)
                {
                    _clickFailureLEDEliminationEn = new RelayCommand(() =>
                    {
                        OnSetConfigEn();
                    });
                }
                return _clickFailureLEDEliminationEn;
            }
        }

        private RelayCommand _btnUpdate;
        /// <summary>
        /// Created on first access; each execution runs UpdateDate.
        /// </summary>
        public RelayCommand BtnUpdate
        {
            get
            {
                if (_btnUpdate == null)
                {
                    _btnUpdate = new RelayCommand(() =>
                    {
                        UpdateDate();
                    });
                }
                return _btnUpdate;
            }
        }
        private RelayCommand _btnRestoreDefault;
        /// <summary>
        /// The lambda reads _registerList when it runs, not when the command is built, so it uses
        /// the list last set by SetAllRegisterToNormalMode or RegisterList. Before that the list is
        /// null and OnRestoreDefault only logs.
        /// </summary>
        public RelayCommand BtnDefaultParamCmd
        {
            get
            {
                if (_btnRestoreDefault == null)
                {
                    _btnRestoreDefault = new RelayCommand(() =>
                    {
                        OnRestoreDefault(_registerList);
                    });
                }
                return _btnRestoreDefault;
            }
        }
        #endregion
        /// <summary>
        /// Clears the same three references as the finalizer. Afterwards setters still update their
        /// fields and PropertyChanged, but notifications go nowhere, and restoring defaults or
        /// real-time sending has no list to work on.
        /// </summary>
        public void ClearReferences()
        {
            this.RegisterList = null;
            this.UCPropertyNotify = null;
            this.ListTransfer = null;
        }

        #region 接口实现
        /// <summary>
        /// Holds the 128-step table built in the constructor. The setter accepts null, and
        /// GetGainStepInfo then rebuilds the table on its next call.
        /// </summary>
        public CurrentGainStepInfo GainStepInfo
        {
            get { return _currentGainStepInfo; }
            set
            {
                _currentGainStepInfo = value;
                RaisePropertyChanged(() => GainStepInfo);
            }
        }

        /// <summary>
        /// Holds the 64-step bad-point table. Unlike GainStepInfo, nothing rebuilds it if it is set
        /// to null.
        /// </summary>
        public CurrentGainStepInfo GainStepInfoBad
        {
            get { return _badPointGainStepInfo; }
            set
            {
                _badPointGainStepInfo = value;
                RaisePropertyChanged(() => GainStepInfoBad);
            }
        }
        /// <summary>
        /// The register list shared with the host. SetAllRegisterToNormalMode and RegisterList
        /// assign it, OnRestoreDefault edits its Register objects in place, and SetUCPropertyValue
        /// packs it for real-time sending.
        /// </summary>
        private List<Register> _registerList;

        /// <summary>
        /// 获取或设置寄存器集合
        /// </summary>
        public List<Register> RegisterList
        {
            get => _registerList; set
            {
                _registerList = value;
            }
        }

        public List<RegisterModel> ListTransfer { get; set; }

        /// <summary>
        /// Reuses one cached GainInfo, so every call returns the same object filled with the
        /// current values, and a caller holding an earlier result sees it change. After SetGainInfo
        /// the cache is the caller's own object, which this method then overwrites.
        /// </summary>
        public GainInfo GetGainInfo()
        {
            if (_gainInfo == null)
            {
                _gainInfo = new GainInfo();
            }
            _gainInfo.IsSynAdjust = SynAdjustEnable;
            _gainInfo.RGain = RCurrentGain;
            _gainInfo.GGain = GCurrentGain;
            _gainInfo.BGain = BCurrentGain;
            return _gainInfo;
        }

        /// <summary>
        /// Ignores null. SynAdjustEnable is applied first, so with sync on each gain assignment is
        /// mirrored and the last one wins: R=10, G=20, B=30 leaves all three at 30. The values are
        /// cast to ushort, and the setters then mask them to seven bits.
        /// </summary>
        public void SetGainInfo(GainInfo gainInfo)
        {
            if (gainInfo == null)
            {
                return;
            }
            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
        }

        private GainInfo _gainInfo;

        #endregion

        #region IChipHelper
        /// <summary>
        /// 设置所有寄存器至正常模式
        /// </summary>
        /// <param name="registers"></param>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            // Stores the list before decoding, so the real-time send inside SetUCPropertyValue
            // already has it. Null or empty input leaves everything unchanged, including the
            // previous list.
            if (registers == null || registers.Count <= 0) return;
            _registerList = registers;
            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }
            // Refreshes the bad-point percentages explicitly, because their setters skip the
            // refresh when the decoded value equals the current one.
            UpdateRCurrentGainPercentBad(RCurrentGainBad);
            UpdateGCurrentGainPercentBad(GCurrentGainBad);
            UpdateBCurrentGainPercentBad(BCurrentGainBad);
        }

        /// <summary>
        /// 根据寄存器设置Panel的属性集合
        /// </summary>
        /// <param name="register"></param>
        public void SetUCPropertyValue(Register register)
        {
            if (register == null) return;

            // Register.Index starts at 1; each case number below equals the Index used in the
            // matching outgoing notifications, so Register.Index 3 (case 2) carries the current
            // gains.
            if (register.Index < 1) return;
            int source = register.Index - 1;
            // Cases 8, 9, 11 and any number above 12 decode nothing but still reach the real-time
            // send at the end.
            switch (source)
            {
                case 0:
                    // Bit 0 of V is current-gain sync and bit 1 is bad-point sync; comparing first
                    // keeps the sync setters from sending a notice when the decoded flag is
                    // unchanged.
                    bool v = UIntOperation.GetBitsValue(register.V, 0, 0) == 1;
                    if (SynAdjustEnable != v)
                    {
                        SynAdjustEnable = v;
                    }
                    bool v1 = UIntOperation.GetBitsValue(register.V, 1, 1) == 1;
                    if (SynAdjustEnableErr != v1)
                    {
                        SynAdjustEnableErr = v1;
                    }
                    break;
                case 1:
                    this.RClampAdjustmentTime = (byte)UIntOperation.GetBitsValue(register.R, 4, 0);
                    this.GClampAdjustmentTime = (byte)UIntOperation.GetBitsValue(register.G, 4, 0);
                    this.BClampAdjustmentTime = (byte)UIntOperation.GetBitsValue(register.B, 4, 0);
                    this.RLowGrayGevelGptimization = (byte)UIntOperation.GetBitsValue(register.R, 7, 5);
                    this.GLowGrayGevelGptimization = (byte)UIntOperation.GetBitsValue(register.G, 7, 5);
                    this.BLowGrayGevelGptimization = (byte)UIntOperation.GetBitsValue(register.B, 7, 5);
                    break;
                case 2:
                    ushort rGain = (ushort)UIntOperation.GetBitsValue(register.R, 6, 0);
                    ushort gGain = (ushort)UIntOperation.GetBitsValue(register.G, 6, 0);
                    ushort bGain = (ushort)UIntOperation.GetBitsValue(register.B, 6, 0);
                    // With sync on, assigning red mirrors to green and blue before their own
                    // decoded values are applied, so the last differing assignment decides. R=10,
                    // G=20, B=30 with sync on ends with all three at 30.
                    if (RCurrentGain != rGain) { RCurrentGain = rGain; }
                    if (GCurrentGain != gGain) { GCurrentGain = gGain; }
                    if (BCurrentGain != bGain) { BCurrentGain = bGain; }
                    // SmallGain is stored inverted, so a bit value of 0 means true.
                    SmallGain = UIntOperation.GetBitsValue(register.R, 7, 7) == 0;
                    //坏点修正
                    ushort temprValue = (ushort)UIntOperation.GetBitsValue(register.V, 5, 0);
                    // The red bad-point gain is in V bits 5..0 of this same register; green and
                    // blue come from the next two registers.
                    if (RCurrentGainBad != temprValue) { RCurrentGainBad = temprValue; }
                    break;
                // Knee voltage and first-line compensation share each colour word; bit 0 is not
                // decoded.
                case 3:
                    RFirstLineCompensationLevel = (byte)UIntOperation.GetBitsValue(register.R, 5, 1);
                    GFirstLineCompensationLevel = (byte)UIntOperation.GetBitsValue(register.G, 5, 1);
                    BFirstLineCompensationLevel = (byte)UIntOperation.GetBitsValue(register.B, 5, 1);
                    RKneeVoltage = (byte)UIntOperation.GetBitsValue(register.R, 7, 6);
                    GKneeVoltage = (byte)UIntOperation.GetBitsValue(register.G, 7, 6);
                    BKneeVoltage = (byte)UIntOperation.GetBitsValue(register.B, 7, 6);
                    //坏点修正Green
                    ushort tempgValue = (ushort)UIntOperation.GetBitsValue(register.V, 5, 0);
                    // The green bad-point gain is in V bits 5..0 of this register.
                    if (GCurrentGainBad != tempgValue) { GCurrentGainBad = tempgValue; }
                    break;
                case 4:
                    this.RLowAshColorCompensation = (byte)UIntOperation.GetBitsValue(register.R, 7, 5);
                    this.GLowAshColorCompensation = (byte)UIntOperation.GetBitsValue(register.G, 7, 5);
                    this.BLowAshColorCompensation = (byte)UIntOperation.GetBitsValue(register.B, 7, 5);
                    //坏点修正Blue
                    ushort tempbValue = (ushort)UIntOperation.GetBitsValue(register.V, 5, 0);
                    // The blue bad-point gain is in V bits 5..0 of this register.
                    if (BCurrentGainBad != tempbValue)
                    { BCurrentGainBad = tempbValue; }
                    break;
                case 5:
                    RShadowEliminationLevel = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    GShadowEliminationLevel = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    BShadowEliminationLevel = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    // SavingEnergy and Coupling1 are read from the R word only, although their
                    // setters notify for all colours.
                    SavingEnergy = UIntOperation.GetBitsValue(register.R, 4, 4) == 0 ? false : true;
                    Coupling1 = (byte)UIntOperation.GetBitsValue(register.R, 7, 7);
                    break;
                case 6:
                    RCouplingOptimization = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    GCouplingOptimization = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    BCouplingOptimization = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    RCouplingOptimizationSecondEnable = UIntOperation.GetBitsValue(register.R, 4, 4) == 0 ? false : true;
                    GCouplingOptimizationSecondEnable = UIntOperation.GetBitsValue(register.G, 4, 4) == 0 ? false : true;
                    BCouplingOptimizationSecondEnable = UIntOperation.GetBitsValue(register.B, 4, 4) == 0 ? false : true;
                    break;
                case 7:
                    // Bit 0 of R is the black-screen flag; input voltage uses bits 4..1 and its
                    // enable bit 5 of each colour word.
                    EnableBlackScreenEnergySaving = (byte)UIntOperation.GetBitsValue(register.R, 0, 0) == 0 ? false : true;
                    RInputVoltage = (byte)UIntOperation.GetBitsValue(register.R, 4, 1);
                    GInputVoltage = (byte)UIntOperation.GetBitsValue(register.G, 4, 1);
                    BInputVoltage = (byte)UIntOperation.GetBitsValue(register.B, 4, 1);
                    RInputVoltageEnable = UIntOperation.GetBitsValue(register.R, 5, 5) == 0 ? false : true;
                    GInputVoltageEnable = UIntOperation.GetBitsValue(register.G, 5, 5) == 0 ? false : true;
                    BInputVoltageEnable = UIntOperation.GetBitsValue(register.B, 5, 5) == 0 ? false : true;
                    break;
                case 10:
                    // The setter clamps to 3, which a two-bit field never exceeds.
                    LowGrayHighRef = (byte)UIntOperation.GetBitsValue(register.R, 4, 3);
                    break;
                case 12:
                    // Goes through the setter, so decoding also updates the card's
                    // IsCommonStarSwipPoint and sends a notification every time.
                    FailureLedEliminationEnable = UIntOperation.GetBitsValue(register.R, 1, 1) == 1 ? true : false;
                    break;
            }

            // 实时发送
            if (CommonConstValue.Instance.IsDriverChipParamsSendRealTime == true
                && CommonConstValue.Instance.IsStopRealTime == false
                && NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.Count > 0
                && this._registerList != null)
            {
                // Runs after every decoded register rather than once per list. When real-time
                // sending is on, not stopped, equipment is selected and a list is held, the whole
                // _registerList is packed by GetSpecialGroupPackage and sent each time.
                if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor != null)
                {
                    ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(ChipRegisterHelper.GetSpecialGroupPackage(this._registerList), true);
                }
            }
        }

        /// <summary>
        /// 更新数据来自收集卡
        /// </summary>
        public void UpdateDataFromRecvcard()
        {

        }

        /// <summary>
        /// 创建默认的当前增益步骤信息
        /// </summary>
        /// <returns></returns>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            // Keys equal register values 0..127, and each gain is i×200/127/100, so 127 gives 2.0
            // and 64 gives about 1.008.
            currentGainStepInfo.TotalStep = 128;
            for (int i = 0; i < currentGainStepInfo.TotalStep; i++)
            {
                currentGainStepInfo.GainStepMapping.Add(i,
                    new RegistorGainMapping()
                    {
                        RegistorValue = i,
                        CurrentGain = (float)(i * CurrentGainPercentMax / 127d / 100.0)
                    });
            }

            return currentGainStepInfo;
        }
        /// <summary>
        /// 创建红绿蓝坏点语音的增益步骤
        /// </summary>
        /// <returns></returns>
        public CurrentGainStepInfo CreateDefineBadPointGainStepInfo()
        {
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            // Keys 0..63 map to i×100/63/100, so 63 gives 1.0 and 19 gives about 0.302.
            currentGainStepInfo.TotalStep = 64;
            for (int i = 0; i < currentGainStepInfo.TotalStep; i++)
            {
                currentGainStepInfo.GainStepMapping.Add(i,
                    new RegistorGainMapping()
                    {
                        RegistorValue = i,
                        CurrentGain = (float)(i * BadPointGainPercentMax / 63d / 100.0)
                    });
            }
            return currentGainStepInfo;
        }

        /// <summary>
        /// 获取当前增益步骤
        /// </summary>
        /// <returns></returns>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            // Rebuilds the table if GainStepInfo was set to null, so callers always get a table.
            if (_currentGainStepInfo == null)
            {
                _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
            }
            return _currentGainStepInfo;
        }

        /// <summary>
        /// 获取默认的增益
        /// </summary>
        /// <returns></returns>
        public DefaultGain GetDefaultGain()
        {
            // Returns a new DefaultGain on each call, with 63 for all three levels.
            return new DefaultGain() { RLevel = 63, GLevel = 63, BLevel = 63 };
        }
        #endregion
    }
}
