/*
 * Keeps the GCLK clock divider, phase, duty cycle, multiplier, refresh count and gray depth for a
 * CFD325S receiver card, and moves them between bindable UI properties, the card's CapabilityParam
 * and the register list. Init stores the registers, chip and frequency model, builds the option
 * lists on first load, pushes card values into the properties, and then runs UpdateCapability.
 * Each property setter writes its value back to the card or registers and then calls
 * UpdateCapability. UpdateCapability passes the sync frequency to the calculator, reads the
 * refresh rate, brightness efficiency and gray depth back from CapabilityParam, and marks
 * out-of-range controls as errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_CFD325S_Pro.SupportFrequency2_1;
using Chip_CFD325S_Pro.Utils;
using Common.Log;
using Common.Params;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;

namespace Chip_CFD325S_Pro.SupportFrequency
{
    [ChipChild("Chip_CFD325S_Pro.ExtendUI.UC_CFD325SDrive")]
    public class Chip_CFD325S_Capability : Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// Backing fields for the bindable properties. Most are written through SetProperty, but
        /// the phase helpers set _gclkPhase directly and raise the change themselves.
        /// </summary>
        private int _grayDepth;
        private int _grayDepth18Bit;
        private KeyAndValue _gclkClock;
        private string _gclkActualFreq;
        private ObservableCollection<int> _gclkPhase_ItemSourse;
        private ObservableCollection<int> _gclkMultiply_ItemSourse;
        private ObservableCollection<int> _refreshNum_ItemSourse;
        private int _gclkPhase;
        private int _gclkDuty;
        private int _gclkMultiply;
        private int _refreshNum;
        private ObservableCollection<KeyAndValue> _gclkClock_ItemSourse;

        /// <summary>
        /// Drops the chip and frequency model references and unsubscribes from the static
        /// SwitchLanguage event, so that event no longer holds this instance.
        /// </summary>
        public void ClearReferences()
        {
            _chip = null;
            FrequencyModel = null;
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
        }
        /// <summary>
        /// Creates the calculator, caches the shared receiver card constant data, and sets the
        /// controller defaults: phase 2, duty 50, multiplier 1, refresh count 1.
        /// </summary>
        public Chip_CFD325S_Capability()
        {
            _chip = null;
            _caculator = new Chip_CFD325S_Caculator();
            _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;

            //特有控制器参数
            _gclkPhase = 2;
            _gclkDuty = 50;
            _gclkMultiply = 1;
            _refreshNum = 1;
            _gclkClock_ItemSourse = new ObservableCollection<KeyAndValue>();

            // Removing the handler before adding it keeps a single subscription; removing a
            // handler that was never added does nothing in C#.
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
            Common.Params.ConstValue.SwitchLanguage += UpdateLanguage;
        }

        /// <summary>        
        /// 方法 GetFrequencyModel，获取频率参数结构体
        /// </summary>
        public override AddFrequencyModel GetFrequencyModel()
        {
            // Looks up this capability's position in the selected chip's CardParam list and uses
            // it to pick the matching FrequencyDefaults entry. Returns null when IndexOf gives -1
            // or the index is past the end of the defaults.
            Chip_CFD325S chipUi = ((Chip_CFD325S)ChipCommon.ConstValue.NowSelectChipCommon);
            int currentModeIndex = chipUi.CardParam.IndexOf(this);
            if (currentModeIndex < 0 || currentModeIndex >= chipUi.FrequencyDefaults.Count)
                return null;
            return chipUi.FrequencyDefaults[currentModeIndex];
        }

        /// <summary>        
        /// 方法 SetScanCountToRegister，设置扫描数量到寄存器
        /// </summary>
        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            // The register list must be long enough to contain the ScanCount address, or nothing
            // is written.
            if (registers == null || registers.Count <= RegisterMapper.ScanCount.Address)
                return;
            // 计算扫描数量寄存器值
            int index1 = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType - 1;
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, registers, RegisterMapper.ScanCount,
              (RGBType)6, (uint)index1);
        }

        /// <summary>        
        /// 方法 UpdateCapability，更新功能
        /// </summary>
        /// <param name="vsfreq">同步频率</param>
        public override void UpdateCapability(float vsfreq = -1)
        {
            //调整扩展参数
            var vfreq = 60F;
            // Without a chip, card and register list the whole update is skipped. Otherwise vfreq
            // starts at 60, the frequency model's FixedValue replaces it, and a caller's vsfreq
            // replaces that; -1 means no value was passed.
            if (_chip != null && _receiverCard != null && Registers != null)
            {
                if (FrequencyModel != null)
                {
                    vfreq = FrequencyModel.FixedValue;
                }
                if (vsfreq != -1)
                {
                    vfreq = vsfreq;
                }
                //频率分频为0时,设置分频为设置分频为Dclk(防止默认分频为0时,下面计算为除0异常)
                if (_receiverCard.ConstData.CapabilityParam.GclkUnitCycle == 0 && DclkClock != null)
                {
                    // Relies on DclkClock being set; when it is null, a zero cycle stays as it is.
                    _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)DclkClock.Key;
                }
                // The CapabilityParam fields read below are read only after this calculator run
                // for vfreq.
                _caculator.UpdateCapability<ModuleChipType>(_receiverCard, vfreq, false);
                try
                {
                    // Refreshes per Vsync times the frame rate, truncated; for example, 32 per
                    // Vsync at 60 Hz gives 1920.
                    RefreshRate = (int)((float)_receiverCard.ConstData.CapabilityParam.RefNumPerVs * vfreq);
                    if (_receiverConstData.CapabilityParam.BrightEfficiency > 0)
                    {
                        // Efficiency is shown as a percentage rounded to two places: 0.8567
                        // becomes "85.67" and parses back to 85.67m.
                        BrightEfficiency = decimal.Parse((_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100).ToString("f2"));
                    }
                    // Assigning GrayDepth goes through SetProperty. The explicit call on the next
                    // line writes the PWM register whether or not the setter's callback ran.
                    GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;
                    SaveGrayDepthToPwmRegister();
                    UpdateGclkActualFreq();
                }
                catch (System.DivideByZeroException divideEx)
                {
                    // Only divide-by-zero is caught, and it is logged at Info level. The 18-bit
                    // gray depth update and the control status below still run afterwards.
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "计算参数错误",
                        Content = "Function = UpdateCapability, Exception=" + divideEx.StackTrace,
                        ErrLevel = ErrLevel.Info
                    });
                }

                this.UpdateGrayDepthWith18Bit(nameof(GrayDepth), nameof(GrayDepth18Bit));
                SetControlStatus();
            }
        }

        /// <summary>
        /// 方法 SetControlStatus，设置功能是否可用
        /// </summary>
        public override void SetControlStatus()
        {
            // Error highlighting is refreshed only while no send is in progress.
            if (!CommonConstValue.Instance.IsSending)
            {
                SetControlRed();
            }
        }

        /// <summary>
        /// Each control is found by the name of the property it shows, in the Normal group. A
        /// control that is missing or of a different type is skipped.
        /// </summary>
        public override void SetControlRed()
        {
            if (_receiverCard == null)
                return;
            Nova.DMLayer.Object.CapabilityParam.CapabilityParam param = _receiverCard.ConstData.CapabilityParam;
            var brightEfficiencyControl = ExpandHelper.FindFrequencyControl(nameof(BrightEfficiency), FreqyencyGroupEnum.Normal) as NovaTextBlock;
            if (brightEfficiencyControl != null)
            {
                // Efficiency is a percentage, so values outside 0–100 are flagged.
                brightEfficiencyControl.IsError = BrightEfficiency > 100 || BrightEfficiency < 0;
            }
            var refreshRateControl = ExpandHelper.FindFrequencyControl(nameof(RefreshRate), FreqyencyGroupEnum.Normal) as NovaTextBlock;
            if (refreshRateControl != null)
            {
                refreshRateControl.IsError = RefreshRate < 0;
            }
            var dataGrayControl = ExpandHelper.FindFrequencyControl(nameof(GrayDepth), FreqyencyGroupEnum.Normal) as NovaTextBlock;
            if (dataGrayControl != null)
            {
                // Gray depth is valid from 13 to 16 bits inclusive. The unit text also shows the
                // card's MaxGamma.
                dataGrayControl.IsError = GrayDepth < 13 || GrayDepth > 16;
                dataGrayControl.DescWidth = new System.Windows.GridLength(100);
                dataGrayControl.Unit = string.Format("Bit (GammaMax:{0})", _receiverCard.ConstData.CapabilityParam.MaxGamma);
            }

            // True when the total GCLK unit count per scan is smaller than the GCLK count per
            // scan. The clock and refresh count combos below get this same flag.
            var totalTime = param.TotalGclkUintCountPerScan < param.GclkCountPerScan;
            var gclkClockContrl = ExpandHelper.FindFrequencyControl(nameof(GclkClock), FreqyencyGroupEnum.Normal) as NovaComboBox;
            if (gclkClockContrl != null)
            {
                 gclkClockContrl.IsError = totalTime;
            }
            var refreshNumControl = ExpandHelper.FindFrequencyControl(nameof(RefreshNum), FreqyencyGroupEnum.Normal) as NovaComboBox;
            if (refreshNumControl != null)
            {
                refreshNumControl.IsError = totalTime;
            }

            var dclkClockControl = ExpandHelper.FindFrequencyControl(nameof(DclkClock), FreqyencyGroupEnum.Normal) as NovaComboBox;
            if (dclkClockControl != null && DclkClock != null && FrequencyModel != null)
            {
                // 125 divided by the divider key gives the DCLK frequency in MHz; for example, key
                // 5 gives 25. It is flagged when below the calculator's minimum for the model's
                // fixed frequency.
                var dclk = 125F / DclkClock.Key;
                var dclkFreMin = _caculator.GetDclkFreMin(_receiverCard, FrequencyModel.FixedValue);
                var isError = dclk < dclkFreMin;
                dclkClockControl.IsError = isError;
            }
        }
        #region 控制器
        #region 参数变更，保存新参数

        /// <summary>
        /// Nothing here depends on the language, so the SwitchLanguage handler does nothing.
        /// </summary>
        public override void UpdateLanguage() { }
        /// <summary>
        /// 灰阶深度
        /// </summary>
        public int GrayDepth { get => _grayDepth; set => SetProperty(ref _grayDepth, value, nameof(GrayDepth), SaveGrayDepthToPwmRegister); }

        /// <summary>
        /// 18Bit灰阶深度
        /// </summary>
        public int GrayDepth18Bit { get => _grayDepth18Bit; set => SetProperty(ref _grayDepth18Bit, value, nameof(GrayDepth18Bit)); }

        public int Line2Col4Empty { get; set; }

        /// <summary>
        /// Gclk时钟
        /// </summary>
        public KeyAndValue GclkClock
        {
            get => _gclkClock;
            set
            {
                // A null assignment is ignored, so the previous clock stays selected.
                if(value == null)
                {
                    return;
                }
                // The divider is saved before UpdateCapability runs, so the calculator sees the
                // new GclkUnitCycle. The actual frequency text is refreshed from the new divider.
                SetProperty(ref _gclkClock, value, nameof(GclkClock), () =>
                {
                    SaveGclkClock();
                    UpdateGclkActualFreq();
                    UpdateCapability();
                });
            }
        }

        /// <summary>
        /// Gclk相位
        /// </summary>
        public int GclkPhase
        {
            get => _gclkPhase;
            // On change, stores the phase in CapabilityParam and recalculates.
            set => SetProperty(ref _gclkPhase, value, nameof(GclkPhase), () =>
            {
                SaveGclkPhase();
                UpdateCapability();
            });
        }

        /// <summary>
        /// Gclk占空比
        /// </summary>
        public int GclkDuty
        {
            get => _gclkDuty;
            // On change, writes the duty register, derives GclkHigh, and recalculates.
            set => SetProperty(ref _gclkDuty, value, nameof(GclkDuty), () =>
            {
                SaveGclkDuty();
                UpdateCapability();
            });
        }

        public int Line3Col4Empty { get; set; }

        /// <summary>
        /// Gclk倍量
        /// </summary>
        public int GclkMultiply
        {
            get => _gclkMultiply;
            // The multiplier scales the actual frequency, so the frequency text is refreshed
            // before recalculating.
            set => SetProperty(ref _gclkMultiply, value, nameof(GclkMultiply), () =>
            {
                SaveGclkMultiply();
                UpdateGclkActualFreq();
                UpdateCapability();
            });
        }

        /// <summary>
        /// Gclk实际频率
        /// </summary>
        public string GclkActualFreq { get => _gclkActualFreq; set => SetProperty(ref _gclkActualFreq, value, nameof(GclkActualFreq)); }

        /// <summary>
        /// 刷新次数
        /// </summary>
        public int RefreshNum
        {
            get => _refreshNum;
            // On change, writes the refresh count code to its register and recalculates.
            set => SetProperty(ref _refreshNum, value, nameof(RefreshNum), () =>
            {
                SaveRefreshNum();
                UpdateCapability();
            });
        }

        public int Line4Col4Empty { get; set; }

        #endregion

        #region 选项集合

        /// <summary>
        /// Gclk集合
        /// </summary>
        public ObservableCollection<KeyAndValue> GclkClock_ItemSourse
        {
            get => _gclkClock_ItemSourse;
            // Null is replaced with an empty collection, so Clear and FirstOrDefault on this list
            // never see null.
            set => SetProperty(ref _gclkClock_ItemSourse, value ?? new ObservableCollection<KeyAndValue>(), nameof(GclkClock_ItemSourse));
        }

        /// <summary>
        /// GclkPhase集合
        /// </summary>
        public ObservableCollection<Int32> GclkPhase_ItemSourse
        {
            get => _gclkPhase_ItemSourse;
            set => SetProperty(ref _gclkPhase_ItemSourse, value, nameof(GclkPhase_ItemSourse));
        }

        /// <summary>
        /// GclkMultiply集合
        /// </summary>
        public ObservableCollection<Int32> GclkMultiply_ItemSourse
        {
            get => _gclkMultiply_ItemSourse;
            set => SetProperty(ref _gclkMultiply_ItemSourse, value, nameof(GclkMultiply_ItemSourse));
        }

        /// <summary>
        /// RefreshNum集合
        /// </summary>
        public ObservableCollection<Int32> RefreshNum_ItemSourse
        {
            get => _refreshNum_ItemSourse;
            set => SetProperty(ref _refreshNum_ItemSourse, value, nameof(RefreshNum_ItemSourse));
        }

        #endregion

        #region Item集合更新

        /// <summary>
        /// 初始化Gclk集合更新
        /// </summary>
        private void InitGclkClockItemSourse()
        {
            // Clears the existing list, then replaces the whole collection with a new one, which
            // raises a single change notification for the binding.
            GclkClock_ItemSourse.Clear();
            byte minDivider=4;  //固定最大值125/4=31.25MHz
            byte maxDivider=64; //固定最小值125/64=1.95MHz
            float clock;
            string tmp;
            List<KeyAndValue> keyAndValues = new List<KeyAndValue>();
            List<string> tmpList=new List<string>(); //解决极端情况下,同一档下,125/n得出2组不同的数转成字符串后相等
            // Counts divisors down from 64 to 4, so the list runs from the slowest clock to the
            // fastest: key 64 is "1.95", key 4 is "31.25". The byte counter stops at 3 without
            // wrapping. A divider whose two-decimal text is already listed is dropped, so the
            // larger divider keeps that label.
            for(byte i = maxDivider; i >= minDivider; i--)
            {
                clock = 125F / i;
                tmp=clock.ToString("f2");
                if(!tmpList.Contains(tmp))
                {
                    keyAndValues.Add(new KeyAndValue
                    {
                        Key = i,
                        Value = tmp,
                        DispalyName = tmp + " MHz"
                    });
                    tmpList.Add(tmp);
                }
            }
            GclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(keyAndValues);
        }

        /// <summary>
        /// 初始化Gclk相位集合
        /// </summary>
        private void InitGclkPhaseItemSourse()
        {
            // Builds phases 0 to GclkUnitCycle − 1; a cycle of 10 gives 0 to 9, and a cycle of 0
            // gives an empty list. The stored phase is clamped to the largest entry, so 12 becomes
            // 9.
            if(_receiverCard == null)
                return;
            int before;
            List<int> values = new List<int>();
            before =(int) _receiverCard.ConstData.CapabilityParam.GclkPhase;
            for(byte i = 0; i < _receiverCard.ConstData.CapabilityParam.GclkUnitCycle; i++)
            {
                values.Add(i);
            }
            GclkPhase_ItemSourse = new ObservableCollection<int>(values);
            if(GclkPhase_ItemSourse.Count > 0 && before > GclkPhase_ItemSourse[GclkPhase_ItemSourse.Count - 1])
            {
                before = GclkPhase_ItemSourse[GclkPhase_ItemSourse.Count - 1];
            }
            // FirstOrDefault returns 0 when the list is empty. The field is set directly and the
            // change raised by hand, which bypasses the setter's save and recalculation.
            _gclkPhase = GclkPhase_ItemSourse.FirstOrDefault(x => x == before);
            RaisePropertyChanged(nameof(GclkPhase));
        }

        /// <summary>
        /// 初始化Gclk倍量集合
        /// </summary>
        private void InitGclkMultiplyItemSourse()
        {
            // Multiplier options 1, 2 and 4 correspond to register codes 0, 1 and 2 in
            // UpdateGclkMultiply and SaveGclkMultiply.
            GclkMultiply_ItemSourse = new ObservableCollection<int>(new []{1,2,4});
        }

        /// <summary>
        /// 初始化RefreshNum集合
        /// </summary>
        private void InitRefreshNumItemSourse()
        {
            // Refresh counts 1, 2, 4 and 8 correspond to register codes 0 to 3 in UpdateRefreshNum
            // and SaveRefreshNum.
            RefreshNum_ItemSourse = new ObservableCollection<int>(new[] {1,2,4,8});
        }

        #endregion


        private object _chip;

        /// <summary>
        /// When isFirst is false, the existing option lists are kept and only values are reloaded.
        /// Loading card values runs the property setters, which write back and recalculate, and a
        /// final UpdateCapability follows.
        /// </summary>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Registers = regs;
            _chip = chipTemp;
            FrequencyModel = frequencyModel;
            //可以判断是否首次加载，是否需要初始化控件的Item来源
            if (isFirst)
            {
                InitDclkItemList();
                InitDclkPhaseItemList();
                InitGclkClockItemSourse();
                InitGclkPhaseItemSourse();
                InitGclkMultiplyItemSourse();
                InitRefreshNumItemSourse();
            }
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        private readonly Chip_CFD325S_Caculator _caculator;
        private readonly ReceiverCardConstData _receiverConstData;
        
        /// <summary>
        /// 更新参数到UI
        /// </summary>
        public override void UpdateReceiverCardToUIParam()
        {
            // The clock goes first because its setter rebuilds the phase list that UpdateGclkPhase
            // checks against. The actual frequency is refreshed last, once both the clock and the
            // multiplier are loaded.
            base.UpdateReceiverCardToUIParam();
            UpdateGclkClock();
            UpdateGclkPhase();
            UpdateGclkDuty();
            UpdateGclkMultiply();
            UpdateRefreshNum();
            UpdateGclkActualFreq();
        }

        /// <summary>
        /// 更新「Gclk时钟」
        /// </summary>
        private void UpdateGclkClock()
        {
            if(_receiverCard == null)
                return;
            // Matches the card's GclkUnitCycle against the divider keys. If key 10 is also
            // missing, the lookup gives null, which the GclkClock setter ignores.
            var item=GclkClock_ItemSourse.FirstOrDefault(x => x.Key == _receiverCard.ConstData.CapabilityParam.GclkUnitCycle);
            //默认值10对应12.5M
            if(item != null)
            {
                GclkClock = item;
            }
            else
            {
                GclkClock = GclkClock_ItemSourse.FirstOrDefault(x => x.Key == 10);
            }
        }

        /// <summary>
        /// 更新「Gclk相位」
        /// </summary>
        private void UpdateGclkPhase()
        {
            // A stored phase that is not in the list falls back to the largest available phase.
            if(_receiverCard == null || GclkPhase_ItemSourse == null || GclkPhase_ItemSourse.Count==0)
                return;
            int gclkPhase = (int)_receiverCard.ConstData.CapabilityParam.GclkPhase;
            if(GclkPhase_ItemSourse.Contains(gclkPhase))
            {
                GclkPhase = gclkPhase;
            }
            else
            {
                GclkPhase = GclkPhase_ItemSourse[GclkPhase_ItemSourse.Count - 1];
            }
        }

        /// <summary>
        /// 更新「Gclk占空比」
        /// </summary>
        private void UpdateGclkDuty()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;
            // Reads the duty cycle from the card with the same RGBType that SaveGclkDuty uses to
            // write it.
            GclkDuty = RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.GclkDuty, (RGBType)3);
        }

        /// <summary>
        /// 更新「Gclk倍频」
        /// </summary>
        private void UpdateGclkMultiply()
        {
            if(_receiverCard == null || GclkMultiply_ItemSourse == null || Registers == null)
                return;
            // Register codes 0, 1 and 2 become multipliers 1, 2 and 4. Any other code becomes 1.
            uint value = (uint)RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GclkMultiply, (RGBType)0);
            int  gclkMultiply;
            switch(value)
            {
                case 0:
                    gclkMultiply = 1;
                    break;
                case 1:
                    gclkMultiply = 2;
                    break;
                case 2:
                    gclkMultiply = 4;
                    break;
                default:
                    gclkMultiply = 1;
                    break;
            }
            if(GclkMultiply_ItemSourse.Contains(gclkMultiply))
            {
                GclkMultiply = gclkMultiply;
            }
            else
            {
                GclkMultiply = GclkMultiply_ItemSourse[0];
            }
        }

        /// <summary>
        /// 更新「刷新次数」
        /// </summary>
        private void UpdateRefreshNum()
        {
            if(_receiverCard == null || RefreshNum_ItemSourse == null || Registers == null)
                return;
            // Register codes 0 to 3 become refresh counts 1, 2, 4 and 8. Any other code becomes 1.
            uint value = (uint)RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.RefreshNum, (RGBType)0);
            int  refreshNum;
            switch(value)
            {
                case 0:
                    refreshNum = 1;
                    break;
                case 1:
                    refreshNum = 2;
                    break;
                case 2:
                    refreshNum = 4;
                    break;
                case 3:
                    refreshNum = 8;
                    break;
                default:
                    refreshNum = 1;
                    break;
            }
            if(RefreshNum_ItemSourse.Contains(refreshNum))
            {
                RefreshNum = refreshNum;
            }
            else
            {
                RefreshNum = RefreshNum_ItemSourse[0];
            }
        }

        /// <summary>
        /// 根据Gclk时钟和倍频计算得出Gclk实际频率
        /// </summary>
        private void UpdateGclkActualFreq()
        {
            // Gives an empty string when there is no clock or the multiplier is not positive.
            if(GclkClock == null || GclkMultiply <= 0)
            {
                GclkActualFreq = string.Empty;
                return;
            }
            // 125 MHz divided by the divider, times the multiplier; divider 10 with multiplier 2
            // gives "25.00 MHz".
            var tmp = 125F / GclkClock.Key;
            var rlt = tmp * GclkMultiply;
            GclkActualFreq = rlt.ToString("f2") + " MHz";
        }

        /// <summary>
        /// 保存UI参数到接收卡
        /// </summary>
        public override void SaveUIParamToReceiverCard()
        {
            // After the base save, the clock is written first because SaveGclkClock also rebuilds
            // the phase list and writes the phase. The gray depth goes to the PWM register last.
            base.SaveUIParamToReceiverCard();
            SaveGclkClock();
            SaveGclkPhase();
            SaveGclkDuty();
            SaveGclkMultiply();
            SaveRefreshNum();
            SaveGrayDepthToPwmRegister();
        }

        /// <summary>
        /// 保存灰度参数到PWM寄存器
        /// </summary>
        private void SaveGrayDepthToPwmRegister()
        {
            if(_receiverCard == null || Registers == null || Registers.Count == 0)
                return;
            // The depth is stored on the card first, then coded for the register: 16→0, 15→1,
            // 14→2, and any other value, 13 included, →3.
            _receiverCard.ConstData.CapabilityParam.GrayDepth = (uint)_grayDepth;
            byte value;
            switch(_grayDepth)
            {
                case 16:
                    value = 0;
                    break;
                case 15:
                    value = 1;
                    break;
                case 14:
                    value = 2;
                    break;
                default:
                    value = 3;
                    break;
            }
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.PwmGrayScale,
                (RGBType)6, (uint)value);
        }

        /// <summary>
        /// 保存Gclk时钟
        /// </summary>
        private void SaveGclkClock()
        {
            if(_receiverCard == null || GclkClock == null)
                return;
            // A new divider changes the cycle length, so the phase list is rebuilt for it. A phase
            // outside the new range is replaced by the last entry, the change is raised either way
            // so the combo refreshes, and the resulting phase is written to the card.
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)GclkClock.Key;
            //Gclk时钟发生变化之后，需要重新计算相位集合，并且相位也有可能发生变化
            InitGclkPhaseItemSourse();
            if(GclkPhase_ItemSourse != null && GclkPhase_ItemSourse.Count > 0)
            {
                if(!GclkPhase_ItemSourse.Contains(GclkPhase))
                {
                    _gclkPhase = GclkPhase_ItemSourse[GclkPhase_ItemSourse.Count - 1];
                    RaisePropertyChanged(nameof(GclkPhase));
                }
                else
                {
                    RaisePropertyChanged(nameof(GclkPhase));
                }
            }
            _receiverCard.ConstData.CapabilityParam.GclkPhase = (uint)GclkPhase;
        }

        /// <summary>
        /// 保存Gclk相位
        /// </summary>
        private void SaveGclkPhase()
        {
            if(_receiverCard == null)
                return;
            // The phase is kept only in CapabilityParam; this method writes no register.
            _receiverCard.ConstData.CapabilityParam.GclkPhase = (uint)GclkPhase;
        }

        /// <summary>
        /// 保存Gclk占空比
        /// </summary>
        private void SaveGclkDuty()
        {
            // The register list must reach the GclkDuty address, or neither the register nor
            // GclkHigh is updated.
            if(_receiverCard == null|| Registers == null || Registers.Count <= RegisterMapper.GclkDuty.Address)
                return;
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GclkDuty,
              (RGBType)3, (uint)GclkDuty);
            //更改Gclk占空比之后，需要更新receiverCard.ConstData.CapabilityParam.GclkHigh
            uint gclkUnitCycle = System.Math.Max(1, _receiverCard.ConstData.CapabilityParam.GclkUnitCycle);
            // GclkHigh is the duty share of the cycle, capped at cycle − 1, with the cycle forced
            // to at least 1. Duty 50 with cycle 10 gives 5; duty 100 gives 10, capped to 9; duty
            // 33 gives 3.3, truncated to 3.
            byte gclkHigh = (byte)System.Math.Min(GclkDuty * gclkUnitCycle / 100D, gclkUnitCycle - 1);
            _receiverCard.ConstData.CapabilityParam.GclkHigh = (uint)gclkHigh;
        }

        /// <summary>
        /// 保存Gclk倍量
        /// </summary>
        private void SaveGclkMultiply()
        {
            byte value;
            // Multiplier 1, 2 or 4 becomes code 0, 1 or 2; any other value is written as 0.
            switch(GclkMultiply)
            {
                case 1:
                    value = 0;
                    break;
                case 2:
                    value = 1;
                    break;
                case 4:
                    value = 2;
                    break;
                default:
                    value = 0;
                    break;
            }
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GclkMultiply, (RGBType)0, (uint)value);
        }

        /// <summary>
        /// 保存刷新次数
        /// </summary>
        private void SaveRefreshNum()
        {
            byte value;
            // Refresh count 1, 2, 4 or 8 becomes code 0 to 3; any other value is written as 0.
            switch(RefreshNum)
            {
                case 1:
                    value = 0;
                    break;
                case 2:
                    value = 1;
                    break;
                case 4:
                    value = 2;
                    break;
                case 8:
                    value = 3;
                    break;
                default:
                    value = 0;
                    break;
            }
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.RefreshNum, (RGBType)0, (uint)value);
        }

        #endregion
    }
}
