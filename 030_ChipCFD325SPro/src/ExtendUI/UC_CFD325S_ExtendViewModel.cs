/*
 * Binds the register settings of one driver chip to a WPF view. Each setter stores its value and
 * gives SetProperty a callback that writes the value into the chip register map through
 * SaveToRegister, either for one colour channel or, for single-value fields, with RGBType.RGB.
 * Data comes in the other way through SetAllRegisterToNormalMode, which keeps the register list
 * and passes each register to SetUCPropertyValue; there the register's 1-based Index decides which
 * properties are decoded from it. Dropdown settings are KeyAndValue entries chosen by key from
 * option lists that InitData builds at construction and rebuilds on each language switch.
 * ResetDefaultRegister loads a receiver card's default register groups but keeps six timing
 * fields, and changing open protection also sends register groups and command bytes straight to
 * the scan board.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_CFD325S_Pro.SupportFrequency;
using Chip_CFD325S_Pro.Utils;
using Common.Log;
using Common.Params;
using Controls.MessageBox;
using GalaSoft.MvvmLight.Command;
using LangStrResource;
using Nova.Base.SplashToWPF;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipsLoader;
using Newtonsoft.Json;
using ProtocalLibComomon;
using ScanBoardAccessor;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;

namespace Chip_CFD325S_Pro.ExtendUI
{
    /// <summary>
    /// Adds the property notify and current gain interfaces on top of ChipViewModelBase. Other
    /// instances are reached only through ListTransfer: SyncPropertyToAllFrame finds them through
    /// the DataContext of each listed control.
    /// </summary>
    public class UC_CFD325S_ExtendViewModel : ChipViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        /// <summary>
        /// Table from register code to gain, built by CreateDefineCurrentGainStepInfo in the
        /// constructor and returned by both GainStepInfo and GetGainStepInfo.
        /// </summary>
        private CurrentGainStepInfo _currentGainStepInfo;
        /// <summary>
        /// Backing fields for the bound properties. The byte and ushort fields hold raw register
        /// numbers, except the low gray compensation levels, which are shown one above their
        /// register value.
        /// </summary>
        private byte _lowGrayBlanceR;
        private byte _lowGrayBlanceG;
        private byte _lowGrayBlanceB;
        /// <summary>
        /// KeyAndValue fields hold the selected entry of the matching option list, so their Key is
        /// the register code. They are null until InitData selects an entry, and again whenever a
        /// lookup in SetUCPropertyValue finds no entry with the read code.
        /// </summary>
        private KeyAndValue _refreshNum;
        private KeyAndValue _pwmGrayScale;
        private KeyAndValue _gclkMultiply;
        private ushort _rCurrentGain;
        private ushort _gCurrentGain;
        private ushort _bCurrentGain;
        /// <summary>
        /// Used only for exchanging GainInfo; no register field is written for it.
        /// </summary>
        private bool _synAdjustEnable;
        private byte _rowChangeShadowEliminationLevelR;
        private byte _rowChangeShadowEliminationLevelG;
        private byte _rowChangeShadowEliminationLevelB;
        private byte _couplingShadowEliminationLevelR;
        private byte _couplingShadowEliminationLevelG;
        private byte _couplingShadowEliminationLevelB;
        private KeyAndValue _columnBlankIntervalR;
        private KeyAndValue _columnBlankIntervalG;
        private KeyAndValue _columnBlankIntervalB;
        private bool _enableOddEvenScanR;
        private bool _enableOddEvenScanG;
        private bool _enableOddEvenScanB;
        private bool _enableOpenProtection;
        private KeyAndValue _currentLevelR;
        private KeyAndValue _currentLevelG;
        private KeyAndValue _currentLevelB;
        private KeyAndValue _constantCurrentInflectionPointR;
        private KeyAndValue _constantCurrentInflectionPointG;
        private KeyAndValue _constantCurrentInflectionPointB;
        private KeyAndValue _openCircuitDetectionVoltageR;
        private KeyAndValue _openCircuitDetectionVoltageG;
        private KeyAndValue _openCircuitDetectionVoltageB;
        private KeyAndValue _couplingOptimizationR;
        private KeyAndValue _couplingOptimizationG;
        private KeyAndValue _couplingOptimizationB;
        private KeyAndValue _lowGrayCompensationModeR;
        private KeyAndValue _lowGrayCompensationModeG;
        private KeyAndValue _lowGrayCompensationModeB;
        private byte _lowGrayCompensationLevelR;
        private byte _lowGrayCompensationLevelG;
        private byte _lowGrayCompensationLevelB;
        /// <summary>
        /// Both commands are created on the first read of their property and reused after that.
        /// </summary>
        private RelayCommand _removeBadPointCmd;
        private RelayCommand _resetDefaultRegisterCmd;
        /// <summary>
        /// Delegate that SaveToRegister hands to RegisterAddressHelper with every register write.
        /// The attribute keeps it out of JSON output, and ClearReferences sets it to null.
        /// </summary>
        [JsonIgnore]
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }
        /// <summary>
        /// Gain table exposed for binding; it holds the same object that GetGainStepInfo returns.
        /// </summary>
        public CurrentGainStepInfo GainStepInfo
        {
            get { return _currentGainStepInfo; }
            set
            {
                SetProperty(ref this._currentGainStepInfo, value, nameof(GainStepInfo));
            }
        }      
        /// <summary>
        /// Entries whose UC_Resister controls SyncPropertyToAllFrame searches for other instances
        /// of this view model; while this is null, nothing is synced.
        /// </summary>
        public List<RegisterModel> ListTransfer { get; set; }
        /// <summary>
        /// Registers last passed to SetAllRegisterToNormalMode. The reset command changes this list
        /// in place, and SetUCPropertyValue does nothing while it is null.
        /// </summary>
        public List<Register> RegisterList { get; set; } = new List<Register>();
        /// <summary>
        /// Option lists for the dropdowns. The private setter keeps each collection instance fixed,
        /// so the Init methods clear and refill the same collection the view is bound to instead of
        /// replacing it.
        /// </summary>
        public ObservableCollection<KeyAndValue> RefreshNumList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> PwmGrayScaleList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> GclkMultiplyList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> ColumnBlankIntervalList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> CurrentLevelList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> ConstantCurrentInflectionPointList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> OpenCircuitDetectionVoltageList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> CouplingOptimizationList { get; private set; } = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> LowGrayCompensationModeList { get; private set; } = new ObservableCollection<KeyAndValue>();

        public UC_CFD325S_ExtendViewModel()
        {
            // InitData runs first, so that every selection property points to the key 0 entry of
            // its list before anything else reads it.
            InitData();
            GainStepInfo = CreateDefineCurrentGainStepInfo();
            // Removing the handler before adding it keeps it from being attached twice for this
            // instance. The static event holds a reference to the handler until ClearReferences
            // removes it.
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
            ConstValue.SwitchLanguage += UpdateSwitchLanguage;
        }
        

        /// <summary>
        /// The finalizer runs the same cleanup as an explicit call to ClearReferences.
        /// </summary>
        ~UC_CFD325S_ExtendViewModel()
        {
            ClearReferences();
        }
        
        /// <summary>
        /// Drops the register list, the notify delegate and the sibling list, and detaches from
        /// language switching. After this, SetUCPropertyValue returns at once because RegisterList
        /// is null, and SyncPropertyToAllFrame has nothing to visit.
        /// </summary>
        public void ClearReferences()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }
        /// <summary>
        /// Each per-channel setter below targets the same register field as its sibling setters,
        /// with its own RGBType. The value is passed as it stands, so a byte property writes its
        /// full 0 to 255 range unchanged.
        /// </summary>
        public byte LowGrayBlanceR
        {
            get { return _lowGrayBlanceR; }
            set { SetProperty(ref _lowGrayBlanceR, value, nameof(LowGrayBlanceR), () => SaveToRegister(RegisterMapper.LowGrayBlance, RGBType.R, value)); }
        }
        public byte LowGrayBlanceG
        {
            get { return _lowGrayBlanceG; }
            set { SetProperty(ref _lowGrayBlanceG, value, nameof(LowGrayBlanceG), () => SaveToRegister(RegisterMapper.LowGrayBlance, RGBType.G, value)); }
        }
        public byte LowGrayBlanceB
        {
            get { return _lowGrayBlanceB; }
            set { SetProperty(ref _lowGrayBlanceB, value, nameof(LowGrayBlanceB), () => SaveToRegister(RegisterMapper.LowGrayBlance, RGBType.B, value)); }
        }
        public KeyAndValue RefreshNum
        {
            get { return _refreshNum; }
            // The callback reads Key from the backing field, so the register receives the selected
            // entry's code; for example, choosing the entry whose Value is "4" writes 2.
            set { SetProperty(ref _refreshNum, value, nameof(RefreshNum), () =>
                {
                    SaveToRegister(RegisterMapper.RefreshNum, RGBType.RGB, _refreshNum.Key);
                }); }
        }
        public KeyAndValue PwmGrayScale
        {
            get { return _pwmGrayScale; }
            set { SetProperty(ref _pwmGrayScale, value, nameof(PwmGrayScale), () =>
                {
                    SaveToRegister(RegisterMapper.PwmGrayScale, RGBType.RGB, _pwmGrayScale.Key);
                }); }
        }
        public KeyAndValue GclkMultiply
        {
            get { return _gclkMultiply; }
            set { SetProperty(ref _gclkMultiply, value, nameof(GclkMultiply), () =>
                {
                    SaveToRegister(RegisterMapper.GclkMultiply, RGBType.RGB, _gclkMultiply.Key);
                }); }
        }
        /// <summary>
        /// Unlike the other per-channel settings, which share one field, the three gains are
        /// written to separate mapper fields, each with its own channel.
        /// </summary>
        public ushort RCurrentGain
        {
            get { return _rCurrentGain; }
            set { SetProperty(ref _rCurrentGain, value, nameof(RCurrentGain), () => SaveToRegister(RegisterMapper.RCurrentGain, RGBType.R, value)); }
        }
        public ushort GCurrentGain
        {
            get { return _gCurrentGain; }
            set { SetProperty(ref _gCurrentGain, value, nameof(GCurrentGain), () => SaveToRegister(RegisterMapper.GCurrentGain, RGBType.G, value)); }
        }
        public ushort BCurrentGain
        {
            get { return _bCurrentGain; }
            set { SetProperty(ref _bCurrentGain, value, nameof(BCurrentGain), () => SaveToRegister(RegisterMapper.BCurrentGain, RGBType.B, value)); }
        }
        public bool SynAdjustEnable
        {
            get { return _synAdjustEnable; }
            set { SetProperty(ref _synAdjustEnable, value, nameof(SynAdjustEnable)); }
        }
        /// <summary>
        /// Shadow elimination levels are raw bytes written to the register unchanged; the view
        /// decides their valid range.
        /// </summary>
        public byte RowChangeShadowEliminationLevelR
        {
            get { return _rowChangeShadowEliminationLevelR; }
            set { SetProperty(ref _rowChangeShadowEliminationLevelR, value, nameof(RowChangeShadowEliminationLevelR), () => SaveToRegister(RegisterMapper.RowChangeShadowEliminationLevel, RGBType.R, value)); }
        }
        public byte RowChangeShadowEliminationLevelG
        {
            get { return _rowChangeShadowEliminationLevelG; }
            set { SetProperty(ref _rowChangeShadowEliminationLevelG, value, nameof(RowChangeShadowEliminationLevelG), () => SaveToRegister(RegisterMapper.RowChangeShadowEliminationLevel, RGBType.G, value)); }
        }
        public byte RowChangeShadowEliminationLevelB
        {
            get { return _rowChangeShadowEliminationLevelB; }
            set { SetProperty(ref _rowChangeShadowEliminationLevelB, value, nameof(RowChangeShadowEliminationLevelB), () => SaveToRegister(RegisterMapper.RowChangeShadowEliminationLevel, RGBType.B, value)); }
        }
        public byte CouplingShadowEliminationLevelR
        {
            get { return _couplingShadowEliminationLevelR; }
            set { SetProperty(ref _couplingShadowEliminationLevelR, value, nameof(CouplingShadowEliminationLevelR), () => SaveToRegister(RegisterMapper.CouplingShadowEliminationLevel, RGBType.R, value)); }
        }
        public byte CouplingShadowEliminationLevelG
        {
            get { return _couplingShadowEliminationLevelG; }
            set { SetProperty(ref _couplingShadowEliminationLevelG, value, nameof(CouplingShadowEliminationLevelG), () => SaveToRegister(RegisterMapper.CouplingShadowEliminationLevel, RGBType.G, value)); }
        }
        public byte CouplingShadowEliminationLevelB
        {
            get { return _couplingShadowEliminationLevelB; }
            set { SetProperty(ref _couplingShadowEliminationLevelB, value, nameof(CouplingShadowEliminationLevelB), () => SaveToRegister(RegisterMapper.CouplingShadowEliminationLevel, RGBType.B, value)); }
        }
        /// <summary>
        /// Column blank interval has only keys 0 and 1, so each channel writes either 0 or 1.
        /// </summary>
        public KeyAndValue ColumnBlankIntervalR
        {
            get { return _columnBlankIntervalR; }
            set { SetProperty(ref _columnBlankIntervalR, value, nameof(ColumnBlankIntervalR), () =>
                {
                    SaveToRegister(RegisterMapper.ColumnBlankInterval, RGBType.R, _columnBlankIntervalR.Key);
                }); }
        }
        public KeyAndValue ColumnBlankIntervalG
        {
            get { return _columnBlankIntervalG; }
            set { SetProperty(ref _columnBlankIntervalG, value, nameof(ColumnBlankIntervalG), () =>
                {
                    SaveToRegister(RegisterMapper.ColumnBlankInterval, RGBType.G, _columnBlankIntervalG.Key);
                }); }
        }
        public KeyAndValue ColumnBlankIntervalB
        {
            get { return _columnBlankIntervalB; }
            set { SetProperty(ref _columnBlankIntervalB, value, nameof(ColumnBlankIntervalB), () =>
                {
                    SaveToRegister(RegisterMapper.ColumnBlankInterval, RGBType.B, _columnBlankIntervalB.Key);
                }); }
        }
        public bool EnableOddEvenScanR
        {
            get { return _enableOddEvenScanR; }
            // Booleans are stored as 1 or 0, and SetUCPropertyValue treats only a read value of
            // exactly 1 as true.
            set { SetProperty(ref _enableOddEvenScanR, value, nameof(EnableOddEvenScanR), () => SaveToRegister(RegisterMapper.OddEvenScan, RGBType.R, value ? 1 : 0)); }
        }
        public bool EnableOddEvenScanG
        {
            get { return _enableOddEvenScanG; }
            set { SetProperty(ref _enableOddEvenScanG, value, nameof(EnableOddEvenScanG), () => SaveToRegister(RegisterMapper.OddEvenScan, RGBType.G, value ? 1 : 0)); }
        }
        public bool EnableOddEvenScanB
        {
            get { return _enableOddEvenScanB; }
            set { SetProperty(ref _enableOddEvenScanB, value, nameof(EnableOddEvenScanB), () => SaveToRegister(RegisterMapper.OddEvenScan, RGBType.B, value ? 1 : 0)); }
        }
        public bool EnableOpenProtection
        {
            get { return _enableOpenProtection; }
            // Besides saving the flag with RGBType.RGB, this callback sends register groups and
            // command bytes to the scan board through PrepareRemoveBadPoint. So whenever
            // SetProperty runs this callback, loading registers in SetUCPropertyValue or syncing
            // through SyncPropertyToAllFrame can also reach the hardware.
            set { SetProperty(ref _enableOpenProtection, value, nameof(EnableOpenProtection), () =>
                {
                    SaveToRegister(RegisterMapper.EnableOpenProtection, RGBType.RGB, value ? 1 : 0);
                    PrepareRemoveBadPoint();
                }); }
        }
        public KeyAndValue CurrentLevelR
        {
            get { return _currentLevelR; }
            set { SetProperty(ref _currentLevelR, value, nameof(CurrentLevelR), () =>
                {
                    SaveToRegister(RegisterMapper.CurrentLevel, RGBType.R, _currentLevelR.Key);
                }); }
        }
        public KeyAndValue CurrentLevelG
        {
            get { return _currentLevelG; }
            set { SetProperty(ref _currentLevelG, value, nameof(CurrentLevelG), () =>
                {
                    SaveToRegister(RegisterMapper.CurrentLevel, RGBType.G, _currentLevelG.Key);
                }); }
        }
        public KeyAndValue CurrentLevelB
        {
            get { return _currentLevelB; }
            set { SetProperty(ref _currentLevelB, value, nameof(CurrentLevelB), () =>
                {
                    SaveToRegister(RegisterMapper.CurrentLevel, RGBType.B, _currentLevelB.Key);
                }); }
        }
        public KeyAndValue ConstantCurrentInflectionPointR
        {
            get { return _constantCurrentInflectionPointR; }
            set { SetProperty(ref _constantCurrentInflectionPointR, value, nameof(ConstantCurrentInflectionPointR), () =>
                {
                    SaveToRegister(RegisterMapper.ConstantCurrentInflectionPoint, RGBType.R, _constantCurrentInflectionPointR.Key);
                }); }
        }
        public KeyAndValue ConstantCurrentInflectionPointG
        {
            get { return _constantCurrentInflectionPointG; }
            set { SetProperty(ref _constantCurrentInflectionPointG, value, nameof(ConstantCurrentInflectionPointG), () =>
                {
                    SaveToRegister(RegisterMapper.ConstantCurrentInflectionPoint, RGBType.G, _constantCurrentInflectionPointG.Key);
                }); }
        }
        public KeyAndValue ConstantCurrentInflectionPointB
        {
            get { return _constantCurrentInflectionPointB; }
            set { SetProperty(ref _constantCurrentInflectionPointB, value, nameof(ConstantCurrentInflectionPointB), () =>
                {
                    SaveToRegister(RegisterMapper.ConstantCurrentInflectionPoint, RGBType.B, _constantCurrentInflectionPointB.Key);
                }); }
        }
        public KeyAndValue OpenCircuitDetectionVoltageR
        {
            get { return _openCircuitDetectionVoltageR; }
            set { SetProperty(ref _openCircuitDetectionVoltageR, value, nameof(OpenCircuitDetectionVoltageR), () =>
                {
                    SaveToRegister(RegisterMapper.OpenCircuitDetectionVoltage, RGBType.R, _openCircuitDetectionVoltageR.Key);
                }); }
        }
        public KeyAndValue OpenCircuitDetectionVoltageG
        {
            get { return _openCircuitDetectionVoltageG; }
            set { SetProperty(ref _openCircuitDetectionVoltageG, value, nameof(OpenCircuitDetectionVoltageG), () =>
                {
                    SaveToRegister(RegisterMapper.OpenCircuitDetectionVoltage, RGBType.G, _openCircuitDetectionVoltageG.Key);
                }); }
        }
        public KeyAndValue OpenCircuitDetectionVoltageB
        {
            get { return _openCircuitDetectionVoltageB; }
            set { SetProperty(ref _openCircuitDetectionVoltageB, value, nameof(OpenCircuitDetectionVoltageB), () =>
                {
                    SaveToRegister(RegisterMapper.OpenCircuitDetectionVoltage, RGBType.B, _openCircuitDetectionVoltageB.Key);
                }); }
        }
        public KeyAndValue CouplingOptimizationR
        {
            get { return _couplingOptimizationR; }
            set { SetProperty(ref _couplingOptimizationR, value, nameof(CouplingOptimizationR), () =>
                {
                    SaveToRegister(RegisterMapper.CouplingOptimization, RGBType.R, _couplingOptimizationR.Key);
                }); }
        }
        public KeyAndValue CouplingOptimizationG
        {
            get { return _couplingOptimizationG; }
            set { SetProperty(ref _couplingOptimizationG, value, nameof(CouplingOptimizationG), () =>
                {
                    SaveToRegister(RegisterMapper.CouplingOptimization, RGBType.G, _couplingOptimizationG.Key);
                }); }
        }
        public KeyAndValue CouplingOptimizationB
        {
            get { return _couplingOptimizationB; }
            set { SetProperty(ref _couplingOptimizationB, value, nameof(CouplingOptimizationB), () =>
                {
                    SaveToRegister(RegisterMapper.CouplingOptimization, RGBType.B, _couplingOptimizationB.Key);
                }); }
        }
        public KeyAndValue LowGrayCompensationModeR
        {
            get { return _lowGrayCompensationModeR; }
            set { SetProperty(ref _lowGrayCompensationModeR, value, nameof(LowGrayCompensationModeR), () =>
                {
                    SaveToRegister(RegisterMapper.LowGrayCompensationMode, RGBType.R, _lowGrayCompensationModeR.Key);
                }); }
        }
        public KeyAndValue LowGrayCompensationModeG
        {
            get { return _lowGrayCompensationModeG; }
            set { SetProperty(ref _lowGrayCompensationModeG, value, nameof(LowGrayCompensationModeG), () =>
                {
                    SaveToRegister(RegisterMapper.LowGrayCompensationMode, RGBType.G, _lowGrayCompensationModeG.Key);
                }); }
        }
        public KeyAndValue LowGrayCompensationModeB
        {
            get { return _lowGrayCompensationModeB; }
            set { SetProperty(ref _lowGrayCompensationModeB, value, nameof(LowGrayCompensationModeB), () =>
                {
                    SaveToRegister(RegisterMapper.LowGrayCompensationMode, RGBType.B, _lowGrayCompensationModeB.Key);
                }); }
        }
        public byte LowGrayCompensationLevelR
        {
            get { return _lowGrayCompensationLevelR; }
            // The level shown is one above the register code: 1 writes 0 and 5 writes 4. Zero is
            // clamped to 0 as well, so both 0 and 1 store 0, and SetUCPropertyValue adds the 1
            // back when reading.
            set { SetProperty(ref _lowGrayCompensationLevelR, value, nameof(LowGrayCompensationLevelR), () =>
                {
                    SaveToRegister(RegisterMapper.LowGrayCompensationLevel, RGBType.R, (value > 0 ? value - 1 : 0));
                }); }
        }
        public byte LowGrayCompensationLevelG
        {
            get { return _lowGrayCompensationLevelG; }
            set { SetProperty(ref _lowGrayCompensationLevelG, value, nameof(LowGrayCompensationLevelG), () =>
                {
                    SaveToRegister(RegisterMapper.LowGrayCompensationLevel, RGBType.G, (value > 0 ? value - 1 : 0));
                }); }
        }
        public byte LowGrayCompensationLevelB
        {
            get { return _lowGrayCompensationLevelB; }
            set { SetProperty(ref _lowGrayCompensationLevelB, value, nameof(LowGrayCompensationLevelB), () =>
                {
                    SaveToRegister(RegisterMapper.LowGrayCompensationLevel, RGBType.B, (value > 0 ? value - 1 : 0));
                }); }
        }
        
        /// <summary>
        /// Calls PackageBuilder.RemoveBadPoint directly; this path does not go through
        /// PrepareRemoveBadPoint.
        /// </summary>
        public RelayCommand RemoveBadPointCmd =>
            _removeBadPointCmd ?? (_removeBadPointCmd = new RelayCommand(() => PackageBuilder.RemoveBadPoint()));
        /// <summary>
        /// The lambda reads RegisterList each time the command runs, so a reset uses whatever list
        /// was assigned most recently.
        /// </summary>
        public RelayCommand ResetDefaultRegisterCmd =>
            _resetDefaultRegisterCmd ?? (_resetDefaultRegisterCmd = new RelayCommand(() => ResetDefaultRegister(RegisterList)));
        /// <summary>
        /// Restores chip defaults into the given registers in place while keeping six fields. It
        /// first reads those six values, then overwrites the register values from the default
        /// receiver card, writes the six back, refreshes every bound property and reports success
        /// in a message box.
        /// </summary>
        public void ResetDefaultRegister(List<Register> registers)
        {
            // Null or empty input is logged at a low error level, and nothing changes.
            if (registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "CFD325S芯片RegisterList为空", Content = "Function = ResetDefaultRegister", ErrLevel = ErrLevel.Low });
                return;
            }
            // These fields keep their current values through the reset.
            RegisterAddressModel[] useFiled = new[]
            {
                RegisterMapper.ScanCount,
                RegisterMapper.RefreshNum,
                RegisterMapper.GclkMultiply,
                RegisterMapper.PwmGrayScale,
                RegisterMapper.DclkDuty,
                RegisterMapper.GclkDuty
            };

            // The default card is chosen by the driver chip type of the first module in the
            // cabinet construction info. A null card is logged, and the registers stay untouched.
            int selectChipModelIndex = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            ReceiverCard receiverCard = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(selectChipModelIndex));
            if (receiverCard == null)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "CFD325S芯片未拿到默认接收卡对象", Content = "Function = ResetDefaultRegister", ErrLevel = ErrLevel.Low });
                return;
            }
            // ToArray reads the values now. A lazy Select would only read during the later loop,
            // after the defaults were copied in, and the kept values would already be lost. The
            // duty fields are read and written as RrGgBb; the other four are read from the R
            // channel and written back with RGBType.RGB.
            var valueMapper = useFiled.Select(item =>
            {
                var rgbm = (item == RegisterMapper.DclkDuty || item == RegisterMapper.GclkDuty) ? RGBType.RrGgBb : RGBType.RGB;
                var defaultrgbm = rgbm == RGBType.RrGgBb ? RGBType.RrGgBb : RGBType.R;
                return new { Register = item, RGBType = rgbm, Value = RegisterAddressHelper.GetRegisterValue(registers, item, defaultrgbm) };
            }).ToArray();

            RegValueGroup[] regGroups = receiverCard.ConstData.ChipRegisterGroups;
            // Only the first min(groups, registers) registers get default values. With 4 default
            // groups and 6 registers, registers[4] and registers[5] keep their current values. V
            // takes the VRed value of its group.
            int minLen = Math.Min(regGroups.Length, registers.Count);
            for (int i = 0; i < minLen; i++)
            {
                registers[i].R = regGroups[i].Red;
                registers[i].G = regGroups[i].Green;
                registers[i].B = regGroups[i].Blue;
                registers[i].V = regGroups[i].VRed;
            }
            // Writing the kept values after the copy is what lets them override the defaults for
            // these six fields.
            foreach (var itemMapper in valueMapper)
            {
                RegisterAddressHelper.SaveRegisterValue(registers, itemMapper.Register, itemMapper.RGBType, (uint)itemMapper.Value);
            }
            // Pushes every register back into the bound properties, where each setter's callback
            // may write the value through SaveToRegister again.
            foreach (var itemRegister in registers)
            {
                SetUCPropertyValue(itemRegister);
            }
            NovaMessageBox.Show(ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"));
        }
        public void UpdateDataFromRecvcard()
        {
            //单个屏参加载中已经获取，此处不用处理
        }
        /// <summary>
        /// Sends each register group of the selected chip straight to the scan board, then six
        /// command packets and one final byte that carry the open protection state. It does nothing
        /// without a scan board accessor or a chip list, and the cast throws if the selected chip
        /// is not a ChipAbstract of this capability type.
        /// </summary>
        private void PrepareRemoveBadPoint()
        {
            if (SendScanBoardParameters.Instance.Accessor == null) return;
            if (CommonConstValue.Instance.ReceiverCardInstance.ChipList == null) return;
            var regList = ((ChipAbstract<Chip_CFD325S_Capability>)CommonConstValue.Instance.ReceiverCardInstance.ChipList[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]).Register;

            // Group i goes to address 0x37000400 + i * 0x2000, so groups 0, 1 and 2 go to
            // 0x37000400, 0x37002400 and 0x37004400. The results of these sends are not checked.
            for (int i = 0; i < regList.Count; i++)
            {
                var phyGroupBytes = regList[i].Registers;
                // GetSpecialGroupBytes turns the group's register bytes into the payload for this
                // send.
                var specialGroup = ChipRegisterHelper.GetSpecialGroupBytes(phyGroupBytes);
     
                var paramSent = new PackageRequestV3
                {
                    ScanboardAddr = (uint)(0x37000400 + i * 0x2000),
                    DataThree = specialGroup
                };
                SendScanBoardParameters.Instance.Accessor.SendData(paramSent);
            }
            // The six fixed packets differ only in their leading bytes. Each gets 0x10 in its
            // sixth byte when protection is on and 0x00 when it is off.
            var cmdBytes = new byte[] { 0x08, 0x00, 0x00, 0x1B, 0xEF, 0x00 };
            cmdBytes[5] = (byte)(EnableOpenProtection ? 0x10 : 0x00);
            var cmdBytes1 = new byte[] { 0x0A, 0x00, 0x00, 0x1B, 0xEF, 0x00 };
            cmdBytes1[5] = (byte)(EnableOpenProtection ? 0x10 : 0x00);
            var cmdBytes2 = new byte[] { 0x0C, 0x00, 0x00, 0x1B, 0xEF, 0x00 };
            cmdBytes2[5] = (byte)(EnableOpenProtection ? 0x10 : 0x00);
            var cmdBytes3 = new byte[] { 0x88, 0x0E, 0x20, 0x37, 0xEF, 0x00 };
            cmdBytes3[5] = (byte)(EnableOpenProtection ? 0x10 : 0x00);
            var cmdBytes4 = new byte[] { 0x8A, 0x0E, 0x20, 0x37, 0xEF, 0x00 };
            cmdBytes4[5] = (byte)(EnableOpenProtection ? 0x10 : 0x00);
            var cmdBytes5 = new byte[] { 0x8C, 0x0E, 0x20, 0x37, 0xEF, 0x00 };
            cmdBytes5[5] = (byte)(EnableOpenProtection ? 0x10 : 0x00);
            // The packets go in order to one address. The first result other than PackageResult.成功
            // shows a status window for one second, closes it and returns, so the later packets
            // and the final byte are not sent.
            foreach (var cmdData in new[] { cmdBytes, cmdBytes1, cmdBytes2, cmdBytes3, cmdBytes4, cmdBytes5 })
            {
                var resultCmd = SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3
                {
                    ScanboardAddr = 0x010000B5,
                    DataThree = cmdData
                });
                if (resultCmd != PackageResult.成功)
                {
                    Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                    Splasher.Show(typeof(WaitWindow));
                    //注意此处延时,会阻塞子线程
                    System.Threading.Thread.Sleep(1000);
                    Splasher.Close();
                    return;
                }
            }
            // This one-byte write, 0x5A with protection on and 0x54 with it off, happens only
            // after all six packets succeeded. Its result is not checked.
            SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3
            {
                ScanboardAddr = 0x020001A9,
                DataThree = new []{ (byte)(EnableOpenProtection ? 0x5A : 0x54) }
            });
            
        }
        /// <summary>
        /// Decodes one register into the properties of the group named by its 1-based Index. Index
        /// 1 holds low gray balance, refresh number and gains; 2 holds the shadow, column blank,
        /// odd/even scan, open protection and PWM settings; 3 holds current level, inflection
        /// point, GCLK multiply, open circuit voltage and coupling; 4 holds low gray compensation.
        /// Any other Index, a null register or a null RegisterList changes nothing.
        /// </summary>
        public void SetUCPropertyValue(Register register)
        {
            if (RegisterList == null || register == null || register.Index < 1) return;
            // Wrapping the register on its own makes every helper read below come from this
            // register only.
            var regList = new List<Register> { register };
            int numIndex = register.Index - 1;
            switch (numIndex)
            {
                case 0:
                    LowGrayBlanceR = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayBlance, RGBType.R);
                    LowGrayBlanceG = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayBlance, RGBType.G);
                    LowGrayBlanceB = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayBlance, RGBType.B);
                    // Dropdown values are matched by Key, and a code with no matching entry sets
                    // the property to null. Refresh number, PWM gray scale, GCLK multiply and open
                    // protection are read from the R channel, although their setters save them
                    // with RGBType.RGB.
                    RefreshNum = RefreshNumList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.RefreshNum, RGBType.R));
                    // Each gain is read from its own channel of its own field, mirroring the
                    // setters.
                    RCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.RCurrentGain, RGBType.R);
                    GCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.GCurrentGain, RGBType.G);
                    BCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.BCurrentGain, RGBType.B);
                    break;
                case 1:
                    RowChangeShadowEliminationLevelR = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.RowChangeShadowEliminationLevel, RGBType.R);
                    RowChangeShadowEliminationLevelG = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.RowChangeShadowEliminationLevel, RGBType.G);
                    RowChangeShadowEliminationLevelB = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.RowChangeShadowEliminationLevel, RGBType.B);
                    CouplingShadowEliminationLevelR = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CouplingShadowEliminationLevel, RGBType.R);
                    CouplingShadowEliminationLevelG = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CouplingShadowEliminationLevel, RGBType.G);
                    CouplingShadowEliminationLevelB = (byte)RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CouplingShadowEliminationLevel, RGBType.B);
                    ColumnBlankIntervalR = ColumnBlankIntervalList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.ColumnBlankInterval, RGBType.R));
                    ColumnBlankIntervalG = ColumnBlankIntervalList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.ColumnBlankInterval, RGBType.G));
                    ColumnBlankIntervalB = ColumnBlankIntervalList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.ColumnBlankInterval, RGBType.B));
                    EnableOddEvenScanR = RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.OddEvenScan, RGBType.R) == 1;
                    EnableOddEvenScanG = RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.OddEvenScan, RGBType.G) == 1;
                    EnableOddEvenScanB = RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.OddEvenScan, RGBType.B) == 1;
                    // Setting this can reach the scan board through PrepareRemoveBadPoint, and the
                    // value is then copied to every instance found through ListTransfer.
                    EnableOpenProtection = RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.EnableOpenProtection, RGBType.R) == 1;
                    PwmGrayScale = PwmGrayScaleList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.PwmGrayScale, RGBType.R));
                    // The string must match the property name exactly, because
                    // SyncPropertyToAllFrame looks it up by reflection.
                    SyncPropertyToAllFrame("EnableOpenProtection", EnableOpenProtection);
                    break;
                case 2:
                    CurrentLevelR = CurrentLevelList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CurrentLevel, RGBType.R));
                    CurrentLevelG = CurrentLevelList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CurrentLevel, RGBType.G));
                    CurrentLevelB = CurrentLevelList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CurrentLevel, RGBType.B));
                    ConstantCurrentInflectionPointR = ConstantCurrentInflectionPointList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.ConstantCurrentInflectionPoint, RGBType.R));
                    ConstantCurrentInflectionPointG = ConstantCurrentInflectionPointList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.ConstantCurrentInflectionPoint, RGBType.G));
                    ConstantCurrentInflectionPointB = ConstantCurrentInflectionPointList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.ConstantCurrentInflectionPoint, RGBType.B));
                    GclkMultiply = GclkMultiplyList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.GclkMultiply, RGBType.R));
                    OpenCircuitDetectionVoltageR = OpenCircuitDetectionVoltageList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.OpenCircuitDetectionVoltage, RGBType.R));
                    OpenCircuitDetectionVoltageG = OpenCircuitDetectionVoltageList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.OpenCircuitDetectionVoltage, RGBType.G));
                    OpenCircuitDetectionVoltageB = OpenCircuitDetectionVoltageList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.OpenCircuitDetectionVoltage, RGBType.B));
                    CouplingOptimizationR = CouplingOptimizationList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CouplingOptimization, RGBType.R));
                    CouplingOptimizationG = CouplingOptimizationList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CouplingOptimization, RGBType.G));
                    CouplingOptimizationB = CouplingOptimizationList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.CouplingOptimization, RGBType.B));
                    break;
                case 3:
                    LowGrayCompensationModeR = LowGrayCompensationModeList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayCompensationMode, RGBType.R));
                    LowGrayCompensationModeG = LowGrayCompensationModeList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayCompensationMode, RGBType.G));
                    LowGrayCompensationModeB = LowGrayCompensationModeList?.FirstOrDefault(x => x.Key == RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayCompensationMode, RGBType.B));
                    // The register code plus one, matching the minus one in the setters: a stored
                    // 0 shows as 1 and a stored 4 shows as 5.
                    LowGrayCompensationLevelR = (byte)(RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayCompensationLevel, RGBType.R) + 1);
                    LowGrayCompensationLevelG = (byte)(RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayCompensationLevel, RGBType.G) + 1);
                    LowGrayCompensationLevelB = (byte)(RegisterAddressHelper.GetRegisterValue(regList, RegisterMapper.LowGrayCompensationLevel, RGBType.B) + 1);
                    break;
            }
        }
        /// <summary>
        /// Keeps the list as RegisterList for later resets and decoding, then decodes each
        /// register. Null or empty input returns early and leaves the previous list in place.
        /// </summary>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            if (registers == null || registers.Count <= 0) return;
            RegisterList = registers;
            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }
        }
        /// <summary>
        /// The last GainInfo passed in or created by GetGainInfo; that same object is updated and
        /// returned on every call.
        /// </summary>
        private GainInfo _gainInfo;
        public void SetGainInfo(GainInfo gainInfo) 
        {
            // Null input is ignored. The gains go through the property setters, so they are also
            // written to the three gain register fields.
            if (gainInfo == null)
                return;
            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
        }
        /// <summary>
        /// Copies the current flag and gains into the stored object, creating one if none exists,
        /// and returns that object. A GainInfo that a caller passed to SetGainInfo earlier is
        /// therefore changed in place.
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
        /// Every register write from the setters passes through here. It hands the field, channel
        /// and value, together with UCPropertyNotify, to RegisterAddressHelper; after
        /// ClearReferences that delegate is null.
        /// </summary>
        private void SaveToRegister(RegisterAddressModel mapper,RGBType rgbType,int value)
        {
            RegisterAddressHelper.SaveToRegister(UCPropertyNotify, mapper, rgbType, value);
        }

        #region 多语言切换数据源

        /// <summary>
        /// Rebuilding the lists is enough for a language switch, because display names are looked
        /// up with GetLangStrEx only when the entries are built.
        /// </summary>
        private void UpdateSwitchLanguage()
        {
            InitData();
        }

        /// <summary>
        /// Each Init method keeps the selected key, refills its list with new entries and reselects
        /// the entry with that key, so a language switch never changes a register code. At
        /// construction every selection is null, so key 0 is used and the first entry of each list
        /// is chosen.
        /// </summary>
        private void InitData()
        {
            InitRefreshNumList();
            InitColumnBlankIntervalList();
            InitPwmGrayScaleList();
            InitCurrentLevelList();
            InitConstantCurrentInflectionPointList();
            InitGclkMultiplyList();
            InitOpenCircuitDetectionVoltageList();
            InitCouplingOptimizationList();
            InitLowGrayCompensationModeList();
        }
        private void InitRefreshNumList()
        {
            // The key is taken before Clear because the old entry object leaves the list.
            // Reselecting points the property at the new entry with the same key, which may run
            // the setter's callback and write that key again.
            var key = RefreshNum == null ? 0 : RefreshNum.Key;
            RefreshNumList.Clear();
            RefreshNumList.Add(new KeyAndValue { Key = 0, Value = "1", DispalyName = ModeBase.GetLangStrEx("不倍频", "chipF_NoGclkMult") });
            RefreshNumList.Add(new KeyAndValue { Key = 1, Value = "2", DispalyName = ModeBase.GetLangStrEx("2倍频", "chipF_GclkMult2") });
            RefreshNumList.Add(new KeyAndValue { Key = 2, Value = "4", DispalyName = ModeBase.GetLangStrEx("4倍频", "chipF_GclkMult4") });
            RefreshNumList.Add(new KeyAndValue { Key = 3, Value = "8", DispalyName = ModeBase.GetLangStrEx("8倍频", "chipF_GclkMult8") });
            RefreshNum = RefreshNumList.FirstOrDefault(item => item.Key == key);
        }
        private void InitColumnBlankIntervalList()
        {
            // Each channel keeps its own selected key, so R, G and B can point to different
            // entries of the one shared list.
            var keyR = ColumnBlankIntervalR == null ? 0 : ColumnBlankIntervalR.Key;
            var keyG = ColumnBlankIntervalG == null ? 0 : ColumnBlankIntervalG.Key;
            var keyB = ColumnBlankIntervalB == null ? 0 : ColumnBlankIntervalB.Key;
            ColumnBlankIntervalList.Clear();
            ColumnBlankIntervalList.Add(new KeyAndValue { Key = 0, Value = "0", DispalyName = ModeBase.GetLangStrEx("模式1", "chip_Module1") });
            ColumnBlankIntervalList.Add(new KeyAndValue { Key = 1, Value = "1", DispalyName = ModeBase.GetLangStrEx("模式2", "chip_Module2") });
            ColumnBlankIntervalR = ColumnBlankIntervalList.FirstOrDefault(item => item.Key == keyR);
            ColumnBlankIntervalG = ColumnBlankIntervalList.FirstOrDefault(item => item.Key == keyG);
            ColumnBlankIntervalB = ColumnBlankIntervalList.FirstOrDefault(item => item.Key == keyB);
        }
        private void InitPwmGrayScaleList()
        {
            var key = PwmGrayScale == null ? 0 : PwmGrayScale.Key;
            // The unit suffix is looked up once and appended to each gray level count.
            var unitStr = ModeBase.GetLangStrEx("级", "chip_level1");
            PwmGrayScaleList.Clear();
            PwmGrayScaleList.Add(new KeyAndValue { Key = 0, Value = "65536", DispalyName = "65536" + unitStr });
            PwmGrayScaleList.Add(new KeyAndValue { Key = 1, Value = "32768", DispalyName = "32768" + unitStr });
            PwmGrayScaleList.Add(new KeyAndValue { Key = 2, Value = "16384", DispalyName = "16384" + unitStr });
            PwmGrayScaleList.Add(new KeyAndValue { Key = 3, Value = "8192", DispalyName = "8192" + unitStr });
            PwmGrayScale = PwmGrayScaleList.FirstOrDefault(item => item.Key == key);
        }
        private void InitCurrentLevelList()
        {
            var keyR = CurrentLevelR == null ? 0 : CurrentLevelR.Key;
            var keyG = CurrentLevelG == null ? 0 : CurrentLevelG.Key;
            var keyB = CurrentLevelB == null ? 0 : CurrentLevelB.Key;
            CurrentLevelList.Clear();
            CurrentLevelList.Add(new KeyAndValue { Key = 0, Value = "1", DispalyName = "1" });
            CurrentLevelList.Add(new KeyAndValue { Key = 1, Value = "2", DispalyName = "2" });
            CurrentLevelList.Add(new KeyAndValue { Key = 2, Value = "3", DispalyName = "3" });
            CurrentLevelList.Add(new KeyAndValue { Key = 3, Value = "4", DispalyName = "4" });
            CurrentLevelR = CurrentLevelList.FirstOrDefault(item => item.Key == keyR);
            CurrentLevelG = CurrentLevelList.FirstOrDefault(item => item.Key == keyG);
            CurrentLevelB = CurrentLevelList.FirstOrDefault(item => item.Key == keyB);
        }
        private void InitConstantCurrentInflectionPointList()
        {
            var keyR = ConstantCurrentInflectionPointR == null ? 0 : ConstantCurrentInflectionPointR.Key;
            var keyG = ConstantCurrentInflectionPointG == null ? 0 : ConstantCurrentInflectionPointG.Key;
            var keyB = ConstantCurrentInflectionPointB == null ? 0 : ConstantCurrentInflectionPointB.Key;
            ConstantCurrentInflectionPointList.Clear();
            ConstantCurrentInflectionPointList.Add(new KeyAndValue { Key = 0, Value = "0.5", DispalyName = "0.5V" });
            ConstantCurrentInflectionPointList.Add(new KeyAndValue { Key = 1, Value = "0.4", DispalyName = "0.4V" });
            ConstantCurrentInflectionPointList.Add(new KeyAndValue { Key = 2, Value = "0.3", DispalyName = "0.3V" });
            ConstantCurrentInflectionPointList.Add(new KeyAndValue { Key = 3, Value = "0.2", DispalyName = "0.2V" });
            ConstantCurrentInflectionPointR = ConstantCurrentInflectionPointList.FirstOrDefault(item => item.Key == keyR);
            ConstantCurrentInflectionPointG = ConstantCurrentInflectionPointList.FirstOrDefault(item => item.Key == keyG);
            ConstantCurrentInflectionPointB = ConstantCurrentInflectionPointList.FirstOrDefault(item => item.Key == keyB);
        }
        private void InitGclkMultiplyList()
        {
            var key = GclkMultiply == null ? 0 : GclkMultiply.Key;
            GclkMultiplyList.Clear();
            GclkMultiplyList.Add(new KeyAndValue { Key = 0, Value = "1", DispalyName = "GCLK" });
            GclkMultiplyList.Add(new KeyAndValue { Key = 1, Value = "2", DispalyName = ModeBase.GetLangStrEx("DLL2", "chip_PLLTwoTimes") });
            GclkMultiplyList.Add(new KeyAndValue { Key = 2, Value = "4", DispalyName = ModeBase.GetLangStrEx("DLL4", "chip_PLLFourTimes") });
            // Key 3 has Value "T" rather than a number, so Value cannot be parsed as a multiplier
            // for every entry; only Key reaches the register.
            GclkMultiplyList.Add(new KeyAndValue { Key = 3, Value = "T", DispalyName = ModeBase.GetLangStrEx("内部测试", "Cabinet_Built_inTest") });
            GclkMultiply = GclkMultiplyList.FirstOrDefault(item => item.Key == key);
        }
        private void InitOpenCircuitDetectionVoltageList()
        {
            var keyR = OpenCircuitDetectionVoltageR == null ? 0 : OpenCircuitDetectionVoltageR.Key;
            var keyG = OpenCircuitDetectionVoltageG == null ? 0 : OpenCircuitDetectionVoltageG.Key;
            var keyB = OpenCircuitDetectionVoltageB == null ? 0 : OpenCircuitDetectionVoltageB.Key;
            OpenCircuitDetectionVoltageList.Clear();
            // Voltages here rise with the key, while the inflection point list above falls with
            // it; in both lists only the key is written.
            OpenCircuitDetectionVoltageList.Add(new KeyAndValue { Key = 0, Value = "0.2", DispalyName = "0.2V" });
            OpenCircuitDetectionVoltageList.Add(new KeyAndValue { Key = 1, Value = "0.4", DispalyName = "0.4V" });
            OpenCircuitDetectionVoltageList.Add(new KeyAndValue { Key = 2, Value = "1.0", DispalyName = "1.0V" });
            OpenCircuitDetectionVoltageList.Add(new KeyAndValue { Key = 3, Value = "1.2", DispalyName = "1.2V" });
            OpenCircuitDetectionVoltageR = OpenCircuitDetectionVoltageList.FirstOrDefault(item => item.Key == keyR);
            OpenCircuitDetectionVoltageG = OpenCircuitDetectionVoltageList.FirstOrDefault(item => item.Key == keyG);
            OpenCircuitDetectionVoltageB = OpenCircuitDetectionVoltageList.FirstOrDefault(item => item.Key == keyB);
        }
        private void InitCouplingOptimizationList()
        {
            var keyR = CouplingOptimizationR == null ? 0 : CouplingOptimizationR.Key;
            var keyG = CouplingOptimizationG == null ? 0 : CouplingOptimizationG.Key;
            var keyB = CouplingOptimizationB == null ? 0 : CouplingOptimizationB.Key;
            CouplingOptimizationList.Clear();
            CouplingOptimizationList.Add(new KeyAndValue { Key = 0, Value = "1", DispalyName = ModeBase.GetLangStrEx("模式1", "chip_Module1") });
            CouplingOptimizationList.Add(new KeyAndValue { Key = 1, Value = "2", DispalyName = ModeBase.GetLangStrEx("模式2", "chip_Module2") });
            CouplingOptimizationList.Add(new KeyAndValue { Key = 2, Value = "3", DispalyName = ModeBase.GetLangStrEx("模式3", "chip_Module3") });
            CouplingOptimizationList.Add(new KeyAndValue { Key = 3, Value = "4", DispalyName = ModeBase.GetLangStrEx("模式4", "chip_Module4") });
            CouplingOptimizationR = CouplingOptimizationList.FirstOrDefault(item => item.Key == keyR);
            CouplingOptimizationG = CouplingOptimizationList.FirstOrDefault(item => item.Key == keyG);
            CouplingOptimizationB = CouplingOptimizationList.FirstOrDefault(item => item.Key == keyB);
        }
        private void InitLowGrayCompensationModeList()
        {
            var keyR = LowGrayCompensationModeR == null ? 0 : LowGrayCompensationModeR.Key;
            var keyG = LowGrayCompensationModeG == null ? 0 : LowGrayCompensationModeG.Key;
            var keyB = LowGrayCompensationModeB == null ? 0 : LowGrayCompensationModeB.Key;
            LowGrayCompensationModeList.Clear();
            LowGrayCompensationModeList.Add(new KeyAndValue { Key = 0, Value = "1", DispalyName = ModeBase.GetLangStrEx("模式1", "chip_Module1") });
            LowGrayCompensationModeList.Add(new KeyAndValue { Key = 1, Value = "2", DispalyName = ModeBase.GetLangStrEx("模式2", "chip_Module2") });
            // Only keys 0 and 1 exist here, so a register code above 1 leaves the property null
            // after SetUCPropertyValue.
            LowGrayCompensationModeR = LowGrayCompensationModeList.FirstOrDefault(item => item.Key == keyR);
            LowGrayCompensationModeG = LowGrayCompensationModeList.FirstOrDefault(item => item.Key == keyG);
            LowGrayCompensationModeB = LowGrayCompensationModeList.FirstOrDefault(item => item.Key == keyB);
        }

        #endregion
        /// <summary>
        /// 创建自定义能够调节的电流增益参数
        /// </summary>
        /// <returns></returns>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            // Builds a new table on each call; the constructor stores the one it gets in
            // GainStepInfo.
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            //阶级数量
            currentGainStepInfo.TotalStep = 64;
            for (int j = 0; j < currentGainStepInfo.TotalStep; j++)
            {
                RegistorGainMapping registorGainMapping = new RegistorGainMapping();
                // Bits 5 to 0 of j carry the weights 16, 8, 4, 2, 1 and 0.5, which add up to j /
                // 2, so the gain is (j / 2 + 8.5) / 40. For example, j = 0 gives 0.2125, j = 1
                // gives 0.225 and j = 63 gives 1.0, rising by 0.0125 per step.
                byte a = (byte)((j >> 5) & 1);
                byte b = (byte)((j >> 4) & 1);
                byte c = (byte)((j >> 3) & 1);
                byte d = (byte)((j >> 2) & 1);
                byte e = (byte)((j >> 1) & 1);
                byte f = (byte)(j & 1);
                //当寄存器电流编码值为0x3F时，电流为最大档位。寄存器电流编码值为0x00时，电流为最小档位
                registorGainMapping.RegistorValue = (byte)j;
                registorGainMapping.CurrentGain = ((a * 16) + (b * 8) + (c * 4) + (d * 2) + (e) + (f*0.5F) + 8.5F) / 40.0F;
                // Keys run from 0 to 63, and each is added once.
                currentGainStepInfo.GainStepMapping.Add(j, registorGainMapping);
            }
            return currentGainStepInfo;
        }
        /// <summary>
        /// Sets the named property by reflection on the view model behind every control in
        /// ListTransfer, including this instance if its control is listed. When ListTransfer is
        /// null, the lifted comparison with null is false and the loop does not run. Controls with
        /// another DataContext, and names that match no property, are skipped.
        /// </summary>
        private void SyncPropertyToAllFrame<T>(string propertyName, T value)
        {
            for (int i = 0; i < ListTransfer?.Count; i++)
            {
                var registerModel = ListTransfer[i];
                var userControl = registerModel.UC_Resister;
                var viewModel = userControl?.DataContext as UC_CFD325S_ExtendViewModel;
                if (viewModel != null)
                {
                    var prop = viewModel.GetType().GetProperty(propertyName);
                    prop?.SetValue(viewModel, value, null);
                }
            }   
        }            
        /// <summary>
        /// Returns the table built in the constructor, unless GainStepInfo has been replaced since.
        /// </summary>
        public CurrentGainStepInfo GetGainStepInfo() 
        {
            return _currentGainStepInfo;
        }

        /// <summary>
        /// Level 63 on every channel is the top step of the gain table, whose gain is 1.0.
        /// </summary>
        public DefaultGain GetDefaultGain()
        {
            return new DefaultGain { RLevel = 63, GLevel = 63, BLevel = 63 };
        }
    }
}
