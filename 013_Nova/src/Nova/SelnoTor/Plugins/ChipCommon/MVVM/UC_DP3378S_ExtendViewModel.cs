/*
 * Backs a settings panel for one LED driver chip. Each bound setter turns a UI change into a list
 * of UCPropertyNotifyModel entries, each naming a register index, a colour type and a bit range.
 * It passes that list to the UCPropertyNotify callback or to UpdateAdvanceUIValue, then raises
 * PropertyChanged so bindings refresh. Red, green and blue versions of a setting use the same bit
 * layout at different indexes, and sync flags copy a change on one channel to the other two, with
 * each setter's equality check ending the recursion. The constructor reads the shared chip setting
 * from CommonConstValue, builds the gain step tables and localized drop-down lists, and subscribes
 * to language switching so those lists are rebuilt with their selections kept.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using LangStrResource;
using Newtonsoft.Json;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipCommon.MVVM;
using Nova.SILayer.HardwareWrapper;
using ProtocalLibComomon;
using SI.ControllerMode;

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    public partial class UC_DP3378S_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        /// <summary>
        /// Backing field for GrayOptGradeEquals0; that setter has no equality check, so its side
        /// effects run on every assignment, including a repeat of the same value.
        /// </summary>
        private bool _grayOptGradeEquals0;

        /// <summary>
        /// 输出失效LED消除
        /// 0:默认关闭
        /// 1：开启
        /// </summary> 
        private bool _failureLEDEliminationEn;
        /// <summary>
        /// Clearing this flag forces gamma smoothing on for all three channels through the
        /// GammaSmoothEnable setters; setting it true leaves those flags as they are. No register
        /// list is built here directly.
        /// </summary>
        public bool GrayOptGradeEquals0
        {
            get => _grayOptGradeEquals0;
            set
            {
                _grayOptGradeEquals0 = value;

                if (!value)
                {
                    GammaSmoothEnableR = true;
                    GammaSmoothEnableG = true;
                    GammaSmoothEnableB = true;
                }

                RaisePropertyChanged("GrayOptGradeEquals0");
            }
        }

        /// <summary>
        /// Builds a one-entry register list for a bit-field write. With ColorTemperatureEnable on,
        /// the entry uses index and the given colour; otherwise step replaces index and the colour
        /// becomes RGBType.RGB. Example: index 12, step 43 and colour G with colour temperature off
        /// give Index 43, RGBType.RGB; with it on they give Index 12, RGBType.G.
        /// </summary>
        private List<UCPropertyNotifyModel> RegisterSetting(int value, int index, RGBType rGBType, int StartBitIndex, int EndBitIndex, int step)
        {
            List<UCPropertyNotifyModel> NotifyModels = new List<UCPropertyNotifyModel>();
            if (ColorTemperatureEnable)
            {
                NotifyModels.Add(new UCPropertyNotifyModel
                {
                    Index = index,
                    RGBType = rGBType,
                    StartBitIndex = StartBitIndex,
                    EndBitIndex = EndBitIndex,
                    Value = value
                });
            }
            else
            {
                NotifyModels.Add(new UCPropertyNotifyModel
                {
                    Index = step,
                    RGBType = RGBType.RGB,
                    StartBitIndex = StartBitIndex,
                    EndBitIndex = EndBitIndex,
                    Value = value
                });
            }
            return NotifyModels;
        }

        /// <summary>
        /// Maps to a single bit, bit 1 of register 10 (start and end bit are both 1), written as 1
        /// when enabled and 0 when disabled. When the value is unchanged, nothing is sent and no
        /// change is raised.
        /// </summary>
        public bool FailureLEDEliminationEn
        {
            get => _failureLEDEliminationEn;
            set
            {
                if (value != _failureLEDEliminationEn)
                {
                    _failureLEDEliminationEn = value;
                    List<UCPropertyNotifyModel> notifyModels = new List<UCPropertyNotifyModel>();
                    notifyModels.Add(new UCPropertyNotifyModel
                    {
                        Index = 10,
                        RGBType = RGBType.RGB,
                        StartBitIndex = 1,
                        EndBitIndex = 1,
                        Value = value == true ? 1 : 0
                    });
                    // The null-conditional call means that with no listener attached, the register
                    // write is dropped, but the field is still updated and the UI is still
                    // notified.
                    UCPropertyNotify?.Invoke(notifyModels);
                    RaisePropertyChanged("FailureLEDEliminationEn");
                }
            }
        }

        /// <summary>
        /// Red resistor gain goes to register 7, green to 8 and blue to 9, each filling bits 7 down
        /// to 0 with RGBType.Common. Inside the setter the steps run in this order: store the
        /// value, send the register list, raise the change, persist through SaveResistanceRed, then
        /// copy to the other channels if resistor sync is on.
        /// </summary>
        public ushort RResistorGain
        {
            get { return _rResistorGain; }
            set
            {
                if (value == _rResistorGain)
                {
                    return;
                }
                else
                {
                    _rResistorGain = value;
                    var notifyModels = new List<UCPropertyNotifyModel>();
                    notifyModels.Add(new UCPropertyNotifyModel
                    {
                        Index = 7,
                        RGBType = RGBType.Common,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    });
                    UCPropertyNotify?.Invoke(notifyModels);
                    RaisePropertyChanged("RResistorGain");
                    SaveResistanceRed();

                    // The sync stops because of the equality guard. Setting R to 5 sets G to 5;
                    // G's own sync tries R (already equal, returns) and then sets B to 5. B then
                    // finds R and G equal, and when control returns here, B is already 5. Each
                    // channel is sent and saved exactly once.
                    if (_resistorSynAdjustEnable)
                    {
                        GResistorGain = value;
                        BResistorGain = value;
                    }

                }
            }
        }

        /// <summary>
        /// Same pattern as RResistorGain, using register 8 and SaveResistanceGreen.
        /// </summary>
        public ushort GResistorGain
        {
            get { return _gResistorGain; }
            set
            {
                if (value == _gResistorGain)
                {
                    return;
                }
                else
                {
                    _gResistorGain = value;
                    var notifyModels = new List<UCPropertyNotifyModel>();
                    notifyModels.Add(new UCPropertyNotifyModel
                    {
                        Index = 8,
                        RGBType = RGBType.Common,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    });
                    UCPropertyNotify?.Invoke(notifyModels);
                    RaisePropertyChanged("GResistorGain");
                    SaveResistanceGreen();

                    if (_resistorSynAdjustEnable)
                    {
                        RResistorGain = value;
                        BResistorGain = value;
                    }

                }
            }
        }

        /// <summary>
        /// Same pattern as RResistorGain, using register 9 and SaveResistanceBlue.
        /// </summary>
        public ushort BResistorGain
        {
            get { return _bResistorGain; }
            set
            {
                if (value == _bResistorGain)
                {
                    return;
                }
                else
                {
                    _bResistorGain = value;
                    var notifyModels = new List<UCPropertyNotifyModel>();
                    notifyModels.Add(new UCPropertyNotifyModel
                    {
                        Index = 9,
                        RGBType = RGBType.Common,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    });
                    UCPropertyNotify?.Invoke(notifyModels);
                    RaisePropertyChanged("BResistorGain");
                    SaveResistanceBlue();

                    if (_resistorSynAdjustEnable)
                    {
                        RResistorGain = value;
                        GResistorGain = value;


                    }

                }
            }
        }


        /// <summary>
        /// Only stores the resistor sync flag and raises the change. No register is written, and R,
        /// G and B values that already differ stay apart until one of them is next set.
        /// </summary>
        public bool ResistorSynAdjustEnable
        {
            get => _resistorSynAdjustEnable;
            set
            {
                _resistorSynAdjustEnable = value;
                RaisePropertyChanged("ResistorSynAdjustEnable");

            }
        }



        /// <summary>
        /// Builds the register entry for a current gain. The UI value is converted by
        /// UICurrentValueToRegValue and fills bits 7 to 0. With ColorTemperatureEnable on, every
        /// colour uses index 6 and is told apart by rGBType; otherwise the caller's step becomes
        /// the index, with RGBType.RGB. Example: BCurrentGain passes step 68, giving Index 68,
        /// RGBType.RGB with colour temperature off, or Index 6, RGBType.B with it on.
        /// </summary>
        private List<UCPropertyNotifyModel> GainCurrinSet(ushort value, RGBType rGBType, int step)
        {

            List<UCPropertyNotifyModel> notifyModels = new List<UCPropertyNotifyModel>();
            if (ColorTemperatureEnable)
            {

                notifyModels.Add(new UCPropertyNotifyModel
                {
                    Index = 6,
                    RGBType = rGBType,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = UICurrentValueToRegValue(value)
                });

            }
            else
            {
                notifyModels.Add(new UCPropertyNotifyModel
                {
                    Index = step,
                    RGBType = RGBType.RGB,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = UICurrentValueToRegValue(value)
                });
            }
            return notifyModels;
        }

        /// <summary>
        /// Current gains are sent through GainCurrinSet with steps 6, 37 and 68 for R, G and B.
        /// Unlike the resistor gains, no save call is made here. When _synAdjustEnable is set, the
        /// value is copied to the other two channels, and the equality guard ends the recursion as
        /// with the resistor gains.
        /// </summary>
        public ushort RCurrentGain
        {
            get { return _rCurrentGain; }
            set
            {
                if (value == _rCurrentGain)
                {
                    return;
                }

                _rCurrentGain = value;
                UCPropertyNotify?.Invoke(GainCurrinSet(value, RGBType.R, 6));

                RaisePropertyChanged("RCurrentGain");
                if (_synAdjustEnable)
                {
                    GCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        public ushort GCurrentGain
        {
            get { return _gCurrentGain; }
            set
            {
                if (value == _gCurrentGain)
                {
                    return;
                }

                _gCurrentGain = value;
                UCPropertyNotify?.Invoke(GainCurrinSet(value, RGBType.G, 37));

                RaisePropertyChanged("GCurrentGain");
                if (_synAdjustEnable)
                {
                    RCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        public ushort BCurrentGain
        {
            get { return _bCurrentGain; }
            set
            {
                if (value == _bCurrentGain)
                {
                    return;
                }

                _bCurrentGain = value;
                UCPropertyNotify?.Invoke(GainCurrinSet(value, RGBType.B, 68));

                RaisePropertyChanged("BCurrentGain");
                if (_synAdjustEnable)
                {
                    RCurrentGain = value;
                    GCurrentGain = value;
                }
            }
        }



        /// <summary>
        /// GainStepInfo and ResistorGainStepInfo have no equality check, so assigning the same
        /// instance again still raises the change.
        /// </summary>
        public CurrentGainStepInfo GainStepInfo
        {
            get => _currentGainStepInfo;
            set
            {
                _currentGainStepInfo = value;
                RaisePropertyChanged("GainStepInfo");
            }
        }

        public CurrentGainStepInfo ResistorGainStepInfo
        {
            get => _resisorGainStepInfo;
            set
            {
                _resisorGainStepInfo = value;
                RaisePropertyChanged("ResistorGainStepInfo");
            }
        }

        /// <summary>
        /// Backing fields for the error-path gains. These are written through UpdateAdvanceUIValue
        /// rather than by building a UCPropertyNotify list in the setter.
        /// </summary>
        private byte _rCurrentGainErr;
        private byte _gCurrentGainErr;
        private byte _bCurrentGainErr;

        private CurrentGainStepInfo _gainStepInfoErr;

        /// <summary>
        /// The R, G and B error gains go to indexes 50, 51 and 52 through UpdateAdvanceUIValue,
        /// each on bits 7 to 0 with RGBType.Common. Their byte type covers the same 0 to 255 range
        /// as the table from CreateDefineCurrentGainStepInfoErr.
        /// </summary>
        public byte RCurrentGainErr
        {
            get { return _rCurrentGainErr; }
            set
            {
                if (value == _rCurrentGainErr)
                {
                    return;
                }

                _rCurrentGainErr = value;
                UpdateAdvanceUIValue(50, RGBType.Common, 7, 0, value);

                RaisePropertyChanged("RCurrentGainErr");
                if (_synAdjustEnableErr)
                {
                    GCurrentGainErr = value;
                    BCurrentGainErr = value;
                }
            }
        }

        public byte GCurrentGainErr
        {
            get { return _gCurrentGainErr; }
            set
            {
                if (value == _gCurrentGainErr)
                {
                    return;
                }

                _gCurrentGainErr = value;
                UpdateAdvanceUIValue(51, RGBType.Common, 7, 0, value);

                RaisePropertyChanged("GCurrentGainErr");
                // Copies in B-then-R order, the reverse of the other setters. The result is the
                // same, because each target returns early once it already holds the value.
                if (_synAdjustEnableErr)
                {
                    BCurrentGainErr = value;
                    RCurrentGainErr = value;
                }
            }
        }

        public byte BCurrentGainErr
        {
            get { return _bCurrentGainErr; }
            set
            {
                if (value == _bCurrentGainErr)
                {
                    return;
                }

                _bCurrentGainErr = value;
                UpdateAdvanceUIValue(52, RGBType.Common, 7, 0, value);

                RaisePropertyChanged("BCurrentGainErr");
                if (_synAdjustEnableErr)
                {
                    RCurrentGainErr = value;
                    GCurrentGainErr = value;
                }
            }
        }

        /// <summary>
        /// Unlike _synAdjustEnable and _resistorSynAdjustEnable, this sync flag is also written out
        /// as a register bit.
        /// </summary>
        private bool _synAdjustEnableErr = false;
        /// <summary>
        /// Writes bit 14 of index 7 as 1 or 0 on every assignment, even when the value is
        /// unchanged, then raises the change.
        /// </summary>
        public bool SynAdjustEnableErr
        {
            get
            {
                return _synAdjustEnableErr;
            }
            set
            {
                _synAdjustEnableErr = value;
                UpdateAdvanceUIValue(7, RGBType.Common, 14, 14, value ? 1 : 0);
                RaisePropertyChanged("SynAdjustEnableErr");
            }
        }

        public CurrentGainStepInfo GainStepInfoErr
        {
            get => _gainStepInfoErr;
            set
            {
                _gainStepInfoErr = value;
                RaisePropertyChanged("GainStepInfoErr");
            }
        }

        /// <summary>
        /// Builds a linear table of 256 steps keyed 0 to 255, where each key maps to the same
        /// register value and a gain of key/100. For example, key 150 maps to register 150 and gain
        /// 1.5. Because the loop bound byte.MaxValue is inclusive, the entry count matches
        /// TotalStep.
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfoErr()
        {
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo()
            {
                TotalStep = 256
            };
            for (int i = 0; i <= byte.MaxValue; i++)
            {
                // Multiplying by 1f makes the division floating point; plain integer division
                // would give 0 for every i below 100.
                RegistorGainMapping registorGainMapping = new RegistorGainMapping
                {
                    RegistorValue = i,
                    CurrentGain = i * 1f / 100
                };
                currentGainStepInfo.GainStepMapping.Add(i, registorGainMapping);
            }
            return currentGainStepInfo;
        }

        /// <summary>
        /// Each channel's inflection voltage level starts at 1 until another value is assigned.
        /// </summary>
        private int _rInflectionVoltageErr = 1;
        private int _gInflectionVoltageErr = 1;
        private int _bInflectionVoltageErr = 1;

        /// <summary>
        /// Accepts only values 0 to 4; anything outside that range is dropped without storing or
        /// raising a change. Valid changes go to indexes 13, 14 and 15 for R, G and B, in bits 7
        /// down to 5, a three-bit field.
        /// </summary>
        public int RInflectionVoltageErr
        {
            get { return _rInflectionVoltageErr; }
            set
            {
                if (value < 0 || value > 4)
                {
                    return;
                }

                if (value == _rInflectionVoltageErr)
                {
                    return;
                }

                _rInflectionVoltageErr = value;
                UpdateAdvanceUIValue(13, RGBType.Common, 7, 5, value);
                RaisePropertyChanged("RInflectionVoltageErr");
            }
        }

        public int GInflectionVoltageErr
        {
            get { return _gInflectionVoltageErr; }
            set
            {
                if (value < 0 || value > 4)
                {
                    return;
                }

                if (value == _gInflectionVoltageErr)
                {
                    return;
                }

                _gInflectionVoltageErr = value;
                UpdateAdvanceUIValue(14, RGBType.Common, 7, 5, value);
                RaisePropertyChanged("GInflectionVoltageErr");
            }
        }

        public int BInflectionVoltageErr
        {
            get { return _bInflectionVoltageErr; }
            set
            {
                if (value < 0 || value > 4)
                {
                    return;
                }

                if (value == _bInflectionVoltageErr)
                {
                    return;
                }

                _bInflectionVoltageErr = value;
                UpdateAdvanceUIValue(15, RGBType.Common, 7, 5, value);
                RaisePropertyChanged("BInflectionVoltageErr");
            }
        }

        private ObservableCollection<KeyAndValue> _constantCurrentOutputInflectionPointGradeItemSource = new ObservableCollection<KeyAndValue>();

        /// <summary>
        /// Writes Iref into bits 14 down to 9 of register 0x05 for all colours (RGBType.RGB), a
        /// six-bit field. It then recomputes the GainsR, GainsG and GainsB strings through
        /// UpdateGainRG from each current gain and the new Iref. The register is sent before the
        /// gains are recomputed, and the change event is raised last.
        /// </summary>
        public int Iref
        {
            get => _iref;
            set
            {
                if (value != _iref)
                {
                    _iref = value;
                    var notifyModels = new List<UCPropertyNotifyModel>
                    {
                       new UCPropertyNotifyModel
                        {
                            Index = 0x05,
                            RGBType = RGBType.RGB,
                            StartBitIndex = 14,
                            EndBitIndex = 9,
                            Value = value,
                        }
                    };

                    UCPropertyNotify?.Invoke(notifyModels);
                    // The (byte) cast keeps only the low eight bits in the default unchecked
                    // context, so an Iref of 300 would reach UpdateGainRG as 44.
                    GainsR = UpdateGainRG(RCurrentGain, (byte)Iref);
                    GainsG = UpdateGainRG(GCurrentGain, (byte)Iref);
                    GainsB = UpdateGainRG(BCurrentGain, (byte)Iref);
                    RaisePropertyChanged("Iref");
                }
            }
        }

        private int _iref;
        private int _ireferr;

        private string _selectedRKneeVoltageInfo;
        private string _selectedGKneeVoltageInfo;
        private string _selectedBKneeVoltageInfo;

        private int _kCorner;



        private int _rConstantCurrentOutputInflectionPointGrade;
        private int _gConstantCurrentOutputInflectionPointGrade;
        private int _bConstantCurrentOutputInflectionPointGrade;

        /// <summary>
        /// Fixed step value of 1 that cannot be reassigned after construction.
        /// </summary>
        private readonly int K_STEP = 1;

        private string _rCurOutputRange;
        private string _gCurOutputRange;
        private string _bCurOutputRange;

        private int _rLowGreyPittingOptimization;
        private int _gLowGreyPittingOptimization;
        private int _bLowGreyPittingOptimization;



        private bool _gammaSmoothnessLowSync;

        private byte _rGammaSmoothingLevelToGrayLevelJumpingOptimization;

        private byte _gGammaSmoothingLevelToGrayLevelJumpingOptimization;
        private byte _bGammaSmoothingLevelToGrayLevelJumpingOptimization;

        /// <summary>
        /// 低灰平滑优化
        /// </summary>
        private byte _rGammaSmoothingLevelLow;
        private byte _gGammaSmoothingLevelLow;
        private byte _bGammaSmoothingLevelLow;

        private bool _gammaSmoothEnableR;

        private bool _gammaSmoothEnableG;

        private bool _gammaSmoothEnableB;

        private int _rShadowEliminationMoment = 0;
        private int _rShadowEliminationLevel;
        private int _gShadowEliminationLevel;
        private int _bShadowEliminationLevel;
        private int _gShadowEliminationMoment = 0;
        private int _bShadowEliminationMoment = 0;
        private int _rShadowEliminationTime = 4;
        private int _gShadowEliminationTime = 4;
        private int _bShadowEliminationTime = 4;

        private bool _rShadowEliminationLevelEnable;
        private bool _gShadowEliminationLevelEnable;
        private bool _bShadowEliminationLevelEnable;

        private bool _couplingOptimizationEnableR;

        private bool _couplingOptimizationEnableG;

        private bool _couplingOptimizationEnableB;

        private int _couplingEnhanceModeR;

        private int _couplingEnhanceModeG;



        /// <summary>
        /// 耦合优化模式
        /// </summary>
        private int _couplingEnhanceModeB;

        private int _couplingModeR;

        private int _couplingModeG;


        private int _couplingModeB;

        private int _couplingOptimizationGradeR;

        private int _couplingOptimizationGradeG;

        private int _couplingOptimizationGradeB;

        private bool _couplingOptimizationGradeEnableR;

        private bool _couplingOptimizationGradeEnableG;

        private bool _couplingOptimizationGradeEnableB;

        /// <summary>
        /// 快速充电系数
        /// </summary>
        private int _couplingCoefficientR;

        private int _couplingCoefficientG;

        private int _couplingCoefficientB;
        /// <summary>
        /// 耦合优化一级档位
        /// </summary>
        private int _coupledOptimization1R;

        private int _coupledOptimization1G;

        private int _coupledOptimization1B;
        /// <summary>
        /// 耦合优化一级档位使能
        /// </summary>
        private bool _coupledOptimization1EnableR;

        private bool _coupledOptimization1EnableG;

        private bool _coupledOptimization1EnableB;
        /// <summary>
        /// 耦合优化二级档位
        /// </summary>
        private int _coupledOptimization2R;

        private int _coupledOptimization2G;

        private int _coupledOptimization2B;
        /// <summary>
        ///  耦合优化二级档位使能
        /// </summary>
        private bool _coupledOptimization2EnableR;

        private bool _coupledOptimization2EnableG;
        private bool _coupledOptimization2EnableB;

        private bool _isExternalResistorEnable;

        private int _isExternalResistor;

        /// <summary>
        /// The constructor clears these two initial entries and refills the list with localized
        /// ones, unless it returns early because no chip setting is available.
        /// </summary>
        private ObservableCollection<KeyAndValue> _isExternalResistor_ItemSource = new ObservableCollection<KeyAndValue>()
        {
            new KeyAndValue() { Key = 0, DispalyName = "有外置电阻" },
            new KeyAndValue() { Key = 1, DispalyName = "无外置电阻" },
        };

        private KeyAndValue _isExternalResistorItem;

        private int _maxOutputCurrentR;
        private int _noInterCurrentLimiting;

        private ObservableCollection<KeyAndValue> _maxOutputCurrentModes = new ObservableCollection<KeyAndValue>();

        private string _rCurOutput;

        private string _gCurOutput;

        private string _bCurOutput;

        private float _rResistance = 5f;
        private float _gResistance = 10f;
        private float _bResistance = 15f;

        private bool _isExternalResistorSupported;

        /// <summary>
        /// 黑屏节能 耦合优化 黑屏低功耗 启动速度 快速充电 输出失效LED消除
        /// 0:默认关闭
        /// 1：开启
        /// </summary> 
        private int _blackScreenEnergySaving;
        private bool _blackScreenEnergySavingEnable;
        private bool _blackScreenEnergySavingContraryEnable;
        private KeyAndValue _BlackScreenEnergySavingItem;

        private int _k_ir;

        /// <summary>
        /// 启动速度
        /// 0：标准模式
        /// 1：加快模式
        /// </summary> 
        private int _rChannelOpenSpeed = 0;
        private int _gChannelOpenSpeed = 0;
        private int _bChannelOpenSpeed = 0;

        /// <summary>
        /// The enhanced open speed starts at 1 for each channel, while the plain open speed fields
        /// start at 0.
        /// </summary>
        private int _rChannelOpenSpeedEnhanced = 1;
        private int _gChannelOpenSpeedEnhanced = 1;
        private int _bChannelOpenSpeedEnhanced = 1;

        /// <summary>
        ///  快速充电
        /// 0:默认关闭
        /// 1：开启
        /// </summary> 
        private bool _lowGrayDisplayEnhanceR;
        private bool _lowGrayDisplayEnhanceG;
        private bool _lowGrayDisplayEnhanceB;

        private int _grayLevelR;
        private int _grayLevelG;
        private int _grayLevelB;

        private int _grayLevelR1;
        private int _grayLevelR2;
        private int _grayLevelR3;
        private int _grayLevelR4;

        private int _grayLevelG1;
        private int _grayLevelG2;
        private int _grayLevelG3;
        private int _grayLevelG4;

        private int _grayLevelB1;
        private int _grayLevelB2;
        private int _grayLevelB3;
        private int _grayLevelB4;

        private int _maxGrayLevel;

     

        #region Contsructor

        /// <summary>
        /// Reads chip constants from the shared DPChipsSetting. If that is null, the constructor
        /// stops at once: K_CORNER, K_IR and the step tables stay unset, the black screen list
        /// stays empty, and the external resistor list keeps its two initial entries.
        /// </summary>
        public UC_DP3378S_ExtendViewModel()
        {
            if (_chipSetting is null)
            {
                return;
            }
            K_CORNER = _chipSetting.K_CORNER;
            K_IR = _chipSetting.K_IR;
            // External resistor support is set only when K_IR equals 1; any other value marks it
            // unsupported.
            IsExternalResistorSupported = K_IR == 1;
            GainStepInfo = CreateDefineCurrentGainStepInfo();
            ResistorGainStepInfo = CreateDefineCurrentGainStepInfo2();
            // GainStepInfoErr is always the 256-entry linear table built in this class,
            // independent of the chip constants read above.
            GainStepInfoErr = CreateDefineCurrentGainStepInfoErr();

      
            //黑屏节能出发方式
            BlackScreenEnergySaving_ItemSource.Clear();
            BlackScreenEnergySaving_ItemSource.Add(new KeyAndValue { Key = 0, Value = "EffectFirst", DispalyName = "效果优先".GetLangStrEx("chip_EffectFirst") });
            BlackScreenEnergySaving_ItemSource.Add(new KeyAndValue { Key = 1, Value = "BlackEnergySaving", DispalyName = "黑屏节能".GetLangStrEx("chip_BlackScreen1") });
            BlackScreenEnergySaving_ItemSource.Add(new KeyAndValue { Key = 2, Value = "LowPowerPriority", DispalyName = "低功耗优先".GetLangStrEx("chip_LowPower") });     
            // Assigning the backing field skips whatever the BlackScreenEnergySavingItem setter
            // does. The change is raised by hand so the bound list shows key 0 as selected.
            _BlackScreenEnergySavingItem = BlackScreenEnergySaving_ItemSource.FirstOrDefault(x => x.Key == 0);
            RaisePropertyChanged("BlackScreenEnergySavingItem");
            //拐点处电压档位/拐角点
            InitConstantCurrentGrade();


            InitCouplingModes();
            InitMaxOutputCurrentModes();
            IsExternalResistor_ItemSource.Clear();
            IsExternalResistor_ItemSource.Add(new KeyAndValue { Key = 0, Value = "ExternalResistor", DispalyName = "有外置限流电阻".GetLangStrEx("chip_ExternalLimitResistor") });
            IsExternalResistor_ItemSource.Add(new KeyAndValue { Key = 1, Value = "NoExternalResistor", DispalyName = "无外置限流电阻".GetLangStrEx("chip_NoExternalLimitResistor") });
            // As with the black screen list, the selection is placed on key 0 through the backing
            // field, and the change is raised manually.
            _isExternalResistorItem = IsExternalResistor_ItemSource.FirstOrDefault(e => e.Key == 0);
            RaisePropertyChanged("IsExternalResistorItem");

            // Without receiver card constant data, the handler below is never attached, so these
            // lists keep the language that was active at construction.
            if (CommonConstValue.Instance.ReceiverCardInstance.ConstData == null)
                return;
            Common.Params.ConstValue.SwitchLanguage += UpdateSwitchLanguage;
        }
        /// <summary>
        /// Rebuilds the localized lists after a language change. IsDriverChipParamsSendRealTime
        /// reads false only while InitConstantCurrentGrade and InitCouplingModes run; it is then
        /// restored to its earlier value. The black screen and external resistor lists are rebuilt
        /// after that window, so the original setting applies to them.
        /// </summary>
        private void UpdateSwitchLanguage()
        {
            var ck = CommonConstValue.Instance.IsDriverChipParamsSendRealTime;
            CommonConstValue.Instance.IsDriverChipParamsSendRealTime = false;

            InitConstantCurrentGrade();
            InitCouplingModes();
            CommonConstValue.Instance.IsDriverChipParamsSendRealTime = ck;
            //黑屏节能出发方式
            var bksetting = BlackScreenEnergySavingItem;
            BlackScreenEnergySaving_ItemSource.Clear();
            BlackScreenEnergySaving_ItemSource.Add(new KeyAndValue { Key = 0, Value = "EffectFirst", DispalyName = "效果优先".GetLangStrEx("chip_EffectFirst") });
            BlackScreenEnergySaving_ItemSource.Add(new KeyAndValue { Key = 1, Value = "BlackEnergySaving", DispalyName = "黑屏节能".GetLangStrEx("chip_BlackScreen1") });
            BlackScreenEnergySaving_ItemSource.Add(new KeyAndValue { Key = 2, Value = "LowPowerPriority", DispalyName = "低功耗优先".GetLangStrEx("chip_LowPower") });
            // bksetting is the selection taken before Clear. Matching its Key against the new
            // entries keeps the user's choice across the rebuild, and FirstOrDefault yields null
            // if no new entry has that key.
            _BlackScreenEnergySavingItem = BlackScreenEnergySaving_ItemSource.FirstOrDefault(x => x.Key == bksetting.Key );
            RaisePropertyChanged("BlackScreenEnergySavingItem");         

            var setting = IsExternalResistorItem;
            IsExternalResistor_ItemSource.Clear();
            IsExternalResistor_ItemSource.Add(new KeyAndValue { Key = 0, Value = "ExternalResistor", DispalyName = "有外置电阻".GetLangStrEx("chip_ExternalResistor") });
            IsExternalResistor_ItemSource.Add(new KeyAndValue { Key = 1, Value = "NoExternalResistor", DispalyName = "无外置之电阻".GetLangStrEx("chip_NoExternalResistor") });
            // Same key-based reselection for the external resistor list, using the selection
            // captured before Clear.
            _isExternalResistorItem = IsExternalResistor_ItemSource.FirstOrDefault(e => e.Key == setting.Key);
            RaisePropertyChanged("IsExternalResistorItem");
        }
        #endregion

        #region 光阀驱动调节 版本：20230116  20230323（电流过冲增益调节增加 设外置电阻增加 黑屏节能反逻辑）
        private bool _ColorTemperatureEnable;
        private string gainsR;
        private string gainsG;
        private string gainsB;
        private string gainserrR;
        private string gainserrG;
        private string gainserrB;
        GainInfo _gainInfo;
        private Nova.DMLayer.Object.ChipCommonData.CurrentGainStepInfo _resisorGainStepInfo;
        private bool _synAdjustEnable;
        private string _rCurrentGainPercent;
        private string _gCurrentGainPercent;
        private string _bCurrentGainPercent;
        #endregion

        private ObservableCollection<KeyAndValue> _blackScreenEnergySaving_ItemSource = new ObservableCollection<KeyAndValue>();

        #region 版本 20230212

        private ushort _rResistorGain;
        private ushort _gResistorGain;
        private ushort _bResistorGain;
        private bool _resistorSynAdjustEnable;
        private ushort _rCurrentGain;
        private ushort _gCurrentGain;
        private ushort _bCurrentGain;
        private CurrentGainStepInfo _currentGainStepInfo;



        public List<RegisterModel> ListTransfer { get; set; }
        public List<Register> RegisterList { get; set; }
        /// <summary>
        /// Receives every register change list built by the setters. JsonIgnore makes
        /// Newtonsoft.Json skip this delegate when the view model is serialized. It is always
        /// invoked with ?. here, so leaving it null is tolerated.
        /// </summary>
        [JsonIgnore]
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }
        /// <summary>
        /// Both fields are read from the CommonConstValue singleton by field initializers, which
        /// run before the constructor body. If the singleton later switches to different objects,
        /// these fields keep the ones read at construction.
        /// </summary>
        protected ReceiverCard _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        /// <summary>
        /// The constructor's null check on this field decides whether any of its initialization
        /// runs.
        /// </summary>
        protected readonly DPChipsSetting _chipSetting = CommonConstValue.Instance.DPChipsSetting;

        /// <summary>
        /// 调用dll   
        /// </summary>
        [DllImport("excel_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGAIN_REG_CALCULATION", CharSet = CharSet.Ansi)]

        internal static extern int IGAIN_REG_CALCULATION(ref int REG08, ref int REG0F, [MarshalAs(UnmanagedType.LPStr)] string CHIP_NAME, double ISET, int CORNER);

        private List<IPackage> listPackage = null;

        #region Command
        private RelayCommand _btnSettingConfig;
        private RelayCommand _checkOpenSingleMode;
        private RelayCommand _checkSettingConfig;
        private RelayCommand _btnSettingDefault;



        #endregion

        #endregion

        private readonly GetBadPointHelper _getBadPointHelper = new GetBadPointHelper();

        /// <summary>
        /// Each tuple holds an int followed by four ushort values. The list starts empty and the
        /// field is readonly, so entries can be added or removed but the list itself cannot be
        /// replaced.
        /// </summary>
        private readonly List<Tuple<int, ushort, ushort, ushort, ushort>> ChannelColorTuple = new List<Tuple<int, ushort, ushort, ushort, ushort>>();
        private ObservableCollection<ComboBoxDataSet> _ChannelColorList;

        private ComboBoxDataSet _ChannelColorSetting;

        /// <summary>
        /// Public constant of 4. Because it is const, its value is compiled directly into any code
        /// that reads it.
        /// </summary>
        public const int RGBCODE_LEN = 4;
    }
}
