/*
 * View model for a driver chip's extended register page. Each R, G and B property mirrors one bit
 * field of the chip register list. Its setter pushes a new value out through RegisterAddressHelper
 * and UCPropertyNotify, and SetUCPropertyValue pulls register values back into the properties.
 * Most fields are shown one higher than the register stores them. Rext, G1 and G2 feed a
 * per-channel current estimate shown as text in mA. RegisterList must be assigned, normally by
 * SetAllRegisterToNormalMode, before register reads or the default-restore command do anything.
 * The failure LED elimination switch is mirrored into every view model in ListTransfer, and its
 * command sends the register groups plus a fixed packet set to the scan board.
 */
using Nova.DMLayer.Common;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_XM18160G_Pro.SupportFrequency;
using Chip_XM18160G_Pro.Utils;
using Common.Log;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using LangStrResource;
using Nova.Base.SplashToWPF;
using Nova.DMLayer.Object;
using ChipCommonData = Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipsLoader;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using Newtonsoft.Json;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using ThirdGenProtocolLib;
using Controls.MessageBox;
using ScanBoardAccessor;

namespace Chip_XM18160G_Pro.ExtendProperties
{
    /// <summary>
    /// Every setter hands UCPropertyNotify to RegisterAddressHelper.SaveToRegister rather than
    /// editing RegisterList directly, so outgoing writes depend on whatever delegate the host
    /// assigns there. The IChipCurrentGain members expose the G1 fields as the chip's current gain.
    /// </summary>
    public class UC_XM18160G_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region 公共属性

        /// <summary>
        /// 芯片寄存器集合
        /// <para>当前设置的芯片寄存器值</para>
        /// </summary>
        public List<ChipCommon.Model.Register> RegisterList { get; set; }

        /// <summary>
        /// 寄存器值修改
        /// </summary>
        public Action<List<UCPropertyNotifyModel>> UCPropertyNotify { get; set; }

        /// <summary>
        /// 芯片寄存器转移集合
        /// </summary>
        public List<RegisterModel> ListTransfer { get; set; }

        #endregion

        #region 私有变量定义

        /// <summary>
        /// Captured once from the shared ReceiverCardInstance by the field initializer, so it keeps
        /// whatever instance existed when this view model was constructed.
        /// </summary>
        private readonly ReceiverCard? _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;

        /// <summary>
        /// 坏点概率分析方法
        /// </summary>
        private readonly GetBadPointHelper _getBadPointHelper = new GetBadPointHelper();

        /// <summary>
        /// Backing field of GainStepInfo; the attribute makes Json.NET skip it if this object is
        /// serialized.
        /// </summary>
        [JsonIgnore]
        private ChipCommonData.CurrentGainStepInfo? _gainStepInfo;

        /// <summary>
        /// Each channel's Rext starts at 1000, the same value as DefaultRext, so the current
        /// formula has a positive divisor before any register is read.
        /// </summary>
        private int _rextR = 1000;
        private int _rextG = 1000;
        private int _rextB = 1000;

        /// <summary>
        /// Cached gain object. SetGainInfo replaces it and GetGainInfo creates one on first use, so
        /// after that every GetGainInfo call returns the same instance.
        /// </summary>
        private GainInfo? _gainInfo;
        /// <summary>
        /// Fallback and restore value for Rext. ReadRextFromReg substitutes it for register
        /// readings below 300, and SetRegisterDefaultValue writes it to all three Rext fields.
        /// </summary>
        private const int DefaultRext = 1000;

        #endregion

        #region Public 构造函数

        /// <summary>
        /// Builds the 128-step identity gain table at construction. Assigning through the property
        /// also raises PropertyChanged for GainStepInfo.
        /// </summary>
        public UC_XM18160G_ExtendViewModel() { GainStepInfo = CreateDefineCurrentGainStepInfo(); }

        /// <summary>
        /// When the object is collected, the finalizer drops the same three references as
        /// ClearReferences.
        /// </summary>
        ~UC_XM18160G_ExtendViewModel()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
        }

        #endregion

        #region 通瞄程序的属性和方法

        /// <summary>
        /// Gain step table returned by GetGainStepInfo; the setter stores any value, including
        /// null, without checking it.
        /// </summary>
        public ChipCommonData.CurrentGainStepInfo? GainStepInfo
        {
            get => _gainStepInfo;
            set
            {
                _gainStepInfo = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 第一行补偿时间 - R
        /// </summary>
        private byte _firstRowCompensationTimeR;

        /// <summary>
        /// 第一行补偿时间 - G
        /// </summary>
        private byte _firstRowCompensationTimeG;

        /// <summary>
        /// 第一行补偿时间 - B
        /// </summary>
        private byte _firstRowCompensationTimeB;

        /// <summary>
        /// 消隐时间 - R
        /// </summary>
        private byte _blankTimeR;

        /// <summary>
        /// 消隐时间 - G
        /// </summary>
        private byte _blankTimeG;

        /// <summary>
        /// 消隐时间 - B
        /// </summary>
        private byte _blankTimeB;

        /// <summary>
        /// 亮度调节 - R
        /// </summary>
        private byte _currentAdjustG1R;

        /// <summary>
        /// 亮度调节 - G
        /// </summary>
        private byte _currentAdjustG1G;

        /// <summary>
        /// 亮度调节 - B
        /// </summary>
        private byte _currentAdjustG1B;

        /// <summary>
        /// 可调电流 - R
        /// </summary>
        private byte _currentAdjustG2R;

        /// <summary>
        /// 可调电流 - G
        /// </summary>
        private byte _currentAdjustG2G;

        /// <summary>
        /// 可调电流 - B
        /// </summary>
        private byte _currentAdjustG2B;

        /// <summary>
        /// 电流输出计算值 - R
        /// </summary>
        private string _currentOutputR;

        /// <summary>
        /// 电流输出计算值 - G
        /// </summary>
        private string _currentOutputG;

        /// <summary>
        /// 电流输出计算值 - B
        /// </summary>
        private string _currentOutputB;

        /// <summary>
        /// 消隐电平 - R
        /// </summary>
        private byte _blankingLevelR;

        /// <summary>
        /// 消隐电平 - G
        /// </summary>
        private byte _blankingLevelG;

        /// <summary>
        /// 消隐电平 - B
        /// </summary>
        private byte _blankingLevelB;

        /// <summary>
        /// 低灰颜色偏移控制 - R
        /// </summary>
        private byte _lowGrayColorShiftComp1R;

        /// <summary>
        /// 低灰颜色偏移控制 - G
        /// </summary>
        private byte _lowGrayColorShiftComp1G;

        /// <summary>
        /// 低灰颜色偏移控制 - B
        /// </summary>
        private byte _lowGrayColorShiftComp1B;

        /// <summary>
        /// 低灰阈值控制 - R
        /// </summary>
        private ushort _lowGrayColorShiftComp2R;

        /// <summary>
        /// 低灰阈值控制 - G
        /// </summary>
        private ushort _lowGrayColorShiftComp2G;

        /// <summary>
        /// 低灰阈值控制 - B
        /// </summary>
        private ushort _lowGrayColorShiftComp2B;

        /// <summary>
        /// 渐变过渡优化阈值 - R
        /// </summary>
        private byte _gradientTransitionOptimizationR;

        /// <summary>
        /// 渐变过渡优化阈值 - G
        /// </summary>
        private byte _gradientTransitionOptimizationG;

        /// <summary>
        /// 渐变过渡优化阈值 - B
        /// </summary>
        private byte _gradientTransitionOptimizationB;

        /// <summary>
        /// 低灰均匀性补偿调节 - R
        /// </summary>
        private byte _lowGrayUniformityR;

        /// <summary>
        /// 低灰均匀性补偿调节 - G
        /// </summary>
        private byte _lowGrayUniformityG;

        /// <summary>
        /// 低灰均匀性补偿调节 - B
        /// </summary>
        private byte _lowGrayUniformityB;

        /// <summary>
        /// 坏点检测阈值调节 - R
        /// </summary>
        private byte _deadPixelDetectionLevelR;

        /// <summary>
        /// 坏点检测阈值调节 - G
        /// </summary>
        private byte _deadPixelDetectionLevelG;

        /// <summary>
        /// 坏点检测阈值调节 - B
        /// </summary>
        private byte _deadPixelDetectionLevelB;

        /// <summary>
        /// 第一行暗线补偿 - R
        /// </summary>
        private ushort _firstRowDarkLineCompensationR;

        /// <summary>
        /// 第一行暗线补偿 - G
        /// </summary>
        private ushort _firstRowDarkLineCompensationG;

        /// <summary>
        /// 第一行暗线补偿 - B
        /// </summary>
        private ushort _firstRowDarkLineCompensationB;

        /// <summary>
        /// 失效灯剔除使能
        /// </summary>
        private bool _failureLEDEliminationEn;

        #endregion

        #region 属性访问器

        /// <summary>
        /// A Rext setter skips equal values. Otherwise it writes the whole value to the channel's
        /// own Rext field with RGBType.All, then recomputes that channel's current text, because
        /// Rext is the divisor of the current formula. SetUCPropertyValue assigns the backing field
        /// directly instead, so register reads never come back through this setter.
        /// </summary>
        public int RextR
        {
            get => _rextR;
            set
            {
                if (value == _rextR)
                    return;
                _rextR = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.RextR, RGBType.All, value);
                UpdateCurrentOutputR();
                RaisePropertyChanged();
            }
        }

        public int RextG
        {
            get => _rextG;
            set
            {
                if (value == _rextG)
                    return;
                _rextG = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.RextG, RGBType.All, value);
                UpdateCurrentOutputG();
                RaisePropertyChanged();
            }
        }

        public int RextB
        {
            get => _rextB;
            set
            {
                if (value == _rextB)
                    return;
                _rextB = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.RextB, RGBType.All, value);
                UpdateCurrentOutputB();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Compensation time and blank time are stored raw. Unlike the fields further down, nothing
        /// is added or subtracted between UI and register, so a register value of 5 shows as 5.
        /// </summary>
        public byte FirstRowCompensationTimeR
        {
            get => _firstRowCompensationTimeR;
            set
            {
                if (value == _firstRowCompensationTimeR)
                    return;
                _firstRowCompensationTimeR = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.FirstRowCompensationTime, RGBType.R, value);
                RaisePropertyChanged();
            }
        }

        public byte FirstRowCompensationTimeG
        {
            get => _firstRowCompensationTimeG;
            set
            {
                if (value == _firstRowCompensationTimeG)
                    return;
                _firstRowCompensationTimeG = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.FirstRowCompensationTime, RGBType.G, value);
                RaisePropertyChanged();
            }
        }

        public byte FirstRowCompensationTimeB
        {
            get => _firstRowCompensationTimeB;
            set
            {
                if (value == _firstRowCompensationTimeB)
                    return;
                _firstRowCompensationTimeB = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.FirstRowCompensationTime, RGBType.B, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blank time is one register field with a slot per channel; each of the R, G and B setters
        /// writes only its own channel of RegisterMapper.BlankTime.
        /// </summary>
        public byte BlankTimeR
        {
            get => _blankTimeR;
            set
            {
                if (value == _blankTimeR)
                    return;
                _blankTimeR = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.BlankTime, RGBType.R, value);
                RaisePropertyChanged();
            }
        }

        public byte BlankTimeG
        {
            get => _blankTimeG;
            set
            {
                if (value == _blankTimeG)
                    return;
                _blankTimeG = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.BlankTime, RGBType.G, value);
                RaisePropertyChanged();
            }
        }

        public byte BlankTimeB
        {
            get => _blankTimeB;
            set
            {
                if (value == _blankTimeB)
                    return;
                _blankTimeB = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.BlankTime, RGBType.B, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// G1 is the gain term of the current formula and also the value GetGainInfo reports. A
        /// change writes the R channel of CurrentAdjustG1 and refreshes CurrentOutputR.
        /// </summary>
        public byte CurrentAdjustG1R
        {
            get => _currentAdjustG1R;
            set
            {
                if (value == _currentAdjustG1R)
                    return;
                _currentAdjustG1R = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentAdjustG1, RGBType.R, value);
                UpdateCurrentOutputR();
                RaisePropertyChanged();
            }
        }

        public byte CurrentAdjustG1G
        {
            get => _currentAdjustG1G;
            set
            {
                if (value == _currentAdjustG1G)
                    return;
                _currentAdjustG1G = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentAdjustG1, RGBType.G, value);
                UpdateCurrentOutputG();
                RaisePropertyChanged();
            }
        }

        public byte CurrentAdjustG1B
        {
            get => _currentAdjustG1B;
            set
            {
                if (value == _currentAdjustG1B)
                    return;
                _currentAdjustG1B = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentAdjustG1, RGBType.B, value);
                UpdateCurrentOutputB();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// G2 enters the current as (G2 + 1), so G2 = 0 still gives a nonzero current. Each setter
        /// refreshes only its own channel's text.
        /// </summary>
        public byte CurrentAdjustG2R
        {
            get => _currentAdjustG2R;
            set
            {
                if (value == _currentAdjustG2R)
                    return;
                _currentAdjustG2R = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentAdjustG2, RGBType.R, value);
                UpdateCurrentOutputR();
                RaisePropertyChanged();
            }
        }

        public byte CurrentAdjustG2G
        {
            get => _currentAdjustG2G;
            set
            {
                if (value == _currentAdjustG2G)
                    return;
                _currentAdjustG2G = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentAdjustG2, RGBType.G, value);
                UpdateCurrentOutputG();
                RaisePropertyChanged();
            }
        }

        public byte CurrentAdjustG2B
        {
            get => _currentAdjustG2B;
            set
            {
                if (value == _currentAdjustG2B)
                    return;
                _currentAdjustG2B = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.CurrentAdjustG2, RGBType.B, value);
                UpdateCurrentOutputB();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Display-only current strings, written by UpdateCurrentOutputR, G and B and never sent to
        /// a register. This setter raises PropertyChanged even when the text is unchanged.
        /// </summary>
        public string CurrentOutputR
        {
            get => _currentOutputR;
            set
            {
                _currentOutputR = value;
                RaisePropertyChanged();
            }
        }

        public string CurrentOutputG
        {
            get => _currentOutputG;
            set
            {
                _currentOutputG = value;
                RaisePropertyChanged();
            }
        }

        public string CurrentOutputB
        {
            get => _currentOutputB;
            set
            {
                _currentOutputB = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// From here on, the byte and ushort fields are shown one higher than the register holds.
        /// The setter writes UiToReg(value), so UI 1 stores 0 and UI 128 stores 127.
        /// SetUCPropertyValue applies the inverse with RegToUiByte or RegToUiUshort.
        /// </summary>
        public byte BlankingLevelR
        {
            get => _blankingLevelR;
            set
            {
                if (value == _blankingLevelR)
                    return;
                _blankingLevelR = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.BlankingLevel, RGBType.R, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte BlankingLevelG
        {
            get => _blankingLevelG;
            set
            {
                if (value == _blankingLevelG)
                    return;
                _blankingLevelG = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.BlankingLevel, RGBType.G, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte BlankingLevelB
        {
            get => _blankingLevelB;
            set
            {
                if (value == _blankingLevelB)
                    return;
                _blankingLevelB = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.BlankingLevel, RGBType.B, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The low gray shift, gradient, uniformity and dead pixel fields all follow the same
        /// minus-one rule through UiToReg before SaveToRegister.
        /// </summary>
        public byte LowGrayColorShiftComp1R
        {
            get => _lowGrayColorShiftComp1R;
            set
            {
                if (value == _lowGrayColorShiftComp1R)
                    return;
                _lowGrayColorShiftComp1R = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayColorShiftComp1, RGBType.R, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte LowGrayColorShiftComp1G
        {
            get => _lowGrayColorShiftComp1G;
            set
            {
                if (value == _lowGrayColorShiftComp1G)
                    return;
                _lowGrayColorShiftComp1G = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayColorShiftComp1, RGBType.G, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte LowGrayColorShiftComp1B
        {
            get => _lowGrayColorShiftComp1B;
            set
            {
                if (value == _lowGrayColorShiftComp1B)
                    return;
                _lowGrayColorShiftComp1B = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayColorShiftComp1, RGBType.B, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The threshold is a ushort because it can go past a byte. The setter still subtracts one,
        /// so UI 8192 is saved as register 8191.
        /// </summary>
        public ushort LowGrayColorShiftComp2R
        {
            get => _lowGrayColorShiftComp2R;
            set
            {
                if (value == _lowGrayColorShiftComp2R)
                    return;
                _lowGrayColorShiftComp2R = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayColorShiftComp2, RGBType.R, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public ushort LowGrayColorShiftComp2G
        {
            get => _lowGrayColorShiftComp2G;
            set
            {
                if (value == _lowGrayColorShiftComp2G)
                    return;
                _lowGrayColorShiftComp2G = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayColorShiftComp2, RGBType.G, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public ushort LowGrayColorShiftComp2B
        {
            get => _lowGrayColorShiftComp2B;
            set
            {
                if (value == _lowGrayColorShiftComp2B)
                    return;
                _lowGrayColorShiftComp2B = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayColorShiftComp2, RGBType.B, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte GradientTransitionOptimizationR
        {
            get => _gradientTransitionOptimizationR;
            set
            {
                if (value == _gradientTransitionOptimizationR)
                    return;
                _gradientTransitionOptimizationR = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.GradientTransitionOptimization, RGBType.R, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte GradientTransitionOptimizationG
        {
            get => _gradientTransitionOptimizationG;
            set
            {
                if (value == _gradientTransitionOptimizationG)
                    return;
                _gradientTransitionOptimizationG = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.GradientTransitionOptimization, RGBType.G, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte GradientTransitionOptimizationB
        {
            get => _gradientTransitionOptimizationB;
            set
            {
                if (value == _gradientTransitionOptimizationB)
                    return;
                _gradientTransitionOptimizationB = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.GradientTransitionOptimization, RGBType.B, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte LowGrayUniformityR
        {
            get => _lowGrayUniformityR;
            set
            {
                if (value == _lowGrayUniformityR)
                    return;
                _lowGrayUniformityR = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayUniformity, RGBType.R, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte LowGrayUniformityG
        {
            get => _lowGrayUniformityG;
            set
            {
                if (value == _lowGrayUniformityG)
                    return;
                _lowGrayUniformityG = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayUniformity, RGBType.G, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte LowGrayUniformityB
        {
            get => _lowGrayUniformityB;
            set
            {
                if (value == _lowGrayUniformityB)
                    return;
                _lowGrayUniformityB = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.LowGrayUniformity, RGBType.B, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same offset-by-one path as the blanking level: the written register value is always
        /// UiToReg(value), never the raw UI number.
        /// </summary>
        public byte DeadPixelDetectionLevelR
        {
            get => _deadPixelDetectionLevelR;
            set
            {
                if (value == _deadPixelDetectionLevelR)
                    return;
                _deadPixelDetectionLevelR = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.DeadPixelDetectionLevel, RGBType.R, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte DeadPixelDetectionLevelG
        {
            get => _deadPixelDetectionLevelG;
            set
            {
                if (value == _deadPixelDetectionLevelG)
                    return;
                _deadPixelDetectionLevelG = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.DeadPixelDetectionLevel, RGBType.G, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        public byte DeadPixelDetectionLevelB
        {
            get => _deadPixelDetectionLevelB;
            set
            {
                if (value == _deadPixelDetectionLevelB)
                    return;
                _deadPixelDetectionLevelB = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.DeadPixelDetectionLevel, RGBType.B, UiToReg(value));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The dark line value spans two register fields. Instead of one SaveToRegister call, the
        /// setter splits it through WriteFirstRowDarkLineCompensation into a two-bit high part and
        /// an eight-bit low part.
        /// </summary>
        public ushort FirstRowDarkLineCompensationR
        {
            get => _firstRowDarkLineCompensationR;
            set
            {
                if (value == _firstRowDarkLineCompensationR)
                    return;
                _firstRowDarkLineCompensationR = value;
                WriteFirstRowDarkLineCompensation(RGBType.R, value);
                RaisePropertyChanged();
            }
        }

        public ushort FirstRowDarkLineCompensationG
        {
            get => _firstRowDarkLineCompensationG;
            set
            {
                if (value == _firstRowDarkLineCompensationG)
                    return;
                _firstRowDarkLineCompensationG = value;
                WriteFirstRowDarkLineCompensation(RGBType.G, value);
                RaisePropertyChanged();
            }
        }

        public ushort FirstRowDarkLineCompensationB
        {
            get => _firstRowDarkLineCompensationB;
            set
            {
                if (value == _firstRowDarkLineCompensationB)
                    return;
                _firstRowDarkLineCompensationB = value;
                WriteFirstRowDarkLineCompensation(RGBType.B, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The enable flag is stored as 1 or 0 in one field shared by all channels. After notifying
        /// the UI, the setter copies the flag to every view model in ListTransfer.
        /// </summary>
        public bool FailureLEDEliminationEn
        {
            get => _failureLEDEliminationEn;
            set
            {
                if (_failureLEDEliminationEn == value)
                    return;
                _failureLEDEliminationEn = value;
                RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.FailureLEDEliminationEn, RGBType.All, value ? 1 : 0);
                RaisePropertyChanged();
                // Runs after this field is updated. When another view model pushes the value back,
                // the equality check at the top of this setter returns, and the propagation stops.
                SyncFailureLEDEliminationEnToOtherFrequency();
            }
        }

        #endregion

        #region 主要方法

        private RelayCommand _clickFailureLEDEliminationEn;

        /// <summary>
        /// 失效灯剔除使能点击事件
        /// </summary>
        public RelayCommand ClickFailureLEDEliminationEn
        {
            // Created once on first access. The command runs OnUnSetConfig, which sends the
            // current value of FailureLEDEliminationEn to the scan board rather than changing it.
            get { return _clickFailureLEDEliminationEn ?? (_clickFailureLEDEliminationEn = new RelayCommand(OnUnSetConfig, false)); }
        }

        private RelayCommand _btnSettingDefault;

        /// <summary>
        /// Register设置默认值
        /// </summary>
        public RelayCommand BtnSettingDefault
        {
            get
            {
                // The lambda reads RegisterList when the command executes, not when the command is
                // created, so it restores defaults on whatever list is loaded at that moment.
                return _btnSettingDefault ?? (_btnSettingDefault = new RelayCommand(() =>
                {
                    SetRegisterDefaultValue(RegisterList);
                }, false));
            }
        }

        /// <summary>
        /// Pulls one register's fields into the properties. The switch key is register.Index - 1,
        /// so Index 2 selects case 1 (RextR) and Index 21 selects case 20. An index with no case,
        /// such as Index 1 or 6, changes nothing.
        /// </summary>
        public void SetUCPropertyValue(ChipCommon.Model.Register register)
        {
            // An Index below 1 would give a negative key. A missing RegisterList stops every read,
            // because the dark line cases index into that list.
            if (null == register || register.Index < 1 || RegisterList == null)
                return;

            // Cases 1 to 3 are the three Rext values; cases 4, 7 and 11 to 18 carry per-channel
            // fields; cases 19 and 20 carry the dark line parts, and case 20 also holds the enable
            // flag.
            switch (register.Index - 1)
            {
                // Rext is read into the backing field, so nothing is written back. ReadRextFromReg
                // turns readings below 300 into 1000: a reading of 0 becomes 1000, while 470 stays
                // 470. The channel text is then recomputed explicitly.
                case 1:
                    _rextR = ReadRextFromReg(RegisterAddressHelper.ReadRegBits(register, RGBType.All, RegisterMapper.RextR));
                    RaisePropertyChanged(nameof(RextR));
                    UpdateCurrentOutputR();
                    break;
                case 2:
                    _rextG = ReadRextFromReg(RegisterAddressHelper.ReadRegBits(register, RGBType.All, RegisterMapper.RextG));
                    RaisePropertyChanged(nameof(RextG));
                    UpdateCurrentOutputG();
                    break;
                case 3:
                    _rextB = ReadRextFromReg(RegisterAddressHelper.ReadRegBits(register, RGBType.All, RegisterMapper.RextB));
                    RaisePropertyChanged(nameof(RextB));
                    UpdateCurrentOutputB();
                    break;
                // From here on, properties are set through their public setters. A value that
                // differs from the current one is therefore also saved back through
                // UCPropertyNotify, while an equal value does nothing.
                case 4:
                    FirstRowCompensationTimeR = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.FirstRowCompensationTime);
                    FirstRowCompensationTimeG = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.FirstRowCompensationTime);
                    FirstRowCompensationTimeB = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.FirstRowCompensationTime);
                    break;
                case 7:
                    BlankTimeR = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.BlankTime);
                    BlankTimeG = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.BlankTime);
                    BlankTimeB = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.BlankTime);
                    break;
                // UpdateAllCurrentOutput is needed because a setter that sees an unchanged value
                // returns before refreshing the current text. It also recalculates with whatever
                // Rext and G2 values are current.
                case 11:
                    CurrentAdjustG1R = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.CurrentAdjustG1);
                    CurrentAdjustG1G = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.CurrentAdjustG1);
                    CurrentAdjustG1B = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.CurrentAdjustG1);
                    UpdateAllCurrentOutput();
                    break;
                case 12:
                    CurrentAdjustG2R = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.CurrentAdjustG2);
                    CurrentAdjustG2G = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.CurrentAdjustG2);
                    CurrentAdjustG2B = (byte)RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.CurrentAdjustG2);
                    UpdateAllCurrentOutput();
                    break;
                // RegToUiByte adds one, so register 0 shows as 1, and the setter's UiToReg turns
                // it back into 0. In an unchecked context, a reading of 255 would wrap to UI 0.
                case 13:
                    BlankingLevelR = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.BlankingLevel));
                    BlankingLevelG = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.BlankingLevel));
                    BlankingLevelB = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.BlankingLevel));
                    break;
                case 14:
                    LowGrayColorShiftComp1R = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.LowGrayColorShiftComp1));
                    LowGrayColorShiftComp1G = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.LowGrayColorShiftComp1));
                    LowGrayColorShiftComp1B = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.LowGrayColorShiftComp1));
                    break;
                case 15:
                    LowGrayColorShiftComp2R = RegToUiUshort(RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.LowGrayColorShiftComp2));
                    LowGrayColorShiftComp2G = RegToUiUshort(RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.LowGrayColorShiftComp2));
                    LowGrayColorShiftComp2B = RegToUiUshort(RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.LowGrayColorShiftComp2));
                    break;
                case 16:
                    GradientTransitionOptimizationR = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.GradientTransitionOptimization));
                    GradientTransitionOptimizationG = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.GradientTransitionOptimization));
                    GradientTransitionOptimizationB = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.GradientTransitionOptimization));
                    break;
                case 17:
                    LowGrayUniformityR = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.LowGrayUniformity));
                    LowGrayUniformityG = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.LowGrayUniformity));
                    LowGrayUniformityB = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.LowGrayUniformity));
                    break;
                case 18:
                    DeadPixelDetectionLevelR = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.R, RegisterMapper.DeadPixelDetectionLevel));
                    DeadPixelDetectionLevelG = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.G, RegisterMapper.DeadPixelDetectionLevel));
                    DeadPixelDetectionLevelB = RegToUiByte(RegisterAddressHelper.ReadRegBits(register, RGBType.B, RegisterMapper.DeadPixelDetectionLevel));
                    break;
                // Both the high-part and the low-part register trigger a refresh of all three
                // channels. Each dark line value is rebuilt from RegisterList entries 19 and 20
                // together, whichever of them changed.
                case 19:
                    RefreshFirstRowDarkLineCompensation(RGBType.R);
                    RefreshFirstRowDarkLineCompensation(RGBType.G);
                    RefreshFirstRowDarkLineCompensation(RGBType.B);
                    break;
                case 20:
                    RefreshFirstRowDarkLineCompensation(RGBType.R);
                    RefreshFirstRowDarkLineCompensation(RGBType.G);
                    RefreshFirstRowDarkLineCompensation(RGBType.B);
                    // Only a field value of exactly 1 counts as enabled. Setting the property also
                    // mirrors the flag into the ListTransfer view models.
                    FailureLEDEliminationEn = RegisterAddressHelper.ReadRegBits(register, RGBType.All, RegisterMapper.FailureLEDEliminationEn) == 1;
                    break;
            }
        }

        /// <summary>
        /// This interface member always throws NotSupportedException, so receiver card updates
        /// cannot be routed to this view model.
        /// </summary>
        public void UpdateDataFromRecvcard()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Entry point for loading a full register set: it keeps the list, then replays each
        /// register through SetUCPropertyValue in list order. A null or empty list leaves
        /// everything, including RegisterList, unchanged.
        /// </summary>
        public void SetAllRegisterToNormalMode(List<ChipCommon.Model.Register> registers)
        {
            if (registers == null || registers.Count <= 0)
                return;

            // Assigned before the loop because SetUCPropertyValue returns at once while
            // RegisterList is null, and the dark line refresh reads entries 19 and 20 of this
            // list.
            RegisterList = registers;

            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }
        }

        #endregion

        #region [IChipCurrentGain]

        /// <summary>
        /// Applies the gain through the G1 setters, so each changed channel is written to its
        /// register and its current text is recomputed. A null argument is ignored and keeps the
        /// previous cached object.
        /// </summary>
        public void SetGainInfo(GainInfo gainInfo)
        {
            if (null == gainInfo)
                return;

            _gainInfo = gainInfo;
            CurrentAdjustG1R = (byte)gainInfo.RGain;
            CurrentAdjustG1G = (byte)gainInfo.GGain;
            CurrentAdjustG1B = (byte)gainInfo.BGain;
        }

        /// <summary>
        /// Refreshes the cached object from the current G1 values on every call, so the returned
        /// gains match the page, and reports the fixed range 0 to 127.
        /// </summary>
        public GainInfo? GetGainInfo()
        {
            _gainInfo ??= new GainInfo();

            _gainInfo.RGain = CurrentAdjustG1R;
            _gainInfo.GGain = CurrentAdjustG1G;
            _gainInfo.BGain = CurrentAdjustG1B;

            _gainInfo.MaxGain = 127;
            _gainInfo.MinGain = 0;
            return _gainInfo;
        }

        /// <summary>
        /// Builds 128 steps that map each step i to register value i and gain i; step 64, for
        /// example, maps to register 64 and gain 64. This matches the 0 to 127 range GetGainInfo
        /// reports.
        /// </summary>
        public ChipCommonData.CurrentGainStepInfo? CreateDefineCurrentGainStepInfo()
        {
            var gainStepInfo = new ChipCommonData.CurrentGainStepInfo { TotalStep = 128 };
            for (var i = 0; i < gainStepInfo.TotalStep; i++)
            {
                gainStepInfo.GainStepMapping.Add(i, new ChipCommonData.RegistorGainMapping
                {
                    RegistorValue = i,
                    CurrentGain = i
                });
            }

            return gainStepInfo;
        }

        public ChipCommonData.CurrentGainStepInfo? GetGainStepInfo()
        {
            return _gainStepInfo;
        }

        /// <summary>
        /// Default gain of 64 for each channel, in the middle of the 128-step table built above.
        /// </summary>
        public DefaultGain GetDefaultGain()
        {
            return new DefaultGain
            {
                RLevel = 64,
                GLevel = 64,
                BLevel = 64
            };
        }

        #endregion

        /// <summary>
        /// Drops the register list, the notify delegate and the transfer list. After this, setters
        /// still update fields but pass a null delegate to SaveToRegister, and register reads stop
        /// at the RegisterList check.
        /// </summary>
        public void ClearReferences()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            ListTransfer = null;
        }

        #region UI/寄存器转换辅助方法

        /// <summary>
        /// Rext安全读取：寄存器未初始化时返回DefaultRext，用户手动修改的值保留
        /// </summary>
        private static int ReadRextFromReg(int regValue) => regValue >= 300 ? regValue : DefaultRext;

        /// <summary>
        /// 将UI显示值转换为寄存器值（寄存器值 = UI值 - 1）
        /// </summary>
        private static int UiToReg(int uiValue) => uiValue - 1;

        /// <summary>
        /// 将寄存器值（Q0格式，0~127）转换为UI显示值（1~128）
        /// </summary>
        private static byte RegToUiByte(int regValue) => (byte)(regValue + 1);

        /// <summary>
        /// 将寄存器值（Q0格式，0~8191）转换为UI显示值（1~8192）
        /// </summary>
        private static ushort RegToUiUshort(int regValue) => (ushort)(regValue + 1);

        #endregion

        #region 当前输出计算

        /// <summary>
        /// 根据公式计算电流输出：1.2×(G1×0.875/127+0.125)×(G2+1)/Rext
        /// G1=亮度调节, G2=可调电流, Rext不大于0时返回0
        /// </summary>
        private static double CalculateCurrentOutput(byte g1, byte g2, int rext)
        {
            // A zero or negative Rext would divide by zero or flip the sign, so the result is 0
            // and the text reads 0.0000 mA.
            if (rext <= 0)
                return 0;
            // Worked example: G1 = 127, G2 = 63 and Rext = 1000 give 1.2 × (0.875 + 0.125) × 64 /
            // 1000 = 0.0768. With G1 = 0, the bracket drops to its floor of 0.125.
            return 1.2 * ((g1 * 0.875 / 127) + 0.125) * (g2 + 1) / rext;
        }

        /// <summary>
        /// Formats with four decimals in the current culture and appends the unit, so 0.0768
        /// becomes "0.0768 mA"; in a culture with a decimal comma, the separator changes.
        /// </summary>
        private void UpdateCurrentOutputR()
        {
            CurrentOutputR = CalculateCurrentOutput(CurrentAdjustG1R, CurrentAdjustG2R, RextR).ToString("F4") + " mA";
        }

        private void UpdateCurrentOutputG()
        {
            CurrentOutputG = CalculateCurrentOutput(CurrentAdjustG1G, CurrentAdjustG2G, RextG).ToString("F4") + " mA";
        }

        private void UpdateCurrentOutputB()
        {
            CurrentOutputB = CalculateCurrentOutput(CurrentAdjustG1B, CurrentAdjustG2B, RextB).ToString("F4") + " mA";
        }

        /// <summary>
        /// Recomputes all three channels; used after a register read in which setters may have
        /// skipped their own refresh.
        /// </summary>
        private void UpdateAllCurrentOutput()
        {
            UpdateCurrentOutputR();
            UpdateCurrentOutputG();
            UpdateCurrentOutputB();
        }

        #endregion

        #region 第一行暗线补偿

        /// <summary>
        /// 从 Register index=19(高2位) 和 index=20(低8位) 读取第一行暗线补偿值
        /// </summary>
        private void RefreshFirstRowDarkLineCompensation(RGBType rgbType)
        {
            // Needs at least 21 entries, because the high part sits at list position 19 and the
            // low part at 20. A shorter list leaves the displayed values unchanged.
            if (RegisterList == null || RegisterList.Count <= 20)
                return;

            // These are list positions, not Register.Index values, so the result depends on the
            // list being in chip register order.
            var regHigh = RegisterList[19];
            var regLow = RegisterList[20];
            var high = RegisterAddressHelper.ReadRegBits(regHigh, rgbType, RegisterMapper.FirstRowDarkLineCompHigh);
            var low = RegisterAddressHelper.ReadRegBits(regLow, rgbType, RegisterMapper.FirstRowDarkLineCompLow);
            // Example: high 1 and low 43 give (1 << 8) | 43 = 299, which RegToUiUshort shows as
            // 300.
            var combined = (high << 8) | low;
            // Goes through SetFirstRowDarkLineCompensation instead of the public setter, so a
            // refresh does not write the same value back to the registers.
            SetFirstRowDarkLineCompensation(rgbType, RegToUiUshort(combined));
        }

        /// <summary>
        /// 将1~1024的UI值存入寄存器的高2位和低8位
        /// </summary>
        private void WriteFirstRowDarkLineCompensation(RGBType rgbType, int uiValue)
        {
            // Example: UI 300 gives register 299, split into high (299 >> 8) & 3 = 1 and low 299 &
            // 0xFF = 43.
            var regVal = uiValue - 1; // UI 1~1024 -> reg 0~1023
            // The mask keeps only two high bits, so values above 1023 lose their upper bits. UI
            // 1024 gives high 3 and low 255, the largest pair.
            RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.FirstRowDarkLineCompHigh, rgbType, (regVal >> 8) & 0x03);
            RegisterAddressHelper.SaveToRegister(UCPropertyNotify, RegisterMapper.FirstRowDarkLineCompLow, rgbType, regVal & 0xFF);
        }

        /// <summary>
        /// Sets the backing field and notifies the UI without any register write. Any RGBType other
        /// than R or G, including All, lands on the B field.
        /// </summary>
        private void SetFirstRowDarkLineCompensation(RGBType rgbType, ushort value)
        {
            switch (rgbType)
            {
                case RGBType.R:
                    _firstRowDarkLineCompensationR = value;
                    RaisePropertyChanged(nameof(FirstRowDarkLineCompensationR));
                    break;
                case RGBType.G:
                    _firstRowDarkLineCompensationG = value;
                    RaisePropertyChanged(nameof(FirstRowDarkLineCompensationG));
                    break;
                default:
                    _firstRowDarkLineCompensationB = value;
                    RaisePropertyChanged(nameof(FirstRowDarkLineCompensationB));
                    break;
            }
        }

        #endregion

        #region 主灯剔除使能同步其他频率

        /// <summary>
        /// 将当前频率的主灯剔除使能同步给其他频率
        /// </summary>
        private void SyncFailureLEDEliminationEnToOtherFrequency()
        {
            // Without a transfer list, this view model has nothing to mirror the flag to.
            if (ListTransfer == null)
                return;

            for (var i = 0; i < ListTransfer.Count; i++)
            {
                // Each entry's UC_Resister.DataContext must be this view model type; any other
                // type makes the cast throw InvalidCastException, and a null DataContext fails on
                // the next assignment.
                var ucChip = (UC_XM18160G_ExtendViewModel)ListTransfer[i].UC_Resister.DataContext;
                // The target's own setter writes its register, notifies its UI and syncs its own
                // transfer list. The equality check there ends the chain once the values match.
                ucChip.FailureLEDEliminationEn = FailureLEDEliminationEn;
            }
        }

        /// <summary>
        /// 透传弹框设置与寄存器处理
        /// </summary>
        private void OnUnSetConfig()
        {
            //判断基卡空接
            if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor == null)
            {
                // With no scan board accessor, nothing is sent at all, not even the register
                // groups.
                return;
            }
            //当前页面的开关是透传模式，先把寄存器设置发送，再发送检测mode的值
            var selectChipModel = CommonConstValue.Instance.ReceiverCardInstance.ChipList[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex];
            // The cast requires the selected chip to be built on Chip_XM18160G_Capability. Any
            // other chip type throws InvalidCastException before anything is sent.
            List<RegisterModel> registerModelLists = ((ChipAbstract<Chip_XM18160G_Capability>)selectChipModel).Register;
            // Each register model's group bytes go to their own 8 KB window: model i lands at
            // 0x3700_0000 + i × 8192, so i = 2 gives 0x3700_4000.
            for (var i = 0; i < registerModelLists.Count; i++)
            {
                var registerList = registerModelLists[i].Registers;
                var dataThree = ChipCommon.Helper.ChipRegisterHelper.GetSpecialGroupBytes(registerList);
                ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3()
                {
                    //继续在0x37000000的基础上增加下面寄存的偏移
                    //偏移的规律是基于8KB的偏移量（一个寄存器8KB）
                    ScanboardAddr = 0x3700_0000 + (uint)i * 8 * 1024,
                    DataThree = dataThree
                }, true);
            }
            // Twelve fixed six-byte packets. Only the last byte depends on the switch: it is 0x00
            // when enabled, and otherwise 0x10 on even entries and 0x13 on odd entries.
            byte[][] registerContent = new byte[12][];

            //乘数小于1
            registerContent[0] = [0xA8, 0x00, 0x00, 0x1B, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x10)];
            //分子小于1
            registerContent[1] = [0xA9, 0x00, 0x00, 0x1B, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x13)];
            //坏点检测使能
            registerContent[2] = [0xAA, 0x00, 0x00, 0x1B, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x10)];
            //比较系数
            registerContent[3] = [0xAB, 0x00, 0x00, 0x1B, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x13)];
            //亮灯使能
            registerContent[4] = [0xAC, 0x00, 0x00, 0x1B, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x10)];
            //特征亮度
            registerContent[5] = [0xAD, 0x00, 0x00, 0x1B, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x13)];
            //边界色差系数
            registerContent[6] = [0x28, 0x0F, 0x20, 0x37, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x10)];
            //有效通道
            registerContent[7] = [0x29, 0x0F, 0x20, 0x37, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x13)];
            //背景亮度
            registerContent[8] = [0x2A, 0x0F, 0x20, 0x37, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x10)];
            //坏点色差系数
            registerContent[9] = [0x2B, 0x0F, 0x20, 0x37, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x13)];
            //坏点条数阈值
            registerContent[10] = [0x2C, 0x0F, 0x20, 0x37, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x10)];
            //均匀性阈值
            registerContent[11] = [0x2D, 0x0F, 0x20, 0x37, 0x00, (byte)(FailureLEDEliminationEn ? 0x00 : 0x13)];
            // Packets go out in array order to the same address, and the loop stops at the first
            // failed send.
            foreach (var registerItem in registerContent)
            {
                //此处是最新协议的
                var ret = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3()
                {
                    ScanboardAddr = 0x10000B5,
                    DataThree = registerItem
                }, true);
                // On failure, the remaining packets, the one-byte packet and the bad point step
                // are all skipped, after a one-second notice.
                if (ret != PackageResult.Success)
                {
                    Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                    Splasher.Show(typeof(WaitWindow));
                    // Blocks the calling thread for one second so the splash message stays visible
                    // before it is closed.
                    Thread.Sleep(1000);
                    Splasher.Close();
                    return;
                }
            }

            //寄存器设置
            ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3()
            {
                ScanboardAddr = 33554857,
                DataThree = new byte[1] { FailureLEDEliminationEn ? (byte)0x55 : (byte)0x54 }
            }, true);

            // Reached only when all twelve packets succeeded. The one-byte packet sent just before
            // carries one of two fixed values chosen by the switch, and the bad point helper runs
            // only when enabling.
            if (FailureLEDEliminationEn)
            {
                //坏点检测程序，判断是否需要调用坏点检测接口
                _getBadPointHelper.OnButtonSetConfig(ChipHelper.GetBadPoint(), null);
            }
        }

        /// <summary>
        /// 设置寄存器为默认值
        /// </summary>
        private void SetRegisterDefaultValue(List<ChipCommon.Model.Register> registers)
        {
            // A missing or empty list is logged at tip level, and nothing is changed or shown.
            if (registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XM18160G芯片RegisterList为空",
                    Content = "Function = OnRestoreDefault",
                    ErrLevel = ErrLevel.Tips
                });
                return;
            }

            // Reads the driver chip type from the first module only, so ModuleInfos must hold at
            // least one entry or the indexer throws.
            var moduleChipType = CommonConstValue.Instance.ReceiverCardInstance.ConstData
                                     .CabinetConstructionInfo.ModuleInfos[0].DriverChipType;

            var chipType = ModuleChipTypeHelpher.Parse(moduleChipType);

            // Loads a default receiver card for that chip type; its ChipRegisterGroups supply the
            // default register values copied below.
            var receiverCardDefault = FourthChipLoader.GetFourthGenerationReceiverCard(chipType);
            if (receiverCardDefault == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XM18160G芯片未拿到默认接收卡对象",
                    Content = $"Function = {nameof(SetRegisterDefaultValue)}",
                    ErrLevel = ErrLevel.Tips
                });
                return;
            }

            //保存当前厂家设置的行数，列数，
            //这里恢复默认值不能影响厂家配置，所以保存厂家数值进行配置
            var currentScanCount =
                (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo
                    .ModuleInfos[0].ScanType;
            // These values are captured before the defaults overwrite the list. They are read from
            // the R channel, or All for the refresh rate select, so they can be written back
            // afterwards.
            var GclkP = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.GclkP, RGBType.R);
            var GclkM = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.GclkM, RGBType.R);
            var rowGclkHigh = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.LineGclkRegHigh, RGBType.R);
            var rowGclkLeft = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.LineGclkRegLow, RGBType.R);
            var selectRefNumCount = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.SelectedRefNumCount, RGBType.R);
            var visualRefreshRateSelect = RegisterAddressHelper.GetRegisterValue(registers, RegisterMapper.VisualRefreshRateSelect, RGBType.All);

            RegValueGroup[] registersGroups = receiverCardDefault.ConstData.ChipRegisterGroups;
            // Copies only as many groups as both sides have, so registers past the end of the
            // default table keep their current values.
            var count = Math.Min(registers.Count, registersGroups.Length);
            for (var i = 0; i < count; i++)
            {
                registers[i].R = registersGroups[i].Red;
                registers[i].G = registersGroups[i].Green;
                registers[i].B = registersGroups[i].Blue;
                // The V channel is filled from the default group's VRed value.
                registers[i].V = registersGroups[i].VRed;
            }
            // 间隔1和间隔2为最小值时，PCH在8KHz帧和4KHz帧出现了周期性的延长合设置无关，但是影响亮度与同步，重置寄存器后需要设置回厂家的行列数，否则会产生PCH延长。
            //关闭胶片模式恢复默认值有问题，导致无法显示，不能恢复为厂家默认值

            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.ScanCount, RGBType.AllWithV,
                (uint)currentScanCount);
            // Saved values go back with AllWithV, so R, G, B and V all receive the value that was
            // read from R.
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.GclkP, RGBType.AllWithV,
                (uint)GclkP);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.GclkM, RGBType.AllWithV,
                (uint)GclkM);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.LineGclkRegHigh, RGBType.AllWithV,
                (uint)rowGclkHigh);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.LineGclkRegLow, RGBType.AllWithV,
                (uint)rowGclkLeft);
            // Rext 恢复为默认值
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.RextR, RGBType.All, (uint)DefaultRext);
            // Rext joins the defaults instead of being preserved like the timing values: R, G and
            // B each receive DefaultRext.
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.RextG, RGBType.All, (uint)DefaultRext);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.RextB, RGBType.All, (uint)DefaultRext);
            // The refresh rate select is written back with RGBType.All, the same scope it was read
            // with, while SelectedRefNumCount goes to AllWithV.
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.VisualRefreshRateSelect, RGBType.All,
                (uint)visualRefreshRateSelect);
            RegisterAddressHelper.SaveRegisterValue(registers, RegisterMapper.SelectedRefNumCount, RGBType.AllWithV,
                (uint)selectRefNumCount);
            // Replays every register into the properties so the page shows the restored values.
            // Changed values also pass through the setters and UCPropertyNotify.
            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }

            // Shown once the list has been rewritten and replayed; the restore path has no failure
            // branch after the default card is found.
            NovaMessageBox.Show(LangStrResource.ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"), NovaMessageBoxImage.InFormation, false);
        }

        #endregion
    }
}
