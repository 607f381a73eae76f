/*
 * A view model that exposes the extended settings of one LED driver chip as bindable per-colour
 * properties and moves them to and from register data. Each property setter hands its value to
 * SaveReg, which passes it through the UCPropertyNotify callback to a named register field and
 * colour channel. SetUCPropertyValue works in the other direction: it picks a Register by its
 * Index and copies the fields found there back into the properties. SetAllRegisterToNormalMode
 * runs that refresh over a whole list. Commands build and send bad-point removal packets to the
 * scan board and restore chip default registers. A language-switch event rebuilds the translated
 * drop-down items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.DMLayer.Object.ChipCommonData;
using GalaSoft.MvvmLight.Command;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.XxController;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Chip_SM16380SK_Pro.SupportFrequency;
using Chip_SM16380SK_Pro.Utils;
using Common.Log;
using Common.Params;
using ThirdGenProtocolLib;
using ProtocalLibComomon;
using ChipCommon.Helper;
using LangStrResource;
using Controls.MessageBox;
using SI.ControllerMode.Equipment;
using Nova.SelnoTor.Plugins.ChipsLoader;



namespace Chip_SM16380SK_Pro.ExtendUI
{
    /// <summary>
    /// SM16380SK 驱动芯片扩展UI ViewModel
    /// </summary>
    public class UC_SM16380SK_ExtendViewModel : ChipViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region 变量及属性（UC或Window，必须拥有的属性及变量）
        /// <summary>
        /// 通知MainWindow或UC对应的属性及对应属性的值
        /// </summary>
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

        /// <summary>
        /// 绑定对象集合，整个模块
        /// </summary>
        public List<Register> RegisterList { get; set; }

        private List<RegisterModel> _listTransfer;
        /// <summary>
        /// 传递当前UC的VM给主VM
        /// </summary>
        public List<RegisterModel> ListTransfer
        {
            get { return _listTransfer; }
            set
            {
                _listTransfer = value;

                // Every assignment, including null, first drops all previously registered sibling
                // view models. It then registers the DataContext of each entry whose UC_Resister
                // is present, skipping null entries and entries without a control, so assigning
                // null leaves no siblings registered.
                ClearSiblingVMs();
                if (value == null)
                    return;

                for (var i = 0; i < value.Count; i++)
                {
                    if (value[i] == null || value[i].UC_Resister == null)
                        continue;
                    RegisterSiblingVM(value[i].UC_Resister.DataContext);
                }
            }
        }
        #endregion

        #region Proxy属性（必须拥有的属性）

        #region 阴影消除级数
        /// <summary>
        /// Backing fields for the three colour channels of one register field. Each setter passes
        /// its value to SaveReg with the matching RGBType. SetUCPropertyValue case 23 (register
        /// Index 24) loads all three channels back.
        /// </summary>
        private int _shadowEliminationLevelR;
        // 阴影消除级数
        public int ShadowEliminationLevelR
        {
            get
            {
                return _shadowEliminationLevelR;
            }
            set
            {
                SetProperty(ref _shadowEliminationLevelR, value, "ShadowEliminationLevelR",
                    () => this.SaveReg(RegisterMapper.ShadowEliminationLevel, RGBType.R, value));
            }
        }
        private int _shadowEliminationLevelG;
        // 阴影消除级数
        public int ShadowEliminationLevelG
        {
            get
            {
                return _shadowEliminationLevelG;
            }
            set
            {
                SetProperty(ref _shadowEliminationLevelG, value, "ShadowEliminationLevelG",
                    () => this.SaveReg(RegisterMapper.ShadowEliminationLevel, RGBType.G, value));
            }
        }
        private int _shadowEliminationLevelB;
        // 阴影消除级数
        public int ShadowEliminationLevelB
        {
            get
            {
                return _shadowEliminationLevelB;
            }
            set
            {
                SetProperty(ref _shadowEliminationLevelB, value, "ShadowEliminationLevelB",
                    () => this.SaveReg(RegisterMapper.ShadowEliminationLevel, RGBType.B, value));
            }
        }
        #endregion

        #region 消除字符鬼影
        /// <summary>
        /// Loaded in SetUCPropertyValue case 22 (register Index 23), the same register that carries
        /// CurrentDetectLevel. Each setter writes only its own colour channel of
        /// EliminateCharactersGhostLevel.
        /// </summary>
        private int _eliminateCharactersGhostLevelR;
        // 消除字符鬼影
        public int EliminateCharactersGhostLevelR
        {
            get
            {
                return _eliminateCharactersGhostLevelR;
            }
            set
            {
                SetProperty(ref _eliminateCharactersGhostLevelR, value, "EliminateCharactersGhostLevelR",
                    () => this.SaveReg(RegisterMapper.EliminateCharactersGhostLevel, RGBType.R, value));
            }
        }
        private int _eliminateCharactersGhostLevelG;
        // 消除字符鬼影
        public int EliminateCharactersGhostLevelG
        {
            get
            {
                return _eliminateCharactersGhostLevelG;
            }
            set
            {
                SetProperty(ref _eliminateCharactersGhostLevelG, value, "EliminateCharactersGhostLevelG",
                    () => this.SaveReg(RegisterMapper.EliminateCharactersGhostLevel, RGBType.G, value));
            }
        }
        private int _eliminateCharactersGhostLevelB;
        // 消除字符鬼影
        public int EliminateCharactersGhostLevelB
        {
            get
            {
                return _eliminateCharactersGhostLevelB;
            }
            set
            {
                SetProperty(ref _eliminateCharactersGhostLevelB, value, "EliminateCharactersGhostLevelB",
                    () => this.SaveReg(RegisterMapper.EliminateCharactersGhostLevel, RGBType.B, value));
            }
        }
        #endregion

        #region 鬼影首行补偿
        /// <summary>
        /// Loaded from register Index 25 (switch case 24). Each channel is written independently,
        /// so changing R leaves the G and B fields untouched.
        /// </summary>
        private int _firstLineDarkCompensationGradeR;
        // 鬼影首行补偿
        public int FirstLineDarkCompensationGradeR
        {
            get
            {
                return _firstLineDarkCompensationGradeR;
            }
            set
            {
                SetProperty(ref _firstLineDarkCompensationGradeR, value, "FirstLineDarkCompensationGradeR",
                    () => this.SaveReg(RegisterMapper.FirstLineDarkCompensationGrade, RGBType.R, value));
            }
        }
        private int _firstLineDarkCompensationGradeG;
        // 鬼影首行补偿
        public int FirstLineDarkCompensationGradeG
        {
            get
            {
                return _firstLineDarkCompensationGradeG;
            }
            set
            {
                SetProperty(ref _firstLineDarkCompensationGradeG, value, "FirstLineDarkCompensationGradeG",
                    () => this.SaveReg(RegisterMapper.FirstLineDarkCompensationGrade, RGBType.G, value));
            }
        }
        private int _firstLineDarkCompensationGradeB;
        // 鬼影首行补偿
        public int FirstLineDarkCompensationGradeB
        {
            get
            {
                return _firstLineDarkCompensationGradeB;
            }
            set
            {
                SetProperty(ref _firstLineDarkCompensationGradeB, value, "FirstLineDarkCompensationGradeB",
                    () => this.SaveReg(RegisterMapper.FirstLineDarkCompensationGrade, RGBType.B, value));
            }
        }
        #endregion

        #region 低灰均衡
        /// <summary>
        /// Loaded in switch case 9 (register Index 10), together with the high bits of the
        /// cross-board value, so one register refresh updates both groups.
        /// </summary>
        private int _lowGrayBlanceR;
        // 低灰均衡
        public int LowGrayBlanceR
        {
            get
            {
                return _lowGrayBlanceR;
            }
            set
            {
                SetProperty(ref _lowGrayBlanceR, value, "LowGrayBlanceR",
                    () => this.SaveReg(RegisterMapper.LowGrayBlance, RGBType.R, value));
            }
        }
        private int _lowGrayBlanceG;
        // 低灰均衡
        public int LowGrayBlanceG
        {
            get
            {
                return _lowGrayBlanceG;
            }
            set
            {
                SetProperty(ref _lowGrayBlanceG, value, "LowGrayBlanceG",
                    () => this.SaveReg(RegisterMapper.LowGrayBlance, RGBType.G, value));
            }
        }
        private int _lowGrayBlanceB;
        // 低灰均衡
        public int LowGrayBlanceB
        {
            get
            {
                return _lowGrayBlanceB;
            }
            set
            {
                SetProperty(ref _lowGrayBlanceB, value, "LowGrayBlanceB",
                    () => this.SaveReg(RegisterMapper.LowGrayBlance, RGBType.B, value));
            }
        }
        #endregion

        #region 低灰补偿
        /// <summary>
        /// Level-1 compensation comes from switch case 18 (register Index 19). That same register
        /// also supplies EliminateOpenCircuitLevel and EnableRemoveBadPoint, so refreshing it
        /// reassigns all three groups.
        /// </summary>
        private int _lowGrayCompensation1R;
        // 低灰补偿1级
        public int LowGrayCompensation1R
        {
            get
            {
                return _lowGrayCompensation1R;
            }
            set
            {
                SetProperty(ref _lowGrayCompensation1R, value, "LowGrayCompensation1R",
                    () => this.SaveReg(RegisterMapper.LowGrayCompensation1, RGBType.R, value));
            }
        }
        private int _lowGrayCompensation1G;
        // 低灰补偿1级
        public int LowGrayCompensation1G
        {
            get
            {
                return _lowGrayCompensation1G;
            }
            set
            {
                SetProperty(ref _lowGrayCompensation1G, value, "LowGrayCompensation1G",
                    () => this.SaveReg(RegisterMapper.LowGrayCompensation1, RGBType.G, value));
            }
        }
        private int _lowGrayCompensation1B;
        // 低灰补偿1级
        public int LowGrayCompensation1B
        {
            get
            {
                return _lowGrayCompensation1B;
            }
            set
            {
                SetProperty(ref _lowGrayCompensation1B, value, "LowGrayCompensation1B",
                    () => this.SaveReg(RegisterMapper.LowGrayCompensation1, RGBType.B, value));
            }
        }

        /// <summary>
        /// Level-2 compensation has its own register, Index 20 (switch case 19), and that register
        /// carries no other property shown here.
        /// </summary>
        private int _lowGrayCompensation2R;
        // 低灰补偿2级
        public int LowGrayCompensation2R
        {
            get
            {
                return _lowGrayCompensation2R;
            }
            set
            {
                SetProperty(ref _lowGrayCompensation2R, value, "LowGrayCompensation2R",
                    () => this.SaveReg(RegisterMapper.LowGrayCompensation2, RGBType.R, value));
            }
        }
        private int _lowGrayCompensation2G;
        // 低灰补偿2级
        public int LowGrayCompensation2G
        {
            get
            {
                return _lowGrayCompensation2G;
            }
            set
            {
                SetProperty(ref _lowGrayCompensation2G, value, "LowGrayCompensation2G",
                    () => this.SaveReg(RegisterMapper.LowGrayCompensation2, RGBType.G, value));
            }
        }
        private int _lowGrayCompensation2B;
        // 低灰补偿2级
        public int LowGrayCompensation2B
        {
            get
            {
                return _lowGrayCompensation2B;
            }
            set
            {
                SetProperty(ref _lowGrayCompensation2B, value, "LowGrayCompensation2B",
                    () => this.SaveReg(RegisterMapper.LowGrayCompensation2, RGBType.B, value));
            }
        }
        #endregion

        #region 低灰横条纹
        /// <summary>
        /// Loaded from register Index 14 (switch case 13), which also holds PortResponseAdjustment
        /// for all three channels.
        /// </summary>
        private int _lowGrayHorizontalStripeR;
        // 低灰横条纹调整
        public int LowGrayHorizontalStripeR
        {
            get
            {
                return _lowGrayHorizontalStripeR;
            }
            set
            {
                SetProperty(ref _lowGrayHorizontalStripeR, value, "LowGrayHorizontalStripeR",
                    () => this.SaveReg(RegisterMapper.LowGrayHorizontalStripe, RGBType.R, value));
            }
        }
        private int _lowGrayHorizontalStripeG;
        // 低灰横条纹调整
        public int LowGrayHorizontalStripeG
        {
            get
            {
                return _lowGrayHorizontalStripeG;
            }
            set
            {
                SetProperty(ref _lowGrayHorizontalStripeG, value, "LowGrayHorizontalStripeG",
                    () => this.SaveReg(RegisterMapper.LowGrayHorizontalStripe, RGBType.G, value));
            }
        }
        private int _lowGrayHorizontalStripeB;
        // 低灰横条纹调整
        public int LowGrayHorizontalStripeB
        {
            get
            {
                return _lowGrayHorizontalStripeB;
            }
            set
            {
                SetProperty(ref _lowGrayHorizontalStripeB, value, "LowGrayHorizontalStripeB",
                    () => this.SaveReg(RegisterMapper.LowGrayHorizontalStripe, RGBType.B, value));
            }
        }
        #endregion

        #region 端口响应调整
        /// <summary>
        /// Shares register Index 14 with LowGrayHorizontalStripe. Refreshing that register
        /// reassigns both groups through their setters, and each setter writes its value straight
        /// back via SaveReg.
        /// </summary>
        private int _portResponseAdjustmentR;
        // 端口响应调整
        public int PortResponseAdjustmentR
        {
            get
            {
                return _portResponseAdjustmentR;
            }
            set
            {
                SetProperty(ref _portResponseAdjustmentR, value, "PortResponseAdjustmentR",
                    () => this.SaveReg(RegisterMapper.PortResponseAdjustment, RGBType.R, value));
            }
        }
        private int _portResponseAdjustmentG;
        // 端口响应调整
        public int PortResponseAdjustmentG
        {
            get
            {
                return _portResponseAdjustmentG;
            }
            set
            {
                SetProperty(ref _portResponseAdjustmentG, value, "PortResponseAdjustmentG",
                    () => this.SaveReg(RegisterMapper.PortResponseAdjustment, RGBType.G, value));
            }
        }
        private int _portResponseAdjustmentB;
        // 端口响应调整
        public int PortResponseAdjustmentB
        {
            get
            {
                return _portResponseAdjustmentB;
            }
            set
            {
                SetProperty(ref _portResponseAdjustmentB, value, "PortResponseAdjustmentB",
                    () => this.SaveReg(RegisterMapper.PortResponseAdjustment, RGBType.B, value));
            }
        }
        #endregion

        #region 耦合优化
        /// <summary>
        /// Loaded in switch case 5 (register Index 6). That case also fills _rextValueG, because
        /// the green resistance field lives in the same register.
        /// </summary>
        private int _couplingOptimizeR;
        // 耦合优化
        public int CouplingOptimizeR
        {
            get
            {
                return _couplingOptimizeR;
            }
            set
            {
                SetProperty(ref _couplingOptimizeR, value, "CouplingOptimizeR",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize, RGBType.R, value));
            }
        }
        private int _couplingOptimizeG;
        // 耦合优化
        public int CouplingOptimizeG
        {
            get
            {
                return _couplingOptimizeG;
            }
            set
            {
                SetProperty(ref _couplingOptimizeG, value, "CouplingOptimizeG",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize, RGBType.G, value));
            }
        }
        private int _couplingOptimizeB;
        // 耦合优化
        public int CouplingOptimizeB
        {
            get
            {
                return _couplingOptimizeB;
            }
            set
            {
                SetProperty(ref _couplingOptimizeB, value, "CouplingOptimizeB",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize, RGBType.B, value));
            }
        }

        /// <summary>
        /// CouplingOptimize2 together with its enable flag and time value is loaded in switch case
        /// 25 (register Index 26). All nine properties for that feature come from that one
        /// register.
        /// </summary>
        private int _couplingOptimize2R;
        // 耦合优化2
        public int CouplingOptimize2R
        {
            get
            {
                return _couplingOptimize2R;
            }
            set
            {
                SetProperty(ref _couplingOptimize2R, value, "CouplingOptimize2R",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2, RGBType.R, value));
            }
        }
        private int _couplingOptimize2G;
        // 耦合优化2
        public int CouplingOptimize2G
        {
            get
            {
                return _couplingOptimize2G;
            }
            set
            {
                SetProperty(ref _couplingOptimize2G, value, "CouplingOptimize2G",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2, RGBType.G, value));
            }
        }
        private int _couplingOptimize2B;
        // 耦合优化2
        public int CouplingOptimize2B
        {
            get
            {
                return _couplingOptimize2B;
            }
            set
            {
                SetProperty(ref _couplingOptimize2B, value, "CouplingOptimize2B",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2, RGBType.B, value));
            }
        }

        /// <summary>
        /// The enable flags are stored as bool but written as 1 or 0. On load, only a register
        /// value of exactly 1 reads as true, so a stored 2 would show as unchecked.
        /// </summary>
        private bool _couplingOptimize2EnableR;
        // 耦合优化2时段功能使能
        public bool CouplingOptimize2EnableR
        {
            get
            {
                return _couplingOptimize2EnableR;
            }
            set
            {
                SetProperty(ref _couplingOptimize2EnableR, value, "CouplingOptimize2EnableR",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2Enable, RGBType.R, value ? 1 : 0));
            }
        }
        private bool _couplingOptimize2EnableG;
        // 耦合优化2时段功能使能
        public bool CouplingOptimize2EnableG
        {
            get
            {
                return _couplingOptimize2EnableG;
            }
            set
            {
                SetProperty(ref _couplingOptimize2EnableG, value, "CouplingOptimize2EnableG",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2Enable, RGBType.G, value ? 1 : 0));
            }
        }
        private bool _couplingOptimize2EnableB;
        // 耦合优化2时段功能使能
        public bool CouplingOptimize2EnableB
        {
            get
            {
                return _couplingOptimize2EnableB;
            }
            set
            {
                SetProperty(ref _couplingOptimize2EnableB, value, "CouplingOptimize2EnableB",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2Enable, RGBType.B, value ? 1 : 0));
            }
        }

        /// <summary>
        /// Time setting for CouplingOptimize2, written per channel without conversion. It is read
        /// back together with the value and the enable flag in switch case 25.
        /// </summary>
        private int _couplingOptimize2TimeR;
        // 耦合优化2时段设置
        public int CouplingOptimize2TimeR
        {
            get
            {
                return _couplingOptimize2TimeR;
            }
            set
            {
                SetProperty(ref _couplingOptimize2TimeR, value, "CouplingOptimize2TimeR",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2Time, RGBType.R, value));
            }
        }
        private int _couplingOptimize2TimeG;
        // 耦合优化2时段设置
        public int CouplingOptimize2TimeG
        {
            get
            {
                return _couplingOptimize2TimeG;
            }
            set
            {
                SetProperty(ref _couplingOptimize2TimeG, value, "CouplingOptimize2TimeG",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2Time, RGBType.G, value));
            }
        }
        private int _couplingOptimize2TimeB;
        // 耦合优化2时段设置
        public int CouplingOptimize2TimeB
        {
            get
            {
                return _couplingOptimize2TimeB;
            }
            set
            {
                SetProperty(ref _couplingOptimize2TimeB, value, "CouplingOptimize2TimeB",
                    () => this.SaveReg(RegisterMapper.CouplingOptimize2Time, RGBType.B, value));
            }
        }
        #endregion

        #region VDS开关膝点
        /// <summary>
        /// Drop-down items whose Key is the raw value written to the VdsKneePoint field.
        /// DispalyName holds only the label text.
        /// </summary>
        private ObservableCollection<KeyAndValue> _vdsKneePointItemSource;
        public ObservableCollection<KeyAndValue> VdsKneePointItemSource
        {
            get { return _vdsKneePointItemSource; }
            set { SetProperty(ref _vdsKneePointItemSource, value, "VdsKneePointItemSource"); }
        }

        /// <summary>
        /// The initial value 2 selects Key 2 of InitVdsKneePointItemSource until switch case 20
        /// (register Index 21) replaces it with the register contents.
        /// </summary>
        private int _vdsKneePointR = 2; // 默认0.35V
        // VDS开关膝点
        public int VdsKneePointR
        {
            get
            {
                return _vdsKneePointR;
            }
            set
            {
                SetProperty(ref _vdsKneePointR, value, "VdsKneePointR",
                    () => this.SaveReg(RegisterMapper.VdsKneePoint, RGBType.R, value));
            }
        }
        private int _vdsKneePointG = 2; // 默认0.35V
        // VDS开关膝点
        public int VdsKneePointG
        {
            get
            {
                return _vdsKneePointG;
            }
            set
            {
                SetProperty(ref _vdsKneePointG, value, "VdsKneePointG",
                    () => this.SaveReg(RegisterMapper.VdsKneePoint, RGBType.G, value));
            }
        }
        private int _vdsKneePointB = 2; // 默认0.35V
        // VDS开关膝点
        public int VdsKneePointB
        {
            get
            {
                return _vdsKneePointB;
            }
            set
            {
                SetProperty(ref _vdsKneePointB, value, "VdsKneePointB",
                    () => this.SaveReg(RegisterMapper.VdsKneePoint, RGBType.B, value));
            }
        }
        #endregion

        #region 跨板优化
        /// <summary>
        /// Holds a 10-bit value split over two register fields: bits 8–9 go to
        /// CrossBoardOptimizationHigh and bits 0–7 go to CrossBoardOptimizationLow. Loading
        /// reverses this through UpdateCrossBoardHigh and UpdateCrossBoardLow.
        /// </summary>
        private int _crossBoardOptimizationR;
        // 跨板优化
        public int CrossBoardOptimizationR
        {
            get
            {
                return _crossBoardOptimizationR;
            }
            set
            {
                SetProperty(ref _crossBoardOptimizationR, value, "CrossBoardOptimizationR",
                    () => {
                        // Example: 677 (0x2A5) writes 2 to the high field and 165 (0xA5) to the
                        // low field. Bits above bit 9 are dropped by the 0x3 mask, so 1024 writes
                        // 0 to both fields while the property keeps 1024.
                        this.SaveReg(RegisterMapper.CrossBoardOptimizationHigh, RGBType.R, (value >> 8) & 0x3);
                        this.SaveReg(RegisterMapper.CrossBoardOptimizationLow, RGBType.R, value & 0xff);
                    });
            }
        }
        private int _crossBoardOptimizationG;
        // 跨板优化
        public int CrossBoardOptimizationG
        {
            get
            {
                return _crossBoardOptimizationG;
            }
            set
            {
                SetProperty(ref _crossBoardOptimizationG, value, "CrossBoardOptimizationG",
                    () => {
                        this.SaveReg(RegisterMapper.CrossBoardOptimizationHigh, RGBType.G, (value >> 8) & 0x3);
                        this.SaveReg(RegisterMapper.CrossBoardOptimizationLow, RGBType.G, value & 0xff);
                    });
            }
        }
        private int _crossBoardOptimizationB;
        // 跨板优化
        public int CrossBoardOptimizationB
        {
            get
            {
                return _crossBoardOptimizationB;
            }
            set
            {
                SetProperty(ref _crossBoardOptimizationB, value, "CrossBoardOptimizationB",
                    () => {
                        this.SaveReg(RegisterMapper.CrossBoardOptimizationHigh, RGBType.B, (value >> 8) & 0x3);
                        this.SaveReg(RegisterMapper.CrossBoardOptimizationLow, RGBType.B, value & 0xff);
                    });
            }
        }
        #endregion

        #region 消除开路
        /// <summary>
        /// After writing its own channel, each setter calls SyncParamToOtherFrequency with a lambda
        /// that assigns the same value to another instance of this view model. Loaded in switch
        /// case 18.
        /// </summary>
        private int _eliminateOpenCircuitLevelR;
        // 消除开路级数
        public int EliminateOpenCircuitLevelR
        {
            get
            {
                return _eliminateOpenCircuitLevelR;
            }
            set
            {
                SetProperty(ref _eliminateOpenCircuitLevelR, value, "EliminateOpenCircuitLevelR",
                    () => {
                        this.SaveReg(RegisterMapper.EliminateOpenCircuitLevel, RGBType.R, value);
                        SyncParamToOtherFrequency<UC_SM16380SK_ExtendViewModel>(vm => vm.EliminateOpenCircuitLevelR = value);
                    });
            }
        }
        private int _eliminateOpenCircuitLevelG;
        // 消除开路级数
        public int EliminateOpenCircuitLevelG
        {
            get
            {
                return _eliminateOpenCircuitLevelG;
            }
            set
            {
                SetProperty(ref _eliminateOpenCircuitLevelG, value, "EliminateOpenCircuitLevelG",
                    () => {
                        this.SaveReg(RegisterMapper.EliminateOpenCircuitLevel, RGBType.G, value);
                        SyncParamToOtherFrequency<UC_SM16380SK_ExtendViewModel>(vm => vm.EliminateOpenCircuitLevelG = value);
                    });
            }
        }
        private int _eliminateOpenCircuitLevelB;
        // 消除开路级数
        public int EliminateOpenCircuitLevelB
        {
            get
            {
                return _eliminateOpenCircuitLevelB;
            }
            set
            {
                SetProperty(ref _eliminateOpenCircuitLevelB, value, "EliminateOpenCircuitLevelB",
                    () => {
                        this.SaveReg(RegisterMapper.EliminateOpenCircuitLevel, RGBType.B, value);
                        SyncParamToOtherFrequency<UC_SM16380SK_ExtendViewModel>(vm => vm.EliminateOpenCircuitLevelB = value);
                    });
            }
        }
        #endregion

        #region 电流检测
        /// <summary>
        /// Stores the UI level 1–4, not the register value. The initial 2 corresponds to register
        /// value 15 through MapCurrentDetectLevelToReg.
        /// </summary>
        private int _currentDetectLevel = 2; // 默认级数2
        // 电流检测级数设置
        // UI档位: 1=弱(一分钟扫描前更新等级), 2=默认, 3=强, 4=最强
        public int CurrentDetectLevel
        {
            get
            {
                return _currentDetectLevel;
            }
            set
            {
                // The register receives the mapped value, for example level 3 writes 7 with
                // RGBType.P. Other instances receive the UI level itself, so each one repeats the
                // mapping.
                SetProperty(ref _currentDetectLevel, value, "CurrentDetectLevel",
                    () => {
                        // UI档位映射: 1=弱->31, 2=默认->15, 3=强->7, 4=最强->3
                        int regValue = MapCurrentDetectLevelToReg(value);
                        this.SaveReg(RegisterMapper.CurrentDetectLevel, RGBType.P, regValue);
                        SyncParamToOtherFrequency<UC_SM16380SK_ExtendViewModel>(vm => vm.CurrentDetectLevel = value);
                    });
            }
        }
        #endregion

        #region 匹配电阻
        /// <summary>
        /// Two entries: Key 0 (automatic) and Key 1 (manual). The Key is what ApplyRextMatchMode
        /// writes to RextMatchMode.
        /// </summary>
        private ObservableCollection<KeyAndValue> _rextMatchModeItemSource;
        public ObservableCollection<KeyAndValue> RextMatchModeItemSource
        {
            get { return _rextMatchModeItemSource; }
            set { SetProperty(ref _rextMatchModeItemSource, value, "RextMatchModeItemSource"); }
        }

        /// <summary>
        /// Gear values read from the RextMatchGear field in switch case 20. They have no public
        /// property and are used only when a manual-mode range code is computed.
        /// </summary>
        private int _rextMatchGearR;
        private int _rextMatchGearG;
        private int _rextMatchGearB;

        /// <summary>
        /// Selected mode item per channel. InitRextMatchModeItemSource sets it to the Key 0 item
        /// when it is null. Switch case 28 assigns it directly, bypassing the setter.
        /// </summary>
        private KeyAndValue _rextMatchModeR;
        public KeyAndValue RextMatchModeR
        {
            get { return _rextMatchModeR; }
            set
            {
                // Null is ignored, and nothing else happens when SetProperty reports no change.
                // Otherwise the matching enabled flag is refreshed and the mode is applied with
                // the stored gear and resistance, which in manual mode also recomputes the range
                // code.
                if (value == null || !SetProperty(ref _rextMatchModeR, value, "RextMatchModeR"))
                    return;

                RaisePropertyChanged("IsRextValueREnabled");
                ApplyRextMatchMode(RGBType.R, value.Key, _rextMatchGearR, _rextValueR);
            }
        }

        private KeyAndValue _rextMatchModeG;
        public KeyAndValue RextMatchModeG
        {
            get { return _rextMatchModeG; }
            set
            {
                if (value == null || !SetProperty(ref _rextMatchModeG, value, "RextMatchModeG"))
                    return;

                RaisePropertyChanged("IsRextValueGEnabled");
                ApplyRextMatchMode(RGBType.G, value.Key, _rextMatchGearG, _rextValueG);
            }
        }

        private KeyAndValue _rextMatchModeB;
        public KeyAndValue RextMatchModeB
        {
            get { return _rextMatchModeB; }
            set
            {
                if (value == null || !SetProperty(ref _rextMatchModeB, value, "RextMatchModeB"))
                    return;

                RaisePropertyChanged("IsRextValueBEnabled");
                ApplyRextMatchMode(RGBType.B, value.Key, _rextMatchGearB, _rextValueB);
            }
        }

        /// <summary>
        /// True only in manual mode (Key 1). A null selection counts as Key 0, so the value box
        /// stays disabled.
        /// </summary>
        public bool IsRextValueREnabled { get { return GetRextMatchModeKey(_rextMatchModeR) == 1; } }
        public bool IsRextValueGEnabled { get { return GetRextMatchModeKey(_rextMatchModeG) == 1; } }
        public bool IsRextValueBEnabled { get { return GetRextMatchModeKey(_rextMatchModeB) == 1; } }

        /// <summary>
        /// Resistance per channel, 10.0 until switch cases 4–6 read it. Each colour has its own
        /// register field (RextValueR, RextValueG or RextValueB), written with RGBType.P after
        /// conversion by RextHelper.ToRegValue.
        /// </summary>
        private decimal _rextValueR = 10.0m;
        public decimal RextValueR
        {
            get { return _rextValueR; }
            set
            {
                SetProperty(ref _rextValueR, value, "RextValueR",
                    () => {
                        this.SaveReg(RegisterMapper.RextValueR, RGBType.P, RextHelper.ToRegValue(value));
                        // In automatic mode only the resistance field changes. In manual mode the
                        // range code is recomputed from the stored gear and the new resistance.
                        if (GetRextMatchModeKey(_rextMatchModeR) == 1)
                        {
                            UpdateRextRangeCode(RGBType.R, _rextMatchGearR, value);
                        }
                    });
            }
        }

        private decimal _rextValueG = 10.0m;
        public decimal RextValueG
        {
            get { return _rextValueG; }
            set
            {
                SetProperty(ref _rextValueG, value, "RextValueG",
                    () => {
                        this.SaveReg(RegisterMapper.RextValueG, RGBType.P, RextHelper.ToRegValue(value));
                        if (GetRextMatchModeKey(_rextMatchModeG) == 1)
                        {
                            UpdateRextRangeCode(RGBType.G, _rextMatchGearG, value);
                        }
                    });
            }
        }

        private decimal _rextValueB = 10.0m;
        public decimal RextValueB
        {
            get { return _rextValueB; }
            set
            {
                SetProperty(ref _rextValueB, value, "RextValueB",
                    () => {
                        this.SaveReg(RegisterMapper.RextValueB, RGBType.P, RextHelper.ToRegValue(value));
                        if (GetRextMatchModeKey(_rextMatchModeB) == 1)
                        {
                            UpdateRextRangeCode(RGBType.B, _rextMatchGearB, value);
                        }
                    });
            }
        }
        #endregion

        #region 当前增益（校模组）
        /// <summary>
        /// Step table built once in the constructor by CreateDefineCurrentGainStepInfo.
        /// GetGainStepInfo returns this same field.
        /// </summary>
        private CurrentGainStepInfo _currentGainStepInfo;
        // 当前增益步点映射实体类
        public CurrentGainStepInfo GainStepInfo
        {
            get { return _currentGainStepInfo; }
            set
            {
                SetProperty(ref _currentGainStepInfo, value, "GainStepInfo");
            }
        }

        private ushort _currentGainR;
        // 当前增益调节
        public ushort CurrentGainR
        {
            get
            {
                return _currentGainR;
            }
            set
            {
                // After writing its own channel with SaveReg, the setter copies the value to the
                // other two channels when SynAdjustEnable is on. Each of those setters repeats the
                // check, and the chain ends once all three values are equal.
                SetProperty(ref _currentGainR, value, "CurrentGainR",
                    () => this.SaveReg(RegisterMapper.CurrentGain, RGBType.R, value));

                // 同步开启的情况下，修改某个数值，其他数值也随之变化
                if (SynAdjustEnable && (CurrentGainG != value || CurrentGainB != value))
                {
                    if (CurrentGainG != value) CurrentGainG = value;
                    if (CurrentGainB != value) CurrentGainB = value;
                }
            }
        }

        private ushort _currentGainG;
        // 当前增益调节
        public ushort CurrentGainG
        {
            get
            {
                return _currentGainG;
            }
            set
            {
                SetProperty(ref _currentGainG, value, "CurrentGainG",
                    () => this.SaveReg(RegisterMapper.CurrentGain, RGBType.G, value));

                // 同步开启的情况下，修改某个数值，其他数值也随之变化
                if (SynAdjustEnable && (CurrentGainR != value || CurrentGainB != value))
                {
                    // Trace with sync on, R=10 and B=10: setting G=20 sets R=20, whose setter sees
                    // B≠20 and sets B=20. B's setter then finds R and G equal to 20 and stops, so
                    // all three end at 20.
                    CurrentGainR = value;
                    CurrentGainB = value;
                }
            }
        }

        private ushort _currentGainB;
        // 当前增益调节
        public ushort CurrentGainB
        {
            get
            {
                return _currentGainB;
            }
            set
            {
                SetProperty(ref _currentGainB, value, "CurrentGainB",
                    () => this.SaveReg(RegisterMapper.CurrentGain, RGBType.B, value));

                // 同步开启的情况下，修改某个数值，其他数值也随之变化
                if (SynAdjustEnable && (CurrentGainR != value || CurrentGainG != value))
                {
                    CurrentGainR = value;
                    CurrentGainG = value;
                }
            }
        }

        /// <summary>
        /// Written as 1/0 with RGBType.P and read back in switch case 1 (register Index 2). Because
        /// that register usually comes before the gain register in a refresh, sync is already set
        /// when the gains load.
        /// </summary>
        private bool _synAdjustEnable;
        // 是否启用联调
        public bool SynAdjustEnable
        {
            get
            {
                return _synAdjustEnable;
            }
            set
            {
                SetProperty(ref _synAdjustEnable, value, "SynAdjustEnable",
                    () => SaveReg(RegisterMapper.SynAdjustEnable, RGBType.P, value ? 1 : 0));
            }
        }
        #endregion

        #region 坏点去除
        /// <summary>
        /// Written to all channels with RGBType.RGB, but read back in switch case 18 from the R
        /// channel only. Every change is also pushed to another instance through
        /// SyncParamToOtherFrequency.
        /// </summary>
        private bool _enableRemoveBadPoint;
        /// <summary>
        /// 开启坏点去除标志
        /// 开启坏点去除之前需要先配置该模组索引和坏点去除位置
        /// </summary>
        public bool EnableRemoveBadPoint
        {
            get
            {
                return _enableRemoveBadPoint;
            }
            set
            {
                SetProperty(ref _enableRemoveBadPoint, value, "EnableRemoveBadPoint",
                    () => {
                        this.SaveReg(RegisterMapper.EnableRemoveBadPoint, RGBType.RGB, value ? 1 : 0);
                        // 对其他所有频率组应用
                        SyncParamToOtherFrequency<UC_SM16380SK_ExtendViewModel>(vm => vm.EnableRemoveBadPoint = value);
                    });
            }
        }

        /// <summary>
        /// Created once on first access and reused afterwards. Running it calls
        /// PrepareRemoveBadPoint on the UI thread that invokes the command.
        /// </summary>
        private RelayCommand _enableRemoveBadPointCmd;
        public RelayCommand EnableRemoveBadPointCmd
        {
            get
            {
                if (_enableRemoveBadPointCmd == null)
                {
                    _enableRemoveBadPointCmd = new RelayCommand(PrepareRemoveBadPoint);
                }
                return _enableRemoveBadPointCmd;
            }
        }

        private RelayCommand _removeBadPointCmd;
        public RelayCommand RemoveBadPointCmd
        {
            get
            {
                if (_removeBadPointCmd == null)
                {
                    // Each run builds a new GetBadPointHelper and passes it the package from
                    // PackageBuilder.GetBadPoint() with a null second argument.
                    _removeBadPointCmd = new RelayCommand(() => {
                        Nova.SelnoTor.Plugins.ChipCommon.Helper.GetBadPointHelper helper = new Nova.SelnoTor.Plugins.ChipCommon.Helper.GetBadPointHelper();
                        helper.OnButtonSetConfig(PackageBuilder.GetBadPoint(), null);
                    });
                }
                return _removeBadPointCmd;
            }
        }

        /// <summary>
        /// 准备坏点去除：写模组索引(deviceId) + 配置坏点坐标
        /// deviceId计算: GREEN_PHY_START + reg_num * 0x2000 + reg_addr * 8
        /// 对于全局坏点去除，需要对每个寄存器组(模组)都写一次deviceId
        /// </summary>
        private void PrepareRemoveBadPoint()
        {
            // The method needs a scan-board accessor and a receiver card with a chip list. If any
            // is missing it returns silently, without logging.
            if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor == null || CommonConstValue.Instance.ReceiverCardInstance == null
                || CommonConstValue.Instance.ReceiverCardInstance.ChipList == null)
                return;

            var card = CommonConstValue.Instance.ReceiverCardInstance;
            // A negative or too-large selected index is logged and ends the method before any
            // packet is sent.
            if (card.SelectChipModelIndex < 0 || card.SelectChipModelIndex >= card.ChipList.Count)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_SM16380SK_ExtendViewModel.PrepareRemoveBadPoint"
                    ,
                    Content = "SelectChipModelIndex out of range"
                });
                return;
            }

            // Only chips of this capability type pass the cast. Any other chip object, or one
            // without register groups, is logged and ends the method.
            ChipAbstract<Chip_SM16380SK_Capability> chip = card.ChipList[card.SelectChipModelIndex] as ChipAbstract<Chip_SM16380SK_Capability>;
            if (chip == null || chip.Register == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_SM16380SK_ExtendViewModel.PrepareRemoveBadPoint"
                    ,
                    Content = "ChipAbstract or Register is null"
                });
                return;
            }

            // The chip's own register groups drive step 1. Step 2 uses this view model's
            // RegisterList instead, so the two lists can differ.
            List<RegisterModel> allRegs = chip.Register;

            // Step 1: 对每个模组发送deviceId (index relative to GREEN_PHY_START)
            const uint GREEN_PHY_START = 0x37000400;
            const uint REG_NUM_OFFSET = 0x2000;
            const uint REG_ADDR_OFFSET = 8;

            // One packet is sent per register group, in list order. The first failed send is
            // logged and returns, so later groups and steps 2 and 3 are not sent.
            for (int i = 0; i < allRegs.Count; i++)
            {
                int regAddr = RegisterMapper.EnableRemoveBadPoint.Address;
                // For group i, only the bytes of the register group that holds
                // EnableRemoveBadPoint are sent, taken from that group's register data.
                byte[] deviceIdBuf = ChipRegisterHelper.GetOneGroupBytes(regAddr, allRegs[i].Registers);
                // The int and uint operands promote to long, so the sum is computed in 64 bits and
                // then truncated by the uint cast. Example with i = 2 and regAddr = 18: 0x37000400
                // + 2×0x2000 + 18×8 = 0x37000400 + 0x4000 + 0x90 = 0x37004490.
                uint deviceId = (uint)(GREEN_PHY_START + i * REG_NUM_OFFSET + regAddr * REG_ADDR_OFFSET);

                var request = new PackageRequestV3
                {
                    ScanboardAddr = deviceId,
                    DataThree = deviceIdBuf
                };

                // Each group is addressed through ScanboardAddr and carries its bytes in
                // DataThree. The remaining arguments are fixed for every group.
                PackageResult pkgResult = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(
                    request, true, null, false, 30000, false, true);
                if (pkgResult != PackageResult.Success)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "UC_SM16380SK_ExtendViewModel.PrepareRemoveBadPoint"
                        ,
                        Content = "SendData fail: " + pkgResult.ToString()
                    });
                    return;
                }
            }

            // Step 2: 发送坏点坐标配置(IC_REG)
            byte[] regBuf = ChipRegisterHelper.GetOneGroupBytes(RegisterMapper.EnableRemoveBadPoint.Address, RegisterList);
            // The address is the register address times 8, the same scaling as regAddr *
            // REG_ADDR_OFFSET in step 1. A failure here is logged and skips step 3.
            PackageResult result = ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendChipRegisterData(
                regBuf, (uint)(RegisterMapper.EnableRemoveBadPoint.Address * 8));
            if (result != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_SM16380SK_ExtendViewModel.PrepareRemoveBadPoint"
                    ,
                    Content = "SendChipRegisterData fail"
                });
                return;
            }

            // Step 3: 发送FailEliminationEn
            result = ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendFailEliminationEn(
                new byte[] { EnableRemoveBadPoint ? (byte)0x55 : (byte)0x54 });
            // The single byte sent is 0x55 when EnableRemoveBadPoint is true and 0x54 otherwise. A
            // failure is only logged, and nothing is rolled back.
            if (result != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_SM16380SK_ExtendViewModel.PrepareRemoveBadPoint"
                    ,
                    Content = "SendFailEliminationEn fail"
                });
            }
        }
        #endregion

        #region 恢复值
        private RelayCommand _resetDefaultRegisterCmd;
        public RelayCommand ResetDefaultRegisterCmd
        {
            get
            {
                if (_resetDefaultRegisterCmd == null)
                {
                    // The lambda reads RegisterList when the command runs, not when it is created.
                    // It therefore acts on whatever list SetAllRegisterToNormalMode last stored,
                    // and after ClearReferences it only logs.
                    _resetDefaultRegisterCmd = new RelayCommand(() => ResetDefaultRegister(RegisterList));
                }
                return _resetDefaultRegisterCmd;
            }
        }

        /// <summary>
        /// SM16380SK芯片默认的寄存器值
        /// </summary>
        /// <param name="registers"></param>
        public void ResetDefaultRegister(List<Register> registers)
        {
            // A null or empty list is logged and left unchanged, and no message box appears.
            if (registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_SM16380SK_ExtendViewModel.ResetDefaultRegister"
                    ,
                    Content = "RegisterList is null or empty"
                });
                return;
            }

            // 收集不受频率缩放影响的特殊寄存器
            var generalSpecialMappings = new RegisterAddressModel[]
            {
                RegisterMapper.ScanCount,
                RegisterMapper.GclkNumLines,
                RegisterMapper.LineGclkRange,
                RegisterMapper.FreqDivFactorP,
                RegisterMapper.DclkDuty,
                RegisterMapper.LowGrayHighRef,
                RegisterMapper.RefLowGrayHighRef,
                RegisterMapper.RefreshNum
            };

            var recvCard = CommonConstValue.Instance.ReceiverCardInstance;
            // Default values are chosen by the DriverChipType of the first module only. Any
            // missing link in the chain from card to that module logs and returns before any
            // register changes.
            if (recvCard == null || recvCard.ConstData == null ||
                recvCard.ConstData.CabinetConstructionInfo == null ||
                recvCard.ConstData.CabinetConstructionInfo.ModuleInfos == null ||
                recvCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0 ||
                recvCard.ConstData.CabinetConstructionInfo.ModuleInfos[0] == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_SM16380SK_ExtendViewModel.ResetDefaultRegister"
                    ,
                    Content = "ReceiverCard or ModuleInfos is null/empty"
                });
                return;
            }

            int driverChipType = recvCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            // The parsed chip type selects a receiver card from FourthChipLoader. That card's
            // ChipRegisterGroups serve as the default values.
            ReceiverCard defaultCard = FourthChipLoader.GetFourthGenerationReceiverCard(
                ModuleChipTypeHelpher.Parse(driverChipType));

            if (defaultCard == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "UC_SM16380SK_ExtendViewModel.ResetDefaultRegister"
                    ,
                    Content = "Default receiver card is null"
                });
                return;
            }

            // 先记录特殊寄存器的当前值
            var specialDefVals = generalSpecialMappings.Select(item => {
                // These values are read before the defaults overwrite the groups, which is what
                // lets them survive the reset. DclkDuty is read and written with RGBType.P. The
                // others are read from their R channel and written back with RGBType.RGB.
                RGBType rgbType = (item == RegisterMapper.DclkDuty) ? RGBType.P : RGBType.RGB;
                RGBType rgbForRead = (rgbType == RGBType.P) ? RGBType.P : RGBType.R;
                int regVal = RegisterAddressHelper.GetRegisterValue(registers, item, rgbForRead);
                return new { Register = item, RGBType = rgbType, Value = regVal };
            }).ToArray();

            // 加载驱动卡默认寄存器值
            RegValue.RegValueGroup[] defaultGroups = defaultCard.ConstData.ChipRegisterGroups;
            // Only the shorter length is copied. Example: 30 default groups against 32 registers
            // leaves groups 30 and 31 as they were. Extra default groups are ignored.
            int count = Math.Min(defaultGroups.Length, registers.Count);

            for (int i = 0; i < count; i++)
            {
                // Copies exactly four fields per group. The default's VRed goes into V.
                registers[i].R = defaultGroups[i].Red;
                registers[i].G = defaultGroups[i].Green;
                registers[i].B = defaultGroups[i].Blue;
                registers[i].V = defaultGroups[i].VRed;
            }

            // 还原特殊寄存器值
            foreach (var val in specialDefVals)
            {
                // Puts the saved values back over the defaults. The value is cast to uint, so a
                // negative reading would wrap to a large number.
                RegisterAddressHelper.SaveRegisterValue(registers, val.Register, val.RGBType, (uint)val.Value);
            }

            // 通知UI更新
            foreach (var reg in registers)
            {
                // Each refresh assigns properties through their setters. Those setters write back
                // via SaveReg, and some also sync other instances.
                SetUCPropertyValue(reg);
            }

            // Reached only when every earlier step succeeded. The early returns above log, but
            // show no message.
            NovaMessageBox.Show(ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"), NovaMessageBoxImage.Information);
        }
        #endregion

        #endregion

        #region 方法（不存储任何变量，UC的Datacontext时调用一次）

        public UC_SM16380SK_ExtendViewModel()
        {
            // An empty list, rather than null, lets SetUCPropertyValue pass its null check before
            // SetAllRegisterToNormalMode supplies the real list.
            RegisterList = new List<Register>();

            //当前增益
            GainStepInfo = CreateDefineCurrentGainStepInfo();

            // 初始化VDS开关膝点下拉列表
            InitVdsKneePointItemSource();
            // Besides building the items, this selects the automatic item for each channel,
            // because all three selections are still null here.
            InitRextMatchModeItemSource();

            // Removing before adding keeps at most one subscription of this instance's handler on
            // the static event.
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
            ConstValue.SwitchLanguage += UpdateSwitchLanguage;
        }

        /// <summary>
        /// Assigning ListTransfer null runs its setter, which unregisters the sibling view models.
        /// With RegisterList null, later SetUCPropertyValue calls return at once.
        /// </summary>
        public void ClearReferences()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }

        private void UpdateSwitchLanguage()
        {
            // The keys are saved first because InitRextMatchModeItemSource replaces the items, and
            // the old selections no longer belong to the new collection.
            int savedR = GetRextMatchModeKey(_rextMatchModeR);
            int savedG = GetRextMatchModeKey(_rextMatchModeG);
            int savedB = GetRextMatchModeKey(_rextMatchModeB);
            InitRextMatchModeItemSource();
            // Assigning through the public setters refreshes the bindings. When SetProperty
            // reports a change, it also writes the mode and range code again.
            this.RextMatchModeR = FindRextMatchModeItem(savedR);
            this.RextMatchModeG = FindRextMatchModeItem(savedG);
            this.RextMatchModeB = FindRextMatchModeItem(savedB);
        }
        #endregion

        #region protected & private & pulic 方法

        /// <summary>
        /// 初始化VDS开关膝点下拉列表
        /// </summary>
        private void InitVdsKneePointItemSource()
        {
            // Keys 0–3 are the raw register values.
            VdsKneePointItemSource = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue { Key = 0, DispalyName = "0.25V" },
                new KeyAndValue { Key = 1, DispalyName = "0.30V" },
                new KeyAndValue { Key = 2, DispalyName = "0.35V" },
                new KeyAndValue { Key = 3, DispalyName = "0.45V" }
            };
        }

        private void InitRextMatchModeItemSource()
        {
            RextMatchModeItemSource = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue { Key = 0, DispalyName = LangStrResource.ModeBase.GetLangStrEx("自动", "Cabinet_Auto") },
                new KeyAndValue { Key = 1, DispalyName = LangStrResource.ModeBase.GetLangStrEx("手动", "Burn_Manual") }
            };

            // Only null selections are reset to the automatic item, so on later calls existing
            // selections still refer to the previous item objects.
            if (_rextMatchModeR == null)
            {
                _rextMatchModeR = FindRextMatchModeItem(0);
            }
            if (_rextMatchModeG == null)
            {
                _rextMatchModeG = FindRextMatchModeItem(0);
            }
            if (_rextMatchModeB == null)
            {
                _rextMatchModeB = FindRextMatchModeItem(0);
            }
        }

        private static int GetRextMatchModeKey(KeyAndValue item)
        {
            // A missing selection is treated as Key 0, the automatic mode.
            return item != null ? item.Key : 0;
        }

        private KeyAndValue FindRextMatchModeItem(int key)
        {
            if (RextMatchModeItemSource == null)
                return null;
            // Falls back to the first item when no Key matches. Example: key 3 returns the Key 0
            // (automatic) item, and an empty or missing collection returns null.
            return RextMatchModeItemSource.FirstOrDefault(x => x.Key == key) ?? RextMatchModeItemSource.FirstOrDefault();
        }

        #region 扩展功能对应的注册寄存器

        /// <summary>
        /// 根据Register中的值更新界面以及其它属性
        /// </summary>
        public void UpdateDataFromRecvcard()
        {
        }

        /// <summary>
        /// 根据寄存器绑定属性
        /// 记得判空，判断所需寄存器是否存在
        /// </summary>
        /// <param name="register"></param>
        public void SetUCPropertyValue(Register register)
        {
            // The switch uses the zero-based Index - 1, so Index 1 maps to case 0 and an Index
            // below 1 is rejected.
            if (register == null || register.Index < 1) return;

            // 寄存器列表
            if (this.RegisterList == null) return;

            // A one-element list limits each lookup to this register. A field stored in another
            // register is not found here.
            var list = new List<Register> { register };
            // Indexes not listed fall through with no effect.
            switch (register.Index - 1)
            {
                case 4:
                    // The backing field is set directly so that no SaveReg or range-code update
                    // runs. Mode application in case 28 picks the new value up.
                    _rextValueR = RextHelper.FromRegValue(RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextValueR, RGBType.P));
                    RaisePropertyChanged("RextValueR");
                break;

                case 5:
                    // These assignments go through the setters, so each loaded value is also
                    // written back via SaveReg.
                    CouplingOptimizeR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize, RGBType.R);
                    CouplingOptimizeG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize, RGBType.G);
                    CouplingOptimizeB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize, RGBType.B);
                    _rextValueG = RextHelper.FromRegValue(RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextValueG, RGBType.P));
                    RaisePropertyChanged("RextValueG");
                    break;

                case 6:
                    _rextValueB = RextHelper.FromRegValue(RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextValueB, RGBType.P));
                    RaisePropertyChanged("RextValueB");
                    break;

                case 1:
                    // Only the value 1 enables sync. Any other value, including 2, disables it.
                    SynAdjustEnable = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.SynAdjustEnable, RGBType.P) == 1;
                    break;

                case 9:
                    LowGrayBlanceR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayBlance, RGBType.R);
                    LowGrayBlanceG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayBlance, RGBType.G);
                    LowGrayBlanceB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayBlance, RGBType.B);
                    // Only the bits above the low 8 are replaced. The low byte already held from
                    // case 10 is kept, so either register can arrive first.
                    UpdateCrossBoardHigh(
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CrossBoardOptimizationHigh, RGBType.R),
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CrossBoardOptimizationHigh, RGBType.G),
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CrossBoardOptimizationHigh, RGBType.B));
                    break;

                case 10:
                    // Replaces only the low byte and keeps the high bits set by case 9.
                    UpdateCrossBoardLow(
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CrossBoardOptimizationLow, RGBType.R),
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CrossBoardOptimizationLow, RGBType.G),
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CrossBoardOptimizationLow, RGBType.B));
                    break;

                case 13:
                    LowGrayHorizontalStripeR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayHorizontalStripe, RGBType.R);
                    LowGrayHorizontalStripeG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayHorizontalStripe, RGBType.G);
                    LowGrayHorizontalStripeB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayHorizontalStripe, RGBType.B);
                    PortResponseAdjustmentR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.PortResponseAdjustment, RGBType.R);
                    PortResponseAdjustmentG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.PortResponseAdjustment, RGBType.G);
                    PortResponseAdjustmentB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.PortResponseAdjustment, RGBType.B);
                    break;

                case 18:
                    LowGrayCompensation1R = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayCompensation1, RGBType.R);
                    LowGrayCompensation1G = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayCompensation1, RGBType.G);
                    LowGrayCompensation1B = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayCompensation1, RGBType.B);
                    EliminateOpenCircuitLevelR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.EliminateOpenCircuitLevel, RGBType.R);
                    EliminateOpenCircuitLevelG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.EliminateOpenCircuitLevel, RGBType.G);
                    EliminateOpenCircuitLevelB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.EliminateOpenCircuitLevel, RGBType.B);
                    // Read from the R channel, although the setter writes to all channels.
                    EnableRemoveBadPoint = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.EnableRemoveBadPoint, RGBType.R) == 1;
                    break;

                case 19:
                    LowGrayCompensation2R = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayCompensation2, RGBType.R);
                    LowGrayCompensation2G = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayCompensation2, RGBType.G);
                    LowGrayCompensation2B = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.LowGrayCompensation2, RGBType.B);
                    break;

                case 20:
                    // Cast to ushort. With sync on, each assignment drags the other channels
                    // along, so the B register value ends up in all three. Example: R=10, G=20,
                    // B=30 loads as 30, 30, 30.
                    CurrentGainR = (ushort)RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CurrentGain, RGBType.R);
                    CurrentGainG = (ushort)RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CurrentGain, RGBType.G);
                    CurrentGainB = (ushort)RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CurrentGain, RGBType.B);
                    VdsKneePointR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.VdsKneePoint, RGBType.R);
                    VdsKneePointG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.VdsKneePoint, RGBType.G);
                    VdsKneePointB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.VdsKneePoint, RGBType.B);
                    // The gears are stored without raising notifications. Case 28 uses them, so
                    // register Index 21 has to be refreshed before Index 29 for the current gear
                    // to apply.
                    _rextMatchGearR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextMatchGear, RGBType.R);
                    _rextMatchGearG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextMatchGear, RGBType.G);
                    _rextMatchGearB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextMatchGear, RGBType.B);
                    break;

                case 22:
                    EliminateCharactersGhostLevelR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.EliminateCharactersGhostLevel, RGBType.R);
                    EliminateCharactersGhostLevelG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.EliminateCharactersGhostLevel, RGBType.G);
                    EliminateCharactersGhostLevelB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.EliminateCharactersGhostLevel, RGBType.B);
                    // The register value is converted back to a UI level. Values outside 31, 15, 7
                    // and 3 show as level 2.
                    CurrentDetectLevel = MapCurrentDetectRegToLevel(RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CurrentDetectLevel, RGBType.P));
                    break;

                case 23:
                    ShadowEliminationLevelR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.ShadowEliminationLevel, RGBType.R);
                    ShadowEliminationLevelG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.ShadowEliminationLevel, RGBType.G);
                    ShadowEliminationLevelB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.ShadowEliminationLevel, RGBType.B);
                    break;

                case 24:
                    FirstLineDarkCompensationGradeR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.FirstLineDarkCompensationGrade, RGBType.R);
                    FirstLineDarkCompensationGradeG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.FirstLineDarkCompensationGrade, RGBType.G);
                    FirstLineDarkCompensationGradeB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.FirstLineDarkCompensationGrade, RGBType.B);
                    break;

                case 25:
                    CouplingOptimize2R = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2, RGBType.R);
                    CouplingOptimize2G = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2, RGBType.G);
                    CouplingOptimize2B = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2, RGBType.B);
                    CouplingOptimize2EnableR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2Enable, RGBType.R) == 1;
                    CouplingOptimize2EnableG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2Enable, RGBType.G) == 1;
                    CouplingOptimize2EnableB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2Enable, RGBType.B) == 1;
                    CouplingOptimize2TimeR = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2Time, RGBType.R);
                    CouplingOptimize2TimeG = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2Time, RGBType.G);
                    CouplingOptimize2TimeB = RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.CouplingOptimize2Time, RGBType.B);
                    break;

                case 28:
                    // Assigned directly to skip the setters, which would apply each channel
                    // separately. A register mode outside 0 and 1 falls back to the automatic
                    // item.
                    _rextMatchModeR = FindRextMatchModeItem(
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextMatchMode, RGBType.R));
                    _rextMatchModeG = FindRextMatchModeItem(
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextMatchMode, RGBType.G));
                    _rextMatchModeB = FindRextMatchModeItem(
                        RegisterAddressHelper.GetRegisterValue(list, RegisterMapper.RextMatchMode, RGBType.B));
                    RaisePropertyChanged("RextMatchModeR");
                    RaisePropertyChanged("RextMatchModeG");
                    RaisePropertyChanged("RextMatchModeB");
                    RaisePropertyChanged("IsRextValueREnabled");
                    RaisePropertyChanged("IsRextValueGEnabled");
                    RaisePropertyChanged("IsRextValueBEnabled");
                    // Mode, range code and resistance are written for every channel. Example: a
                    // stored mode of 3 falls back to Key 0, so mode 0 and range code 0 are written
                    // back.
                    ApplyRextMatchMode(RGBType.R, GetRextMatchModeKey(_rextMatchModeR), _rextMatchGearR, _rextValueR);
                    ApplyRextMatchMode(RGBType.G, GetRextMatchModeKey(_rextMatchModeG), _rextMatchGearG, _rextValueG);
                    ApplyRextMatchMode(RGBType.B, GetRextMatchModeKey(_rextMatchModeB), _rextMatchGearB, _rextValueB);
                    break;
            }
        }

        /// <summary>
        /// 设置本芯片相关参数恢复为上一次设置的参数值
        /// 有部分参数是不更新UI的，需要特殊处理
        /// </summary>
        /// <param name="registers"></param>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            // An empty or null list leaves both RegisterList and the properties untouched.
            if (registers == null || registers.Count <= 0)
            {
                return;
            }
            // Stores the caller's list itself, so later writes and ResetDefaultRegister act on
            // that same object.
            this.RegisterList = registers;
            foreach (Register register in registers)
            {
                // Registers are processed in list order, which decides the load order that the
                // gain-sync and range-code logic above depend on.
                this.SetUCPropertyValue(register);
            }
        }

        #endregion

        #region 扩展功能不对应的注册寄存器
        #region 切换到普通寄存器
        private GainInfo _gainInfo;
        /// <summary>
        /// 设置增益值
        /// </summary>
        /// <param name="gainInfo"></param>
        public void SetGainInfo(GainInfo gainInfo)
        {
            // A null argument keeps the previously stored gain info.
            if (gainInfo == null)
            {
                return;
            }
            // The sync flag is applied before the gains. With sync on, the last assignment (BGain)
            // ends up in all three channels.
            _gainInfo = gainInfo;

            //是否联调
            SynAdjustEnable = _gainInfo.IsSynAdjust;

            //增益值
            CurrentGainR = (ushort)_gainInfo.RGain;
            CurrentGainG = (ushort)_gainInfo.GGain;
            CurrentGainB = (ushort)_gainInfo.BGain;
        }

        /// <summary>
        /// 获取增益值
        /// </summary>
        /// <returns></returns>
        public GainInfo GetGainInfo()
        {
            if (_gainInfo == null)
            {
                // Creates an object only when none was set. Otherwise the stored one is updated in
                // place and returned.
                _gainInfo = new GainInfo();
            }
            _gainInfo.IsSynAdjust = SynAdjustEnable;
            _gainInfo.RGain = CurrentGainR;
            _gainInfo.GGain = CurrentGainG;
            _gainInfo.BGain = CurrentGainB;
            return _gainInfo;
        }

        /// <summary>
        /// 获取默认增益
        /// </summary>
        /// <returns></returns>
        public DefaultGain GetDefaultGain()
        {
            // Returns a new object on every call, with 54 for each channel.
            return new DefaultGain()
            {
                RLevel = 54,
                GLevel = 54,
                BLevel = 54
            };
        }

        /// <summary>
        /// 创建SM16380SK增益步点映射 R20
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            currentGainStepInfo.TotalStep = 64;
            // 20 equals the zero-based switch case that loads CurrentGain in SetUCPropertyValue,
            // which is register Index 21.
            currentGainStepInfo.RegIndexOfGain = 20;

            // Builds 64 entries keyed 0–63, with register value i + 1 and gain (i + 1)/64.
            // Examples: key 0 gives register 1 and gain 0.015625, key 31 gives 32 and 0.5, key 63
            // gives 64 and 1.0.
            for (int i = 0; i <= 63; i++)
            {
                RegistorGainMapping r = new RegistorGainMapping();
                r.RegistorValue = i + 1;
                r.CurrentGain = (i + 1) / 64f;
                currentGainStepInfo.GainStepMapping.Add(i, r);
            }
            return currentGainStepInfo;
        }

        /// <summary>
        /// 获取当前增益步点映射实体类
        /// </summary>
        /// <returns></returns>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            return _currentGainStepInfo;
        }

        #endregion
        #endregion

        #endregion

        #region Helper方法

        /// <summary>
        /// 保存寄存器值的快捷方法
        /// </summary>
        private void SaveReg(RegisterAddressModel reg, RGBType rgbType, int value)
        {
            // Every setter reaches register data only through the UCPropertyNotify callback passed
            // here. The callback is cleared by ClearReferences.
            RegisterAddressHelper.SaveToRegister(UCPropertyNotify, reg, rgbType, value);
        }

        /// <summary>
        /// 更新跨板优化高位
        /// </summary>
        private void UpdateCrossBoardHigh(int highR, int highG, int highB)
        {
            // Replaces bits 8 and up and keeps the low byte. Example: high 2 with a current value
            // of 0x0A5 gives 0x2A5. The input is not masked, so wider values shift in unchanged.
            _crossBoardOptimizationR = (highR << 8) | (_crossBoardOptimizationR & 0xff);
            _crossBoardOptimizationG = (highG << 8) | (_crossBoardOptimizationG & 0xff);
            _crossBoardOptimizationB = (highB << 8) | (_crossBoardOptimizationB & 0xff);
            RaisePropertyChanged("CrossBoardOptimizationR");
            RaisePropertyChanged("CrossBoardOptimizationG");
            RaisePropertyChanged("CrossBoardOptimizationB");
        }

        /// <summary>
        /// 更新跨板优化低8位
        /// </summary>
        private void UpdateCrossBoardLow(int lowR, int lowG, int lowB)
        {
            // Clears the low byte and ORs in the new one. Example: current 0x2A5 with low 0x10
            // gives 0x210.
            _crossBoardOptimizationR = (_crossBoardOptimizationR & ~0xff) | (lowR & 0xff);
            _crossBoardOptimizationG = (_crossBoardOptimizationG & ~0xff) | (lowG & 0xff);
            _crossBoardOptimizationB = (_crossBoardOptimizationB & ~0xff) | (lowB & 0xff);
            RaisePropertyChanged("CrossBoardOptimizationR");
            RaisePropertyChanged("CrossBoardOptimizationG");
            RaisePropertyChanged("CrossBoardOptimizationB");
        }

        /// <summary>
        /// 将UI电流检测档位(1~4)映射到寄存器值
        /// 弱=31(1分钟扫描前更新等级), 默认=15, 强=7, 最强=3
        /// </summary>
        private static int MapCurrentDetectLevelToReg(int level)
        {
            // Any level other than 1, 3 or 4, including 0 and 5, writes 15, the same value as
            // level 2.
            switch (level)
            {
                case 1: return 31;  // 弱: 1分钟扫描前更新
                case 3: return 7;   // 强
                case 4: return 3;   // 最强
                default: return 15; // 默认(2)
            }
        }

        /// <summary>
        /// 将寄存器值映射回UI电流检测档位(1~4)
        /// </summary>
        private static int MapCurrentDetectRegToLevel(int regValue)
        {
            // Unmatched register values read as level 2. Example: 15 or 20 both give 2, so a
            // non-standard value becomes 15 on its next write.
            switch (regValue)
            {
                case 31: return 1;  // 弱
                case 7: return 3;   // 强
                case 3: return 4;   // 最强
                default: return 2;  // 默认
            }
        }

        private void ApplyRextMatchMode(RGBType rgbType, int mode, int gear, decimal rextKohm)
        {
            // The mode is written before the range code. Automatic mode writes code 0 and ignores
            // the gear and resistance passed in.
            SaveReg(RegisterMapper.RextMatchMode, rgbType, mode);
            if (mode == 0)
            {
                // 自动模式: 清零档位码
                SaveReg(RegisterMapper.RextMatchRangeCode, rgbType, 0);
            }
            else
            {
                UpdateRextRangeCode(rgbType, gear, rextKohm);
            }
        }

        private void UpdateRextRangeCode(RGBType rgbType, int gear, decimal rextKohm)
        {
            // RextHelper.CalcRangeCode turns gear and resistance into the code, which is written
            // to the same channel as the mode.
            int rangeCode = RextHelper.CalcRangeCode(gear, rextKohm);
            SaveReg(RegisterMapper.RextMatchRangeCode, rgbType, rangeCode);
        }

        #endregion
    }
}
