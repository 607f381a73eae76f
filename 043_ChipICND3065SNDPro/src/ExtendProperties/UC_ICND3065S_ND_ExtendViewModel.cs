/*
 * Holds the state behind a per-channel (R, G, B) chip settings page. It builds the combo box
 * option lists, keeps byte, ushort and bool backing fields for each setting, and exposes a default
 * gain step description. The constructor fills CurrentGainStepInfo2, builds every list through
 * InitComboBoxControl, and subscribes to ConstValue.SwitchLanguage. On a language switch,
 * UpdateLanguage saves the current selections, rebuilds the lists with translated text, restores
 * the selections and re-raises their change notifications. ClearReferences, and the finalizer,
 * drop the shared lists and the callback and detach the language handler.
 */
using Common.Log;
using Common.Params;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using LangStrResource;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using ChipCommon.Interfaces;
using ChipCommon.Model;

namespace Chip_ICND3065S_ND_Pro.ExtendProperties
{
    public partial class UC_ICND3065S_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region 颜色修调器扩展页面属性 Common 线性补偿
        /// <summary>
        /// Taken from the CommonConstValue singleton when the instance is created, so this view
        /// model shares that receiver card object rather than owning a copy.
        /// </summary>
        private readonly ReceiverCard _reciverCard = CommonConstValue.Instance.ReceiverCardInstance;
        /// <summary>
        /// Each view model instance creates its own helper.
        /// </summary>
        private readonly GetBadPointHelper _getBadPointHelper = new GetBadPointHelper();

        private bool synAdjustEnable = false;
        /// <summary>
        /// Starts at 0 for a new instance.
        /// </summary>
        private int _resistorMode = 0;
        private bool _isUpdatingResistorMode = false;
        /// <summary>
        /// Each channel keeps its own option index, and all three start at 1.
        /// </summary>
        private int _rInternalResistorOptionIndex = 1;
        private int _gInternalResistorOptionIndex = 1;
        private int _bInternalResistorOptionIndex = 1;
        /// <summary>
        /// 128 is the midpoint of the byte range 0..255. It lies inside the Vctrl bounds of the
        /// first two InternalResistorModeOptions entries (5..255 and 4..255) but below VctrlMin of
        /// every later entry (227 to 238).
        /// </summary>
        private byte _rVctrl = 128;
        private byte _gVctrl = 128;
        private byte _bVctrl = 128;
        private bool _synAdjustEnableErr = false;

        /// <summary>
        /// scope; openTop; spd; dSpd; baDSpd1; baDSpd2; baDSpd3; baOpen; noiseCancel; drvCap; ndrvCap; blackCtrl; timmingCtrl;
        /// lgnSetting; lgnCoeff1; lgnCoeff2;lgnCoeff3;lgnCoeff4;lgnCoeff5;lgnCoeff6;lgnCoeff7;lgnCoeff8;lgnCoeff9
        /// dot; lcdPower; lcdDataMode; lcdMode; lcdDotGet; lcdDotReset;rebootTime;dotTime1;dotTime2;dotTime3
        /// vwShRSettings; vwShGSettings; vwShSetting; vwShData; reviseValueCtrl;gainSetting; gainError; didtRegister; regulat;
        /// </summary>
        public List<Register> RegisterList { get; set; }
        #endregion

        /// <summary>
        /// Gain信息
        /// </summary>
        [JsonIgnore]
        private CurrentGainStepInfo _CurrentGainStepInfo2;
        /// <summary>
        /// The setter stores the value and raises the notification on every assignment, including
        /// when the same object is assigned again.
        /// </summary>
        public CurrentGainStepInfo CurrentGainStepInfo2
        {
            get { return _CurrentGainStepInfo2; }
            set
            {
                _CurrentGainStepInfo2 = value;
                RaisePropertyChanged("CurrentGainStepInfo2");
            }
        }
        private GainInfo _gainInfo;

        /// <summary>
        /// 写通知回调（chip相关页面有不同之处的需要实现，其他不用实现，数字在全局已经实现，可以直接用）
        /// </summary>
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

        /// <summary>
        /// UI交换数据使用
        /// </summary>
        public List<RegisterModel> ListTransfer { get; set; }


        #region Ktfop2i 属性绑定

        #region 独立弹窗设置
        /// <summary>
        /// The R, G and B lists are separate collections with identical content, so a change to one
        /// channel's list does not touch the others.
        /// </summary>
        private ObservableCollection<string> _rCouplingOptimization1EnhanceList;

        /// <summary>
        /// Assigning a new collection raises a change notification so a bound combo box picks up
        /// the new items. Adding to the existing collection is reported by ObservableCollection
        /// itself.
        /// </summary>
        public ObservableCollection<string> RCouplingOptimization1EnhanceList
        {
            get => _rCouplingOptimization1EnhanceList;
            set
            {
                _rCouplingOptimization1EnhanceList = value;
                RaisePropertyChanged("RCouplingOptimization1EnhanceList");
            }
        }
        private ObservableCollection<string> _gCouplingOptimization1EnhanceList;
        public ObservableCollection<string> GCouplingOptimization1EnhanceList
        {
            get => _gCouplingOptimization1EnhanceList;
            set
            {
                _gCouplingOptimization1EnhanceList = value;
                RaisePropertyChanged("GCouplingOptimization1EnhanceList");
            }
        }
        private ObservableCollection<string> _bCouplingOptimization1EnhanceList;
        public ObservableCollection<string> BCouplingOptimization1EnhanceList
        {
            get => _bCouplingOptimization1EnhanceList;
            set
            {
                _bCouplingOptimization1EnhanceList = value;
                RaisePropertyChanged("BCouplingOptimization1EnhanceList");
            }
        }

        /// <summary>
        /// Builds three localized entries per channel: the first is the "close" text, then mode 1
        /// and mode 2. GetLangStrEx takes a Chinese fallback and a resource key. It runs again on
        /// every language switch, so the text follows the current language.
        /// </summary>
        private void InitCouplingOptimization1EnhanceList()
        {
            RCouplingOptimization1EnhanceList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("关闭","Module_close"),
                    LangStrResource.ModeBase.GetLangStrEx("模式1","chip_Module1"),
                    LangStrResource.ModeBase.GetLangStrEx("模式2","chip_Module2")
                };
            GCouplingOptimization1EnhanceList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("关闭","Module_close"),
                    LangStrResource.ModeBase.GetLangStrEx("模式1","chip_Module1"),
                    LangStrResource.ModeBase.GetLangStrEx("模式2","chip_Module2")
                };
            BCouplingOptimization1EnhanceList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("关闭","Module_close"),
                    LangStrResource.ModeBase.GetLangStrEx("模式1","chip_Module1"),
                    LangStrResource.ModeBase.GetLangStrEx("模式2","chip_Module2")
                };
        }


        /// <summary>
        /// Same pattern as the coupling lists: one collection per channel, each replaced as a whole
        /// when the language changes.
        /// </summary>
        private ObservableCollection<string> _rBlackScreenEnergySavingItemList;
        public ObservableCollection<string> RBlackScreenEnergySavingItemList
        {
            get => _rBlackScreenEnergySavingItemList;
            set
            {
                _rBlackScreenEnergySavingItemList = value;
                RaisePropertyChanged("RBlackScreenEnergySavingItemList");
            }
        }
        private ObservableCollection<string> _gBlackScreenEnergySavingItemList;
        public ObservableCollection<string> GBlackScreenEnergySavingItemList
        {
            get => _gBlackScreenEnergySavingItemList;
            set
            {
                _gBlackScreenEnergySavingItemList = value;
                RaisePropertyChanged("GBlackScreenEnergySavingItemList");
            }
        }
        private ObservableCollection<string> _bBlackScreenEnergySavingItemList;
        public ObservableCollection<string> BBlackScreenEnergySavingItemList
        {
            get => _bBlackScreenEnergySavingItemList;
            set
            {
                _bBlackScreenEnergySavingItemList = value;
                RaisePropertyChanged("BBlackScreenEnergySavingItemList");
            }
        }

        /// <summary>
        /// Three localized entries per channel, in this order: effect first, performance first,
        /// energy saving first. Each entry uses its own resource key.
        /// </summary>
        private void InitBlackScreenEnergySavingItemList()
        {
            RBlackScreenEnergySavingItemList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("效果优先","chip_EffectFirst"),
                    LangStrResource.ModeBase.GetLangStrEx("性能优先","chip_EffectFirst1"),
                    LangStrResource.ModeBase.GetLangStrEx("节能优先","chip_EffectFirst2")
                };
            GBlackScreenEnergySavingItemList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("效果优先","chip_EffectFirst"),
                    LangStrResource.ModeBase.GetLangStrEx("性能优先","chip_EffectFirst1"),
                    LangStrResource.ModeBase.GetLangStrEx("节能优先","chip_EffectFirst2")
                };
            BBlackScreenEnergySavingItemList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("效果优先","chip_EffectFirst"),
                    LangStrResource.ModeBase.GetLangStrEx("性能优先","chip_EffectFirst1"),
                    LangStrResource.ModeBase.GetLangStrEx("节能优先","chip_EffectFirst2")
                };
        }


        /// <summary>
        /// Integer items, so the list is not language dependent. It is rebuilt with the other lists
        /// anyway because InitComboBoxControl builds them all together.
        /// </summary>
        private ObservableCollection<int> _rSlowlyOpenItemList;

        public ObservableCollection<int> RSlowlyOpenItemList
        {
            get { return _rSlowlyOpenItemList; }
            set
            {
                _rSlowlyOpenItemList = value;
                RaisePropertyChanged("RSlowlyOpenItemList");
            }
        }
        private ObservableCollection<int> _gSlowlyOpenItemList;

        public ObservableCollection<int> GSlowlyOpenItemList
        {
            get { return _gSlowlyOpenItemList; }
            set
            {
                _gSlowlyOpenItemList = value;
                RaisePropertyChanged("GSlowlyOpenItemList");
            }
        }
        private ObservableCollection<int> _bSlowlyOpenItemList;

        public ObservableCollection<int> BSlowlyOpenItemList
        {
            get { return _bSlowlyOpenItemList; }
            set
            {
                _bSlowlyOpenItemList = value;
                RaisePropertyChanged("BSlowlyOpenItemList");
            }
        }

        /// <summary>
        /// Fills each channel with the eight integers 0 to 7. Each pass of the loop adds the same
        /// value to all three lists, so their contents stay identical.
        /// </summary>
        private void InitSlowOpenItemList()
        {
            RSlowlyOpenItemList = new ObservableCollection<int>();
            GSlowlyOpenItemList = new ObservableCollection<int>();
            BSlowlyOpenItemList = new ObservableCollection<int>();

            // For example, after the loop each list holds 0, 1, 2, 3, 4, 5, 6, 7.
            for (int i = 0; i < 8; i++)
            {
                RSlowlyOpenItemList.Add(i);
                GSlowlyOpenItemList.Add(i);
                BSlowlyOpenItemList.Add(i);
            }
        }


        /// <summary>
        /// Unlike the slowly open lists, these hold strings, though the values are the same digits.
        /// </summary>
        private ObservableCollection<string> _rKneeVoltageItemList;

        public ObservableCollection<string> RKneeVoltageItemList
        {
            get { return _rKneeVoltageItemList; }
            set
            {
                _rKneeVoltageItemList = value;
                RaisePropertyChanged("RKneeVoltageItemList");
            }
        }
        private ObservableCollection<string> _gKneeVoltageItemList;

        public ObservableCollection<string> GKneeVoltageItemList
        {
            get { return _gKneeVoltageItemList; }
            set
            {
                _gKneeVoltageItemList = value;
                RaisePropertyChanged("GKneeVoltageItemList");
            }
        }
        private ObservableCollection<string> _bKneeVoltageItemList;

        public ObservableCollection<string> BKneeVoltageItemList
        {
            get { return _bKneeVoltageItemList; }
            set
            {
                _bKneeVoltageItemList = value;
                RaisePropertyChanged("BKneeVoltageItemList");
            }
        }

        /// <summary>
        /// Produces the strings "0" to "7" for each channel through i.ToString(). The order matches
        /// the integer slowly open lists.
        /// </summary>
        private void InitKneeVoltageItemList()
        {
            RKneeVoltageItemList = new ObservableCollection<string>();
            GKneeVoltageItemList = new ObservableCollection<string>();
            BKneeVoltageItemList = new ObservableCollection<string>();

            for (int i = 0; i < 8; i++)
            {
                RKneeVoltageItemList.Add(i.ToString());
                GKneeVoltageItemList.Add(i.ToString());
                BKneeVoltageItemList.Add(i.ToString());
            }
        }


        /// <summary>
        /// Same per-channel pattern. The items mix translated text with fixed current ranges.
        /// </summary>
        private ObservableCollection<string> _rCurrentCorrectionItemList;
        public ObservableCollection<string> RCurrentCorrectionItemList
        {
            get => _rCurrentCorrectionItemList;
            set
            {
                _rCurrentCorrectionItemList = value;
                RaisePropertyChanged("RCurrentCorrectionItemList");
            }
        }
        private ObservableCollection<string> _gCurrentCorrectionItemList;
        public ObservableCollection<string> GCurrentCorrectionItemList
        {
            get => _gCurrentCorrectionItemList;
            set
            {
                _gCurrentCorrectionItemList = value;
                RaisePropertyChanged("GCurrentCorrectionItemList");
            }
        }
        private ObservableCollection<string> _bCurrentCorrectionItemList;
        public ObservableCollection<string> BCurrentCorrectionItemList
        {
            get => _bCurrentCorrectionItemList;
            set
            {
                _bCurrentCorrectionItemList = value;
                RaisePropertyChanged("BCurrentCorrectionItemList");
            }
        }

        /// <summary>
        /// Each label is the localized "current" text plus a fixed suffix naming the mode number
        /// and its range. For example, the second entry is that text followed by "2 (2-14.4mA)".
        /// Only the prefix changes with the language. The three ranges join end to end: 0.35-2,
        /// 2-14.4 and 14.4-35 mA.
        /// </summary>
        private void InitCurrentCorrectionItemList()
        {
            RCurrentCorrectionItemList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "1 (0.35-2mA)",
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "2 (2-14.4mA)",
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "3 (14.4-35mA)"
                };
            GCurrentCorrectionItemList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "1 (0.35-2mA)",
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "2 (2-14.4mA)",
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "3 (14.4-35mA)"
                };
            BCurrentCorrectionItemList = new ObservableCollection<string>()
                {
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "1 (0.35-2mA)",
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "2 (2-14.4mA)",
                    LangStrResource.ModeBase.GetLangStrEx("电流", "chip_CurrentCorrection_Mode") + "3 (14.4-35mA)"
                };
        }

        #endregion


        /// <summary>
        /// Backing fields for the settings on this page follow. Most come in R, G and B triples of
        /// the same type, so each channel is set independently.
        /// </summary>
        private byte _rShadowEliminationLevel;

        private byte _gShadowEliminationLevel;

        private byte _bShadowEliminationLevel;

        private byte _rShadowEliminationTime;

        private byte _gShadowEliminationTime;

        private byte _bShadowEliminationTime;

        /// <summary>
        /// A single field shared by all channels, not a per-channel triple.
        /// </summary>
        private byte _lowAshUniformity;
        private byte _rLowGrayFirstLineDarkCompsention;

        private byte _gLowGrayFirstLineDarkCompsention;

        private byte _bLowGrayFirstLineDarkCompsention;

        private byte _rLowGrayFirstLineDarkCompsentionFineTuning;

        private byte _gLowGrayFirstLineDarkCompsentionFineTuning;

        private byte _bLowGrayFirstLineDarkCompsentionFineTuning;

        private byte _rLowGrayFirstLineDarkCompsentionTime;

        private byte _gLowGrayFirstLineDarkCompsentionTime;

        private byte _bLowGrayFirstLineDarkCompsentionTime;

        private bool _rFirstLineDarkCompsentionEnhanced;

        private bool _gFirstLineDarkCompsentionEnhanced;

        private bool _bFirstLineDarkCompsentionEnhanced;

        private bool _rCouplingEnhanced;

        private bool _gCouplingEnhanced;

        private bool _bCouplingEnhanced;

        /// <summary>
        /// Stored as int, while the coupling values around it are bytes or ushorts.
        /// </summary>
        private int _maxCoupling;

        private ushort _rCouplingOptimization1A;

        private ushort _gCouplingOptimization1A;

        private ushort _bCouplingOptimization1A;

        /// <summary>
        /// A single shared flag that sits beside the per-channel ushort values of the same name.
        /// </summary>
        private bool _couplingOptimization1B;

        private ushort _rCouplingOptimization1B;

        private ushort _gCouplingOptimization1B;

        private ushort _bCouplingOptimization1B;

        /// <summary>
        /// Per-channel selections for the coupling optimization enhance combo boxes. UpdateLanguage
        /// saves and restores them through the RCouplingOptimization1Enhance properties.
        /// </summary>
        private byte _rCouplingOptimization1Enhance;

        private byte _gCouplingOptimization1Enhance;

        private byte _bCouplingOptimization1Enhance;


        private ushort _rCouplingOptimization1EnhanceTime;

        private ushort _gCouplingOptimization1EnhanceTime;

        private ushort _bCouplingOptimization1EnhanceTime;

        private ushort _rCouplingOptimization1EnhanceCoefficient;

        private ushort _gCouplingOptimization1EnhanceCoefficient;

        private ushort _bCouplingOptimization1EnhanceCoefficient;

        private bool _rCouplingOptimization2Enable;

        private bool _gCouplingOptimization2Enable;

        private bool _bCouplingOptimization2Enable;

        private byte _rCouplingOptimizationSecond;

        private byte _gCouplingOptimizationSecond;

        private byte _bCouplingOptimizationSecond;

        private ushort _rCouplingOptimization2EnhanceTime;

        private ushort _gCouplingOptimization2EnhanceTime;

        private ushort _bCouplingOptimization2EnhanceTime;

        /// <summary>
        /// Per-channel slowly open selections. They are byte fields, while the matching option
        /// lists hold ints 0 to 7.
        /// </summary>
        private byte _selectedRSlowlyOpen;
        private byte _selectedGSlowlyOpen;
        private byte _selectedBSlowlyOpen;

        /// <summary>
        /// Per-channel knee voltage selections, saved and restored across a language switch.
        /// </summary>
        private byte _selectedRKneeVoltage;
        private byte _selectedGKneeVoltage;
        private byte _selectedBKneeVoltage;

        private bool _lowGrayHighRefresh;

        private byte _rLowAshColorCompensation;

        private byte _gLowAshColorCompensation;

        private byte _bLowAshColorCompensation;

        /// <summary>
        /// A single enable flag, followed by nine step levels for each channel (27 bytes in total).
        /// </summary>
        private bool _lowGrayStepCompensationEnable;

        private byte _rLowGrayStepCompensationLevel1;
        private byte _gLowGrayStepCompensationLevel1;
        private byte _bLowGrayStepCompensationLevel1;
        private byte _rLowGrayStepCompensationLevel2;
        private byte _gLowGrayStepCompensationLevel2;
        private byte _bLowGrayStepCompensationLevel2;
        private byte _rLowGrayStepCompensationLevel3;
        private byte _gLowGrayStepCompensationLevel3;
        private byte _bLowGrayStepCompensationLevel3;
        private byte _rLowGrayStepCompensationLevel4;
        private byte _gLowGrayStepCompensationLevel4;
        private byte _bLowGrayStepCompensationLevel4;
        private byte _rLowGrayStepCompensationLevel5;
        private byte _gLowGrayStepCompensationLevel5;
        private byte _bLowGrayStepCompensationLevel5;
        private byte _rLowGrayStepCompensationLevel6;
        private byte _gLowGrayStepCompensationLevel6;
        private byte _bLowGrayStepCompensationLevel6;
        private byte _rLowGrayStepCompensationLevel7;
        private byte _gLowGrayStepCompensationLevel7;
        private byte _bLowGrayStepCompensationLevel7;
        private byte _rLowGrayStepCompensationLevel8;
        private byte _gLowGrayStepCompensationLevel8;
        private byte _bLowGrayStepCompensationLevel8;
        private byte _rLowGrayStepCompensationLevel9;
        private byte _gLowGrayStepCompensationLevel9;
        private byte _bLowGrayStepCompensationLevel9;

        private bool _currentVerificationMode;

        /// <summary>
        /// Per-channel selection in the current correction list (three modes). Restored after a
        /// language switch.
        /// </summary>
        private byte _selectedRCurrentCorrection;

        private byte _selectedGCurrentCorrection;

        private byte _selectedBCurrentCorrection;

        /// <summary>
        /// Per-channel selection in the black screen energy saving list (three entries). Restored
        /// after a language switch.
        /// </summary>
        private byte _selectedRBlackScreenEnergySaving;

        private byte _selectedGBlackScreenEnergySaving;

        private byte _selectedBBlackScreenEnergySaving;

        //chip37.2.2.11
        private bool _failureLEDEliminationEn;

        /// <summary>
        /// Per-channel current gain values as ushort, each paired with a byte error field below.
        /// </summary>
        private ushort _rCurrentGain;

        private ushort _gCurrentGain;

        private ushort _bCurrentGain;

        /// <summary>
        /// Per-channel error bytes that go with the current gain values.
        /// </summary>
        private byte _rCurrentGainErr;

        private byte _gCurrentGainErr;

        private byte _bCurrentGainErr;

        /// <summary>
        /// Backing fields for the page's commands. They start as null.
        /// </summary>
        private RelayCommand _btnSettingConfig;

        private RelayCommand _clickFailureLEDEliminationEn;

        private RelayCommand _btnSettingDefault;
        #endregion

        /// <summary>
        /// In a new instance the backing field is still null here, so a default gain step
        /// description is always created. The property setter raises its notification in the
        /// process.
        /// </summary>
        public UC_ICND3065S_ND_ExtendViewModel()
        {
            if (CurrentGainStepInfo2 == null)
            {
                CurrentGainStepInfo2 = CreateDefineCurrentGainStepInfo();
            }
            // Builds all option lists before any selection is set, so the selections have items to
            // refer to.
            InitComboBoxControl();
            // Removing the handler before adding it keeps at most one subscription for this
            // instance. The event then holds a reference to this view model until ClearReferences
            // or the finalizer removes it.
            ConstValue.SwitchLanguage -= UpdateLanguage;
            ConstValue.SwitchLanguage += UpdateLanguage;
        }

        /// <summary>
        /// Releases the shared objects and the write callback and detaches the language handler.
        /// After this call the lists are null and language switches no longer rebuild this page's
        /// options.
        /// </summary>
        public void ClearReferences()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            ConstValue.SwitchLanguage -= UpdateLanguage;
        }

        /// <summary>
        /// Repeats the same steps as ClearReferences when the object is collected.
        /// </summary>
        ~UC_ICND3065S_ND_ExtendViewModel()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            ConstValue.SwitchLanguage -= UpdateLanguage;
        }

        #region Ktfop2i  Interface Implement


        /// <summary>
        /// 初始化下拉列表
        /// </summary>
        private void InitComboBoxControl()
        {
            // Six builders, each replacing its collections with new instances and raising change
            // notifications. Called from the constructor and from UpdateLanguage, so every
            // language switch produces fresh lists.
            InitSlowOpenItemList();
            InitCouplingOptimization1EnhanceList();
            InitKneeVoltageItemList();
            InitCurrentCorrectionItemList();
            InitBlackScreenEnergySavingItemList();
            InitInternalResistorModeList();
        }

        /// <summary>
        /// Only this class can replace the list. Each call to InitComboBoxControl assigns a new
        /// one.
        /// </summary>
        public List<InternalResistorModeOption> InternalResistorModeOptions { get; private set; }

        /// <summary>
        /// Nine entries, ordered by rising output range. DisplayText combines IoutRange in mA with
        /// IrefUa in µA, and IgainValue rises with each entry from 182 to 254. VctrlMin is 5 and 4
        /// for the two lowest ranges and 227 to 238 for the rest, while VctrlMax is 255 for all.
        /// For example, "23~25mA(100uA)" pairs IgainValue 217 with a Vctrl range of 230..255.
        /// </summary>
        private void InitInternalResistorModeList()
        {
            InternalResistorModeOptions = new List<InternalResistorModeOption>
            {
                new InternalResistorModeOption { DisplayText = "0.3~15mA(60uA)",  IoutRange = "0.3~15", IgainValue = 182, IrefUa = 60,  VctrlMin = 5,   VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "0.36~18mA(72uA)", IoutRange = "0.36~18", IgainValue = 192, IrefUa = 72,  VctrlMin = 4,   VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "18~20mA(80uA)",  IoutRange = "18~20", IgainValue = 200, IrefUa = 80,  VctrlMin = 230, VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "20~23mA(90uA)",  IoutRange = "20~23", IgainValue = 208, IrefUa = 90,  VctrlMin = 227, VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "23~25mA(100uA)", IoutRange = "23~25", IgainValue = 217, IrefUa = 100, VctrlMin = 230, VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "25~28mA(110uA)", IoutRange = "25~28", IgainValue = 227, IrefUa = 110, VctrlMin = 232, VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "28~30mA(120uA)", IoutRange = "28~30", IgainValue = 236, IrefUa = 120, VctrlMin = 234, VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "30~33mA(130uA)", IoutRange = "30~33", IgainValue = 245, IrefUa = 130, VctrlMin = 236, VctrlMax = 255 },
                new InternalResistorModeOption { DisplayText = "33~35mA(140uA)", IoutRange = "33~35", IgainValue = 254, IrefUa = 140, VctrlMin = 238, VctrlMax = 255 },
            };
        }

        /// <summary>
        /// 更新界面语言
        /// </summary>
        private void UpdateLanguage()
        {
            // Saves the fifteen selections, five settings for each of R, G and B. The internal
            // resistor indices are not part of this set.
            var tempRSlowlyOpen = SelectedRSlowlyOpen;
            var tempGSlowlyOpen = SelectedGSlowlyOpen;
            var tempBSlowlyOpen = SelectedBSlowlyOpen;

            var tempRCouplingOptimization1Enhance = RCouplingOptimization1Enhance;
            var tempGCouplingOptimization1Enhance = GCouplingOptimization1Enhance;
            var tempBCouplingOptimization1Enhance = BCouplingOptimization1Enhance;

            var tempRKneeVoltage = SelectedRKneeVoltage;
            var tempGKneeVoltage = SelectedGKneeVoltage;
            var tempBKneeVoltage = SelectedBKneeVoltage;

            var tempSelectedRCurrentCorrection = SelectedRCurrentCorrection;
            var tempSelectedGCurrentCorrection = SelectedGCurrentCorrection;
            var tempSelectedBCurrentCorrection = SelectedBCurrentCorrection;

            var tempSelectedRBlackScreenEnergySaving = SelectedRBlackScreenEnergySaving;
            var tempSelectedGBlackScreenEnergySaving = SelectedGBlackScreenEnergySaving;
            var tempSelectedBBlackScreenEnergySaving = SelectedBBlackScreenEnergySaving;

            // Must run after the values are saved and before they are restored, because this call
            // replaces the collections the selections refer to.
            InitComboBoxControl();

            // Writes the saved values back through the properties, so any logic in their setters
            // runs again against the new lists.
            RCouplingOptimization1Enhance = tempRCouplingOptimization1Enhance;
            GCouplingOptimization1Enhance = tempGCouplingOptimization1Enhance;
            BCouplingOptimization1Enhance = tempBCouplingOptimization1Enhance;

            SelectedRSlowlyOpen = tempRSlowlyOpen;
            SelectedGSlowlyOpen = tempGSlowlyOpen;
            SelectedBSlowlyOpen = tempBSlowlyOpen;

            SelectedRKneeVoltage = tempRKneeVoltage;
            SelectedGKneeVoltage = tempGKneeVoltage;
            SelectedBKneeVoltage = tempBKneeVoltage;

            SelectedRCurrentCorrection = tempSelectedRCurrentCorrection;
            SelectedGCurrentCorrection = tempSelectedGCurrentCorrection;
            SelectedBCurrentCorrection = tempSelectedBCurrentCorrection;

            SelectedRBlackScreenEnergySaving = tempSelectedRBlackScreenEnergySaving;
            SelectedGBlackScreenEnergySaving = tempSelectedGBlackScreenEnergySaving;
            SelectedBBlackScreenEnergySaving = tempSelectedBBlackScreenEnergySaving;

            // The names match the fifteen properties restored above. Raising them explicitly makes
            // bound views re-read each selection, whether or not the setters raised a notification
            // for an unchanged value.
            List<string> propertyName = new List<string>() {"RCouplingOptimization1Enhance", "GCouplingOptimization1Enhance", "BCouplingOptimization1Enhance",
                "SelectedRSlowlyOpen","SelectedGSlowlyOpen","SelectedBSlowlyOpen",
                "SelectedRKneeVoltage","SelectedGKneeVoltage","SelectedBKneeVoltage",
                "SelectedRCurrentCorrection","SelectedGCurrentCorrection","SelectedBCurrentCorrection",
                "SelectedRBlackScreenEnergySaving","SelectedGBlackScreenEnergySaving","SelectedBBlackScreenEnergySaving"};
            // One notification per name, sent in list order.
            foreach (var item in propertyName)
            {
                RaisePropertyChanged(item);
            }
        }
        #endregion
    }
}
