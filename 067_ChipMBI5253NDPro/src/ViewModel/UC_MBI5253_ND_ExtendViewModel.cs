/*
 * Backs a WPF page of extended chip register settings: per-channel red, green and blue byte or
 * flag values, three current gains with percentage labels, and commands that send packets to the
 * scan board. Each setting setter ignores an unchanged value; otherwise it stores the value,
 * passes a one-item UCPropertyNotifyModel list to UCPropertyNotify and raises PropertyChanged.
 * Register groups come in through SetAllRegisterToNormalMode. It stores the list as RegisterList
 * and hands each group to SetUCPropertyValue, where the group's Index picks which properties are
 * re-read from that list. The commands use the shared SendScanBoardParameters accessor and the
 * receiver card held by CommonConstValue.Instance. Gain percentages come from a 64-step table
 * built by CreateDefineCurrentGainStepInfo.
 */
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.XxController;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common.Log;
using Newtonsoft.Json;
using SI.ControllerMode.Equipment;
using ProtocalLibComomon;
using LangStrResource;
using ScanBoardAccessor;
using Nova.DMLayer.Object.RegValue;
using Nova.SelnoTor.Plugins.ChipsLoader;
using ThirdGenProtocolLib;
using ChipCommon.Helper;
using System.Threading;
using System.Linq;
using Nova.Base.SplashToWPF;
using Controls.MessageBox;
using Chip_MBI5253_ND_Pro.SupportFrequency;

namespace Chip_MBI5253_ND_Pro.ViewModel
{
    public class UC_MBI5253_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
         /// <summary>
         /// Step table that turns a gain index into a percentage label. The constructor fills it
         /// with the 64-step table, and the Update…CurrentGainPercent helpers rebuild it on demand
         /// if it has been set to null.
         /// </summary>
         Nova.DMLayer.Object.ChipCommonData.CurrentGainStepInfo _currentGainStepInfo;
        #region Fields
        /// <summary>
        /// Each setting below has one field per colour channel. The matching public property sends
        /// the register notification when the value changes, and SetUCPropertyValue refills these
        /// fields from the register list. This family is refreshed by the group with Index 3.
        /// </summary>
        private byte _rDarkBlockCompensationOne;
        private byte _gDarkBlockCompensationOne;
        private byte _bDarkBlockCompensationOne;

        /// <summary>
        /// Also refreshed by the group with Index 3, in the same pass as the first and third dark
        /// block families.
        /// </summary>
        private byte _rDarkBlockCompensationTwo;
        private byte _gDarkBlockCompensationTwo;
        private byte _bDarkBlockCompensationTwo;

        /// <summary>
        /// The third dark block family, again refreshed by the group with Index 3, so one load of
        /// that group can send up to nine notifications.
        /// </summary>
        private byte _rDarkBlockCompensationThree;
        private byte _gDarkBlockCompensationThree;
        private byte _bDarkBlockCompensationThree;

        /// <summary>
        /// Refreshed by the group with Index 4, together with advanced compensation 1 and 3.
        /// </summary>
        private byte _rFirstSweepElimination;
        private byte _gFirstSweepElimination;
        private byte _bFirstSweepElimination;

        /// <summary>
        /// Refreshed by the group with Index 5, together with the bad-point grade.
        /// </summary>
        private byte _rUnderEliminateGhost;
        private byte _gUnderEliminateGhost;
        private byte _bUnderEliminateGhost;

        /// <summary>
        /// Flag fields. SetUCPropertyValue turns them on for any positive register value; the group
        /// with Index 1 refreshes them.
        /// </summary>
        private bool _rGrayHorizontalStripesEliminateEn;
        private bool _gGrayHorizontalStripesEliminateEn;
        private bool _bGrayHorizontalStripesEliminateEn;

        /// <summary>
        /// Refreshed by the group with Index 2, alongside advanced compensation 2.
        /// </summary>
        private byte _rLowAshColorCompensation;
        private byte _gLowAshColorCompensation;
        private byte _bLowAshColorCompensation;

        /// <summary>
        /// Advanced compensation 1 belongs to the group with Index 4, not to the group that holds
        /// advanced compensation 2.
        /// </summary>
        private byte _rAdvancedRLowAshColorCastCompensation1;
        private byte _gAdvancedRLowAshColorCastCompensation1;
        private byte _bAdvancedRLowAshColorCastCompensation1;

        /// <summary>
        /// Advanced compensation 2 is the only advanced family refreshed by the group with Index 2.
        /// </summary>
        private byte _rAdvancedRLowAshColorCastCompensation2;
        private byte _gAdvancedRLowAshColorCastCompensation2;
        private byte _bAdvancedRLowAshColorCastCompensation2;

        /// <summary>
        /// Advanced compensation 3 is refreshed by the group with Index 4, after compensation 1.
        /// </summary>
        private byte _rAdvancedRLowAshColorCastCompensation3;
        private byte _gAdvancedRLowAshColorCastCompensation3;
        private byte _bAdvancedRLowAshColorCastCompensation3;

        /// <summary>
        /// Refreshed by the group with Index 6, which falls through the switch in
        /// SetUCPropertyValue to the code after it.
        /// </summary>
        private byte _rGradientCompensation;
        private byte _gGradientCompensation;
        private byte _bGradientCompensation;

        /// <summary>
        /// Second gradient family, also handled only in the Index 6 branch of SetUCPropertyValue.
        /// </summary>
        private byte _rGradientCompensation1;
        private byte _gGradientCompensation1;
        private byte _bGradientCompensation1;

        /// <summary>
        /// Refreshed by the group with Index 5 and then copied to every page in ListTransfer.
        /// </summary>
        private byte _rDislodgeBadPointsGrade;
        private byte _gDislodgeBadPointsGrade;
        private byte _bDislodgeBadPointsGrade;

        /// <summary>
        /// Created lazily by the ClickFailureLEDEliminationEn getter, so every binding gets the
        /// same command instance.
        /// </summary>
        private RelayCommand _clickFailureLEDEliminationEn;
        /// <summary>
        /// Holds the on/off state that OnSetConfig encodes into the bad-point packets. It changes
        /// from the UI or when the group with Index 1 is loaded.
        /// </summary>
        private bool _failureLEDEliminationEn;

        /// <summary>
        /// Gain indices into the step table; with the default table only 0 to 63 produce a
        /// percentage label. They are loaded from the group with Index 1 and also set by
        /// SetGainInfo.
        /// </summary>
        private ushort _rCurrentGain;
        private ushort _gCurrentGain;
        private ushort _bCurrentGain;

        /// <summary>
        /// Each of these command fields is created on first access by its property and reused
        /// afterwards.
        /// </summary>
        private RelayCommand _btnSettingConfig;
        private RelayCommand _btnResetSetting;
        private RelayCommand _btnDefaultParamCmd;

        /// <summary>
        /// Holds the object last given to SetGainInfo. GetGainInfo writes the current state back
        /// into this same object and creates one only if none was set.
        /// </summary>
        private Nova.DMLayer.Object.XxController.GainInfo _gainInfo;

        /// <summary>
        /// 主UC使这里的属性变化后触发，监听的UC收到消息刷新自身显示（UI线程）。
        /// </summary>
        [JsonIgnore]
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }
        /// <summary>
        /// Exposes the step table for binding. Assigning a new table raises PropertyChanged, but
        /// the three percentage strings keep their text until the next gain change recomputes them
        /// against the new table.
        /// </summary>
        public Nova.DMLayer.Object.ChipCommonData.CurrentGainStepInfo GainStepInfo
        {
            get
            {
                return _currentGainStepInfo;
            }
            set
            {
                _currentGainStepInfo = value;
                RaisePropertyChanged("GainStepInfo");
            }
        }
        /// <summary>
        /// Returns a new DefaultGain with all three levels at 63. That is the highest index the
        /// default 64-step table accepts; its entry is (12.5 + 63/63 × 87.5) / 100 = 1.0, shown as
        /// 100.00%.
        /// </summary>
        public Nova.DMLayer.Object.XxController.DefaultGain GetDefaultGain()
        {
            Nova.DMLayer.Object.XxController.DefaultGain x = new Nova.DMLayer.Object.XxController.DefaultGain();
            // Both locals refer to the one new object, so the level assignments below change the
            // instance that is returned.
            DefaultGain defaultGain = x;
            defaultGain.RLevel = 63;
            defaultGain.BLevel = 63;
            defaultGain.GLevel =  63;
            return defaultGain;
        }
        #endregion

        #region ConstructorDestructor
        /// <summary>
        /// 去坏点辅助类
        /// </summary>
        private readonly GetBadPointHelper _getBadPointHelper = new GetBadPointHelper();
        /// <summary>
        /// Register groups last given to SetAllRegisterToNormalMode. The list is held by reference,
        /// so the default-value command edits the caller's list too. It starts empty, and in that
        /// state the default-value command logs an error and stops.
        /// </summary>
        public List<Register> RegisterList
        {
            get;
            set;
        } = new List<Register>();

        /// <summary>
        /// Stays "0%" until a gain setter runs with a value that differs from its field. A gain
        /// loaded as 0 while the field is already 0 returns early, so the text stays "0%" instead
        /// of "12.50%".
        /// </summary>
        private string _rCurrentGainPercent = "0%";

        private string _gCurrentGainPercent = "0%";

        private string _bCurrentGainPercent = "0%";
        /// <summary>
        /// Backing field for SynAdjustEnable. SetUCPropertyValue writes it directly to turn syncing
        /// off for a moment without sending a notification or raising PropertyChanged.
        /// </summary>
        private bool synAdjustEnable = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_MBI5253_ND_ExtendViewModel()
        {
            // Installs the 64-step table before any gain setter can run, so the percentage helpers
            // find a table on first use.
            GainStepInfo =  CreateDefineCurrentGainStepInfo();
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~UC_MBI5253_ND_ExtendViewModel()
        {
            // Runs on the finalizer thread when the object is collected and drops the same three
            // references as ClearReferences.
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
        }

        /// <summary>
        /// 清理所有引用
        /// </summary>
        public void ClearReferences()
        {
            // Afterwards the setters still work but notify nobody, because UCPropertyNotify is
            // invoked with ?. SetUCPropertyValue falls back to a one-register list, and
            // BtnDefaultParamCmd passes null, so OnBtnDefaultParamCmd logs an error and returns.
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
        }

        #endregion

        #region Properties
        /// <summary>
        /// 暗场域补偿1
        /// </summary>
        public byte RDarkBlockCompensationOne
        {
            get
            {
                return _rDarkBlockCompensationOne;
            }

            // The equality check keeps repeated loads from re-sending notifications.
            // SetUCPropertyValue reassigns every property of a group, and only the values that
            // actually differ reach UCPropertyNotify.
            set
            {
                if (value == _rDarkBlockCompensationOne)
                {
                    return;
                }

                _rDarkBlockCompensationOne = value;
                // The list holds one entry tagged with the register's address model, the channel
                // and the value widened to int. Listeners receive it before PropertyChanged is
                // raised for the property.
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationOne, RGBType.R, (int)value));
                // The ?. skips the call when nothing is attached, for example after
                // ClearReferences.
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RDarkBlockCompensationOne");
            }
        }

        /// <summary>
        /// 暗场域补偿1
        /// </summary>
        public byte GDarkBlockCompensationOne
        {
            get
            {
                return _gDarkBlockCompensationOne;
            }

            set
            {
                if (value == _gDarkBlockCompensationOne)
                {
                    return;
                }

                _gDarkBlockCompensationOne = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationOne, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GDarkBlockCompensationOne");
            }
        }

        /// <summary>
        /// 暗场域补偿1
        /// </summary>
        public byte BDarkBlockCompensationOne
        {
            get
            {
                return _bDarkBlockCompensationOne;
            }

            set
            {
                if (value == _bDarkBlockCompensationOne)
                {
                    return;
                }

                _bDarkBlockCompensationOne = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationOne, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BDarkBlockCompensationOne");
            }
        }

        /// <summary>
        /// 暗场域补偿2
        /// </summary>
        public byte RDarkBlockCompensationTwo
        {
            get
            {
                return _rDarkBlockCompensationTwo;
            }

            // All three dark block families follow the same notification pattern and differ only
            // in the address model passed to CreateNotify.
            set
            {
                if (value == _rDarkBlockCompensationTwo)
                {
                    return;
                }

                _rDarkBlockCompensationTwo = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationTwo, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RDarkBlockCompensationTwo");
            }
        }

        /// <summary>
        /// 暗场域补偿2
        /// </summary>
        public byte GDarkBlockCompensationTwo
        {
            get
            {
                return _gDarkBlockCompensationTwo;
            }

            set
            {
                if (value == _gDarkBlockCompensationTwo)
                {
                    return;
                }

                _gDarkBlockCompensationTwo = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationTwo, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GDarkBlockCompensationTwo");
            }
        }

        /// <summary>
        /// 暗场域补偿2
        /// </summary>
        public byte BDarkBlockCompensationTwo
        {
            get
            {
                return _bDarkBlockCompensationTwo;
            }

            set
            {
                if (value == _bDarkBlockCompensationTwo)
                {
                    return;
                }

                _bDarkBlockCompensationTwo = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationTwo, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BDarkBlockCompensationTwo");
            }
        }

        /// <summary>
        /// 暗场域补偿3
        /// </summary>
        public byte RDarkBlockCompensationThree
        {
            get
            {
                return _rDarkBlockCompensationThree;
            }

            set
            {
                if (value == _rDarkBlockCompensationThree)
                {
                    return;
                }

                _rDarkBlockCompensationThree = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationThree, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RDarkBlockCompensationThree");
            }
        }

        /// <summary>
        /// 暗场域补偿3
        /// </summary>
        public byte GDarkBlockCompensationThree
        {
            get
            {
                return _gDarkBlockCompensationThree;
            }

            set
            {
                if (value == _gDarkBlockCompensationThree)
                {
                    return;
                }

                _gDarkBlockCompensationThree = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationThree, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GDarkBlockCompensationThree");
            }
        }

        /// <summary>
        /// 暗场域补偿3
        /// </summary>
        public byte BDarkBlockCompensationThree
        {
            get
            {
                return _bDarkBlockCompensationThree;
            }

            set
            {
                if (value == _bDarkBlockCompensationThree)
                {
                    return;
                }

                _bDarkBlockCompensationThree = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DarkBlockCompensationThree, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BDarkBlockCompensationThree");
            }
        }

        /// <summary>
        /// 第一次扫描消除
        /// </summary>
        public byte RFirstSweepElimination
        {
            get
            {
                return _rFirstSweepElimination;
            }

            // Like every byte setting here, the setter accepts the full 0 to 255 range and applies
            // no clamp before notifying.
            set
            {
                if (value == _rFirstSweepElimination)
                {
                    return;
                }

                _rFirstSweepElimination = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.FirstSweepElimination, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RFirstSweepElimination");
            }
        }

        /// <summary>
        /// 第一次扫描消除
        /// </summary>
        public byte GFirstSweepElimination
        {
            get
            {
                return _gFirstSweepElimination;
            }

            set
            {
                if (value == _gFirstSweepElimination)
                {
                    return;
                }

                _gFirstSweepElimination = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.FirstSweepElimination, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GFirstSweepElimination");
            }
        }

        /// <summary>
        /// 第一次扫描消除
        /// </summary>
        public byte BFirstSweepElimination
        {
            get
            {
                return _bFirstSweepElimination;
            }

            set
            {
                if (value == _bFirstSweepElimination)
                {
                    return;
                }

                _bFirstSweepElimination = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.FirstSweepElimination, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BFirstSweepElimination");
            }
        }

        /// <summary>
        /// 消除重影
        /// </summary>
        public byte RUnderEliminateGhost
        {
            get
            {
                return _rUnderEliminateGhost;
            }

            set
            {
                if (value == _rUnderEliminateGhost)
                {
                    return;
                }

                _rUnderEliminateGhost = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.UnderEliminateGhost, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RUnderEliminateGhost");
            }
        }

        /// <summary>
        /// 消除重影
        /// </summary>
        public byte GUnderEliminateGhost
        {
            get
            {
                return _gUnderEliminateGhost;
            }

            set
            {
                if (value == _gUnderEliminateGhost)
                {
                    return;
                }

                _gUnderEliminateGhost = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.UnderEliminateGhost, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GUnderEliminateGhost");
            }
        }

        /// <summary>
        /// 消除重影
        /// </summary>
        public byte BUnderEliminateGhost
        {
            get
            {
                return _bUnderEliminateGhost;
            }

            set
            {
                if (value == _bUnderEliminateGhost)
                {
                    return;
                }

                _bUnderEliminateGhost = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.UnderEliminateGhost, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BUnderEliminateGhost");
            }
        }

        /// <summary>
        /// 消除灰度横条纹使能
        /// </summary>
        public bool RGrayHorizontalStripesEliminateEn
        {
            get
            {
                return _rGrayHorizontalStripesEliminateEn;
            }

            // Flags are reported as 1 for true and 0 for false. SetUCPropertyValue reads them back
            // with a greater-than-zero test, so any non-zero register value turns the flag on.
            set
            {
                if (value == _rGrayHorizontalStripesEliminateEn)
                {
                    return;
                }

                _rGrayHorizontalStripesEliminateEn = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GrayHorizontalStripesEliminateEn, RGBType.R, value ? 1 : 0));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RGrayHorizontalStripesEliminateEn");
            }
        }

        /// <summary>
        /// 消除灰度横条纹使能
        /// </summary>
        public bool GGrayHorizontalStripesEliminateEn
        {
            get
            {
                return _gGrayHorizontalStripesEliminateEn;
            }

            set
            {
                if (value == _gGrayHorizontalStripesEliminateEn)
                {
                    return;
                }

                _gGrayHorizontalStripesEliminateEn = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GrayHorizontalStripesEliminateEn, RGBType.G, value ? 1 : 0));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GGrayHorizontalStripesEliminateEn");
            }
        }

        /// <summary>
        /// 消除灰度横条纹使能
        /// </summary>
        public bool BGrayHorizontalStripesEliminateEn
        {
            get
            {
                return _bGrayHorizontalStripesEliminateEn;
            }

            set
            {
                if (value == _bGrayHorizontalStripesEliminateEn)
                {
                    return;
                }

                _bGrayHorizontalStripesEliminateEn = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GrayHorizontalStripesEliminateEn, RGBType.B, value ? 1 : 0));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BGrayHorizontalStripesEliminateEn");
            }
        }

        /// <summary>
        /// 低灰色彩补偿
        /// </summary>
        public byte RLowAshColorCompensation
        {
            get
            {
                return _rLowAshColorCompensation;
            }

            // Assigned during the Index 2 refresh along with advanced compensation 2, so one load
            // of that group can send up to six notifications.
            set
            {
                if (value == _rLowAshColorCompensation)
                {
                    return;
                }

                _rLowAshColorCompensation = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.LowAshColorCompensation, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RLowAshColorCompensation");
            }
        }

        /// <summary>
        /// 低灰色彩补偿
        /// </summary>
        public byte GLowAshColorCompensation
        {
            get
            {
                return _gLowAshColorCompensation;
            }

            set
            {
                if (value == _gLowAshColorCompensation)
                {
                    return;
                }

                _gLowAshColorCompensation = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.LowAshColorCompensation, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GLowAshColorCompensation");
            }
        }

        /// <summary>
        /// 低灰色彩补偿
        /// </summary>
        public byte BLowAshColorCompensation
        {
            get
            {
                return _bLowAshColorCompensation;
            }

            set
            {
                if (value == _bLowAshColorCompensation)
                {
                    return;
                }

                _bLowAshColorCompensation = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.LowAshColorCompensation, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BLowAshColorCompensation");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿1
        /// </summary>
        public byte RAdvancedRLowAshColorCastCompensation1
        {
            get
            {
                return _rAdvancedRLowAshColorCastCompensation1;
            }

            set
            {
                if (value == _rAdvancedRLowAshColorCastCompensation1)
                {
                    return;
                }

                _rAdvancedRLowAshColorCastCompensation1 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation1, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RAdvancedRLowAshColorCastCompensation1");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿1
        /// </summary>
        public byte GAdvancedRLowAshColorCastCompensation1
        {
            get
            {
                return _gAdvancedRLowAshColorCastCompensation1;
            }

            set
            {
                if (value == _gAdvancedRLowAshColorCastCompensation1)
                {
                    return;
                }

                _gAdvancedRLowAshColorCastCompensation1 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation1, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GAdvancedRLowAshColorCastCompensation1");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿1
        /// </summary>
        public byte BAdvancedRLowAshColorCastCompensation1
        {
            get
            {
                return _bAdvancedRLowAshColorCastCompensation1;
            }

            set
            {
                if (value == _bAdvancedRLowAshColorCastCompensation1)
                {
                    return;
                }

                _bAdvancedRLowAshColorCastCompensation1 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation1, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BAdvancedRLowAshColorCastCompensation1");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿2
        /// </summary>
        public byte RAdvancedRLowAshColorCastCompensation2
        {
            get
            {
                return _rAdvancedRLowAshColorCastCompensation2;
            }

            set
            {
                if (value == _rAdvancedRLowAshColorCastCompensation2)
                {
                    return;
                }

                _rAdvancedRLowAshColorCastCompensation2 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation2, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RAdvancedRLowAshColorCastCompensation2");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿2
        /// </summary>
        public byte GAdvancedRLowAshColorCastCompensation2
        {
            get
            {
                return _gAdvancedRLowAshColorCastCompensation2;
            }

            set
            {
                if (value == _gAdvancedRLowAshColorCastCompensation2)
                {
                    return;
                }

                _gAdvancedRLowAshColorCastCompensation2 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation2, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GAdvancedRLowAshColorCastCompensation2");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿2
        /// </summary>
        public byte BAdvancedRLowAshColorCastCompensation2
        {
            get
            {
                return _bAdvancedRLowAshColorCastCompensation2;
            }

            set
            {
                if (value == _bAdvancedRLowAshColorCastCompensation2)
                {
                    return;
                }

                _bAdvancedRLowAshColorCastCompensation2 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation2, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BAdvancedRLowAshColorCastCompensation2");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿3
        /// </summary>
        public byte RAdvancedRLowAshColorCastCompensation3
        {
            get
            {
                return _rAdvancedRLowAshColorCastCompensation3;
            }

            set
            {
                if (value == _rAdvancedRLowAshColorCastCompensation3)
                {
                    return;
                }

                _rAdvancedRLowAshColorCastCompensation3 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation3, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RAdvancedRLowAshColorCastCompensation3");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿3
        /// </summary>
        public byte GAdvancedRLowAshColorCastCompensation3
        {
            get
            {
                return _gAdvancedRLowAshColorCastCompensation3;
            }

            set
            {
                if (value == _gAdvancedRLowAshColorCastCompensation3)
                {
                    return;
                }

                _gAdvancedRLowAshColorCastCompensation3 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation3, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GAdvancedRLowAshColorCastCompensation3");
            }
        }

        /// <summary>
        /// 高级式低灰色彩偏色补偿3
        /// </summary>
        public byte BAdvancedRLowAshColorCastCompensation3
        {
            get
            {
                return _bAdvancedRLowAshColorCastCompensation3;
            }

            set
            {
                if (value == _bAdvancedRLowAshColorCastCompensation3)
                {
                    return;
                }

                _bAdvancedRLowAshColorCastCompensation3 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.AdvancedLowAshColorCastCompensation3, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BAdvancedRLowAshColorCastCompensation3");
            }
        }

        /// <summary>
        /// 渐变补偿2
        /// </summary>
        public byte RGradientCompensation
        {
            get
            {
                return _rGradientCompensation;
            }

            set
            {
                if (value == _rGradientCompensation)
                {
                    return;
                }

                _rGradientCompensation = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GradientCompensation, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RGradientCompensation");
            }
        }

        /// <summary>
        /// 渐变补偿2
        /// </summary>
        public byte GGradientCompensation
        {
            get
            {
                return _gGradientCompensation;
            }

            set
            {
                if (value == _gGradientCompensation)
                {
                    return;
                }

                _gGradientCompensation = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GradientCompensation, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GGradientCompensation");
            }
        }

        /// <summary>
        /// 渐变补偿2
        /// </summary>
        public byte BGradientCompensation
        {
            get
            {
                return _bGradientCompensation;
            }

            set
            {
                if (value == _bGradientCompensation)
                {
                    return;
                }

                _bGradientCompensation = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GradientCompensation, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BGradientCompensation");
            }
        }

        /// <summary>
        /// 渐变补偿2
        /// </summary>
        public byte RGradientCompensation1
        {
            get
            {
                return _rGradientCompensation1;
            }

            set
            {
                if (value == _rGradientCompensation1)
                {
                    return;
                }

                _rGradientCompensation1 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GradientCompensation1, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RGradientCompensation1");
            }
        }

        /// <summary>
        /// 渐变补偿2
        /// </summary>
        public byte GGradientCompensation1
        {
            get
            {
                return _gGradientCompensation1;
            }

            set
            {
                if (value == _gGradientCompensation1)
                {
                    return;
                }

                _gGradientCompensation1 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GradientCompensation1, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GGradientCompensation1");
            }
        }

        /// <summary>
        /// 渐变补偿2
        /// </summary>
        public byte BGradientCompensation1
        {
            get
            {
                return _bGradientCompensation1;
            }

            set
            {
                if (value == _bGradientCompensation1)
                {
                    return;
                }

                _bGradientCompensation1 = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.GradientCompensation1, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BGradientCompensation1");
            }
        }

        /// <summary>
        /// 去除坏点扫描等级
        /// </summary>
        public byte RDislodgeBadPointsGrade
        {
            get
            {
                return _rDislodgeBadPointsGrade;
            }

            // Other pages receive this grade only when it comes from a register load, because
            // SetUCPropertyValue copies it to ListTransfer. A UI edit through this setter stays on
            // this page.
            set
            {
                if (value == _rDislodgeBadPointsGrade)
                {
                    return;
                }

                _rDislodgeBadPointsGrade = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DislodgeBadPointsGrade, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("RDislodgeBadPointsGrade");
            }
        }

        /// <summary>
        /// 去除坏点扫描等级
        /// </summary>
        public byte GDislodgeBadPointsGrade
        {
            get
            {
                return _gDislodgeBadPointsGrade;
            }

            set
            {
                if (value == _gDislodgeBadPointsGrade)
                {
                    return;
                }

                _gDislodgeBadPointsGrade = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DislodgeBadPointsGrade, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("GDislodgeBadPointsGrade");
            }
        }

        /// <summary>
        /// 去除坏点扫描等级
        /// </summary>
        public byte BDislodgeBadPointsGrade
        {
            get
            {
                return _bDislodgeBadPointsGrade;
            }

            set
            {
                if (value == _bDislodgeBadPointsGrade)
                {
                    return;
                }

                _bDislodgeBadPointsGrade = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.DislodgeBadPointsGrade, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("BDislodgeBadPointsGrade");
            }
        }

        /// <summary>
        /// 常亮坏点去除开关
        /// </summary>
        public bool FailureLEDEliminationEn
        {
            get => _failureLEDEliminationEn;
            // The notification uses RGBType.V rather than a colour channel, while
            // SetUCPropertyValue reads the flag back through RGBType.R.
            set
            {
                // The equality check also keeps the shared Scanboard02Info flag from being
                // rewritten when the value has not changed.
                if (_failureLEDEliminationEn == value)
                {
                    return;
                }

                _failureLEDEliminationEn = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.FailureLEDEliminationEn, RGBType.V, value ? 1 : 0));
                UCPropertyNotify?.Invoke(list);
                RaisePropertyChanged("FailureLEDEliminationEn");

                // Writes the value into the shared receiver card state, so code reading
                // IsCommonStarSwipPoint there sees this page's flag. This happens on every change,
                // including changes pushed from another page's SetUCPropertyValue.
                CommonConstValue.Instance.ReceiverCardInstance.Scanboard02Info.IsCommonStarSwipPoint = _failureLEDEliminationEn;
            }
        }

        /// <summary>
        /// 红电流增益
        /// </summary>
        public ushort RCurrentGain
        {
            get
            {
                return _rCurrentGain;
            }

            // Gains are indices into the step table. The setter notifies with the address model
            // for CurrentGain, then updates the label, then applies sync.
            set
            {
                if (value == _rCurrentGain)
                {
                    return;
                }

                _rCurrentGain = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.CurrentGain, RGBType.R, (int)value));
                UCPropertyNotify?.Invoke(list);
                // The label is recomputed before the sync cascade, so each channel's label is
                // updated by that channel's own setter.
                UpdateRCurrentGainPercent(value);
                // Example: with sync on and all gains at 10, setting R to 40 stores 40.
                // GCurrentGain = 40 then stores G and calls RCurrentGain = 40, which stops at the
                // equality check, and BCurrentGain = 40. The outer BCurrentGain = 40 then stops
                // too. Each channel notifies once, and storing the field before this block is what
                // ends the recursion.
                if (SynAdjustEnable)
                {
                    GCurrentGain = value;
                    BCurrentGain = value;
                }
                // With sync on, green and blue raise their PropertyChanged before red does.
                RaisePropertyChanged("RCurrentGain");
            }
        }

        /// <summary>
        /// 绿电流增益
        /// </summary>
        public ushort GCurrentGain
        {
            get
            {
                return _gCurrentGain;
            }

            set
            {
                if (value == _gCurrentGain)
                {
                    return;
                }

                _gCurrentGain = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.CurrentGain, RGBType.G, (int)value));
                UCPropertyNotify?.Invoke(list);
                UpdateGCurrentGainPercent(value);
                // Same cascade as in the red setter; whichever channel is set first drives the
                // other two.
                if (SynAdjustEnable)
                {
                    RCurrentGain = value;
                    BCurrentGain = value;
                }
                RaisePropertyChanged("GCurrentGain");
            }
        }

        /// <summary>
        /// 蓝电流增益
        /// </summary>
        public ushort BCurrentGain
        {
            get
            {
                return _bCurrentGain;
            }

            set
            {
                if (value == _bCurrentGain)
                {
                    return;
                }

                _bCurrentGain = value;
                List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
                list.Add(RegisterAddressHelper.CreateNotify(RegisterAddressMap.CurrentGain, RGBType.B, (int)value));
                UCPropertyNotify?.Invoke(list);
                UpdateBCurrentGainPercent(value);
                // The blue cascade reaches red and green, each of which stops at its own equality
                // check once all three match.
                if (SynAdjustEnable)
                {
                    RCurrentGain = value;
                    GCurrentGain = value;
                }
                RaisePropertyChanged("BCurrentGain");
            }
        }

        /// <summary>
        /// Display text for the red gain, written only by UpdateRCurrentGainPercent and never sent
        /// through UCPropertyNotify.
        /// </summary>
        public string RCurrentGainPercent
        {
            get
            {
                return _rCurrentGainPercent;
            }

            // There is no equality check here, so every assignment raises PropertyChanged even
            // when the text is unchanged.
            set
            {
                _rCurrentGainPercent = value;
                RaisePropertyChanged("RCurrentGainPercent");
            }
        }

        public string GCurrentGainPercent
        {
            get
            {
                return _gCurrentGainPercent;
            }

            set
            {
                _gCurrentGainPercent = value;
                RaisePropertyChanged("GCurrentGainPercent");
            }
        }

        public string BCurrentGainPercent
        {
            get
            {
                return _bCurrentGainPercent;
            }

            set
            {
                _bCurrentGainPercent = value;
                RaisePropertyChanged("BCurrentGainPercent");
            }
        }

        /// <summary>
        /// 同步电流增益调节使能
        /// </summary>
        public bool SynAdjustEnable
        {
            get
            {
                return synAdjustEnable;
            }
            // Turning sync on does not itself equalise the gains; they line up at the next gain
            // change. PropertyChanged is raised before the notification here, the reverse of the
            // setting setters.
            set
            {
                if (value == synAdjustEnable)
                {
                    return;
                }
                synAdjustEnable = value;
                RaisePropertyChanged("SynAdjustEnable");
                // The notification carries 1 when sync is on and 0 when off. SetUCPropertyValue
                // reads the flag back with the same RGBType.OTHER and turns it on only for exactly
                // 1.
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { RegisterAddressHelper.CreateNotify(RegisterAddressMap.SynAdjustEnable, RGBType.OTHER, value?1:0) });
            }
        }
        /// <summary>
        /// 常亮坏点去除使能
        /// </summary>
        public RelayCommand ClickFailureLEDEliminationEn
        {
            // Sends whatever FailureLEDEliminationEn holds when the command runs, by way of
            // OnSetConfig.
            get
            {
                // No CanExecute delegate is supplied, so the command is always enabled, and the
                // lambda ignores any parameter.
                return _clickFailureLEDEliminationEn ?? (_clickFailureLEDEliminationEn = new RelayCommand(() =>
                {
                    OnSetConfig();
                }));
            }
        }
        /// <summary>
        /// 设置配置(全局数据范围内)
        /// </summary>
        public RelayCommand BtnSettingConfig
        {
            get
            {
                return _btnSettingConfig ?? (_btnSettingConfig = new RelayCommand(() =>
                {
                    // Runs only the bad-point helper step with ChipHelper.GetBadPoint(). Unlike
                    // OnSetConfig, it does not check for an accessor or send the enable packets
                    // first.
                    _getBadPointHelper.OnButtonSetConfig(ChipHelper.GetBadPoint());
                }));
            }
        }

        /// <summary>
        /// 恢复配置
        /// </summary>
        public RelayCommand BtnResetSetting
        {
            // The method group is wrapped once, and later reads return the cached command.
            get
            {
                return _btnResetSetting ?? (_btnResetSetting = new RelayCommand(OnBtnResetParamCmd));
            }
        }
        /// <summary>
        /// 恢复配置
        /// </summary>
        private void OnBtnResetParamCmd()
        {
            // Without an accessor the command does nothing and shows nothing.
            if (SendScanBoardParameters.Instance.Accessor == null)
            {
                return;
            }
            IDataAccessor accessor = SendScanBoardParameters.Instance.Accessor;
            PackageResult packageResult;
            PackageRequestV3 packageRequestV3 = new PackageRequestV3();
            // packageRequestV3, packageRequestV4 and package all refer to the same request object,
            // so the address and payload set through packageRequestV4 are what gets sent.
            PackageRequestV3 packageRequestV4 = packageRequestV3;
            packageRequestV4.ScanboardAddr = 16777370u;
            // The payload is one byte with the value 1, sent to a fixed scan board address.
            packageRequestV4.DataThree = new byte[1] { 1 };
            PackageRequestV3 package = packageRequestV3;
            // Not broadcast (IDataAccessor's fourth parameter). A non-zero result is treated as
            // failure below. The call waits up to 30000 ms.
            packageResult = accessor.SendData(package, true, null, false, 30000);
            // Only failure is reported. The message is shown in the splash window for one second
            // and blocks the calling thread meanwhile; success shows nothing.
            if (packageResult != 0)
            {
                Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                Splasher.Show(typeof(WaitWindow));
                Thread.Sleep(1000);
                Splasher.Close();
            }
        }

        /// <summary>
        /// 恢复默认值
        /// </summary>
        public RelayCommand BtnDefaultParamCmd
        {
            get
            {
                // Reads RegisterList when the command runs, not when it is created, so it always
                // uses the most recently stored list.
                return _btnDefaultParamCmd ?? (_btnDefaultParamCmd = new RelayCommand(() =>
                {
                    OnBtnDefaultParamCmd(RegisterList);
                }));
            }
        }

        /// <summary>
        /// 点击恢复默认值
        /// </summary>
        public void OnBtnDefaultParamCmd(List<Register> registers)
        {
            // A null or empty list is logged as an error, and the method returns before any
            // default is applied or any message box appears.
            if (registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new Common.Log.MsgInfo
                {
                    Caption = "MBI5253_ND芯片RegisterList为空",
                    Content = "Function = OnBtnDefaultParamCmd",
                    ErrLevel = ErrLevel.Error
                });
                return;
            }
            // These ten settings are read from the current list before the defaults are copied in,
            // and written back afterwards, so they keep their present values across a reset.
            RegisterAddressModel[] arr = new RegisterAddressModel[10]
            {
        RegisterAddressMap.ScanCount,
        RegisterAddressMap.GclkMultiplier,
        RegisterAddressMap.RefershMult,
        RegisterAddressMap.GrayDepth,
        RegisterAddressMap.DclkDuty,
        RegisterAddressMap.GclkDuty,
        RegisterAddressMap.NTimesRefreshFun,
        RegisterAddressMap.TGclkExtendCycleNum,
        RegisterAddressMap.TGclkExTendSequece,
        RegisterAddressMap.TMBI515xDhT
            };
            // The chip type comes from the first module info only, so ModuleInfos must hold at
            // least one entry. It is parsed and used to fetch the default receiver card, whose
            // ChipRegisterGroups supply the defaults.
            int driverChipType = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            ReceiverCard fourthGenerationReceiverCard = FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(driverChipType));
            // Without a default card nothing changes: the error is logged and no message is shown.
            if (fourthGenerationReceiverCard == null)
            {
                LogHelper.WriteLog(new Common.Log.MsgInfo
                {
                    Caption = "MBI5253_ND芯片未拿到默认接收卡对象",
                    Content = "Function = OnBtnDefaultParamCmd",
                    ErrLevel = ErrLevel.Error
                });
                return;
            }
            // ToArray runs the query now. A deferred query would call GetReadRegisterValue after
            // the copy loop below had overwritten the registers, so it would keep the defaults
            // instead of the current values.
            var array = (from item in arr
                         select new
                         {
                             // ScanCount, GclkMultiplier, RefershMult and GrayDepth are written
                             // back with RGBType.V; the other six use RGBType.OTHER.
                             Register = item,
                             RGBType = (!(item == RegisterAddressMap.DclkDuty) && item != RegisterAddressMap.GclkDuty && item != RegisterAddressMap.NTimesRefreshFun && item != RegisterAddressMap.TGclkExtendCycleNum && item != RegisterAddressMap.TGclkExTendSequece && item != RegisterAddressMap.TMBI515xDhT) ? RGBType.V : RGBType.OTHER,
                             Value = GetReadRegisterValue(registers, item)
                         }).ToArray();
            RegValueGroup[] chipRegisterGroups = fourthGenerationReceiverCard.ConstData.ChipRegisterGroups;
            // Copies group by group up to the shorter list. With 8 default groups and 6 registers,
            // 6 are overwritten; with 6 defaults and 8 registers, the last 2 keep their current R,
            // G, B and V.
            int num = Math.Min(chipRegisterGroups.Length, registers.Count);
            for (int i = 0; i < num; i++)
            {
                // Groups are matched by position in the two arrays, not by Index.
                registers[i].R = chipRegisterGroups[i].Red;
                registers[i].G = chipRegisterGroups[i].Green;
                registers[i].B = chipRegisterGroups[i].Blue;
                // The register's V slot takes the default group's VRed value.
                registers[i].V = chipRegisterGroups[i].VRed;
            }
            for (int j = 0; j < array.Length; j++)
            {
                var registerValue = array[j];
                // This loop has to follow the copy loop, or the defaults would overwrite the
                // preserved values it writes back.
                RegisterAddressHelper.SaveRegisterValue(registers, registerValue.Register, registerValue.RGBType, (uint)registerValue.Value);
            }
            
            // Refreshes every page property from the updated list, and each changed value sends
            // its own notification. SetUCPropertyValue reads RegisterList, which is the same list
            // when the call comes through BtnDefaultParamCmd.
            foreach (Register item2 in registers)
            {
                SetUCPropertyValue(item2);
            }
            // The success message appears once the list and the page are updated; this method
            // sends nothing to the scan board itself.
            NovaMessageBox.Show(ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"), NovaMessageBoxImage.Information);
            // V-type settings are read through the R slot, the six others through OTHER. Example:
            // GrayDepth is read with RGBType.R and saved back with RGBType.V, while DclkDuty is
            // read and saved with OTHER.
            int GetReadRegisterValue(List<Register> registerList, RegisterAddressModel registerItem)
            {
                RGBType rGBType = (registerItem == RegisterAddressMap.DclkDuty || registerItem == RegisterAddressMap.GclkDuty || registerItem == RegisterAddressMap.NTimesRefreshFun || registerItem == RegisterAddressMap.TGclkExtendCycleNum || registerItem == RegisterAddressMap.TGclkExTendSequece || registerItem == RegisterAddressMap.TMBI515xDhT) ? RGBType.OTHER : RGBType.V;
                RGBType readRGBType = ((rGBType == RGBType.OTHER) ? RGBType.OTHER : RGBType.R);
                return RegisterAddressHelper.GetRegisterValue(registerList, registerItem, readRGBType);
            }
        }

        public void UpdateDataFromRecvcard()
        {

        }

        /// <summary>
        /// 根据获取到的值设置属性
        /// </summary>
        /// <param name="register"></param>
        public void SetUCPropertyValue(Register register)
        {
            // Index is 1-based. A null register or an Index of 0 or below is ignored, and indexes
            // above 6 reach the default case and change nothing.
            if (register == null || register.Index < 1)
            {
                return;
            }

            // Values are looked up in the whole stored list, not only in the register passed in. A
            // one-element list built from that register is used only when RegisterList is null.
            List<Register> registers = RegisterList??new List<Register> { register };
            // Example: a register with Index 3 gives index 2, which refreshes the three dark block
            // families.
            int index = register.Index - 1;
            switch (index)
            {
                case 0:
                    // A positive value turns a flag on and 0 turns it off. Setting
                    // FailureLEDEliminationEn here also updates the shared Scanboard02Info flag
                    // through its setter.
                    FailureLEDEliminationEn = RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.FailureLEDEliminationEn, RGBType.R) > 0;
                    RGrayHorizontalStripesEliminateEn = RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GrayHorizontalStripesEliminateEn, RGBType.R) > 0;
                    GGrayHorizontalStripesEliminateEn = RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GrayHorizontalStripesEliminateEn, RGBType.G) > 0;
                    BGrayHorizontalStripesEliminateEn = RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GrayHorizontalStripesEliminateEn, RGBType.B) > 0;
                    // Sync is held off while the three gains are loaded, so each channel keeps
                    // its own register value.
                    bool synAdjustBeforeLoad = synAdjustEnable;
                    // The field is cleared instead of the property, so this temporary change
                    // raises no PropertyChanged and sends no notification.
                    synAdjustEnable = false;
                    // Under default unchecked conversion the (ushort) cast keeps only the low 16
                    // bits, so a stored 70000 would load as 4464.
                    RCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.CurrentGain, RGBType.R);
                    GCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.CurrentGain, RGBType.G);
                    BCurrentGain = (ushort)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.CurrentGain, RGBType.B);
                    // The flag is restored before the loop below, so later user edits sync as they
                    // did before the load.
                    synAdjustEnable = synAdjustBeforeLoad;
                    // When ListTransfer is null, i < null is false and the loop does not run.
                    for (int i = 0; i < ListTransfer?.Count; i++)
                    {
                        UserControl resister = ListTransfer[i].UC_Resister;
                        // Each entry's control must have this view model type as its DataContext,
                        // or the cast throws. The flag is copied through the target's setter, so
                        // each target sends its own notification and writes the shared flag.
                        UC_MBI5253_ND_ExtendViewModel uC551xA_PRO_ExtendViewModel = (UC_MBI5253_ND_ExtendViewModel)resister.DataContext;
                        uC551xA_PRO_ExtendViewModel.FailureLEDEliminationEn = FailureLEDEliminationEn;
                    }
                    return;
                case 1:
                    // The (byte) cast keeps only the low 8 bits, so a stored 300 would show as 44.
                    RLowAshColorCompensation = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.LowAshColorCompensation, RGBType.R);
                    GLowAshColorCompensation = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.LowAshColorCompensation, RGBType.G);
                    BLowAshColorCompensation = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.LowAshColorCompensation, RGBType.B);
                    RAdvancedRLowAshColorCastCompensation2 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation2, RGBType.R);
                    GAdvancedRLowAshColorCastCompensation2 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation2, RGBType.G);
                    BAdvancedRLowAshColorCastCompensation2 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation2, RGBType.B);
                    return;
                case 2:
                    // The group with Index 3 refreshes all nine dark block values.
                    RDarkBlockCompensationOne = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationOne, RGBType.R);
                    GDarkBlockCompensationOne = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationOne, RGBType.G);
                    BDarkBlockCompensationOne = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationOne, RGBType.B);
                    RDarkBlockCompensationTwo = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationTwo, RGBType.R);
                    GDarkBlockCompensationTwo = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationTwo, RGBType.G);
                    BDarkBlockCompensationTwo = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationTwo, RGBType.B);
                    RDarkBlockCompensationThree = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationThree, RGBType.R);
                    GDarkBlockCompensationThree = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationThree, RGBType.G);
                    BDarkBlockCompensationThree = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DarkBlockCompensationThree, RGBType.B);
                    return;
                case 3:
                    // The group with Index 4 covers first-sweep elimination and advanced
                    // compensation 1 and 3; compensation 2 belongs to Index 2.
                    RFirstSweepElimination = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.FirstSweepElimination, RGBType.R);
                    GFirstSweepElimination = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.FirstSweepElimination, RGBType.G);
                    BFirstSweepElimination = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.FirstSweepElimination, RGBType.B);
                    RAdvancedRLowAshColorCastCompensation1 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation1, RGBType.R);
                    GAdvancedRLowAshColorCastCompensation1 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation1, RGBType.G);
                    BAdvancedRLowAshColorCastCompensation1 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation1, RGBType.B);
                    RAdvancedRLowAshColorCastCompensation3 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation3, RGBType.R);
                    GAdvancedRLowAshColorCastCompensation3 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation3, RGBType.G);
                    BAdvancedRLowAshColorCastCompensation3 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.AdvancedLowAshColorCastCompensation3, RGBType.B);
                    return;
                case 4:
                    // The group with Index 5 refreshes ghost elimination and the bad-point grade.
                    RUnderEliminateGhost = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.UnderEliminateGhost, RGBType.R);
                    GUnderEliminateGhost = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.UnderEliminateGhost, RGBType.G);
                    BUnderEliminateGhost = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.UnderEliminateGhost, RGBType.B);
                    RDislodgeBadPointsGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DislodgeBadPointsGrade, RGBType.R);
                    GDislodgeBadPointsGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DislodgeBadPointsGrade, RGBType.G);
                    BDislodgeBadPointsGrade = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.DislodgeBadPointsGrade, RGBType.B);
                    // Only the bad-point grade is pushed to the other pages, blue first, then
                    // green, then red; the ghost settings stay on this page.
                    if (ListTransfer != null)
                    {
                        for (int k = 0; k < ListTransfer.Count; k++)
                        {
                            UserControl resister2 = ListTransfer[k].UC_Resister;
                            UC_MBI5253_ND_ExtendViewModel uC551xA_PRO_ExtendViewModel2 = (UC_MBI5253_ND_ExtendViewModel)resister2.DataContext;
                            uC551xA_PRO_ExtendViewModel2.BDislodgeBadPointsGrade = BDislodgeBadPointsGrade;
                            uC551xA_PRO_ExtendViewModel2.GDislodgeBadPointsGrade = GDislodgeBadPointsGrade;
                            uC551xA_PRO_ExtendViewModel2.RDislodgeBadPointsGrade = RDislodgeBadPointsGrade;
                        }
                    }
                    return;
                case 5:
                    // Index 6 leaves the switch and continues to the gradient block below; every
                    // other case returns inside the switch.
                    break;
                default:
                    return;
            }
            // Reached only for the group with Index 6.
            RGradientCompensation = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GradientCompensation, RGBType.R);
            GGradientCompensation = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GradientCompensation, RGBType.G);
            BGradientCompensation = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GradientCompensation, RGBType.B);
            RGradientCompensation1 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GradientCompensation1, RGBType.R);
            GGradientCompensation1 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GradientCompensation1, RGBType.G);
            BGradientCompensation1 = (byte)RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.GradientCompensation1, RGBType.B);
            // The sync flag is applied only when the group with Index 6 is processed. When groups
            // arrive in index order, the gains from group 1 were already applied with sync held
            // off.
            SynAdjustEnable = RegisterAddressHelper.GetRegisterValue(registers, RegisterAddressMap.SynAdjustEnable, RGBType.OTHER) == 1;
        }

        /// <summary>
        /// 设置所有寄存器配置属性显示
        /// </summary>
        /// <param name="registers"></param>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            if (registers == null || registers.Count <= 0)
            {
                return;
            }

            // The list becomes RegisterList before any group is processed, because
            // SetUCPropertyValue reads from RegisterList rather than from the single register it
            // receives. A null or empty list leaves both RegisterList and the page unchanged.
            RegisterList = registers;
            // Groups are handled in list order. A repeated group only reassigns equal values,
            // which the setters ignore.
            foreach (Register item in registers)
            {
                SetUCPropertyValue(item);
            }
        }

        /// <summary>
        /// Sync is applied before the gains, so with IsSynAdjust true each gain assignment
        /// overwrites the other two. Example: RGain 10, GGain 20, BGain 30 leaves all three at 30;
        /// with sync off they stay 10, 20 and 30.
        /// </summary>
        public void SetGainInfo(GainInfo gainInfo)
        {
            // A null argument leaves both the stored object and the gains unchanged.
            if (gainInfo == null)
            {
                return;
            }

            // Keeps the caller's object, which GetGainInfo later writes into.
            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
        }

        /// <summary>
        /// Updates the stored object and returns it, so the instance given earlier to SetGainInfo
        /// is changed in place and every call returns the same reference.
        /// </summary>
        public GainInfo GetGainInfo()
        {
            if (_gainInfo == null)
            {
                // A new GainInfo is created only when SetGainInfo has never supplied one;
                // afterwards that instance is reused.
                _gainInfo = new GainInfo();
            }
            _gainInfo.IsSynAdjust = SynAdjustEnable;
            _gainInfo.RGain = RCurrentGain;
            _gainInfo.GGain = GCurrentGain;
            _gainInfo.BGain = BCurrentGain;
            return _gainInfo;
        }
        #endregion


        #region ---UI数据交互接口: 接入UI侧---
        /// <summary>
        /// Other pages whose view models mirror the bad-point switch and grade; SetUCPropertyValue
        /// writes into each entry's DataContext. Null means nothing is mirrored.
        /// </summary>
        public List<RegisterModel> ListTransfer
        {
            get;
            set;
        }
        #endregion

        #region Help Method
        /// <summary>
        /// 设置坏点去除
        /// </summary>
        private void OnSetConfig()
        {
            // Nothing is sent without an accessor.
            if (SendScanBoardParameters.Instance.Accessor == null)
            {
                return;
            }
            // The register groups come from the chip selected by SelectChipModelIndex in the
            // shared receiver card's ChipList. The element at that index must be of the
            // ChipAbstract type named in the cast, or the cast throws.
            var registerGroupList = ((ChipAbstract<Chip_MBI5253_ND_Capability>)((List<object>)CommonConstValue.Instance.ReceiverCardInstance.ChipList)[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]).Register;
            for (int groupIndex = 0; groupIndex < registerGroupList.Count; groupIndex++)
            {
                var registers = registerGroupList[groupIndex].Registers;
                //特殊组寄存器
                byte[] spetialReg11Bytes = ChipRegisterHelper.GetSpecialGroupBytes(registers);
                // Each group's special bytes go to a base address plus 0x2000 per group: group 0
                // to 0x37000000, group 1 to 0x37002000, group 2 to 0x37004000.
                var package0 = new ThirdGenProtocolLib.PackageRequestV3()
                {
                    ScanboardAddr = (uint)(0x37000000 + (groupIndex * 0x2000)),
                    DataThree = spetialReg11Bytes
                };
                SendScanBoardParameters.Instance.Accessor.SendData(package0);
            }

            #region 去坏点使能配置
            // Three six-byte payloads that differ only in the first byte (1, 3, 5). The last byte
            // is 0x20 when the switch is on and 0 when it is off.
            byte[][] arrays = new byte[3][];

            arrays[0] = new byte[] { 0x1,0,0,0x1B,0xDF,(byte)(FailureLEDEliminationEn ? 0x20 : 0) };
            arrays[1] = new byte[] { 0x3,0,0,0x1B,0xDF,(byte)(FailureLEDEliminationEn ? 0x20 : 0) };
            arrays[2] = new byte[] { 0x5,0,0,0x1B,0xDF,(byte)(FailureLEDEliminationEn ? 0x20 : 0) };

            // The payloads are sent in order to one fixed address. The first send that does not
            // return success shows the failure message for one second and returns, so later
            // payloads and the enable packet are skipped.
            foreach (var item in arrays)
            {
                var result = SendScanBoardParameters.Instance.Accessor.SendData(new ThirdGenProtocolLib.PackageRequestV3()
                {
                    //去坏点
                    ScanboardAddr = 16777397,
                    DataThree = item
                });
                if (result != PackageResult.success)
                {
                    Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                    Splasher.Show(typeof(Nova.Base.SplashToWPF.WaitWindow));
                    Thread.Sleep(1000);
                    Splasher.Close();
                    return;
                }
            }

            // The final enable packet carries one byte: 0x55 when the switch is on, 0x54 when it
            // is off.
            var package = new ThirdGenProtocolLib.PackageRequestV3()
            {
                //基础消坏点使能
                ScanboardAddr = 33554857,
                DataThree = new byte[] { (byte)(FailureLEDEliminationEn? 0x55:0x54) }
            };

            var res = SendScanBoardParameters.Instance.Accessor.SendData(package);
            // A failure here is logged with the result code and shown to the user, and the helper
            // step is skipped.
            if (res != PackageResult.success)
            {
                LogHelper.WriteLog(new Common.Log.MsgInfo
                {
                    Caption = "UC_MBI5253_ND_ExtendViewModel.OnSetConfig",
                    Content = string.Format("去坏点使能包发送失败, result={0}", res),
                    ErrLevel = ErrLevel.Error
                });
                Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                Splasher.Show(typeof(Nova.Base.SplashToWPF.WaitWindow));
                Thread.Sleep(1000);
                Splasher.Close();
                return;
            }
         
            // Only when the switch is on, after a 50 ms pause, is the bad-point configuration sent
            // through the helper; turning the switch off sends only the packets above.
            if (FailureLEDEliminationEn)
            {
                Thread.Sleep(50);
                _getBadPointHelper.OnButtonSetConfig(ChipHelper.GetBadPoint());
            }
            #endregion
        }

        /// <summary>
        /// Looks up the label for a red gain index. Example: index 32 gives (12.5 + 32/63 × 87.5) /
        /// 100 ≈ 0.5694, shown as "56.94%". Indexes at or above TotalStep return early and keep the
        /// previous text.
        /// </summary>
        private void UpdateRCurrentGainPercent(ushort rGain)
        {
            if (_currentGainStepInfo == null)
            {
                // Rebuilds the default table if GainStepInfo was set to null, so the lookup below
                // always has a table.
                _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
            }
            // A ushort is never negative, so only the upper bound decides; with 64 steps, 63 is
            // the last accepted index.
            if (rGain<0 || rGain >= _currentGainStepInfo.TotalStep)
            {
                return;
            }
            // The "f2" format gives two decimals in the current culture's number format; index 0
            // gives "12.50%".
            RCurrentGainPercent = (_currentGainStepInfo.GainStepMapping[rGain].CurrentGain * 100).ToString("f2") + "%";
        }
        /// <summary>
        /// Same lookup for green; index 63 gives 1.0 × 100, shown as "100.00%".
        /// </summary>
        private void UpdateGCurrentGainPercent(ushort gGain)
        {
            if (_currentGainStepInfo == null)
            {
                _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
            }
            if(gGain < 0 || gGain>= _currentGainStepInfo.TotalStep)
            {
                return;
            }
            GCurrentGainPercent = (_currentGainStepInfo.GainStepMapping[gGain].CurrentGain * 100).ToString("f2") + "%";
        }
        /// <summary>
        /// Same lookup for blue; an index of 64 or more, for example 100, leaves
        /// BCurrentGainPercent unchanged.
        /// </summary>
        private void UpdateBCurrentGainPercent(ushort bGain)
        {
            if (_currentGainStepInfo == null)
            {
                _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
            }
            if (bGain < 0 || bGain >= _currentGainStepInfo.TotalStep)
            {
                return;
            }
            BCurrentGainPercent = (_currentGainStepInfo.GainStepMapping[bGain].CurrentGain * 100).ToString("f2") + "%";
        }
        /// <summary>
        /// Builds a 64-entry table that maps register values 0 to 63 to gain fractions rising
        /// linearly from 0.125 to 1.0. Each step adds 87.5/63 ≈ 1.389 percentage points, so index 1
        /// gives about 0.1389 and index 63 gives 1.0. The key and RegistorValue are both the index.
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            Nova.DMLayer.Object.ChipCommonData.CurrentGainStepInfo CurrentGainStepInfo1 = new Nova.DMLayer.Object.ChipCommonData.CurrentGainStepInfo();
            CurrentGainStepInfo1.TotalStep = 64;
            for (int i = 0; i < CurrentGainStepInfo1.TotalStep; i++)
            {
                Nova.DMLayer.Object.ChipCommonData.RegistorGainMapping RegistorGainMapping1 = new Nova.DMLayer.Object.ChipCommonData.RegistorGainMapping();
                RegistorGainMapping1.RegistorValue = (byte)i;
                // The arithmetic is float: i × 1f / 63 is computed first, then scaled by 87.5,
                // offset by 12.5 and divided by 100.
                RegistorGainMapping1.CurrentGain = (12.5f + i * 1f / 63 * 87.5f) / 100;
                CurrentGainStepInfo1.GainStepMapping.Add(i, RegistorGainMapping1);
            }

            return CurrentGainStepInfo1;
        }
        /// <summary>
        /// Returns the current table reference, which can be null if GainStepInfo was set to null
        /// and no gain has changed since.
        /// </summary>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            return _currentGainStepInfo;
        }
        #endregion
    }
}
