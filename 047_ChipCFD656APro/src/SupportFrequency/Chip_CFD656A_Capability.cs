/*
 * Holds the driver-chip parameters shown in the frequency UI: M, N, row display period, low-gray
 * refresh option, gray enhance and drive clock mode. Each of these is mirrored to a receiver-card
 * register, and the derived figures (refresh rate, efficiency, GCLK frequency, blank time and gray
 * depth) are recomputed through a calculator. Init stores the register list, chip and frequency
 * model, builds the pick lists on the first call, reads every register into its property and then
 * recomputes. Setting a property writes its register and then calls UpdateCapability, which also
 * writes the subfield and change-row wait registers and finally flags out-of-range controls red.
 * Most fields are stored in the register as the shown value minus one.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_CFD656A_Pro.ExtendUI;
using Chip_CFD656A_Pro.Extensions;
using Chip_CFD656A_Pro.Properties;
using Chip_CFD656A_Pro.SupportFrequency2_1;
using Chip_CFD656A_Pro.Utils;
using Common.Controls;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using GalaSoft.MvvmLight;
using LangStrResource;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Enums;
using Nova.SelnoTor.Plugins.ChipCommon.Extensions;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Chip_CFD656A_Pro.SupportFrequency
{
    /// <summary>
    /// Capability model for the CFD656A driver page, built on the shared V2_1 capability base and
    /// tied to the UC_CFD656ADrive child view.
    /// </summary>
    [ChipChild(typeof(UC_CFD656ADrive))]
    public class Chip_CFD656A_Capability : Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// 清理引用
        /// </summary>
        public void ClearReferences()
        {
            //退出应用时注销语言切换
            _chip = null;
            FrequencyModel = null;
            // SwitchLanguage is accessed through the type, so it is a static event; while
            // subscribed, it keeps this instance reachable and calls it on every language switch.
            ConstValue.SwitchLanguage -= UpdateLanguage;
        }


        /// <summary>
        /// Sets defaults straight into fields rather than through setters, so nothing is written to
        /// registers before Init supplies them.
        /// </summary>
        public Chip_CFD656A_Capability()
        {
            //清理缓存，避免出现之前的芯片能力
            _chip = null;
            _caculator = new Chip_CFD656A_Caculator();
            _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
            _doubleChangeRowWaitTime = 0;
            // The default row display period is 32; the register form of this value would be 31.
            _rowDisplayPeriod = 32;
            // Hides the blue and green columns on the shared instance for as long as this
            // capability is in use.
            CommonConstValue.Instance.IsShowBlueColunm = Visibility.Collapsed;
            CommonConstValue.Instance.IsShowGreenColunm = Visibility.Collapsed;

            // Removing the handler before adding it keeps this instance subscribed at most once.
            ConstValue.SwitchLanguage -= UpdateLanguage;
            ConstValue.SwitchLanguage += UpdateLanguage;
        }

        /// <summary>
        /// Chip object passed to Init. While it is null, UpdateCapability does nothing, and
        /// RegisterUpdateCapability compares its ModeName with the card's selected chip.
        /// </summary>
        private object _chip;
        /// <summary>
        /// Fills the card's CapabilityParam and supplies blank time, change-row wait time and the
        /// DCLK minimum.
        /// </summary>
        private readonly Chip_CFD656A_Caculator _caculator;
        /// <summary>
        /// Captured once at construction from the shared receiver card instance; UpdateCapability
        /// only reads its BrightEfficiency as a gate.
        /// </summary>
        private readonly ReceiverCardConstData _receiverConstData;
        /// <summary>
        /// Last change-row wait time from the calculator, kept unclamped so SetControlRed can flag
        /// values that are non-integer or above 255.
        /// </summary>
        private double _doubleChangeRowWaitTime;

        /// <summary>
        /// 语言切换时更新
        /// </summary>
        public override void UpdateLanguage()
        {
            // Rebuilds the mode list so the display names follow the new language, then reselects
            // by key because the old item objects have been replaced.
            if (DrivedDclkMode != null)
            {
                int drivedDclkMode = DrivedDclkMode.Key;
                InitDrivedDclkModeList();
                DrivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == drivedDclkMode);
            }
        }

        /// <summary>
        /// Set from the card's CapabilityParam.GrayDepth at the end of SetGrayDepth, after any
        /// enhance bit has been added.
        /// </summary>
        public int GrayDepth
        {
            get { return _grayDepth; }
            set { SetProperty(ref _grayDepth, value, nameof(GrayDepth)); }
        }

        private int _grayDepth;

        /// <summary>
        /// Raises a change only when the value differs; its name is passed to
        /// UpdateGrayDepthWith18Bit at the end of UpdateCapability.
        /// </summary>
        public int GrayDepth18Bit
        {
            get
            {
                return _grayDepth18Bit;
            }
            set
            {
                if (_grayDepth18Bit == value)
                    return;

                _grayDepth18Bit = value;
                RaisePropertyChanged(() => GrayDepth18Bit);
            }
        }

        private int _grayDepth18Bit;

        public float BlackFieldTime
        {
            get { return _blackFieldTime; }
            set { SetProperty(ref _blackFieldTime, value, nameof(BlackFieldTime)); }
        }

        public override int Line1Col4Empty { get; set; }

        private float _blackFieldTime;
        /// <summary>
        /// 驱动输出时钟模式
        /// </summary>
        public KeyAndValue DrivedDclkMode
        {
            get => drivedDclkMode;
            set
            {
                SetProperty(ref drivedDclkMode, value, nameof(DrivedDclkMode), () =>
                {
                    // Saves the register, recomputes, then reports a DclkClock parameter change
                    // with the LoadCapacity token.
                    SaveDrivedDclkMode();
                    UpdateCapability();
                    CapParamChangeComplete(ReceiverParamEnum.DclkClock, MessengerToken.LoadCapacity);
                });
            }
        }
        private KeyAndValue drivedDclkMode;
        public string GclkFreq
        {
            get => _gclkFreq;
            set => SetProperty(ref _gclkFreq, value, nameof(GclkFreq));

        }
        private string _gclkFreq;

        /// <summary>
        /// Unlike the other setters, this one has no equality check, so every assignment, including
        /// an unchanged one from UpdateM, rewrites the register and recomputes.
        /// </summary>
        public int M
        {
            get => _m;
            set
            {
                // M multiplies the GCLK frequency in UpdateCapability; the register holds M minus
                // one.
                _m = value;
                RaisePropertyChanged(() => M);
                SaveM();
                UpdateCapability();
            }
        }
        private int _m;
        /// <summary>
        /// N divides the GCLK frequency; the register holds N minus one and the pick list offers 1
        /// to 4.
        /// </summary>
        public int N
        {
            get => _n;
            set
            {
                SetProperty(ref _n, value, nameof(N), () =>
                {
                    SaveN();
                    UpdateCapability();
                });
            }
        }
        private int _n;

        public int Line3Col4Empty { get; set; }

        /// <summary>
        /// 行显示周期
        /// </summary>
        public int RowDisplayPeriod
        {
            get => _rowDisplayPeriod;
            set
            {
                SetProperty(ref _rowDisplayPeriod, value, nameof(RowDisplayPeriod), () =>
                {
                    SaveRowDisplayPeriod();
                    UpdateCapability();
                });
            }
        }

        private int _rowDisplayPeriod;



        /// <summary>
        /// 隔帧刷新优化
        /// </summary>
        public int LowGrayRefreshOpt
        {
            get
            {
                return _lowGrayRefreshOpt;
            }
            set
            {
                SetProperty(ref _lowGrayRefreshOpt, value, nameof(LowGrayRefreshOpt), () =>
                {
                    SaveLowGrayRefreshOpt();
                    UpdateCapability();
                });
            }
        }
        private int _lowGrayRefreshOpt;

        /// <summary>
        /// 使能灰度增强
        /// </summary>
        public bool EnableGrayEnhance
        {
            get => _enableGrayEnhance;
            set
            {
                SetProperty(ref _enableGrayEnhance, value, nameof(EnableGrayEnhance), () =>
                {
                    // The register is written, then capability is recomputed so the shown gray
                    // depth follows.
                    SaveGrayScaleEnhance();
                    UpdateCapability();
                });
            }
        }

        private bool _enableGrayEnhance;

        public int Line4Col4Empty { get; set; }



        /// <summary>
        /// M行数据
        /// </summary>
        public ObservableCollection<int> M_ItemSourse
        {
            get => _m_ItemSourse;
            set => SetProperty(ref _m_ItemSourse, value, nameof(M_ItemSourse));
        }
        private ObservableCollection<int> _m_ItemSourse;
        public ObservableCollection<int> N_ItemSourse
        {
            get { return _n_ItemSourse; }
            set { SetProperty(ref _n_ItemSourse, value, nameof(N_ItemSourse)); }
        }
        private ObservableCollection<int> _n_ItemSourse;

        public ObservableCollection<KeyAndValue> DrivedDclkMode_ItemSourse
        {
            get => _drivedDclkMode_ItemSourse;
            set => SetProperty(ref _drivedDclkMode_ItemSourse, value, nameof(DrivedDclkMode_ItemSourse));
        }
        private ObservableCollection<KeyAndValue> _drivedDclkMode_ItemSourse;

        /// <summary>
        /// Runs the base update first, then reads each register through its property. Each
        /// assignment therefore saves back and recomputes again.
        /// </summary>
        public override void UpdateReceiverCardToUIParam()
        {
            base.UpdateReceiverCardToUIParam();
            UpdateM();
            UpdateN();
            UpdateDrivedDclkMode();
            UpdateRowDisplayPeriod();
            UpdateLowGrayRefreshOpt();
            UpdateGrayScaleEnhance();
        }

        private void UpdateM()
        {
            // Before the first Init builds the list, the register is not read.
            if (M_ItemSourse == null || Registers == null)
                return;

            // The register stores M minus one; for example, a register value of 7 gives M = 8.
            M = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.M) + 1;
        }

        private void UpdateN()
        {
            if (N_ItemSourse == null || Registers == null)
                return;

            N = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.N) + 1;
        }

        /// <summary>
        /// 更新驱动输出的时钟模式
        /// </summary>
        private void UpdateDrivedDclkMode()
        {
            if (DrivedDclkMode_ItemSourse == null || Registers == null)
                return;

            int modeValue = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.DriverDclkMode);
            // A register value other than 0 or 1 finds no item and sets null, which
            // SaveDrivedDclkMode then skips.
            DrivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == modeValue);
        }

        private void UpdateRowDisplayPeriod()
        {
            if (Registers == null)
                return;

            // For example, a register value of 31 gives the default period of 32.
            RowDisplayPeriod = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.RowDisplayPeriod) + 1;
        }

        private void UpdateLowGrayRefreshOpt()
        {
            if (Registers == null)
                return;

            LowGrayRefreshOpt = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.LowGrayRefreshOpt) + 1;
        }

        private void UpdateGrayScaleEnhance()
        {
            if (Registers == null)
                return;

            // Any nonzero register value counts as enabled.
            EnableGrayEnhance = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GrayScaleEnhance) != 0;
        }

        private void InitDrivedDclkModeList()
        {
            // Keys equal the register values: 0 is single edge and 1 is double edge.
            var info = new ObservableCollection<KeyAndValue>()
            {
                new KeyAndValue(){Key = 0,Value =0, DispalyName = ModeBase.GetLangStrEx("单沿","chip_SingleEdge") },
                new KeyAndValue(){Key = 1,Value =1, DispalyName = ModeBase.GetLangStrEx("双沿","chip_DoubleEdge") }
            };

            DrivedDclkMode_ItemSourse = new ObservableCollection<KeyAndValue>(info);
        }

        private void InitNItemList()
        {
            N_ItemSourse = new ObservableCollection<int>() { 1, 2, 3, 4 };
        }

        private void InitMItemList()
        {
            M_ItemSourse = new ObservableCollection<int>();

            int maxValue = 64;
            // Offers M from 1 to 64, so the register range is 0 to 63.
            for (int i = 1; i <= maxValue; i++)
            {
                M_ItemSourse.Add(i);
            }
        }


        /// <summary>
        /// 重写时钟源列表
        /// 数值为125/64 - 125/8，按分频系数从大到小排列
        /// </summary>
        public override void InitDclkItemList()
        {
            DclkClock_ItemSourse.Clear();

            var dclkMin = 8;
            var dclkMax = 64;

            var info = new List<KeyAndValue>();
            var ks = new List<string>();
            for (var i = dclkMax; i >= dclkMin; i--)
            {
                var host = 125f / i;
                var fominValue = host.ToString("f2");
                if (!ks.Contains(fominValue))
                {
                    info.Add(new KeyAndValue() { Key = i, Value = fominValue, DispalyName = $"{fominValue} MHz" });
                    ks.Add(fominValue);
                }
            }

            DclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(info);
        }

        /// <summary>
        /// Lists must exist before UpdateReceiverCardToUIParam runs, because UpdateM, UpdateN and
        /// UpdateDrivedDclkMode return early while their lists are null. A call with isFirst false
        /// keeps the earlier lists.
        /// </summary>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Registers = regs;
            _chip = chipTemp;
            FrequencyModel = frequencyModel;
            if (isFirst)
            {
                InitDclkItemList();
                InitDclkPhaseItemList();
                InitNItemList();
                InitMItemList();
                InitDrivedDclkModeList();
            }

            UpdateReceiverCardToUIParam();
            UpdateCapability();

        }

        /// <summary>
        /// Writes every UI value back after the base save, with the same minus-one encoding used on
        /// read.
        /// </summary>
        public override void SaveUIParamToReceiverCard()
        {
            base.SaveUIParamToReceiverCard();
            SaveM();
            SaveN();
            SaveGrayScaleEnhance();
            SaveLowGrayRefreshOpt();
            SaveRowDisplayPeriod();
            SaveDrivedDclkMode();
        }

        private void SaveDrivedDclkMode()
        {
            // With no mode selected, the register keeps its previous value.
            if (DrivedDclkMode == null)
                return;

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.DriverDclkMode, RGBType.All, (uint)DrivedDclkMode.Key);
        }

        private void SaveM()
        {
            // Mirrors the +1 in UpdateM; for example, M = 8 stores 7.
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.M, RGBType.All, (uint)(M - 1));
        }

        private void SaveN()
        {
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.N, RGBType.All, (uint)(N - 1));
        }

        private void SaveGrayScaleEnhance()
        {
            // Stores 1 when enabled and 0 otherwise.
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GrayScaleEnhance, RGBType.All, (uint)(EnableGrayEnhance ? 1 : 0));
        }

        private void SaveLowGrayRefreshOpt()
        {
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LowGrayRefreshOpt, RGBType.All, (uint)(LowGrayRefreshOpt - 1));
        }

        private void SaveRowDisplayPeriod()
        {
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.RowDisplayPeriod, RGBType.All, (uint)(RowDisplayPeriod - 1));
        }

        /// <summary>
        /// Returns while module info is still loading, or when vsfreq differs from the model's
        /// FixedValue. A null model also returns, because the lifted comparison is then unequal.
        /// This lets only the instance whose model frequency matches go on.
        /// </summary>
        public override void RegisterUpdateCapability(float vsfreq = -1)
        {
            //模组初始化正在进行中...
            if (
                (
                        _receiverCard.ConstData.CabinetConstructionInfo == null
                    ||  _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null
                )
                ||
                (vsfreq != FrequencyModel?.FixedValue)
            )
            {
                return;
            }

            // Proceeds only when the card's selected chip and this instance's chip share a
            // ModeName. It then syncs the register data and recomputes at the model frequency.
            var chip1 = _receiverCard.ChipList?[_receiverCard.SelectChipModelIndex] as IChipCommon;
            var chip2 = _chip as IChipCommon;

            if (chip1 is null || chip2 is null || chip1.ModeName != chip2.ModeName)
            {
                return;
            }

            this.SyncRegisterData();
            UpdateCapability();
        }

        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            // Writes the module scan type minus one to the ScanCount register of this instance's
            // Registers.
            var val = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType;
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.ScanCount, RGBType.All, (uint)(val - 1));
        }

        public override AddFrequencyModel GetFrequencyModel()
        {
            Chip_CFD656A chip = (Chip_CFD656A)ChipCommon.ConstValue.NowSelectChipCommon;
            // This instance's position in the current chip's CardParam selects the matching
            // default model. A missing or out-of-range position returns null.
            var index = chip.CardParam.IndexOf(this);
            if (index < 0 || index >= chip.FrequencyDefaults.Count)
                return null;



            return chip.FrequencyDefaults[index];
        }

        /// <summary>
        /// 芯片能力相关参数更新
        /// </summary>
        public override void UpdateCapability(float vsfreq = -1)
        {
            // The frequency is chosen by priority: 60 by default, then the model's FixedValue,
            // then an explicit vsfreq, where -1 means none was given.
            float freqValue = 60;

            if (_chip == null || _receiverCard == null || Registers == null)
            {
                return;
            }

            if (FrequencyModel != null)
            {
                freqValue = FrequencyModel.FixedValue;
            }

            if (vsfreq != -1)
            {
                freqValue = vsfreq;
            }

            // The calculator fills the card's CapabilityParam, which every following step reads.
            _caculator.UpdateCapability<ModuleChipType>(_receiverCard, freqValue, false);
            try
            {
                // For example, RefNumPerVs 8 at 60 Hz gives a refresh rate of 480.
                RefreshRate = (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * freqValue);
                if (_receiverConstData.CapabilityParam.BrightEfficiency > 0)
                {
                    // Converts the ratio to a percentage rounded to two decimals through string
                    // formatting; for example, 0.8567 becomes 85.67.
                    BrightEfficiency = decimal.Parse((_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100).ToString("f2"));
                }

                // For example, DclkUnitCycle 8 with M = 4 and N = 2 gives 125/8 × 4 / 2 = 31.25,
                // shown as "31.25MHz".
                var gclkFreq = 125.0f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle * M / N;
                GclkFreq = $"{gclkFreq.ToString("f2")}MHz";
                BlackFieldTime = _caculator.GetBlankTime();
                SetGrayDepth();
                UpdateSubFields();
                _doubleChangeRowWaitTime = _caculator.GetChangeRowWaitTime(_receiverCard);
                // The wait time is clamped to 255 for the register, so 300 is written as 255,
                // while the field keeps 300 for the red check.
                uint doubleTimes = (uint)(_doubleChangeRowWaitTime > 255 ? 255 : _doubleChangeRowWaitTime);
                RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.ChangeRowWaitTime, RGBType.All, doubleTimes);
            }
            catch (DivideByZeroException e)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "计算参数错误", Content = $"Function = UpdateCapability, Exception={e.StackTrace}", ErrLevel = ErrLevel.None });
            }
            this.UpdateGrayDepthWith18Bit(nameof(GrayDepth), nameof(GrayDepth18Bit));

            SetControlStatus();
        }

        private bool HasDecimal(double num)
        {
            // Any fractional part larger than 1e-12 counts; for example, 12.5 gives true and 12.0
            // gives false.
            double isInt = num % 1;
            return Math.Abs(isInt) > 1e-12;
        }

        /// <summary>
        /// 设置显示子帧率
        /// </summary>
        private void UpdateSubFields()
        {
            if (_receiverCard == null || Registers == null || LowGrayRefreshOpt == 0)
                return;


            // Integer division, for example RefNumPerVs 20 with option 3 gives 6. The result is
            // capped at 128, raised to at least 1, and written minus one, so the register stays
            // within 0 to 127.
            long subfield = (long)_receiverCard.ConstData.CapabilityParam.RefNumPerVs / LowGrayRefreshOpt;
            subfield = Math.Min(subfield, 128L);
            subfield = subfield > 0 ? subfield : 1;
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.Subfields, RGBType.All, (uint)subfield - 1);
        }

        /// <summary>
        /// 设置灰度显示
        /// </summary>
        public void SetGrayDepth()
        {
            if (_receiverCard == null || Registers == null)
                return;

            //驱动允许灰度增强
            if (_receiverCard.ConstData.CapabilityParam.GrayDepth < 16)
            {
                if (ExpandHelper.FindFrequencyControl(nameof(EnableGrayEnhance), FreqyencyGroupEnum.DriverInfo) is NovaCheckBox novaCheckBox)
                {
                    novaCheckBox.IsEnabled = true;
                }

                if (EnableGrayEnhance)
                {
                    _receiverCard.ConstData.CapabilityParam.GrayDepth += 1;
                    _receiverCard.ConstData.CapabilityParam.MaxGamma = _receiverCard.ConstData.CapabilityParam.MaxGamma * 2u > 65535u ? 65535u : _receiverCard.ConstData.CapabilityParam.MaxGamma * 2u;
                }
            }
            else
            {
                // At 16 bits or more the checkbox is disabled and the enhance setting does not
                // change the depth.
                if (ExpandHelper.FindFrequencyControl(nameof(EnableGrayEnhance), FreqyencyGroupEnum.DriverInfo) is NovaCheckBox novaCheckBox)
                {
                    novaCheckBox.IsEnabled = false;
                }
            }
            GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;
        }

        /// <summary>
        /// 设置控件状态
        /// </summary>
        public override void SetControlStatus()
        {

            // Controls are only flagged red while nothing is being sent.
            if (!CommonConstValue.Instance.IsSending)
            {
                SetControlRed();
            }
        }

        /// <summary>
        /// 设置控件异常报红
        /// </summary>
        public override void SetControlRed()
        {
            //驱动输出时钟
            var gclk = ExpandHelper.FindFrequencyControl(nameof(GclkFreq), FreqyencyGroupEnum.DriverInfo) as NovaTextBlock;
            //效率
            var bLeff = ExpandHelper.FindFrequencyControl(nameof(BrightEfficiency), FreqyencyGroupEnum.DriverInfo) as NovaTextBlock;
            //芯片灰度位数
            var grayDepth = ExpandHelper.FindFrequencyControl(nameof(GrayDepth), FreqyencyGroupEnum.DriverInfo) as NovaTextBlock;
            //系统最大刷新帧率
            var refreshRate = ExpandHelper.FindFrequencyControl(nameof(RefreshRate), FreqyencyGroupEnum.DriverInfo) as NovaTextBlock;


            // Gives up unless all four text controls and the GCLK text exist.
            if (gclk == null || bLeff == null || grayDepth == null || GclkFreq == null || refreshRate == null)
                return;

            //控件错误高亮红显示
            bLeff.IsError = BrightEfficiency > 100;

            double jige;
            // Strips the unit that UpdateCapability appended so the number can be parsed back.
            var jgV = double.TryParse(GclkFreq.Replace("MHz", ""), out jige);
            // GCLK is flagged when the total GCLK units per scan fall short of the needed count,
            // or when the parsed frequency lies outside 1 to 200 MHz.
            gclk.IsError = _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan < _receiverCard.ConstData.CapabilityParam.GclkCountPerScan || (jgV && ((jige > 200 || jige < 1)));

            grayDepth.IsError = GrayDepth > 16;

            refreshRate.IsError = (RefreshRate) < 0;

            if (ExpandHelper.FindFrequencyControl(nameof(BlankTime), FreqyencyGroupEnum.DriverInfo) is NovaNumberField blankTime)
            {
                // Flagged when the wait time is non-integer or exceeds the 255 the register can
                // hold.
                blankTime.IsError = HasDecimal(_doubleChangeRowWaitTime) || _doubleChangeRowWaitTime > 255;
            }

            //DCLK时钟源错误判断
            if (ExpandHelper.FindFrequencyControl(nameof(DclkClock), FreqyencyGroupEnum.DriverInfo) is NovaComboBox dclk)
            {
                if (DclkClock != null && FrequencyModel != null)
                {
                    // For example, a divider key of 16 gives 7.8125 MHz, which is flagged when it
                    // is below the calculator's minimum for the model frequency.
                    var dclkVal = 125.0f / DclkClock.Key;
                    var dclkFreMin = _caculator.GetDclkFreMin(_receiverCard, FrequencyModel.FixedValue);
                    var isError = dclkVal < dclkFreMin;
                    dclk.IsError = isError;
                }
            }
        }
    }
}
