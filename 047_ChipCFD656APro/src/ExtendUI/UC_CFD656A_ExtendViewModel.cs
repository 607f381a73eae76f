/*
 * Backs the extended settings panel of the CFD656A driver chip: chip register fields are exposed
 * as bindable properties, loaded from register lists and written back when edited. Register-backed
 * setters pass SetProperty a callback that sends the new value, its RegisterMapper entry and the
 * UCPropertyNotify callback to RegisterAddressHelper.SaveToRegister. SetAllRegisterToNormalMode
 * stores a list and SetUCPropertyValue decodes each register by its one-based Index, while
 * ResetDefaultRegister copies receiver-card defaults into the list, keeps seven registers' values
 * and reloads. Gains can be tied together, some settings are copied to sibling view models by
 * reflection, and bad-point removal writes directly to the scan boards.
 */
using ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_CFD656A_Pro.SupportFrequency;
using Chip_CFD656A_Pro.Utils;
using Common.Log;
using Common.Params;
using Newtonsoft.Json;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipsLoader;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace Chip_CFD656A_Pro.ExtendUI
{
    /// <summary>
    /// The constructor fills every option list that SetUCPropertyValue later searches by Key and
    /// subscribes to ConstValue.SwitchLanguage; call ClearReferences when the panel is discarded so
    /// that event no longer refers to this instance and the callbacks and lists are released.
    /// </summary>
    public class UC_CFD656A_ExtendViewModel : ChipViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        /// <summary>
        /// Built once in the constructor by CreateDefineCurrentGainStepInfo; GainStepInfo and
        /// GetGainStepInfo both return this same object.
        /// </summary>
        private CurrentGainStepInfo _currentGainStepInfo; // 恒流档位信息

        #region 特定动态区域内容

        /// <summary>
        /// Json.NET skips this property, so serialized copies of the view model carry no callback;
        /// every register-writing setter passes it to SaveToRegister, and ClearReferences and the
        /// finalizer set it to null.
        /// </summary>
        [JsonIgnore]
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; } // 设置界面属性值改变通知

        /// <summary>
        /// Setting it replaces what GetGainStepInfo returns, because both read
        /// _currentGainStepInfo.
        /// </summary>
        public CurrentGainStepInfo GainStepInfo { get => _currentGainStepInfo; set => SetProperty(ref _currentGainStepInfo, value); }

        /// <summary>
        /// 芯片寄存器列表设置
        /// </summary>
        public List<Register> RegisterList { get; set; } = new List<Register>();

        /// <summary>
        /// 同步延迟
        /// </summary>
        public ushort SyncDelay
        {
            get => _syncDelay;
            // Same pattern as every register-backed setter here: SetProperty receives a callback
            // that hands UCPropertyNotify, the field's RegisterMapper entry, RGBType.All and the
            // new value to SaveToRegister.
            set => SetProperty(ref _syncDelay, value, nameof(SyncDelay), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.SyncDelay, RGBType.All, value));
        }
        private ushort _syncDelay;
        /// <summary>
        /// 低灰消隐亮度
        /// </summary>
        public byte LowGrayBlance
        {
            get => _lowGrayBlance;
            set => SetProperty(ref _lowGrayBlance, value, nameof(LowGrayBlance), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayBlance, RGBType.All, value));
        }
        private byte _lowGrayBlance;
        /// <summary>
        /// Declared public, so code that assigns this field directly bypasses the EnableOddEvenScan
        /// setter and writes no register; go through the property.
        /// </summary>
        public bool _enableOddEvenScan;

        public bool EnableOddEvenScan
        {
            get => _enableOddEvenScan;
            // Booleans are stored as 1 or 0; SetUCPropertyValue reads them back by comparing with
            // 1, so any other stored value loads as false.
            set => SetProperty(ref _enableOddEvenScan, value, nameof(EnableOddEvenScan), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.OddEvenScan, RGBType.All, value ? 1 : 0));
        }
        /// <summary>
        /// Holds the two drive-current levels built by InitCurrentLevel; it is rebuilt on every
        /// language switch so the display names follow the language.
        /// </summary>
        private ObservableCollection<KeyAndValue> _currentLevelList = new ObservableCollection<KeyAndValue>();

        /// <summary>
        /// 电流档位列表
        /// </summary>
        public ObservableCollection<KeyAndValue> CurrentLevelList { get => _currentLevelList; set => SetProperty(ref _currentLevelList, value); }

        private KeyAndValue _currentLevel;

        /// <summary>
        /// 电流档位
        /// </summary>
        public KeyAndValue CurrentLevel
        {
            get => _currentLevel;
            // A null selection, which SetUCPropertyValue produces when no list entry has the
            // stored Key, still updates the field but writes nothing; otherwise the entry's Key,
            // not its display text, is written.
            set => SetProperty(ref _currentLevel, value, nameof(CurrentLevel), () =>
            {
                if (_currentLevel != null)
                {
                    RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentLevel, RGBType.All, _currentLevel.Key);
                }
            }
            );
        }
        /// <summary>
        /// Four entries keyed 0 to 3, filled by InitData; SetUCPropertyValue selects the one whose
        /// Key equals the stored value.
        /// </summary>
        private ObservableCollection<KeyAndValue> _constantCurrentInflectionPointList = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> ConstantCurrentInflectionPointList { get => _constantCurrentInflectionPointList; set => SetProperty(ref _constantCurrentInflectionPointList, value); }
        private KeyAndValue _constantCurrentInflectionPointItem;

        /// <summary>
        /// 恒流拐点值
        /// </summary>
        public KeyAndValue ConstantCurrentInflectionPoint
        {
            get => _constantCurrentInflectionPointItem;
            // Null-guarded like CurrentLevel, so only a matched entry's Key reaches the register.
            set => SetProperty(ref _constantCurrentInflectionPointItem, value, nameof(ConstantCurrentInflectionPoint), () =>
            {
                if (_constantCurrentInflectionPointItem != null)
                {
                    RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.ConstantCurrentInflectionPoint, RGBType.All, _constantCurrentInflectionPointItem.Key);
                }
            }
            );
        }
        /// <summary>
        /// Sixteen entries keyed 0 to 15 and displayed as 1 to 16; for example a stored value of 3
        /// selects the entry shown as 4.
        /// </summary>
        private ObservableCollection<KeyAndValue> _globalCurrentGainList = new ObservableCollection<KeyAndValue>();
        public ObservableCollection<KeyAndValue> GlobalCurrentGainList { get => _globalCurrentGainList; set => SetProperty(ref _globalCurrentGainList, value); }
        private KeyAndValue _globalCurrentGain;
        /// <summary>
        /// 全局电流增益
        /// </summary>
        public KeyAndValue GlobalCurrentGain
        {
            get => _globalCurrentGain;
            set => SetProperty(ref _globalCurrentGain, value, nameof(GlobalCurrentGain), () =>
            {
                if (_globalCurrentGain != null)
                {
                    RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.GlobalCurrentGain, RGBType.All, _globalCurrentGain.Key);
                }
            }
            );
        }
        private bool _enableBlackScreenEnergySaving;

        /// <summary>
        /// 启用黑屏节能
        /// </summary>
        public bool EnableBlackScreenEnergySaving
        {
            get => _enableBlackScreenEnergySaving;
            // Written as 1 or 0 under RegisterMapper.BlackScreenEnergySaving and loaded together
            // with EnableDynamicEnergySaving from the register with Index 6.
            set => SetProperty(ref _enableBlackScreenEnergySaving, value, nameof(EnableBlackScreenEnergySaving), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.BlackScreenEnergySaving, RGBType.All, value ? 1 : 0));
        }
        private bool _enableDynamicEnergySaving;

        /// <summary>
        /// 动态节能
        /// </summary>
        public bool EnableDynamicEnergySaving
        {
            get => _enableDynamicEnergySaving;
            set => SetProperty(ref _enableDynamicEnergySaving, value, nameof(EnableDynamicEnergySaving), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.DynamicEnergySaving, RGBType.All, value ? 1 : 0));
        }
        private byte _colorDeviationCompensationTime;

        /// <summary>
        /// 颜色偏移补偿时间
        /// </summary>
        public byte ColorDeviationCompensationTime
        {
            get => _colorDeviationCompensationTime;
            // Loaded from the register with Index 7 (case 6 in SetUCPropertyValue); the byte is
            // passed to SaveToRegister unchanged.
            set => SetProperty(ref _colorDeviationCompensationTime, value, nameof(ColorDeviationCompensationTime), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.ColorDeviationCompensationTime, RGBType.All, value));
        }
        private byte _rowChangeShadowEliminationLevelA;

        /// <summary>
        /// 行变化陪位消除力度
        /// </summary>
        public byte RowChangeShadowEliminationLevelA
        {
            get => _rowChangeShadowEliminationLevelA;
            // The A, B and C variants of the row-change and coupling levels are loaded alongside
            // the open-circuit selections: A from Index 12, B from Index 13 and C from Index 14 in
            // SetUCPropertyValue.
            set => SetProperty(ref _rowChangeShadowEliminationLevelA, value, nameof(RowChangeShadowEliminationLevelA), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.RowChangeShadowEliminationLevelA, RGBType.All, value));
        }
        private byte _rowChangeShadowEliminationLevelB;

        /// <summary>
        /// 行变化陪位消除力度
        /// </summary>
        public byte RowChangeShadowEliminationLevelB
        {
            get => _rowChangeShadowEliminationLevelB;
            set => SetProperty(ref _rowChangeShadowEliminationLevelB, value, nameof(RowChangeShadowEliminationLevelB), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.RowChangeShadowEliminationLevelB, RGBType.All, value));
        }
        private byte _rowChangeShadowEliminationLevelC;

        /// <summary>
        /// 行变化陪位消除力度
        /// </summary>
        public byte RowChangeShadowEliminationLevelC
        {
            get => _rowChangeShadowEliminationLevelC;
            set => SetProperty(ref _rowChangeShadowEliminationLevelC, value, nameof(RowChangeShadowEliminationLevelC), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.RowChangeShadowEliminationLevelC, RGBType.All, value));
        }
        private byte _couplingShadowEliminationLevelA;

        /// <summary>
        /// 耦合陪位消除力度
        /// </summary>
        public byte CouplingShadowEliminationLevelA
        {
            get => _couplingShadowEliminationLevelA;
            set => SetProperty(ref _couplingShadowEliminationLevelA, value, nameof(CouplingShadowEliminationLevelA), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CouplingShadowEliminationLevelA, RGBType.All, value));
        }
        private byte _couplingShadowEliminationLevelB;

        /// <summary>
        /// 耦合陪位消除力度
        /// </summary>
        public byte CouplingShadowEliminationLevelB
        {
            get => _couplingShadowEliminationLevelB;
            set => SetProperty(ref _couplingShadowEliminationLevelB, value, nameof(CouplingShadowEliminationLevelB), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CouplingShadowEliminationLevelB, RGBType.All, value));
        }
        private byte _couplingShadowEliminationLevelC;

        /// <summary>
        /// 耦合陪位消除力度
        /// </summary>
        public byte CouplingShadowEliminationLevelC
        {
            get => _couplingShadowEliminationLevelC;
            set => SetProperty(ref _couplingShadowEliminationLevelC, value, nameof(CouplingShadowEliminationLevelC), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CouplingShadowEliminationLevelC, RGBType.All, value));
        }
        private byte _couplingOptimizationStrengthA;

        /// <summary>
        /// 耦合优化强度
        /// </summary>
        public byte CouplingOptimizationStrengthA
        {
            get => _couplingOptimizationStrengthA;
            // CouplingOptimizationStrength, LowGrayCompsentionGrade and PWMStartPoint are loaded
            // per suffix from registers with Index 15 (A), 16 (B) and 17 (C).
            set => SetProperty(ref _couplingOptimizationStrengthA, value, nameof(CouplingOptimizationStrengthA), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CouplingOptimizationStrengthA, RGBType.All, value));
        }
        private byte _couplingOptimizationStrengthB;

        /// <summary>
        /// 耦合优化强度
        /// </summary>
        public byte CouplingOptimizationStrengthB
        {
            get => _couplingOptimizationStrengthB;
            set => SetProperty(ref _couplingOptimizationStrengthB, value, nameof(CouplingOptimizationStrengthB), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CouplingOptimizationStrengthB, RGBType.All, value));
        }
        private byte _couplingOptimizationStrengthC;

        /// <summary>
        /// 耦合优化强度
        /// </summary>
        public byte CouplingOptimizationStrengthC
        {
            get => _couplingOptimizationStrengthC;
            set => SetProperty(ref _couplingOptimizationStrengthC, value, nameof(CouplingOptimizationStrengthC), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CouplingOptimizationStrengthC, RGBType.All, value));
        }
        private byte _lowGrayCompsentionGradeA;

        /// <summary>
        /// 低灰补偿等级
        /// </summary>
        public byte LowGrayCompsentionGradeA
        {
            get => _lowGrayCompsentionGradeA;
            set => SetProperty(ref _lowGrayCompsentionGradeA, value, nameof(LowGrayCompsentionGradeA), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayCompsentionGradeA, RGBType.All, value));
        }
        private byte _lowGrayCompsentionGradeB;

        /// <summary>
        /// 低灰补偿等级
        /// </summary>
        public byte LowGrayCompsentionGradeB
        {
            get => _lowGrayCompsentionGradeB;
            set => SetProperty(ref _lowGrayCompsentionGradeB, value, nameof(LowGrayCompsentionGradeB), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayCompsentionGradeB, RGBType.All, value));
        }
        private byte _lowGrayCompsentionGradeC;

        /// <summary>
        /// 低灰补偿等级
        /// </summary>
        public byte LowGrayCompsentionGradeC
        {
            get => _lowGrayCompsentionGradeC;
            set => SetProperty(ref _lowGrayCompsentionGradeC, value, nameof(LowGrayCompsentionGradeC), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayCompsentionGradeC, RGBType.All, value));
        }
        private byte _pwmStartPointA;

        /// <summary>
        /// PWM起始点
        /// </summary>
        public byte PWMStartPointA
        {
            get => _pwmStartPointA;
            set => SetProperty(ref _pwmStartPointA, value, nameof(PWMStartPointA), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.PWMStartPointA, RGBType.All, value));
        }
        private byte _pwmStartPointB;

        /// <summary>
        /// PWM起始点
        /// </summary>
        public byte PWMStartPointB
        {
            get => _pwmStartPointB;
            set => SetProperty(ref _pwmStartPointB, value, nameof(PWMStartPointB), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.PWMStartPointB, RGBType.All, value));
        }
        private byte _pwmStartPointC;

        /// <summary>
        /// PWM起始点
        /// </summary>
        public byte PWMStartPointC
        {
            get => _pwmStartPointC;
            set => SetProperty(ref _pwmStartPointC, value, nameof(PWMStartPointC), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.PWMStartPointC, RGBType.All, value));
        }
        private ushort _currentGainA;

        /// <summary>
        /// 电流增益A
        /// </summary>
        public ushort CurrentGainA
        {
            get => _currentGainA;
            set
            {
                // Captured before SetProperty, because afterwards the field already holds value;
                // this flag is what stops the mutual setter calls below from recursing without
                // end.
                bool changed = _currentGainA != value;
                SetProperty(ref _currentGainA, value, nameof(CurrentGainA), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentGainA, RGBType.All, value));
                // Worked case with SynAdjustEnable true and all gains 3: setting A to 5 sets B to
                // 5, whose setter sets A (unchanged, so it stops) and C to 5, whose setter finds A
                // and B already 5; back in A, setting C is unchanged. Each gain ends at 5.
                if (SynAdjustEnable && changed)
                {
                    CurrentGainB = value;
                    CurrentGainC = value;
                }
            }

        }
        private ushort _currentGainB;

        /// <summary>
        /// 电流增益B
        /// </summary>
        public ushort CurrentGainB
        {
            get => _currentGainB;
            set
            {
                bool changed = _currentGainB != value;
                // Mirror of the CurrentGainA setter; the changed flag ends the chain the same way
                // once all three fields hold the value.
                SetProperty(ref _currentGainB, value, nameof(CurrentGainB), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentGainB, RGBType.All, value));
                if (SynAdjustEnable && changed)
                {
                    CurrentGainA = value;
                    CurrentGainC = value;
                }
            }
        }
        private ushort _currentGainC;

        /// <summary>
        /// 电流增益C
        /// </summary>
        public ushort CurrentGainC
        {
            get => _currentGainC;
            set
            {
                bool changed = _currentGainC != value;
                // Third side of the same tie; with sync off each gain is written on its own.
                SetProperty(ref _currentGainC, value, nameof(CurrentGainC), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentGainC, RGBType.All, value));
                if (SynAdjustEnable && changed)
                {
                    CurrentGainA = value;
                    CurrentGainB = value;
                }
            }
        }
        private bool _synAdjustEnable;

        /// <summary>
        /// 同步调节使能
        /// </summary>
        public bool SynAdjustEnable
        {
            get => _synAdjustEnable;
            // Unlike the other settings it is written with RGBType.Red, matching the Red read in
            // case 8 of SetUCPropertyValue.
            set => SetProperty(ref _synAdjustEnable, value, nameof(SynAdjustEnable), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.SynAdjustEnable, RGBType.Red, value ? 1 : 0));
        }
        private bool _enableRemoveBadPoint;

        /// <summary>
        /// 坏点消除模式
        /// </summary>
        public bool EnableRemoveBadPoint
        {
            get => _enableRemoveBadPoint;
            // Writes the flag register first, then PrepareRemoveBadPoint pushes the chip's
            // register blocks and the enable byte to the scan boards, so any assignment that
            // reaches this callback causes scan-board traffic.
            set => SetProperty(ref _enableRemoveBadPoint, value, nameof(EnableRemoveBadPoint), () =>
            {
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.EnableRemoveBadPoint, RGBType.All, value ? 1 : 0);
                PrepareRemoveBadPoint();
            }
            );
        }
        private byte _detectCurrentSetting;

        /// <summary>
        /// 检测电流阈值
        /// </summary>
        public byte DetectCurrentSetting
        {
            get => _detectCurrentSetting;
            // A byte loaded from the register with Index 5 and then copied to sibling view models
            // by SyncPropertyToAllFrame.
            set => SetProperty(ref _detectCurrentSetting, value, nameof(DetectCurrentSetting), () => RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.DetectCurrentSetting, RGBType.All, value));
        }
        /// <summary>
        /// Three separate collections with identical keys and display texts, so the A, B and C
        /// selectors each bind their own item objects.
        /// </summary>
        private ObservableCollection<KeyAndValue> _openCircuitDetectionVoltageListA = new ObservableCollection<KeyAndValue>();
        private ObservableCollection<KeyAndValue> _openCircuitDetectionVoltageListB = new ObservableCollection<KeyAndValue>();
        private ObservableCollection<KeyAndValue> _openCircuitDetectionVoltageListC = new ObservableCollection<KeyAndValue>();

        /// <summary>
        /// 开路检测电压
        /// </summary>
        public ObservableCollection<KeyAndValue> OpenCircuitDetectionVoltageListA { get => _openCircuitDetectionVoltageListA; set => SetProperty(ref _openCircuitDetectionVoltageListA, value); }

        /// <summary>
        /// 开路检测电压
        /// </summary>
        public ObservableCollection<KeyAndValue> OpenCircuitDetectionVoltageListB { get => _openCircuitDetectionVoltageListB; set => SetProperty(ref _openCircuitDetectionVoltageListB, value); }

        /// <summary>
        /// 开路检测电压
        /// </summary>
        public ObservableCollection<KeyAndValue> OpenCircuitDetectionVoltageListC { get => _openCircuitDetectionVoltageListC; set => SetProperty(ref _openCircuitDetectionVoltageListC, value); }

        private KeyAndValue _openCircuitDetectionVoltageA;

        /// <summary>
        /// 开路检测电压
        /// </summary>
        public KeyAndValue OpenCircuitDetectionVoltageA
        {
            get => _openCircuitDetectionVoltageA;
            // Null-guarded: an unmatched stored Key leaves the selection null and writes nothing.
            set => SetProperty(ref _openCircuitDetectionVoltageA, value, nameof(OpenCircuitDetectionVoltageA), () =>
            {
                if (_openCircuitDetectionVoltageA != null)
                {
                    RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.OpenCircuitDetectionVoltageA, RGBType.All, _openCircuitDetectionVoltageA.Key);
                }
            }
            );
        }
        private KeyAndValue _openCircuitDetectionVoltageB;

        /// <summary>
        /// 开路检测电压
        /// </summary>
        public KeyAndValue OpenCircuitDetectionVoltageB
        {
            get => _openCircuitDetectionVoltageB;
            set => SetProperty(ref _openCircuitDetectionVoltageB, value, nameof(OpenCircuitDetectionVoltageB), () =>
            {
                if (_openCircuitDetectionVoltageB != null)
                {
                    RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.OpenCircuitDetectionVoltageB, RGBType.All, _openCircuitDetectionVoltageB.Key);
                }
            }
            );
        }
        private KeyAndValue _openCircuitDetectionVoltageC;

        public KeyAndValue OpenCircuitDetectionVoltageC
        {
            get => _openCircuitDetectionVoltageC;
            set => SetProperty(ref _openCircuitDetectionVoltageC, value, nameof(OpenCircuitDetectionVoltageC), () =>
            {
                if (_openCircuitDetectionVoltageC != null)
                {
                    RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.OpenCircuitDetectionVoltageC, RGBType.All, _openCircuitDetectionVoltageC.Key);
                }
            }
            );
        }

        /// <summary>
        /// Created on first access and cached; it calls BadPointHelper.RemoveBadPoint directly and,
        /// built without a CanExecute delegate, is always executable.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _removeBadPointCmd;
        public GalaSoft.MvvmLight.Command.RelayCommand RemoveBadPointCmd =>
            _removeBadPointCmd ?? (_removeBadPointCmd = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                BadPointHelper.RemoveBadPoint();
            }));
        /// <summary>
        /// [命令]重置默认
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _resetDefaultRegisterCmd;
        /// <summary>
        /// Created on first access like RemoveBadPointCmd; it resets whatever list RegisterList
        /// holds at that moment, which SetAllRegisterToNormalMode replaces.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ResetDefaultRegisterCmd =>
            _resetDefaultRegisterCmd ?? (_resetDefaultRegisterCmd = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                //寄存器初始化
                ResetDefaultRegister(RegisterList);
            }));

        /// <summary>
        /// Restores chip defaults in place on the given list: stop on a null or empty list, find
        /// the default receiver card for the first module's chip type, read the seven listed
        /// registers, copy default R, G, B and V per index, write the seven saved values back,
        /// reload every property and show the success box. The reads must precede the copy, or the
        /// kept values would already be defaults.
        /// </summary>
        public void ResetDefaultRegister(List<Register> registers)
        {
            if (registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CFD656A芯片RegisterList为空", Content = "Function = OnBtnDefaultParamCmd" });
                return;
            }

            //需要单独处理的几个寄存器
            var valueResetRegisters = new RegisterAddressModel[]
            {
                RegisterMapper.ScanCount,
                RegisterMapper.RowDisplayPeriod,
                RegisterMapper.LowGrayRefreshOpt,
                RegisterMapper.N,
                RegisterMapper.DclkDuty,
                RegisterMapper.M,
                RegisterMapper.GrayScaleEnhance
            };
            // Only ModuleInfos[0] is consulted, so defaults follow the first module's driver chip
            // type; an empty ModuleInfos throws here.
            int deviceType = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            // A null card means no defaults are known for that chip type; the method logs and
            // returns before touching the list.
            var receiverCard = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(deviceType));
            if (receiverCard == null)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CFD656A芯片未拿到默认接收卡对象", Content = "Function = OnBtnDefaultParamCmd" });
                return;
            }
            var customizedRegisters = valueResetRegisters.Select(item =>
            {
                // DclkDuty is read and written for the Red channel only; every other kept register
                // is read with RGBType.All and written back with RGBType.RGB.
                RGBType type = item == RegisterMapper.DclkDuty ? RGBType.Red : RGBType.RGB;
                RGBType ledType = type == RGBType.Red ? RGBType.Red : RGBType.All;      // RGB 灯类型
                // ToArray forces the reads now, before the copy loop below overwrites the
                // registers; each item keeps the address, the write-back channel type and the
                // value read.
                return new { Register = item, RGBType = type, Value = RegisterAddressHelper.GetRegisterValue(registers, item, ledType) };
            }).ToArray();

            var defaultRegisters = receiverCard.ConstData.ChipRegisterGroups;
            // Copies only the overlap: with 20 default groups and 18 registers, indices 0 to 17
            // get defaults and the two extra groups are ignored; registers past the defaults keep
            // their values.
            int sourceRegisterCount = Math.Min(defaultRegisters.Length, registers.Count);
            for (int i = 0; i < sourceRegisterCount; i++)
            {
                registers[i].R = defaultRegisters[i].Red;
                registers[i].G = defaultRegisters[i].Green;
                registers[i].B = defaultRegisters[i].Blue;
                registers[i].V = defaultRegisters[i].VRed;
            }

            // Writes the captured values back over the freshly copied defaults, so these seven
            // registers survive a reset.
            foreach (var grayEnhanceItem in customizedRegisters)
            {
                RegisterAddressHelper.SaveRegisterValue(registers, grayEnhanceItem.Register, grayEnhanceItem.RGBType, (uint)grayEnhanceItem.Value);
            }

            // Reloads every property from the updated list; each assignment goes through the
            // property setters, so their register-write callbacks are handed to SetProperty as
            // well.
            foreach (var nrName in registers)
            {
                SetUCPropertyValue(nrName);
            }
            Controls.MessageBox.NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("恢复默认值成功!", nameof(LangStrResource.ModeBase.Chip_RestoreDefaultSuccess)), Controls.MessageBox.NovaMessageBoxImage.Warning,false);
        }

        /// <summary>
        /// 从接收卡解析出来数据
        /// </summary>
        public void UpdateDataFromRecvcard()
        {

        }

        /// <summary>
        /// 将寄存器属性值设置到UC界面上
        /// </summary>
        /// <param name="register"></param>
        public void SetUCPropertyValue(Register register)
        {
            // Returns early when RegisterList is null even though the register is passed in, so a
            // list must have been set first; Index is one-based, so values below 1 are ignored.
            if (RegisterList == null || register == null || register.Index < 1)
            {
                return;
            }

            // Only this one register is passed to GetRegisterValue, so every field in a case is
            // read from it alone.
            List<Register> registerList = new List<Register> { register };
            int rIndex = register.Index - 1;
            // Cases follow the zero-based position: a register with Index 5 lands in case 4.
            // Positions 3 and 7 and anything above 16 have no case and change nothing.
            switch (rIndex)
            {
                case 0:
                    SyncDelay = (ushort)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.SyncDelay, RGBType.All); break;
                case 1:
                    LowGrayBlance = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.LowGrayBlance, RGBType.All); break;
                case 2:
                    EnableOddEvenScan = RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.OddEvenScan, RGBType.All) == 1; break;
                case 4:
                    // Each selector looks up the list entry whose Key equals the stored byte; with
                    // no match FirstOrDefault yields null, which the property setter accepts
                    // without writing.
                    CurrentLevel = CurrentLevelList.FirstOrDefault(item => item.Key == (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CurrentLevel, RGBType.All));
                    ConstantCurrentInflectionPoint = ConstantCurrentInflectionPointList.FirstOrDefault(item => item.Key == (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.ConstantCurrentInflectionPoint, RGBType.All));
                    GlobalCurrentGain = GlobalCurrentGainList.FirstOrDefault(item => item.Key == (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.GlobalCurrentGain, RGBType.All));
                    DetectCurrentSetting = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.DetectCurrentSetting, RGBType.All);
                    EnableRemoveBadPoint = RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.EnableRemoveBadPoint, RGBType.All) == 1;

                    // Copies these two settings into every view model reachable through
                    // ListTransfer, after the local properties hold the loaded values.
                    this.SyncPropertyToAllFrame(nameof(DetectCurrentSetting), DetectCurrentSetting);
                    this.SyncPropertyToAllFrame(nameof(EnableRemoveBadPoint), EnableRemoveBadPoint);
                    break;
                case 5:
                    EnableBlackScreenEnergySaving = RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.BlackScreenEnergySaving, RGBType.All) == 1;
                    EnableDynamicEnergySaving = RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.DynamicEnergySaving, RGBType.All) == 1;
                    break;
                case 6:
                    ColorDeviationCompensationTime = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.ColorDeviationCompensationTime, RGBType.All); break;
                case 8:
                    CurrentGainA = (ushort)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CurrentGainA, RGBType.All);
                    // SynAdjustEnable is loaded after CurrentGainA, so the A setter runs with the
                    // previous sync state: if sync was already on, loading A also overwrites B and
                    // C until their own registers load in cases 9 and 10.
                    SynAdjustEnable = RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.SynAdjustEnable, RGBType.Red) == 1;
                    break;
                case 9:
                    CurrentGainB = (ushort)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CurrentGainB, RGBType.All);
                    break;
                case 10:
                    CurrentGainC = (ushort)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CurrentGainC, RGBType.All);
                    break;
                case 11:
                    OpenCircuitDetectionVoltageA = OpenCircuitDetectionVoltageListA.FirstOrDefault(item => item.Key == (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.OpenCircuitDetectionVoltageA, RGBType.All));
                    RowChangeShadowEliminationLevelA = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.RowChangeShadowEliminationLevelA, RGBType.All);
                    CouplingShadowEliminationLevelA = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CouplingShadowEliminationLevelA, RGBType.All);
                    // Only the open-circuit selection is propagated to sibling view models; the
                    // row-change and coupling levels loaded with it stay local.
                    this.SyncPropertyToAllFrame(nameof(OpenCircuitDetectionVoltageA), OpenCircuitDetectionVoltageA);
                    break;
                case 12:
                    OpenCircuitDetectionVoltageB = OpenCircuitDetectionVoltageListB.FirstOrDefault(item => item.Key == (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.OpenCircuitDetectionVoltageB, RGBType.All));
                    RowChangeShadowEliminationLevelB = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.RowChangeShadowEliminationLevelB, RGBType.All);
                    CouplingShadowEliminationLevelB = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CouplingShadowEliminationLevelB, RGBType.All);
                    this.SyncPropertyToAllFrame(nameof(OpenCircuitDetectionVoltageB), OpenCircuitDetectionVoltageB);
                    break;
                case 13:
                    OpenCircuitDetectionVoltageC = OpenCircuitDetectionVoltageListC.FirstOrDefault(item => item.Key == (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.OpenCircuitDetectionVoltageC, RGBType.All));
                    RowChangeShadowEliminationLevelC = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.RowChangeShadowEliminationLevelC, RGBType.All);
                    CouplingShadowEliminationLevelC = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CouplingShadowEliminationLevelC, RGBType.All);
                    this.SyncPropertyToAllFrame(nameof(OpenCircuitDetectionVoltageC), OpenCircuitDetectionVoltageC);
                    break;
                case 14:
                    CouplingOptimizationStrengthA = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CouplingOptimizationStrengthA, RGBType.All);
                    LowGrayCompsentionGradeA = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.LowGrayCompsentionGradeA, RGBType.All);
                    PWMStartPointA = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.PWMStartPointA, RGBType.All);
                    break;
                case 15:
                    CouplingOptimizationStrengthB = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CouplingOptimizationStrengthB, RGBType.All);
                    LowGrayCompsentionGradeB = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.LowGrayCompsentionGradeB, RGBType.All);
                    PWMStartPointB = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.PWMStartPointB, RGBType.All);
                    break;
                case 16:
                    CouplingOptimizationStrengthC = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.CouplingOptimizationStrengthC, RGBType.All);
                    LowGrayCompsentionGradeC = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.LowGrayCompsentionGradeC, RGBType.All);
                    PWMStartPointC = (byte)RegisterAddressHelper.GetRegisterValue(registerList, RegisterMapper.PWMStartPointC, RGBType.All);
                    break;
                default:
                    break;
            }//switch
        }

        /// <summary>
        /// 设置所有的寄存器到当前界面上
        /// </summary>
        /// <param name="registers"></param>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            // Null or empty input is ignored and leaves RegisterList as it was; otherwise the
            // given list object itself becomes RegisterList, so a later reset modifies the
            // caller's list.
            if (registers == null || registers.Count <= 0)
            {
                return;
            }
            RegisterList = registers;
            foreach (Register register in registers)
            {
                SetUCPropertyValue(register);
            }
        }

        /// <summary>
        /// Last GainInfo passed to SetGainInfo or created by GetGainInfo; GetGainInfo refills and
        /// returns this same object.
        /// </summary>
        private GainInfo _gainInfo;

        /// <summary>
        /// Ignores null; otherwise keeps the object so GetGainInfo can return it later.
        /// </summary>
        public void SetGainInfo(GainInfo gainInfo)
        {
            if (gainInfo == null) return;
            _gainInfo = gainInfo;
            // SynAdjustEnable is set before the gains, so with sync on each gain assignment
            // spreads to the other two: BGain 10, GGain 20, RGain 30 leaves all three gains at 30.
            // The mapping is B gain to CurrentGainA, G to CurrentGainB and R to CurrentGainC.
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            CurrentGainA = (ushort)_gainInfo.BGain;
            CurrentGainB = (ushort)_gainInfo.GGain;
            CurrentGainC = (ushort)_gainInfo.RGain;
        }

        /// <summary>
        /// Creates the object on first use, then overwrites its four fields from the current
        /// properties; callers get the shared instance, not a copy.
        /// </summary>
        public GainInfo GetGainInfo()
        {
            if (_gainInfo == null)
            {
                _gainInfo = new GainInfo();
            }
            _gainInfo.IsSynAdjust = SynAdjustEnable;
            _gainInfo.BGain = CurrentGainA;
            _gainInfo.GGain = CurrentGainB;
            _gainInfo.RGain = CurrentGainC;
            return _gainInfo;
        }

        /// <summary>
        /// Read by SyncPropertyToAllFrame, which treats each entry's UC_Resister as a possible
        /// UserControl bound to another instance of this view model.
        /// </summary>
        public List<RegisterModel> ListTransfer { get; set; } // 传递相关的参数值
        #endregion 特定动态区域内容

        public UC_CFD656A_ExtendViewModel()
        {
            // InitData must run before anything selects by Key, since the option lists start
            // empty.
            InitData();
            GainStepInfo = CreateDefineCurrentGainStepInfo();
            // Removing before adding keeps this instance subscribed once; removing a handler that
            // is not attached has no effect.
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
            ConstValue.SwitchLanguage += UpdateSwitchLanguage;
        }
        /// <summary>
        /// Drops the register list, callback and sibling list and detaches the language handler;
        /// afterwards register-backed setters pass a null UCPropertyNotify and
        /// SyncPropertyToAllFrame does nothing.
        /// </summary>
        public void ClearReferences()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }
        /// <summary>
        /// Repeats the ClearReferences cleanup when the object is finalized.
        /// </summary>
        ~UC_CFD656A_ExtendViewModel()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }
        /// <summary>
        /// Only the current-level names are localized here, so only that list is rebuilt on a
        /// language switch.
        /// </summary>
        private void UpdateSwitchLanguage()
        {
            InitCurrentLevel();
        }
        private void InitData()
        {
            GlobalCurrentGainList.Clear();
            // Keys run 0 to 15 while display names run 1 to 16: Key 0 shows as 1, Key 15 as 16.
            for (int i = 0; i < 16; i++)
            {
                GlobalCurrentGainList.Add(new KeyAndValue() { Key = i, Value = i.ToString(), DispalyName = $"{i + 1}" });
            }

            ConstantCurrentInflectionPointList.Clear();
            // Keys 0 to 3 map to descending voltages, so a larger stored value selects a lower
            // displayed voltage.
            ConstantCurrentInflectionPointList.Add(new KeyAndValue() { Key = 0, Value = "0", DispalyName = "0.5V" });
            ConstantCurrentInflectionPointList.Add(new KeyAndValue() { Key = 1, Value = "1", DispalyName = "0.4V" });
            ConstantCurrentInflectionPointList.Add(new KeyAndValue() { Key = 2, Value = "2", DispalyName = "0.3V" });
            ConstantCurrentInflectionPointList.Add(new KeyAndValue() { Key = 3, Value = "3", DispalyName = "0.2V" });


            string[] dispalys = new string[] { "0.2V", "0.6V", "1.0V", "1.6V" };
            OpenCircuitDetectionVoltageListA.Clear();
            OpenCircuitDetectionVoltageListB.Clear();
            OpenCircuitDetectionVoltageListC.Clear();
            // Index i serves as both Key and Value, so Key 2 shows 1.0V in each of the three
            // lists.
            for (int i = 0; i < dispalys.Length; i++)
            {
                OpenCircuitDetectionVoltageListA.Add(new KeyAndValue() { Key = i, Value = i.ToString(), DispalyName = dispalys[i] });
                OpenCircuitDetectionVoltageListB.Add(new KeyAndValue() { Key = i, Value = i.ToString(), DispalyName = dispalys[i] });
                OpenCircuitDetectionVoltageListC.Add(new KeyAndValue() { Key = i, Value = i.ToString(), DispalyName = dispalys[i] });
            }
            InitCurrentLevel();
        }

        private void InitCurrentLevel()
        {
            // Remembers the selected Key before Clear so the same level can be reselected from the
            // rebuilt list; with no selection it falls back to Key 0.
            int currentLevelKey = CurrentLevel == null ? 0 : CurrentLevel.Key;
            CurrentLevelList.Clear();
            CurrentLevelList.Add(new KeyAndValue() { Key = 0, Value = "0", DispalyName = LangStrResource.ModeBase.GetLangStrEx("小", nameof(LangStrResource.ModeBase.chip_Small)) });
            CurrentLevelList.Add(new KeyAndValue() { Key = 1, Value = "1", DispalyName = LangStrResource.ModeBase.GetLangStrEx("大", nameof(LangStrResource.ModeBase.chip_Big)) });

            // Reselection assigns a new item object through the CurrentLevel setter, which passes
            // SetProperty the register-write callback again.
            CurrentLevel = CurrentLevelList.FirstOrDefault(item => item.Key == currentLevelKey);
        }
        /// <summary>
        /// Pushes the selected chip's registers and then a single enable byte to the scan boards.
        /// It does nothing when no accessor is set or ChipList is null; the chip at
        /// SelectChipModelIndex must be a ChipAbstract&lt;Chip_CFD656A_Capability&gt;, or the cast
        /// throws InvalidCastException.
        /// </summary>
        private void PrepareRemoveBadPoint()
        {
            if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor == null || CommonConstValue.Instance.ReceiverCardInstance.ChipList == null) { return; }

            var registerModels = ((ChipAbstract<Chip_CFD656A_Capability>)CommonConstValue.Instance.ReceiverCardInstance.ChipList[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]).Register;
            // Each register model is sent to its own address block 0x2000 apart: model 0 goes to
            // 0x37000000, model 2 to 0x37004000.
            for (int i = 0; i < registerModels.Count; i++)
            {
                // PackageBuilder turns each model's registers into the byte payload sent for that
                // block.
                var rgbCodes = PackageBuilder.ConvertRegistersByRgbCode(registerModels[i].Registers);
                ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(new ThirdGenProtocolLib.PackageRequestV3()
                {
                    ScanboardAddr = (uint)(0x37000000 + i * 0x2000),
                    DataThree = rgbCodes,
                }, true, null, false, 30000, false, true);
            }
            // Sent after all register blocks; the byte is 0x5A when EnableRemoveBadPoint is true
            // and 0x54 otherwise, read from the property at send time.
            ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(new ThirdGenProtocolLib.PackageRequestV3()
            {
                ScanboardAddr = 0x20001A9,
                DataThree = new byte[] { (byte)(EnableRemoveBadPoint ? 0x5A : 0x54) },
            }, true, null, false, 30000, false, true);
        }

        /// <summary>
        /// Builds a fresh 64-step table on every call; the constructor stores one in GainStepInfo.
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo gainStepInfo = new CurrentGainStepInfo();
            gainStepInfo.TotalStep = 64;
            for (int k = 0; k <= 63; k++)
            {
                RegistorGainMapping stepMap = new RegistorGainMapping();
                stepMap.RegistorValue = k + 1;
                // The float cast before dividing keeps the fraction: step 0 maps to register value
                // 1 and gain 1/64 = 0.015625, step 31 to 32 and 0.5, step 63 to 64 and 1.0.
                // Integer division would give 0 for every step but the last.
                stepMap.CurrentGain = (float)(k + 1) / 64;
                gainStepInfo.GainStepMapping.Add(k, stepMap);
            }

            return gainStepInfo;
        }

        /// <summary>
        /// 同步一个属性值到所有界面
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        private void SyncPropertyToAllFrame<T>(string propertyName, T value)
        {
            // When ListTransfer is null the lifted comparison with a null count is false, so the
            // loop does not run.
            for (int i = 0; i < ListTransfer?.Count; i++)
            {
                RegisterModel model = ListTransfer[i];
                // Entries whose control is not a UserControl or whose DataContext is another type
                // are skipped; this instance is updated too if it appears in the list.
                if (model.UC_Resister is UserControl view && view.DataContext is UC_CFD656A_ExtendViewModel viewModel)
                {
                    // Reflection sets the property by name through its public setter, so the
                    // target's register callback and gain-sync logic run there as well; an unknown
                    // name makes GetProperty return null and is skipped, while a value of the
                    // wrong type makes SetValue throw.
                    viewModel.GetType().GetProperty(propertyName)?.SetValue(viewModel, value, null);
                }
            }
        }

        /// <summary>
        /// Returns the same object as GainStepInfo, not a copy.
        /// </summary>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            return _currentGainStepInfo;
        }

        /// <summary>
        /// Returns a new object with the same fixed levels on every call.
        /// </summary>
        public DefaultGain GetDefaultGain()
        {
            return new DefaultGain
            {
                RLevel = 29,
                GLevel = 23,
                BLevel = 21
            };
        }
    }
}
