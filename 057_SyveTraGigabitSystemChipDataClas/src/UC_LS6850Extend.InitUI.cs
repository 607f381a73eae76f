/*
 * Fills the LS6850 extension page's controls from a ChipLS6850ExtendProperty and writes the edited
 * values back to it, to its SDK session and to the scan board's chip property. OnLoad sets up
 * translations, ranges and handlers, then InitilizeUI loads the values. ApplyData pushes the UI
 * into the property in a fixed order, commits the PM session parameters, copies the result to
 * _scanBdProp.ChipPropey and refreshes the scan board. Two flags are shared across the page: while
 * _isChangeValue is set, UpdateGamma, ApplyData and SendDataThreadCabllBack return without acting,
 * and while _isInitUI is set, RefreshHighNumberFromChipPropey returns. The static
 * UC_Capability_ChipLS6850.PerformanceHighNumberChanged event pulls the high number, refresh-rate,
 * gamma and PWM values from the chip property back into the page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Nova.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.HWConfigAccessor;
using SyveTra.GigabitSystem.ProtocolEnum;
using SyveTra.GigabitSystem.DataClass;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS6850Extend
    {
        /// <summary>
        /// 初始化UI
        /// </summary>
        /// <param name="extendProp"></param>
        private void InitilizeUI(ChipLS6850ExtendProperty extendProp)
        {
            // Both flags stay set for the whole fill. _isChangeValue makes UpdateGamma, ApplyData
            // and the send callback return, so the control changes made here send nothing.
            // _isInitUI holds off RefreshHighNumberFromChipPropey.
            _isChangeValue = true;
            _isInitUI = true;
            // With no scan board property or no extension property, no control is filled; only
            // _isChangeValue is cleared on this path.
            if (ScanBdProp == null || extendProp == null)
            {
                _isChangeValue = false;
                return;
            }

            //初始化6850 SDK Capability / SessionParams，必须在Mode枚举和所有Get之前调用
            extendProp.PrepareSdkBeforeReloadUI();
            
            
            // LowPowerMode is loaded here because the combo box selection below is taken from it.
            extendProp.GetLowPowerMode(); // 获取低功耗模式

            #region low power mode and reset mode

            // The items are cleared before they are added, so a repeated fill does not append
            // duplicates. The selection is set only after the items exist, and it goes through
            // NormalizeLowPowerMode6850Index, the same mapping SyncSessionParamsFromUI applies
            // when it writes the index back.
            this.comboBoxWithTooltip1.Items.Clear();
            foreach (var item in _lowPrower)
            {
                this.comboBoxWithTooltip1.Items.Add(item);
            }
            this.comboBoxWithTooltip1.SelectedIndex = NormalizeLowPowerMode6850Index(extendProp.LowPowerMode);
            #endregion

            // Flicker
            SetNumericUpDownControlValue(numericUpDown_Filker, extendProp.Flicker);
            // Gamma起始值 + 最大值 + 移位...
            this.textBox_minGama.Text = NormalizeGammaStartValue6850(extendProp.GammaStartValue).ToString();
            this.textBox_MaxGama.Text = extendProp.GammaMaxValue.ToString();
            //Gamma向后移
            if (extendProp.GammaShift >= this.numericUpDown_GammaStep.Minimum && extendProp.GammaShift <= this.numericUpDown_GammaStep.Maximum)
                SetNumericUpDownControlValue(numericUpDown_GammaStep, (decimal)extendProp.GammaShift);
            // Gamma系数
            if ((decimal)extendProp.GammaValue >= this.numericUpDown_GammaValue.Minimum && (decimal)extendProp.GammaValue <= this.numericUpDown_GammaValue.Maximum)
                SetNumericUpDownControlValue(numericUpDown_GammaValue, (decimal)extendProp.GammaValue);
            //是否是18bit,screen CDM uses reference: 0 = use full 65535, 1 = clip to 18-bit range later
            checkBox_65535Align.Checked = extendProp.Is18Bit == 0;

            //Gamma bits — 只读最终态展示，来自 SDK
            this.textBox_GammaBits.Text = extendProp.GammaBits.ToString();

            // 自定义Gamma
            checkBox_CustomGamma.Checked = extendProp.CustomGammaFlag;
            
            // 一场开机
            checkBox_CorrectionEnable.Checked = extendProp.CorrectionState;
            
            // ================= Open Opt Param =================
            // 图像优化
            SetNumericUpDownControlValue(numericUpDown_PictureOptimization, (decimal)extendProp.PictureOptimizationValue);
            // 时分开优化
            SetNumericUpDownControlValue(numericUpDown_RTimeDivisionOpen, (int)extendProp.TimeDivisionOpenOne);
            SetNumericUpDownControlValue(numericUpDown_GTimeDivisionOpen, (int)extendProp.TimeDivisionOpenTwo);
            SetNumericUpDownControlValue(numericUpDown_BTimeDivisionOpen, (int)extendProp.TimeDivisionOpenThree);
            // 直通模式 与时分开优化共用适用。
            checkBox_PassThrough.Checked = (extendProp.PassThroughMode != 0);
            // 毛毛虫优化
            SetNumericUpDownControlValue(numericUpDown_RCaterpillarOptimization, (int)extendProp.CaterpillarOptimizationOne);
            SetNumericUpDownControlValue(numericUpDown_GCaterpillarOptimization, (int)extendProp.CaterpillarOptimizationTwo);
            SetNumericUpDownControlValue(numericUpDown_BCaterpillarOptimization, (int)extendProp.CaterpillarOptimizationThree);
            // 耦合优化
            SetNumericUpDownControlValue(numericUpDown_RCouplingOptimizationOne, (int)extendProp.CouplingOptimizationOneOne);
            SetNumericUpDownControlValue(numericUpDown_GCouplingOptimizationOne, (int)extendProp.CouplingOptimizationOneTwo);
            SetNumericUpDownControlValue(numericUpDown_BCouplingOptimizationOne, (int)extendProp.CouplingOptimizationOneThree);
            // 消隐阶段高、中、低灰
            SetNumericUpDownControlValue(numericUpDown_RBlankingLevel, (int)extendProp.BlankingLevelOne);
            SetNumericUpDownControlValue(numericUpDown_GBlankingLevel, (int)extendProp.BlankingLevelTwo);
            SetNumericUpDownControlValue(numericUpDown_BBlankingLevel, (int)extendProp.BlankingLevelThree);
            // VC1补偿
            SetNumericUpDownControlValue(numericUpDown_RVC1, extendProp.VC1One);
            SetNumericUpDownControlValue(numericUpDown_GVC1, extendProp.VC1Two);
            SetNumericUpDownControlValue(numericUpDown_BVC1, extendProp.VC1Three);
            // 亮度最大值
            SetNumericUpDownControlValue(numericUpDown_BrightnessMaximum, extendProp.MaxBrightness);
            // 低灰补偿/色差
            SetNumericUpDownControlValue(numericUpDown_RLowGrayColorCompensation, (int)extendProp.LowGrayColorCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_GLowGrayColorCompensation, (int)extendProp.LowGrayColorCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_BLowGrayColorCompensation, (int)extendProp.LowGrayColorCompensationThree);
            SetNumericUpDownControlValue(numericUpDown_3DParam, extendProp.Value3D);
            // ================= Load count settings=================
            checkBox_OpenTestSwitch.Checked = extendProperty.ModuleSwitch > 0;
            // The open-detection switch and these three values are read from the extendProperty
            // field, not from the extendProp parameter; OnLoad passes that field, so on that path
            // both are the same object.
            SetNumericUpDownControlValue(numericUpDown_redOpenTest, extendProperty.RedOpenDetection);
            SetNumericUpDownControlValue(numericUpDown_greenOpenTest, extendProperty.GreenOpenDetection);
            SetNumericUpDownControlValue(numericUpDown_blueOpenTest, extendProperty.BlueOpenDetection);
            // ================= Open Load Parameter =================
            //Open Load Parameter
            SetNumericUpDownControlValue(numericUpDown_StartColorFour,extendProp.StartColorFour);
            
            // Group State
           SetNumericUpDownControlValue(numericUpDown_LineCharge,extendProp.LineCharge);
            // Row Merge State
            SetNumericUpDownControlValue(numericUpDown_RowMergeMode,extendProp.RowMergeMode);
            // 电流增益GetRGB 
            InitCurrentGain();
            // 帧频
            SetNumericUpDownControlValue(numericUpDown_Frame,extendProp.FriedFreuquance);
            // 系统时钟
            SetNumericUpDownControlValue(numericUpDown_sysClkAndPhase, extendProp.SystemClock);
            // vsync increase
            SetNumericUpDownControlValue(numericUpDown_Conpensate, (decimal)extendProp.CompensateValue);
            // These lines assign NumericUpDown.Value directly. That setter throws
            // ArgumentOutOfRangeException for a value outside Minimum..Maximum, so the ranges set
            // by SetRange earlier in OnLoad must hold the system clock and compensation values.
            this.numericUpDown_sysClkAndPhase.Value = (decimal)extendProp.SystemClock;
            this.numericUpDown_Conpensate.Value = (decimal)extendProp.CompensateValue;
            this.checkBox_PassThrough.Checked = extendProp.PassThroughMode != 0;
            // 时钟相位
            SetNumericUpDownControlValue(numericUpDown_LineClockPhase, extendProp.LineClockPhase);
            // 行OffSet 
            SetNumericUpDownControlValue(numericUpDown_LineOutPutDalay, extendProp.LineOutPutDalay);
            // 高频电流修正
            this.label_ElectricityAmend.Checked = extendProp.HighFrequenceStatus == 1;
            // 逐次逼近输出
            BindHighNumberComboBox(extendProp);
            //开短路检测v1-v3修正
            SetNumericUpDownControlValue(numericUpDown_CourrentThresholdVoltageOne, extendProp.CurrentThresholdVoltateOne);
            SetNumericUpDownControlValue(numericUpDown_CourrentThresholdVoltageTwo, extendProp.CurrentThresholdVoltateTwo);
            SetNumericUpDownControlValue(numericUpDown_CourrentThresholdVoltageThree, extendProp.CurrentThresholdVoltateThree);
            //模式控制
            SetNumericUpDownControlValue(numericUpDown_ModePinControlOne, extendProp.ModePinControlOne);
            SetNumericUpDownControlValue(numericUpDown_ModePinControlTwo, extendProp.ModePinControlTwo);
            SetNumericUpDownControlValue(numericUpDown_ModePinControlThree, extendProp.ModePinControlThree);

            //开短路检测开关
            this.RefreshOpenDetectionSwitchUI();

            SetNumericUpDownControlValue(numericUpDown_MinPWM, extendProp.MinWidth);
            SetNumericUpDownControlValue(numericUpDown_CommunicationPWMHigh, extendProp.OEHiLevel);
            SetNumericUpDownControlValue(numericUpDown_CommunicationPWMLow, extendProp.OELoLevel);
            
            extendProp.GetCorrectionDispersion(); // 色散修正					
            // 逐次逼近
            SetNumericUpDownControlValue(numericUpDown_MultiRateR, extendProp.RedResistance);
            SetNumericUpDownControlValue(numericUpDown_MultiRateG, extendProp.GreenResistance);
            SetNumericUpDownControlValue(numericUpDown_MultiRateB, extendProp.BlueResistance);
            SetNumericUpDownControlValue(numericUpDown_FixValue, extendProp.FixValue);
            //第一行R,G,B补偿
            SetNumericUpDownControlValue(numericUpDown_FirstLineRed, extendProp.ShadowZeroVal0);
            SetNumericUpDownControlValue(numericUpDown_FirstLineGreen, extendProp.ShadowZeroVal1);
            SetNumericUpDownControlValue(numericUpDown_FirstLineBlue, extendProp.ShadowZeroVal2);
            // 上下拉电压
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateOne, (int)extendProp.MidGrayColorCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateTwo, (int)extendProp.MidGrayColorCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateThree, (int)extendProp.MidGrayColorCompensationThree);
            // 消除上下拉点
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointOne, (int)extendProp.HighGraySacleCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointTwo, (int)extendProp.HighGraySacleCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointThree, (int)extendProp.HighGraySacleCompensationThree);
            // 起始刷新率
            this.comboBox_StartRefresh.Items.Clear();
            // index counts the entries before the first one whose text equals the current
            // StarRefreshRate's text. For example, the list 60,120,240 with a rate of 120 gives
            // index 1.
            int index = 0;
            foreach (int item in extendProp.StarRefreshRateList)
            {
                this.comboBox_StartRefresh.Items.Add(item.ToString());
            }
            foreach (int item in extendProp.StarRefreshRateList)
            {
                if (item.ToString() != extendProp.StarRefreshRate.ToString() )
                {
                    index++;
                }
                else
                {
                    break;
                }
            }
            // 为适配 逐次逼近输出为16 时ComboBox中index越界 问题 
	    if(index == extendProperty.StarRefreshRateList.Count)
            {
                // When nothing matches, index equals Count and the last entry is selected instead:
                // a rate of 100 in 60,120,240 gives 3 and selects 2. An empty list gives 0 == 0
                // and a SelectedIndex of -1, which leaves the box with no selection.
                this.comboBox_StartRefresh.SelectedIndex = index - 1;
            }
            else
            {
                this.comboBox_StartRefresh.SelectedIndex = index;
            }

            //获取ShiftClock
            extendProp.GetShiftClockSelf();
            //获取ShiftLen6619

            extendProp.GetShiftLen6619Self();


            #region 优化功能扩展(新增的应在这里面初始化)

            // 优化功能扩展(新增的参数都往这一块放)
            Init6850ParamControlsUI(extendProp);

            #endregion                                     
            
            // RGB 排序  (在这里根据suffix从comboBox中选择)
            if (this.comboBox_RGBSort.Items.Count == 0)
            {
                // If the RGB-order box has no items, the fill ends here, both flags are cleared
                // and no RGB order is selected.
                _isChangeValue = false;
                _isInitUI = false;
                return;
            }
            // RGBSeq is checked against the item count before it is used, so a value past the list
            // keeps the current selection.
            if (extendProperty.RGBSeq < comboBox_RGBSort.Items.Count)
                this.comboBox_RGBSort.SelectedIndex = extendProp.RGBSeq;
            _isChangeValue = false;
            _isInitUI = false;
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void OnLoad()
        {
            // Order matters here. The controls, ranges and handlers exist before InitilizeUI
            // writes values, and the flags set inside InitilizeUI make UpdateGamma, ApplyData and
            // the send callback return during that fill.
            Translate();
            Ensure6850ParamControls();
            SetRange();
            AddEventHandlers();
            // The handler is removed before it is added, so only one subscription remains if
            // OnLoad runs more than once. The Disposed handler removes it again, because a static
            // event keeps a reference to this control for as long as the control is subscribed.
            UC_Capability_ChipLS6850.PerformanceHighNumberChanged -= OnPerformanceCapValueChanged;
            UC_Capability_ChipLS6850.PerformanceHighNumberChanged += OnPerformanceCapValueChanged;
            this.Disposed += OnExtendControlDisposed6850;
            InitilizeUI(extendProperty);
            if (!base.DesignMode)
            {
                // Outside the designer, each of the three current-gain scroll handlers is invoked
                // once after the fill, with null sender and arguments.
                hScrollBar_RCurrentGain_Scroll(null, null);
                hScrollBar_GCurrentGain_Scroll(null, null);
                hScrollBar_BCurrentGain_Scroll(null, null);
            }
        }

        /// <summary>
        /// 正常刷新 Gamma 值
        /// </summary>
        private void UpdateGamma()
        {

            // Does nothing while the controls are being filled or when no extension property
            // exists.
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            //优化功能扩展 Gamma偏移值

            int defaultGammaShift, defaultGammaLen; //单色Gamma长度
            // Reads the default gamma start and length from the property. The start is passed
            // through NormalizeGammaStartValue6850, as it is everywhere else it is shown. The
            // length goes straight into the step control, whose Value setter throws if the length
            // is outside that control's range.
            extendProperty.GetGammaDefaultClock(out defaultGammaShift, out defaultGammaLen);
            //读取Gamma长度
            this.textBox_minGama.Text = NormalizeGammaStartValue6850(defaultGammaShift).ToString();
            this.numericUpDown_GammaStep.Value = defaultGammaLen;

        }

        /// <summary>
        /// 绑定last output frame 下拉框
        /// </summary>
        /// <param name="extendProp"></param>
        private void BindHighNumberComboBox(ChipLS6850ExtendProperty extendProp)
        {
            // A null property or a null list leaves the box untouched, old items included.
            if (extendProp?.HighNumberList == null)
            {
                return;
            }

            // index ends at the first entry equal to HighNumber, or at Count when none matches.
            // For example, the list 1,2,4,8 with HighNumber 4 selects 2, and with 16 it selects 3,
            // the last entry.
            int index = 0;
            this.comboBox_highNumber.Items.Clear();
            foreach (var item in extendProp.HighNumberList)
            {
                this.comboBox_highNumber.Items.Add(item.ToString());
            }

            foreach (var item in extendProp.HighNumberList)
            {
                if (item == extendProp.HighNumber)
                {
                    break;
                }

                index++;
            }

            // An empty list returns here, after the box was cleared, so the box ends with no items
            // and no selection.
            if (extendProp.HighNumberList.Count == 0)
            {
                return;
            }

            if (index == extendProp.HighNumberList.Count)
            {
                this.comboBox_highNumber.SelectedIndex = index - 1;
                return;
            }

            this.comboBox_highNumber.SelectedIndex = index;
        }

        /// <summary>
        /// 「参数配置刷新技术积累」按配置下拉框选中值刷新性能列表与 UI（参考 LS8990/LS8704/LS6619）
        /// </summary>
        public void RefreshHighNumberFromChipPropey()
        {
            // Pulls the performance-related values from the scan board's chip property into the
            // page's own property. It does nothing during InitilizeUI or when the chip property is
            // not a ChipLS6850ExtendProperty.
            var sp = _scanBdProp?.ChipPropey as ChipLS6850ExtendProperty;
            if (_isInitUI || sp == null)
                return;

            extendProperty.HighNumber = sp.HighNumber;
            // The lists are copied into new List instances, so a later change to one property's
            // list does not show up in the other's.
            if (sp.HighNumberList != null)
                extendProperty.HighNumberList = new System.Collections.Generic.List<int>(sp.HighNumberList);

            extendProperty.StarRefreshRate = sp.StarRefreshRate;
            if (sp.StarRefreshRateList != null)
                extendProperty.StarRefreshRateList = new System.Collections.Generic.List<int>(sp.StarRefreshRateList);

            extendProperty.GammaStartValue = sp.GammaStartValue;
            extendProperty.GammaShift = sp.GammaShift;
            extendProperty.GammaMaxValue = sp.GammaMaxValue;
            extendProperty.OEHiLevel = sp.OEHiLevel;
            extendProperty.OELoLevel = sp.OELoLevel;
            extendProperty.MinWidth = sp.MinWidth;
            extendProperty.CompensateValue = sp.CompensateValue;

            // The flag is raised only around the binding, so UpdateGamma, ApplyData and the send
            // callback return during the selection change it causes.
            // RefreshUIAfterHighNumberChange raises the flag again itself.
            _isChangeValue = true;
            BindHighNumberComboBox(extendProperty);
            _isChangeValue = false;
            RefreshUIAfterHighNumberChange();
        }

        /// <summary>
        /// Handler for the static PerformanceHighNumberChanged event; OnLoad subscribes it and the
        /// Disposed handler removes it.
        /// </summary>
        public void OnPerformanceCapValueChanged(object sender, EventArgs e)
        {
            RefreshHighNumberFromChipPropey();
        }

        private void OnExtendControlDisposed6850(object sender, EventArgs e)
        {
            UC_Capability_ChipLS6850.PerformanceHighNumberChanged -= OnPerformanceCapValueChanged;
        }

        /// <summary>
        /// 锁帧/拉百分比（框内「帧频」）会改屏体最大刷新率；5.2 弹窗仍持有旧的 ChipLS6850ExtendProperty，
        /// 需与 _scanBdProp.ChipPropey 同步，否则 5.2 控件的 OnLoad 会用旧 MaxRefreshRate 覆盖刚写入的值。
        /// </summary>
        private void SyncMaxRefreshRateToChipPropeyAfterFieldFrequencyChange()
        {
            // Does nothing when the chip property is not an LS6850 one. MaxRefreshRateList is
            // copied into a new list, and a null list on the page leaves the chip property's list
            // as it was.
            ChipLS6850ExtendProperty src = _scanBdProp?.ChipPropey as ChipLS6850ExtendProperty;
            if (src == null)
            {
                return;
            }

            src.FriedFreuquance = extendProperty.FriedFreuquance;
            src.MaxRefreshRate = extendProperty.MaxRefreshRate;
            if (extendProperty.MaxRefreshRateList != null)
            {
                src.MaxRefreshRateList = new List<int>(extendProperty.MaxRefreshRateList);
            }
        }

        private void NotifyExtendMaxRefreshChanged()
        {
            // The event is raised with a null sender, so its handlers cannot use the sender to
            // tell which page changed.
            ExtendMaxRefreshChanged?.Invoke(null, EventArgs.Empty);
        }

        private void RefreshUIAfterHighNumberChange()
        {
            if (extendProperty == null)
            {
                return;
            }

            // The flag is held across every control write below, so none of them leads to an apply
            // or a send.
            _isChangeValue = true;

            this.textBox_minGama.Text = NormalizeGammaStartValue6850(extendProperty.GammaStartValue).ToString();
            this.textBox_MaxGama.Text = extendProperty.GammaMaxValue.ToString();
            // GammaShift is shown only when it lies within the step control's range; otherwise the
            // control keeps its previous value.
            if (extendProperty.GammaShift >= this.numericUpDown_GammaStep.Minimum && extendProperty.GammaShift <= this.numericUpDown_GammaStep.Maximum)
                SetNumericUpDownControlValue(this.numericUpDown_GammaStep, (decimal)extendProperty.GammaShift);

            SetNumericUpDownControlValue(this.numericUpDown_CommunicationPWMHigh, extendProperty.OEHiLevel);
            SetNumericUpDownControlValue(this.numericUpDown_CommunicationPWMLow, extendProperty.OELoLevel);
            SetNumericUpDownControlValue(this.numericUpDown_MinPWM, extendProperty.MinWidth);

            #region 更新起始刷新率

            this.comboBox_StartRefresh.Items.Clear();
            // Same selection rule as in InitilizeUI: the first entry whose text matches, or the
            // last entry when none matches.
            int index = 0;

            foreach (int item in extendProperty.StarRefreshRateList)
            {
                this.comboBox_StartRefresh.Items.Add(item.ToString());
            }

            foreach (int item in extendProperty.StarRefreshRateList)
            {
                if (item.ToString() != extendProperty.StarRefreshRate.ToString())
                {
                    index++;
                }
                else
                {
                    break;
                }
            }

            if (index == extendProperty.StarRefreshRateList.Count)
            {
                this.comboBox_StartRefresh.SelectedIndex = index - 1;
            }
            else
            {
                this.comboBox_StartRefresh.SelectedIndex = index;
            }

            #endregion
            //获取Delta K值
            extendProperty.GetDeltaKSelf();
            // CompensateValue is read after GetDeltaKSelf has run. Like the other direct Value
            // assignments, this one throws if the value is outside the control's range.
            this.numericUpDown_Conpensate.Value = (decimal)extendProperty.CompensateValue;
            _isChangeValue = false;
        }

        /// <summary>
        /// 读取电流Gain
        /// </summary>
        private void InitCurrentGain()
        {
            

            if (extendProperty == null)
            {
                return;
            }

            // Gain 值
            extendProperty.GetCurrent6619Self();
            // The gains are read after GetCurrent6619Self. ScrollBar.Value throws
            // ArgumentOutOfRangeException outside Minimum..Maximum, so each gain must fit its
            // bar's range. The text boxes show the same values.
            this.hScrollBar_RCurrentGain.Value = extendProperty.CurrentRed;
            this.hScrollBar_GCurrentGain.Value = extendProperty.CurrentGreen;
            this.hScrollBar_BCurrentGain.Value = extendProperty.CurrentBlue;
            this.floatNumberTextbox_RCurrentGain.Text = extendProperty.CurrentRed.ToString();
            this.floatNumberTextbox_GCurrentGain.Text = extendProperty.CurrentGreen.ToString();
            this.floatNumberTextbox_BCurrentGain.Text = extendProperty.CurrentBlue.ToString();
        }

        /// <summary>
        /// 线程回调
        /// </summary>
        /// <param name="state"></param>
        private void SendDataThreadCabllBack(object state)
        {          
            // The state argument is not read. Nothing happens during a fill; otherwise the
            // parameters are recomputed with UpdateParamaters(false), the UI values are applied,
            // and then the data is sent.
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            extendProperty.UpdateParamaters(false);
            ApplyData();
            SendData();
        }


        /// <summary>
        /// 示例库S6601芯片(Last Output Frame)
        /// </summary>
        private void GetLS99xxChipIP()
        {
            // Signalled by the port-status callback once EncoderPosition has been set.
            AutoResetEvent auto = new AutoResetEvent(false);

            // 获取端口连接信息
            bool bRes = false;
            bool waitRes = false;
            try
            {
                // Requests the sender ports' link status on SelectedPortName. The callback looks
                // up the first linked port and, while holding the shared
                // UC_Capability_ChipLS6850.lockPropey, sets EncoderPosition to 0 before
                // signalling.
                SenderPortLinkStatusAccessor senderPortLinkStatus = new SenderPortLinkStatusAccessor(ServerProxy);
                bRes = senderPortLinkStatus.GetSenderPortStatusByCom(SelectedPortName, sendPortStatus =>
                {
                    // 第一个已连接的端
                    ScanBoardPosition scanBoardInfo;
                    //获取第一个连接的端口号和接收卡号
                    FindFirstLinkedPort(sendPortStatus, out scanBoardInfo);

                    //弱光预览
                    lock (UC_Capability_ChipLS6850.lockPropey)
                    {
                        var cellIndex = Convert.ToInt32(((ComboBox)this.comboBox_highNumber).SelectedItem);
                        extendProperty.EncoderPosition = 0;//软桥接默认传0
                        auto.Set();
                    }
                

                });
                // If the request is not accepted, there is nothing to wait for; the finally block
                // still disposes the event.
                if (!bRes) return;

                // Waits at most 5000 ms. ApplyData carries on whether or not the callback has
                // arrived.
                waitRes = auto.WaitOne(5000);
            }
            finally
            {
                // After a timeout the event is left undisposed, because the callback may still run
                // and call Set, which throws ObjectDisposedException on a disposed event.
                if (waitRes == true || bRes == false)
                {
                    auto.Dispose();
                }
            }
        }

        /// <summary>
        /// 获取第一个连接的端口
        /// </summary>
        /// <param name="sendPortStatus"></param>
        /// <param name="scanBoardInfo"></param>
        private void FindFirstLinkedPort(List<SenderPortStatus> sendPortStatus, out ScanBoardPosition scanBoardInfo)
        {
            // When no port is linked, the result stays default(ScanBoardPosition).
            scanBoardInfo = default(ScanBoardPosition);
            foreach (SenderPortStatus item in sendPortStatus)
            {
                // Senders are checked in list order and ports by their LinkList position, and the
                // first true entry wins, with ScanBdIndex fixed at 0. For example, a first sender
                // whose links are false,true gives that sender's index and port 1.
                for (int ii = 0; ii < item.LinkList.Count; ii++)
                {
                    if (item.LinkList[ii])
                    {
                        scanBoardInfo.SenderIndex = item.SenderIndex;
                        scanBoardInfo.PortIndex = ii;
                        scanBoardInfo.ScanBdIndex = 0;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 应用数据
        /// </summary>
        public void ApplyData()
        {
            // Nothing is applied during a fill or when no extension property exists.
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // UI values go into the property and the SDK first: the special parameters, then the
            // session parameters (gamma, high number, fix value, low power), then the
            // open-detection switch.
            Sync6850SpecialParamsFromUI();
            SyncSessionParamsFromUI();
            SyncOpenDetectionSwitchFromUI();

            // SDK 层需要 EncoderPosition 桥；设置默认值即可
            GetLS99xxChipIP();

            // 拉百分比改了 ShiftClockList 并写回 _scanBdProp.ChipPropey，扩展页 extendProperty 不会自动刷新；
            // 下发前必须从芯片属性拉最新 ShiftClock，否则 SetPmCommitSessionParams → P32 仍会用旧 Shift Clock（曾导致 NT935F7 拉百分比无效）。
            ChipLS6850ExtendProperty chipSrc = _scanBdProp?.ChipPropey as ChipLS6850ExtendProperty;
            if (chipSrc != null)
            {
                // MaxRefreshRate and ShiftClock are taken only when positive, so a zero on the
                // chip property does not overwrite the page's value. ClockPhase and
                // FrequenceDivsion are taken as they are.
                if (chipSrc.MaxRefreshRate > 0)
                {
                    extendProperty.MaxRefreshRate = chipSrc.MaxRefreshRate;
                }
                if (chipSrc.ShiftClock > 0)
                {
                    extendProperty.ShiftClock = chipSrc.ShiftClock;
                }
                extendProperty.ClockPhase = chipSrc.ClockPhase;
                extendProperty.FrequenceDivsion = chipSrc.FrequenceDivsion;
                if (chipSrc.ShiftClockList != null)
                {
                    extendProperty.ShiftClockList = new List<double>(chipSrc.ShiftClockList);
                }
            }

            // The box's selection is used when there is one; with nothing selected, the stored
            // HighNumber is committed.
            int persistHighNumber = this.comboBox_highNumber.SelectedItem != null
                ? Convert.ToInt32(this.comboBox_highNumber.SelectedItem)
                : extendProperty.HighNumber;
            // The session parameters are committed twice. The first commit comes before
            // UpdateNovaPortPhase and UpdateParamaters; the second comes after ModuleSwitch is set
            // from the check box, so it carries the switch before PersistModuleSwitchToPm writes
            // it.
            extendProperty.SetPmCommitSessionParams(persistHighNumber);
            extendProperty.UpdateNovaPortPhase(_scanBdProp.PhysicalDataGroupNum);
            extendProperty.UpdateParamaters(false);
            int openDetSw = checkBox_OpenTestSwitch.Checked ? 1 : 0;
            extendProperty.ModuleSwitch = openDetSw;
            extendProperty.SetPmCommitSessionParams(persistHighNumber);
            extendProperty.PersistModuleSwitchToPm();
            // 赋值到扩展属性并刷新原始属性
            this.extendProperty.CopyTo(this._scanBdProp.ChipPropey as ChipLSExtendProperty);
            // The CopyTo above targets the chip property cast to ChipLSExtendProperty.
            // RefreshScanBoardProperty takes _scanBdProp by ref, so it can replace the object the
            // field holds.
            if (this._scanBdProp != null)
            {
                extendProperty.RefreshScanBoardProperty(ref _scanBdProp); // 刷新屏体属性，把640 * 6059,改为传入sdk.m_dWantedFR锁帧目标刷新率值。+相位值也要去掉。
            }

            // Runs after the refresh, so the chip property gets the page's final frame rate and
            // maximum refresh values; after that, the ExtendMaxRefreshChanged listeners are
            // notified.
            SyncMaxRefreshRateToChipPropeyAfterFieldFrequencyChange();
            NotifyExtendMaxRefreshChanged();

            //GMA 扫描板属性
            GetDataToScanBdProp();

        }
        /// <summary>
        /// 控件参数同步到 UC_Capability_ChipLS6850：软件层 Gamma/电压等 + P32A12 RamStarRefresh（由 GammaStartValue 经 6850 SDK 换算）
        /// </summary>

        private void SyncSessionParamsFromUI()
        {
            if (extendProperty == null)
            {
                return;
            }

            int gammaStartInput;
            // Text that does not parse as an integer leaves GammaStartValue unchanged. A parsed
            // value is normalised the same way as when it is shown.
            if (int.TryParse(this.textBox_minGama.Text, out gammaStartInput))
                extendProperty.GammaStartValue = NormalizeGammaStartValue6850(gammaStartInput);
            extendProperty.GammaShift = (int)this.numericUpDown_GammaStep.Value;
            // Checked maps to 0 and unchecked to 1, the inverse of the Is18Bit == 0 test used when
            // filling the page.
            extendProperty.Write65535AlignToSdk(checkBox_65535Align.Checked ? 0 : 1);
            extendProperty.SetCustomGamma6850(checkBox_CustomGamma.Checked);
            // GammaShift→GammaLength 换算仍走 SDK
            extendProperty.UpdateGammaStartValue(extendProperty.GammaStartValue);
            // Start and shift are set on the property before these SDK updates, and the gamma bits
            // are synced only after both. Further on, HighNumber is applied only when it is
            // positive, ApplyFixValue runs after the fix and picture values are set, and the
            // low-power mode is written only when its box has a selection.
            extendProperty.UpdateGammaLengthValue(extendProperty.GammaShift);
            // screen 风格：仅从 SDK 读取最终 Gamma bits（不重复算）
            extendProperty.SyncGammaBitsFromSdk();
            // 输出帧数
            if (this.comboBox_highNumber.SelectedItem != null)
                extendProperty.HighNumber = Convert.ToInt32(this.comboBox_highNumber.SelectedItem);
            // 固定值
            extendProperty.FixValue = (int)this.numericUpDown_FixValue.Value;
            // 图像优化
            extendProperty.PictureOptimizationValue = (double)this.numericUpDown_PictureOptimization.Value;
            // 电压修正/始化 显示值 P32A12
            // 逐次逼近输出（screen.6850.csv）优先；仍经 GetSetVoltageCorrectionFriedFreuq
            if (extendProperty.HighNumber > 0)
                extendProperty.ApplyHighNumber(extendProperty.HighNumber);
            // 由 P33 / 图像优化 / 固定高灰 Ram 同步 PreLight 底座（扩展页不写 P33）
            extendProperty.ApplyFixValue(extendProperty.FixValue, extendProperty.PictureOptimizationValue);

            // 1.8 行消隐
            extendProperty.CompensateValue = (double)this.numericUpDown_Conpensate.Value;
            // 低功耗模式
            if (this.comboBoxWithTooltip1 != null && this.comboBoxWithTooltip1.SelectedIndex >= 0)
                extendProperty.SetLowPowerMode(NormalizeLowPowerMode6850Index(this.comboBoxWithTooltip1.SelectedIndex));
        }
        /// <summary>
        /// 5.2「开短路检测」复选框 → ChipLS6850ExtendProperty.ModuleSwitch（保存前写入）。
        /// </summary>
        private void SyncOpenDetectionSwitchFromUI()
        {
            if (extendProperty == null)
            {
                return;
            }

            // Writes the switch as 1 or 0 and passes it to the SDK at once; ApplyData sets it
            // again before persisting it to PM.
            int openDetSw = checkBox_OpenTestSwitch.Checked ? 1 : 0;
            extendProperty.ModuleSwitch = openDetSw;
            extendProperty.ApplyModuleSwitchToSdk();
        }
    }
}
