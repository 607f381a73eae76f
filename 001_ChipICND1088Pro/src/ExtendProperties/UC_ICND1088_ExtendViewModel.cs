/*
 * Holds the extended register settings of one LED driver chip as an MVVM Light view model, with
 * red, green and blue properties that each map to a bit range of a numbered chip register group. A
 * property setter that receives a new value stores it, passes a list of UCPropertyNotifyModel
 * (group index, color tag, start and end bit, value) to the UCPropertyNotify delegate, and raises
 * PropertyChanged. The dead-pixel detection gain setters also write their bits straight into
 * ChipRegisterGroups of the shared receiver card data. SetBadPointGainFromRegister runs an action
 * with a flag raised, which makes those gain setters update only the displayed values and skip
 * notifying, register writing and channel syncing. The combo box lists are built in the
 * constructor and rebuilt on each language switch, and the selected modes are carried across the
 * rebuild. ClearReferences detaches the language handler and the notify delegate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using Nova.SelnoTor.Plugins.ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Params;
using GalaSoft.MvvmLight.Command;
using Nova.DMLayer.Object.XxController;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using ProtocalLibComomon;

namespace Chip_ICND1088_Pro.ExtendProperties
{
    public partial class UC_ICND1088_ExtendViewModel : GalaSoft.MvvmLight.ViewModelBase, ChipCommon.Interfaces.IUCPropertyNotify,
        ChipCommon.Interfaces.IChipCurrentGain, ChipCommon.Interfaces.IChipPointDetect
    {
        public const int REG_DATALENGTH = 8;

        /// <summary>
        /// 电流等级（ICnd1088）
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _currenetLevel_ItemSourse;

        /// <summary>
        /// 功耗优化模式（ICnd1088）
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _energyMode_ItemSourse;

        /// <summary>
        /// 低灰高刷模式（ICnd1088）
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _lowGrayHighRefreshMode_ItemSourse;
        //BlankingLevel   chip    13页 bit3~0 bit3~0 bit3~0
        private byte _rBlankingLevel = 0;
        /// <summary>
        /// Blanking levels for green and blue; like red, the setters send them to bits 3..0 of
        /// group 10, a four-bit range of 0..15.
        /// </summary>
        private byte _gBlankingLevel = 0;
        private byte _bBlankingLevel = 0;

        //chip 9页 12页 bit6~5 bit6~5 bit6~5 bit11~10 bit11~10 bit11~10
        private byte _rLowGrayUniformity2;
        /// <summary>
        /// These settings are sent as two-bit values to bits 6..5 of group 5 for each color, so
        /// 0..3 is the range that fits.
        /// </summary>
        private byte _gLowGrayUniformity2;
        private byte _bLowGrayUniformity2;
        //PhotoAliasingOptimization    chip    9页 bit4 bit5 bit6  bit 14 13 12
        private bool _rPhotoAliasingOptimization                    = false;
        /// <summary>
        /// Kept as bool here but sent as 1 or 0 in bit 4 of group 5, the group that also holds the
        /// LowGrayUniformity2 bits.
        /// </summary>
        private bool _gPhotoAliasingOptimization                    = false;
        private bool _bPhotoAliasingOptimization                    = false;
        //bit9~8
        private byte _kneeVoltage;
        //EnergyMode 	chip	24   bit 2~0 bit6~4 bit7
        private byte _rEnergyMode, _gEnergyMode, _bEnergyMode;


        /// <summary>
        /// 低灰复原模式
        /// </summary>
        private byte _lowGrayHighRefreshMode;

        /// <summary>
        /// 低灰复原时间 位置bit12 R
        /// </summary>
        private int? _rLowGrayHighRefreshReg12;
        /// <summary>
        /// 低灰复原时间 位置bit16 G
        /// </summary>
        private int? _gLowGrayHighRefreshReg12;
        /// <summary>
        /// 低灰复原时间 位置bit20 B
        /// </summary>
        private int? _bLowGrayHighRefreshReg12;

        //LowGrayHighRefreshMode  chip 20 bit 8    bit9   bit10     
        /// <summary>
        /// 低灰复原时间 位置bit8 R
        /// </summary>
        private int? _rLowGrayHighRefreshBit0;

        /// <summary>
        /// 低灰复原时间 位置bit9 G
        /// </summary>
        private int? _gLowGrayHighRefreshBit0;

        /// <summary>
        /// 低灰复原时间 位置bit10 B
        /// </summary>
        private int? _bLowGrayHighRefreshBit0;

        //chip24  bit13 chip14 bit4  chip4 8~11

        /// <summary>
        /// 功耗优化模式 BIT A R
        /// </summary>
        private int? _rEnergyBitA;
        /// <summary>
        /// 功耗优化模式 BIT B R
        /// </summary>
        private int? _rEnergyBitB;
        /// <summary>
        /// 功耗优化模式 BIT C R
        /// </summary>
        private int? _rEnergyBitC;

        /// <summary>
        /// 功耗优化模式 BIT A G
        /// </summary>
        private int? _gEnergyBitA;
        /// <summary>
        /// 功耗优化模式 BIT B G
        /// </summary>
        private int? _gEnergyBitB;
        /// <summary>
        /// 功耗优化模式 BIT C G
        /// </summary>
        private int? _gEnergyBitC;

        /// <summary>
        /// 功耗优化模式 BIT A B
        /// </summary>
        private int? _bEnergyBitA;
        /// <summary>
        /// 功耗优化模式 BIT B B
        /// </summary>
        private int? _bEnergyBitB;
        /// <summary>
        /// 功耗优化模式 BIT C B
        /// </summary>
        private int? _bEnergyBitC;

        //16 15 15 13 14 12   耦合控制 9----8----7----6----5----4----3----2----1----0
        //初次暗场补偿等级
        private byte _rFirstDarkCompensationLevel;
        /// <summary>
        /// The setters give each color its own group for these settings: red goes to 22, green to
        /// 31 and blue to 40, each in bits 7..4. The other per-color settings in this class use the
        /// same spacing of 9 groups.
        /// </summary>
        private byte _gFirstDarkCompensationLevel;
        private byte _bFirstDarkCompensationLevel;
        //初次暗场补偿时间
        private byte _rFirstDarkCompensationTime;
        /// <summary>
        /// These values are written to bits 5..0 of groups 19, 28 and 37. The ninth bit of the
        /// dead-pixel gains goes to bit 6 of those same groups, so the two share a group without
        /// overlapping.
        /// </summary>
        private byte _gFirstDarkCompensationTime;
        private byte _bFirstDarkCompensationTime;
        //低灰色偏补偿
        private byte _rLowGrayTintCompensationLevel;
        /// <summary>
        /// Written to bits 7..4 of group 24 for red and 33 for green, following the same 9-group
        /// spacing.
        /// </summary>
        private byte _gLowGrayTintCompensationLevel;
        private byte _bLowGrayTintCompensationLevel;
        //耦合调节幅度
        private byte _rCouplingAdjust;
        private byte _gCouplingAdjust;
        private byte _bCouplingAdjust;
        //特定耦合优化1
        private byte _rCouplingOptimization1;
        private byte _gCouplingOptimization1;
        private byte _bCouplingOptimization1;
        //特定耦合优化1微调
        private byte _rCouplingOptimization1Fine;
        private byte _gCouplingOptimization1Fine;
        private byte _bCouplingOptimization1Fine;
        //特定耦合优化2
        private byte _rCouplingOptimization2;
        private byte _gCouplingOptimization2;
        private byte _bCouplingOptimization2;
        //免疫IBX时间内，IOE的源极线上信号上升沿上拉信号阈值电压
        private byte _rCouplingOptimization2Enable;
        private byte _gCouplingOptimization2Enable;
        private byte _bCouplingOptimization2Enable;
        //扫描开通速度 调节扫描开通速度，减轻IOE自开通的耦合
        //值越大开通时间越短
        private byte _rChannelOpenSpeed;
        private byte _gChannelOpenSpeed;
        private byte _bChannelOpenSpeed;
        //扫描关闭速度 提高IOE 关闭时的耦合免疫能力
        //值1~2都为1, 值越大关闭时间越短
        private byte _rChannelCloseSpeed;
        private byte _gChannelCloseSpeed;
        private byte _bChannelCloseSpeed;
        private byte _rGradualTintCompensation1;
        private byte _gGradualTintCompensation1;
        private byte _bGradualTintCompensation1;
        private byte _rGradualTintCompensation2;
        private byte _gGradualTintCompensation2;
        private byte _bGradualTintCompensation2;
        private byte _rGradualTintCompensation3;
        private byte _gGradualTintCompensation3;
        private byte _bGradualTintCompensation3;
        //点检电流受控源输出配置
        //0x00 对应10mA
        //0x01 对应100mA,每增加（或减小）1 对应输出电流增加（减小）1mA，最大到最小的变化范围对应衰减500倍。
        private byte _rDetectionVoltage;
        private byte _gDetectionVoltage;
        private byte _bDetectionVoltage;
        //恒流读取,死灯检测就用的这个
        //死灯检测
        private bool _removeBadPointEn=false;

        /// <summary>
        /// 电流增益
        /// </summary>
        private ushort _rCurrentGain    = 0;
        private ushort _gCurrentGain    = 0;
        private ushort _bCurrentGain    = 0;

        /// <summary>
        /// 调节时标志位
        /// </summary>
        private bool _synAdjustEnable                                       = false;

        /// <summary>
        /// Dead-pixel detection gains. When written out, each becomes 9 bits: a low byte plus one
        /// extra bit. BadPointSynAdjustEnable decides whether an edit to one channel is copied to
        /// the other two.
        /// </summary>
        private ushort _badPointRCurrentGain                                = 0;
        private ushort _badPointGCurrentGain                                = 0;
        private ushort _badPointBCurrentGain                                = 0;
        private bool _badPointSynAdjustEnable                               = false;
        //设置死灯检测页面的亮灭点值来自于寄存器 设置参数时无需通知UI
        private bool _isSettingBadPointGainFromRegister                     = false;
        /// <summary>
        /// The gain converted to milliamps, recomputed by the matching gain setter on every change
        /// and formatted by the BadPoint*IoutValue getters.
        /// </summary>
        private double _badPointRIoutValue2                                 = 0;
        private double _badPointGIoutValue2                                 = 0;
        private double _badPointBIoutValue2                                 = 0;

        //调节
        private double _rIoutValue                                          = 0;
        private double _gIoutValue                                          = 0;
        private double _bIoutValue                                          = 0;

        /// <summary>
        ///通道色彩
        /// </summary>
        private ObservableCollection<ComboBoxDataSet> _ChannelColorList;
        private ComboBoxDataSet _ChannelColorSetting;
        private bool _isChannelColorSettingApplied = false;

        //color reg
        public const int RGBCODE_LEN = 4;

        private RelayCommand _chkBoxBadPointRemoveEnCommond;
        private RelayCommand _btnBadPointRemoveCommond;
        private GainInfo _gainInfo;
        private CurrentGainStepInfo _gainStepInfo;
        private RelayCommand _btnDefaultParamCmd;

        /// <summary>
        /// ClearReferences sets this to null.
        /// </summary>
        public List<RegisterModel> ListTransfer { get; set; }
        public List<Register> RegisterList { get; set; }
        /// <summary>
        /// Both fields are read from CommonConstValue.Instance when the view model is constructed.
        /// The dead-pixel gain setters write through _recieverConstData.ChipRegisterGroups.
        /// </summary>
        private readonly ReceiverCardConstData _recieverConstData                = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
        private readonly ReceiverCard _receiverCard                             = CommonConstValue.Instance.ReceiverCardInstance;
        List<IPackage> listPackage                                              = null;

        //ChannelColor
        private readonly List<Tuple<int, ushort, ushort, ushort, ushort>> ChannelColorTuple	= new List<Tuple<int, ushort, ushort, ushort, ushort>>();
        /// <summary>
        /// Setup runs in this order: a default gain step description if none is set, then the three
        /// combo box lists, then the channel color registers, and last the language hook.
        /// </summary>
        public UC_ICND1088_ExtendViewModel()
        {
            //赋默认值
            if (GainStepInfo == null)
            {
                GainStepInfo = CreateDefineCurrentGainStepInfo();
            }

            InitComboBoxControl();
            InitChannelRegSetting();
            // Removing the handler before adding it keeps this instance subscribed at most once,
            // even if it was already attached. ClearReferences removes it again.
            ConstValue.SwitchLanguage                                   -= UpdateLanguage;
            ConstValue.SwitchLanguage                                   += UpdateLanguage;
        }

        /// <summary>
        /// Detaches this view model. Clearing UCPropertyNotify means later setter calls send no
        /// register changes, because every setter invokes it through the null-conditional operator.
        /// </summary>
        public void ClearReferences()
        {
            ListTransfer= null;
            UCPropertyNotify                                            = null;
            ConstValue.SwitchLanguage                                   -= UpdateLanguage;
        }

        /// <summary>
        /// Rebuilds the three combo box lists with texts in the newly selected language while
        /// keeping the chosen energy and low-gray modes.
        /// </summary>
        public void UpdateLanguage()
        {
            // The modes are captured before the lists are cleared and refilled with new item
            // objects, then assigned back after the rebuild. This works because only the item
            // texts depend on the language, not the item values.
            var lastREnergyMode = REnergyMode;
            var lastGEnergyMode = GEnergyMode;
            var lastBEnergyMode = BEnergyMode;
            var lastLowGrayHighRefreshMode = LowGrayHighRefreshMode;

            InitComboBoxControl();

            REnergyMode = lastREnergyMode;
            GEnergyMode = lastGEnergyMode;
            BEnergyMode = lastBEnergyMode;
            LowGrayHighRefreshMode = lastLowGrayHighRefreshMode;

            // PropertyChanged is raised by name for each restored mode so bound controls re-read
            // it against the new items. These strings must match the property names exactly.
            string[] strings = new string[] { "REnergyMode", "GEnergyMode", "BEnergyMode", "LowGrayHighRefreshMode" };

            foreach (var item in strings)
            {
                RaisePropertyChanged(item);
            }
        }
        
        #region=================== BEGIN 屏参页面集合数据源 =================
        /// <summary>
        /// 控件列表初始化
        /// </summary>
        private void InitComboBoxControl()
        {
            //电流等级
            InitCurrentLevelItemSourse();
            //功耗优化模式
            InitEnergyModeItemSourse();
            //低灰高刷模式
            InitLowGrayHighRefreshModeItemSourse();
        }

        /// <summary>
        /// 电流等级（ICnd1088）
        /// </summary>
        public void InitCurrentLevelItemSourse()
        {
            // The same collection instance is kept and cleared rather than replaced, so a view
            // already bound to it sees the items change.
            if (_currenetLevel_ItemSourse == null)
            {
                _currenetLevel_ItemSourse = new ObservableCollection<ComboBoxDataSet>();
            }

            _currenetLevel_ItemSourse.Clear();
            // Builds four items whose text is 1-based and whose value is 0-based. For example, the
            // entry shown as "3" carries value 2, so stored levels run 0..3.
            for (int i = 1; i <= 4; i++)
            {
                var model = new ComboBoxDataSet($"{i}", i - 1);
                _currenetLevel_ItemSourse.Add(model);
            }

            // Assigning the collection back to its own property still raises PropertyChanged for
            // CurrenetLevel_ItemSourse, because that setter has no equality check.
            CurrenetLevel_ItemSourse = _currenetLevel_ItemSourse;
        }

        /// <summary>
        /// 功耗优化模式
        /// </summary>
        private void InitEnergyModeItemSourse()
        {
            // The energy mode list follows the same pattern: three items with values 0, 1 and 2 in
            // list order. Their texts come from LangStrResource.ModeBase.GetLangStrEx, so they
            // follow the current language, while the values stay fixed.
            if (_energyMode_ItemSourse == null)
            {
                _energyMode_ItemSourse = new ObservableCollection<ComboBoxDataSet>();
            }

            _energyMode_ItemSourse.Clear();
            //第一档
            var model = new ComboBoxDataSet($"{LangStrResource.ModeBase.GetLangStrEx("效果优先", "chip_EffectFirst")}", 0);
            _energyMode_ItemSourse.Add(model);

            //第二档
            model = new ComboBoxDataSet($"{LangStrResource.ModeBase.GetLangStrEx("性能优先", "chip_EffectFirst1")}", 1);
            _energyMode_ItemSourse.Add(model);

            //第三档
            model = new ComboBoxDataSet($"{LangStrResource.ModeBase.GetLangStrEx("节能优先", "chip_EffectFirst2")}", 2);
            _energyMode_ItemSourse.Add(model);

            EnergyMode_ItemSourse = _energyMode_ItemSourse;
        }
    
        /// <summary>
        /// 低灰高刷模式
        /// </summary>
        private void InitLowGrayHighRefreshModeItemSourse()
        {
            // Value 0 is the off entry and values 1 and 2 are the two modes. As with the energy
            // modes, only the texts change with the language.
            if (_lowGrayHighRefreshMode_ItemSourse == null)
            {
                _lowGrayHighRefreshMode_ItemSourse = new ObservableCollection<ComboBoxDataSet>();
            }

            _lowGrayHighRefreshMode_ItemSourse.Clear();

            //不开启 
            var model = new ComboBoxDataSet($"{LangStrResource.ModeBase.GetLangStrEx("不开启", "chip_NoOpen")}", 0);
            _lowGrayHighRefreshMode_ItemSourse.Add(model);

            //模式1
            model = new ComboBoxDataSet($"{LangStrResource.ModeBase.GetLangStrEx("模式1", "chip_Module1")}", 1);
            _lowGrayHighRefreshMode_ItemSourse.Add(model);

            //模式2
            model = new ComboBoxDataSet($"{LangStrResource.ModeBase.GetLangStrEx("模式2", "chip_Module2")}", 2);
            _lowGrayHighRefreshMode_ItemSourse.Add(model);

            LowGrayHighRefreshMode_ItemSourse = _lowGrayHighRefreshMode_ItemSourse;
        }
        #endregion========BEGIN 屏参页面集合数据源 =================

        #region=================== BEGIN 屏参页面下拉框（Combox) =================
        /// <summary>
        /// 电流等级
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> CurrenetLevel_ItemSourse
        {
            get
            {
                return _currenetLevel_ItemSourse;
            }
            // The setter replaces the collection and always raises PropertyChanged, even when
            // given the instance it already holds.
            set
            {
                _currenetLevel_ItemSourse = value;
                RaisePropertyChanged("CurrenetLevel_ItemSourse");
            }
        }

        /// <summary>
        /// 功耗优化模式
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> EnergyMode_ItemSourse
        {
            get
            {
                return _energyMode_ItemSourse;
            }
            set
            {
                _energyMode_ItemSourse = value;
                RaisePropertyChanged("EnergyMode_ItemSourse");
            }
        }

        /// <summary>
        /// 低灰高刷模式
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> LowGrayHighRefreshMode_ItemSourse
        {
            get
            {
                return _lowGrayHighRefreshMode_ItemSourse;
            }
            set
            {
                _lowGrayHighRefreshMode_ItemSourse = value;
                RaisePropertyChanged("LowGrayHighRefreshMode_ItemSourse");
            }
        }
        #endregion====BEGIN 屏参页面下拉框（Combox) =================

        #region=================== BEGIN 点检 =================

        /// <summary>
        /// 设置死灯检测页面的亮灭点值
        /// </summary>
        public ushort BadPointRCurrentGain
        {
            get
            {
                return _badPointRCurrentGain;
            }
            set
            {
                // This equality check ends the sync chain. With linked adjustment on, setting red
                // to 100 sets green and blue to 100. Their own sync calls back into red and into
                // each other, hit this check and return, so each setter body runs once per change.
                if (_badPointRCurrentGain == value)
                {
                    return;
                }

                _badPointRCurrentGain = value;

                // Converts the gain to milliamps at 0.0625 mA per step. For example, 160 gives 160
                // × 62.5 / 1000 = 10.0, which is shown as "10.00 mA".
                _badPointRIoutValue2 = value * 62.5 / 1000.0;

                RaisePropertyChanged("BadPointRCurrentGain");
                // BadPointRIoutValue is computed in its getter from _badPointRIoutValue2, so it
                // needs its own notification here.
                RaisePropertyChanged("BadPointRIoutValue");
                if (!_isSettingBadPointGainFromRegister)
                {
                    // The gain is split into a low byte for bits 7..0 of group 20 and its ninth
                    // bit for bit 6 of group 19. For 300 (0x12C) that gives 0x2C and 1. Bits above
                    // bit 8 are dropped, so 512 writes 0 and 0.
                    var modelsChina = new List<UCPropertyNotifyModel>() {
                        //bit 17-0
                        new UCPropertyNotifyModel(){ Index = 20, RGBType = RGBType.公共, StartBitIndex = (short)7, EndBitIndex = (short)0, Value = (ushort)(value & (ushort)0xFF) },
                        new UCPropertyNotifyModel(){ Index = 19, RGBType = RGBType.公共, StartBitIndex = (short)6, EndBitIndex = (short)6, Value = (ushort)((value >>8) & (ushort)0x1) }
                    };
                    // Besides notifying the listener, this setter writes the same two bit fields
                    // into VRed of the shared register groups. The coupling setters below only
                    // notify.
                    UCPropertyNotify?.Invoke(modelsChina);

                    _recieverConstData.ChipRegisterGroups[20].VRed = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[20].VRed, (byte)7,(byte)0,(ushort)(value & (ushort)0xFF));
                    _recieverConstData.ChipRegisterGroups[19].VRed = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[19].VRed, (byte)6,(byte)6,(ushort)((value >>8) & (ushort)0x1));
                }
                // Syncing is skipped during a register load, so a value read for one channel is
                // not copied onto the others.
                if (!_isSettingBadPointGainFromRegister && BadPointSynAdjustEnable)
                {

                    BadPointGCurrentGain = value;
                    BadPointBCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// 设置死灯检测页面的亮灭点值
        /// </summary>
        public ushort BadPointGCurrentGain
        {
            get
            {
                return _badPointGCurrentGain;
            }
            set
            {
                if (_badPointGCurrentGain == value)
                {
                    return;
                }

                _badPointGCurrentGain = value;

                _badPointGIoutValue2 = value * 62.5 / 1000.0;
                RaisePropertyChanged("BadPointGCurrentGain");
                RaisePropertyChanged("BadPointGIoutValue");
                if (!_isSettingBadPointGainFromRegister)
                {
                    // Same split as the red gain, into group 29 (bits 7..0) and group 28 (bit 6),
                    // nine groups after red.
                    var modelsChina = new List<UCPropertyNotifyModel>() {
                        //bit 17-0
                        new UCPropertyNotifyModel(){ Index = 29, RGBType = RGBType.公共, StartBitIndex = (short)7, EndBitIndex = (short)0, Value = (ushort)(value & (ushort)0xFF) },
                        new UCPropertyNotifyModel(){ Index = 28, RGBType = RGBType.公共, StartBitIndex = (short)6, EndBitIndex = (short)6, Value = (ushort)((value >>8) & (ushort)0x1) }
                    };
                    UCPropertyNotify?.Invoke(modelsChina);

                    _recieverConstData.ChipRegisterGroups[29].VRed = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[29].VRed, (byte)7,(byte)0,(ushort)(value & (ushort)0xFF));
                    _recieverConstData.ChipRegisterGroups[28].VRed = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[28].VRed, (byte)6,(byte)6,(ushort)((value >>8) & (ushort)0x1));
                }
                if (!_isSettingBadPointGainFromRegister && BadPointSynAdjustEnable)
                {

                    BadPointRCurrentGain = value;
                    BadPointBCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// 设置死灯检测页面的亮灭点值
        /// </summary>
        public ushort BadPointBCurrentGain
        {
            get
            {
                return _badPointBCurrentGain;
            }
            set
            {
                if (_badPointBCurrentGain == value)
                {
                    return;
                }

                _badPointBCurrentGain = value;

                _badPointBIoutValue2 = value * 62.5 / 1000.0;
                RaisePropertyChanged("BadPointBCurrentGain");
                RaisePropertyChanged("BadPointBIoutValue");
                if (!_isSettingBadPointGainFromRegister)
                {
                    // Same split again, into groups 38 and 37, nine groups after green.
                    var modelsChina = new List<UCPropertyNotifyModel>() {
                        //bit 17-0
                        new UCPropertyNotifyModel(){ Index = 38, RGBType = RGBType.公共, StartBitIndex = (short)7, EndBitIndex = (short)0, Value = (ushort)(value & (ushort)0xFF) },
                        new UCPropertyNotifyModel(){ Index = 37, RGBType = RGBType.公共, StartBitIndex = (short)6, EndBitIndex = (short)6, Value = (ushort)((value >>8) & (ushort)0x1) }
                    };
                    UCPropertyNotify?.Invoke(modelsChina);

                    _recieverConstData.ChipRegisterGroups[38].VRed = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[38].VRed, (byte)7,(byte)0,(ushort)(value & (ushort)0xFF));
                    _recieverConstData.ChipRegisterGroups[37].VRed = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[37].VRed, (byte)6,(byte)6,(ushort)((value >>8) & (ushort)0x1));
                }
                if (!_isSettingBadPointGainFromRegister && BadPointSynAdjustEnable)
                {
                    BadPointRCurrentGain = value;
                    BadPointGCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// BadPointSynAdjustEnable
        /// </summary>
        public bool BadPointSynAdjustEnable
        {
            get
            {
                return _badPointSynAdjustEnable;
            }
            // Changing this flag does not equalise the current gains. Only edits made after it is
            // switched on are copied across channels.
            set
            {
                if (_badPointSynAdjustEnable == value)
                {
                    return;
                }

                _badPointSynAdjustEnable = value;
                RaisePropertyChanged("BadPointSynAdjustEnable");
            }
        }

        /// <summary>
        /// 设置死灯检测页面的亮灭点值
        /// </summary>
        public string BadPointRIoutValue
        {
            get
            {
                // Shows two decimals, so a gain of 3 steps (0.1875 mA) reads "0.19 mA".
                return string.Format("{0:F2} mA", _badPointRIoutValue2);
            }
        }

        /// <summary>
        /// 设置死灯检测页面的亮灭点值
        /// </summary>
        public string BadPointGIoutValue
        {
            get
            {
                return string.Format("{0:F2} mA", _badPointGIoutValue2);
            }
        }

        /// <summary>
        /// 设置死灯检测页面的亮灭点值
        /// </summary>
        public string BadPointBIoutValue
        {
            get
            {
                return string.Format("{0:F2} mA", _badPointBIoutValue2);
            }
        }
        //设置死灯检测页面的亮灭点值
        /// <summary>
        ///  SetBadPointGainFromRegister
        /// </summary>
        private void SetBadPointGainFromRegister(Action setAction)
        {
            // The flag is raised before the null check, and the finally block lowers it again even
            // when setAction is null or throws. This way the gain setters are never left in
            // display-only mode.
            _isSettingBadPointGainFromRegister = true;
            try
            {
                if (setAction == null)
                {
                    return;
                }

                setAction();
            }
            finally
            {
                _isSettingBadPointGainFromRegister = false;
            }
        }
        #endregion========================= END 点检 =================

        #region=================== BEGIN 耦合控制  =================
        /// <summary>
        /// RBlankingLevel,扫描消影电平
        /// </summary>
        public byte RBlankingLevel
        {
            get
            {
                return this._rBlankingLevel;
            }
            set
            {
                if (this._rBlankingLevel == value)
                {
                    return;
                }

                this._rBlankingLevel = value;
                // Sends bits 3..0 of group 10 tagged 红色. Green and blue use the same group and
                // bits with their own color tag, unlike the dark compensation settings, which pick
                // a separate group for each color.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 10,
                    RGBType = RGBType.红色,
                    StartBitIndex = (short)3,
                    EndBitIndex = (short)0,
                    Value = value
                }});
                this.RaisePropertyChanged("RBlankingLevel");
            }
        }
		
        /// <summary>
        /// GBlankingLevel,扫描消影电平
        /// </summary>
        public byte GBlankingLevel
        {
            get
            {
                return this._gBlankingLevel;
            }
            set
            {
                if (this._gBlankingLevel == value)
                {
                    return;
                }

                this._gBlankingLevel = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 10,
                    RGBType = RGBType.绿色,
                    StartBitIndex = (short)3,
                    EndBitIndex = (short)0,
                    Value = value
                }});
                this.RaisePropertyChanged("GBlankingLevel");
            }
        }

        /// <summary>
        /// BBlankingLevel,扫描消影电平
        /// </summary>
        public byte BBlankingLevel
        {
            get
            {
                return this._bBlankingLevel;
            }
            set
            {
                if (this._bBlankingLevel == value)
                {
                    return;
                }

                this._bBlankingLevel = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 10,
                    RGBType = RGBType.蓝色,
                    StartBitIndex = (short)3,
                    EndBitIndex = (short)0,
                    Value = value
                }});
                this.RaisePropertyChanged("BBlankingLevel");
            }
        }
        /// <summary>
        /// LowGrayUniformity2低灰增强均匀度  
        /// 屏参 page9和page12的bit[6|5]  bit[11|10]
        /// 0x00 表示没有开启此功能。
        /// 0x03 表示效果最强，
        /// 0x01，0x02 分别有一点图像效果增强
        /// </summary>
        public byte RLowGrayUniformity2
        {
            get
            {
                return _rLowGrayUniformity2;
            }
            set
            {
                if (_rLowGrayUniformity2 == value)
                {
                    return;
                }
                _rLowGrayUniformity2 = value;
                // Index 5, bits 6..5. The value is passed as given, so only 0..3 fits the two-bit
                // field.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 5,
                    RGBType = RGBType.红色,
                    StartBitIndex = (short)6,
                    EndBitIndex = (short)5,
                    Value = value
                }});

                RaisePropertyChanged("RLowGrayUniformity2");
            }
        }

        /// <summary>
        /// LowGrayUniformity2低灰增强均匀度
        /// </summary>
        public byte GLowGrayUniformity2
        {
            get
            {
                return _gLowGrayUniformity2;
            }
            set
            {
                if (_gLowGrayUniformity2 == value)
                {
                    return;
                }
                _gLowGrayUniformity2 = value;
                // Same group and bits as red, told apart only by the 绿色 tag.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 5,
                    RGBType = RGBType.绿色,
                    StartBitIndex = (short)6,
                    EndBitIndex = (short)5,
                    Value = value
                }});

                RaisePropertyChanged("GLowGrayUniformity2");
            }
        }

        /// <summary>
        /// LowGrayUniformity2低灰增强均匀度
        /// </summary>
        public byte BLowGrayUniformity2
        {
            get
            {
                return _bLowGrayUniformity2;
            }
            set
            {
                if (_bLowGrayUniformity2 == value)
                {
                    return;
                }
                _bLowGrayUniformity2 = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 5,
                    RGBType = RGBType.蓝色,
                    StartBitIndex = (short)6,
                    EndBitIndex = (short)5,
                    Value = value
                }});

                RaisePropertyChanged("BLowGrayUniformity2");
            }
        }
        /// <summary>
        /// PhotoAliasingOptimization,照片抑制混叠优化    
        /// 当光敏时，需要开启的这个功能等于1.
        /// </summary>
        
        public bool RPhotoAliasingOptimization
        {
            get
            {
                return _rPhotoAliasingOptimization;
            }
            set
            {
                if (_rPhotoAliasingOptimization == value)
                {
                    return;
                }
                _rPhotoAliasingOptimization = value;
                // The bool becomes 1 or 0 for the single bit 4 of group 5, next to the
                // LowGrayUniformity2 bits 6..5.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 5,
                    RGBType = RGBType.红色,
                    StartBitIndex = (short)4,
                    EndBitIndex = (short)4,
                    Value = (value ? 1 : 0)
                }});
                RaisePropertyChanged("RPhotoAliasingOptimization");
            }
        }
        /// <summary>
        /// PhotoAliasingOptimization,照片抑制混叠优化
        /// </summary>
        public bool GPhotoAliasingOptimization
        {
            get
            {
                return _gPhotoAliasingOptimization;
            }
            set
            {
                if (_gPhotoAliasingOptimization == value)
                {
                    return;
                }
                _gPhotoAliasingOptimization = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 5,
                    RGBType = RGBType.绿色,
                    StartBitIndex = (short)4,
                    EndBitIndex = (short)4,
                    Value = (value ? 1 : 0)
                }});
                RaisePropertyChanged("GPhotoAliasingOptimization");
            }
        }
        /// <summary>
        /// PhotoAliasingOptimization,照片抑制混叠优化
        /// </summary>
        
        public bool BPhotoAliasingOptimization
        {
            get
            {
                return _bPhotoAliasingOptimization;
            }
            set
            {
                if (_bPhotoAliasingOptimization == value)
                {
                    return;
                }
                _bPhotoAliasingOptimization = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 5,
                    RGBType = RGBType.蓝色,
                    StartBitIndex = (short)4,
                    EndBitIndex = (short)4,
                    Value = (value ? 1 : 0)
                }});
                RaisePropertyChanged("BPhotoAliasingOptimization");
            }
        }
        /// <summary>
        /// 初次暗场补偿等级
        /// </summary>
        public byte RFirstDarkCompensationLevel
        {
            get
            {
                return _rFirstDarkCompensationLevel;
            }
            set
            {
                if (_rFirstDarkCompensationLevel == value)
                {
                    return;
                }
                _rFirstDarkCompensationLevel = value;
                // Uses RGBType 全部 with a per-color group index (22 here, 31 for green, 40 for
                // blue) instead of a color tag, so the channel is chosen by the group number.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 22,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)7,
                    EndBitIndex = (short)4,
                    Value = value
                }});
                RaisePropertyChanged("RFirstDarkCompensationLevel");
            }
        }
        /// <summary>
        /// 初次暗场补偿等级
        /// </summary>
        public byte GFirstDarkCompensationLevel
        {
            get
            {
                return _gFirstDarkCompensationLevel;
            }
            set
            {
                if (_gFirstDarkCompensationLevel == value)
                {
                    return;
                }
                _gFirstDarkCompensationLevel = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    // Group 31, nine after red's 22, same bits 7..4.
                    Index = 31,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)7,
                    EndBitIndex = (short)4,
                    Value = value
                }});
                RaisePropertyChanged("GFirstDarkCompensationLevel");
            }
        }
        /// <summary>
        /// 初次暗场补偿等级
        /// </summary>
        public byte BFirstDarkCompensationLevel
        {
            get
            {
                return _bFirstDarkCompensationLevel;
            }
            set
            {
                if (_bFirstDarkCompensationLevel == value)
                {
                    return;
                }
                _bFirstDarkCompensationLevel = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    // Group 40, nine after green's 31.
                    Index = 40,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)7,
                    EndBitIndex = (short)4,
                    Value = value
                }});
                RaisePropertyChanged("BFirstDarkCompensationLevel");
            }
        }

        /// <summary>
        /// 初次暗场补偿时间
        /// </summary>
        public byte RFirstDarkCompensationTime
        {
            get
            {
                return _rFirstDarkCompensationTime;
            }
            set
            {
                if (_rFirstDarkCompensationTime == value)
                {
                    return;
                }
                _rFirstDarkCompensationTime = value;
                // Bits 5..0 of group 19 allow 0..63. Bit 6 of this group belongs to the red
                // dead-pixel gain, which its setter writes separately.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 19,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)5,
                    EndBitIndex = (short)0,
                    Value = value
                }});
                RaisePropertyChanged("RFirstDarkCompensationTime");
            }
        }
        /// <summary>
        /// 初次暗场补偿时间
        /// </summary>
        public byte GFirstDarkCompensationTime
        {
            get
            {
                return _gFirstDarkCompensationTime;
            }
            set
            {
                if (_gFirstDarkCompensationTime == value)
                {
                    return;
                }
                _gFirstDarkCompensationTime = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    // Group 28, whose bit 6 holds the ninth bit of the green dead-pixel gain.
                    Index = 28,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)5,
                    EndBitIndex = (short)0,
                    Value = value
                }});
                RaisePropertyChanged("GFirstDarkCompensationTime");
            }
        }
        /// <summary>
        /// 初次暗场补偿时间
        /// </summary>
        public byte BFirstDarkCompensationTime
        {
            get
            {
                return _bFirstDarkCompensationTime;
            }
            set
            {
                if (_bFirstDarkCompensationTime == value)
                {
                    return;
                }
                _bFirstDarkCompensationTime = value;
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    // Group 37, whose bit 6 holds the ninth bit of the blue dead-pixel gain.
                    Index = 37,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)5,
                    EndBitIndex =  (short)0,
                    Value = value
                }});
                RaisePropertyChanged("BFirstDarkCompensationTime");
            }
        }
        /// <summary>
        /// 低灰色偏补偿
        /// </summary>
        public byte RLowGrayTintCompensationLevel
        {
            get
            {
                return _rLowGrayTintCompensationLevel;
            }
            set
            {
                if (_rLowGrayTintCompensationLevel == value)
                {
                    return;
                }
                _rLowGrayTintCompensationLevel = value;
                // Group 24, bits 7..4, a four-bit value of 0..15.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 24,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)7,
                    EndBitIndex = (short)4,
                    Value = value
                }});
                RaisePropertyChanged("RLowGrayTintCompensationLevel");
            }
        }
        /// <summary>
        /// 低灰色偏补偿
        /// </summary>
        public byte GLowGrayTintCompensationLevel
        {
            get
            {
                return _gLowGrayTintCompensationLevel;
            }
            set
            {
                if (_gLowGrayTintCompensationLevel == value)
                {
                    return;
                }
                _gLowGrayTintCompensationLevel = value;
                // Group 33, nine after red's 24, same bits 7..4.
                this.UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>() { new UCPropertyNotifyModel() {
                    Index = 33,
                    RGBType = RGBType.全部,
                    StartBitIndex = (short)7,
                    EndBitIndex = (short)4,
                    Value = value
                }});
                RaisePropertyChanged("GLowGrayTintCompensationLevel");
            }
        }
        #endregion
    }
}
