/*
 * Fills the LS6853 receiving-card extension panel from a ChipLS6853ExtendProperty, and pushes
 * edited values back into the scan-board parameters. OnLoad translates the text, sets control
 * ranges, attaches handlers, fills the controls, runs the three current-gain scroll handlers, and
 * then starts an asynchronous read of the chip IC number. While controls are being filled,
 * _isChangeValue and _isInitUI are true, and UpdateGamma, SendDataThreadCabllBack and ApplyData
 * all return without acting when _isChangeValue is set. The IC read runs in two steps: a
 * sender-port status query, then a ReadICNumber request whose reply is handled in
 * OnReadCompleteRequest on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.Common;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Equipment.Protocol.TGProtocol;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS6853Extend : UC_ChipExtendBase
    {
        #region 方法

        #region 界面逻辑方法

        /// <summary>
        /// Copies every extension parameter into its control. It returns early without touching the
        /// flags when either the scan-board property or the argument is null.
        /// </summary>
        private void InitilizeUI(ChipLS6853ExtendProperty extendProp)
        {
            if (this.ScanBdProp == null||extendProp == null)
            {
                return;
            }

            // Both flags stay true until every exit below, so value-changed logic guarded by them
            // does not treat this programmatic filling as user edits.
            _isChangeValue = true;
            _isInitUI = true;

            // 接收卡扩展参数初始化
            extendProp.GetLowPowerMode();
            // The list is rebuilt from _lowPrower on each call, so calling this method again does
            // not duplicate the items.
            comboBoxWithTooltip1.Items.Clear();
            foreach (string str in _lowPrower)
            {
                comboBoxWithTooltip1.Items.Add(str);
            }
            // LowPowerMode must be a valid index into the items just added; an index past the end
            // makes SelectedIndex throw ArgumentOutOfRangeException.
            comboBoxWithTooltip1.SelectedIndex = extendProp.LowPowerMode; 
            SetNumericUpDownControlValue(numericUpDown_Filker, extendProp.Flicker);
            textBox_minGama.Text = extendProp.GammaStartValue.ToString();
            textBox_MaxGama.Text = extendProp.GammaMaxValue.ToString();
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // the step is set only when it is in range; otherwise the control keeps its previous
            // value.
            if ((decimal)extendProp.GammaShift >= numericUpDown_GammaStep.Minimum && (decimal)extendProp.GammaShift <= numericUpDown_GammaStep.Maximum)
            {
                SetNumericUpDownControlValue(numericUpDown_GammaStep, (decimal)extendProp.GammaShift);
            }
            if ((decimal)extendProp.GammaValue >= numericUpDown_GammaValue.Minimum && (decimal)extendProp.GammaValue <= numericUpDown_GammaValue.Maximum)
            {
                SetNumericUpDownControlValue(numericUpDown_GammaValue, (decimal)extendProp.GammaValue);
            }
            checkBox_CorrectionEnable.Checked = extendProp.CorrectionState;
            SetNumericUpDownControlValue(numericUpDown_PictureOptimization, extendProp.TakePicturesOptimization);
            SetNumericUpDownControlValue(numericUpDown_RTimeDivisionOpen,extendProp.TimeDivisionOpenOne);
            SetNumericUpDownControlValue(numericUpDown_GTimeDivisionOpen, extendProp.TimeDivisionOpenTwo);
            SetNumericUpDownControlValue(numericUpDown_BTimeDivisionOpen, extendProp.TimeDivisionOpenThree);
            // Any nonzero PassThroughMode counts as checked, not only 1.
            checkBox_PassThrough.Checked = extendProp.PassThroughMode != 0;
            SetNumericUpDownControlValue(numericUpDown_RCaterpillarOptimization,  extendProp.CaterpillarOptimizationOne);
            SetNumericUpDownControlValue(numericUpDown_GCaterpillarOptimization,extendProp.CaterpillarOptimizationTwo);
            SetNumericUpDownControlValue(numericUpDown_BCaterpillarOptimization,extendProp.CaterpillarOptimizationThree);
            SetNumericUpDownControlValue(numericUpDown_RCouplingOptimizationOne, extendProp.CouplingOptimizationOneOne);
            SetNumericUpDownControlValue(numericUpDown_GCouplingOptimizationOne, extendProp.CouplingOptimizationOneTwo);
            SetNumericUpDownControlValue(numericUpDown_BCouplingOptimizationOne, extendProp.CouplingOptimizationOneThree);
            SetNumericUpDownControlValue(numericUpDown_RBlankingLevel,extendProp.BlankingLevelOne);
            SetNumericUpDownControlValue(numericUpDown_GBlankingLevel, extendProp.BlankingLevelTwo);
            SetNumericUpDownControlValue(numericUpDown_BBlankingLevel, extendProp.BlankingLevelThree);
            SetNumericUpDownControlValue(numericUpDown_RVC1, extendProp.VC1One);
            SetNumericUpDownControlValue(numericUpDown_GVC1, extendProp.VC1Two);
            SetNumericUpDownControlValue(numericUpDown_BVC1, extendProp.VC1Three);
            SetNumericUpDownControlValue(numericUpDown_BrightnessMaximum, extendProp.MaxBrightness);
            SetNumericUpDownControlValue(numericUpDown_RLowGrayColorCompensation,  extendProp.LowGrayColorCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_GLowGrayColorCompensation, extendProp.LowGrayColorCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_BLowGrayColorCompensation, extendProp.LowGrayColorCompensationThree);
            SetNumericUpDownControlValue(numericUpDown_3DParam, extendProp.Value3D);
            //增加开路屏蔽指数
            checkBox_OpenTestSwitch.Checked = extendProperty.ModuleSwitch > 0;
            SetNumericUpDownControlValue(numericUpDown_redOpenTest, extendProperty.RedOpenDetection);
            SetNumericUpDownControlValue(numericUpDown_greenOpenTest, extendProperty.GreenOpenDetection);
            SetNumericUpDownControlValue(numericUpDown_blueOpenTest, extendProperty.BlueOpenDetection);

            SetNumericUpDownControlValue(numericUpDown_StartColorFour, extendProp.StartColorFour);
            SetNumericUpDownControlValue(numericUpDown_RowMergeMode, extendProp.RowMergeMode);
            // Runs while _isChangeValue is still true, so the scroll bars and text boxes it sets
            // are filled as part of initialisation.
            InitCurrentGain();

            //frame
            SetNumericUpDownControlValue(numericUpDown_Frame,extendProp.FriedFreuquance);
            //sysclk
            SetNumericUpDownControlValue(numericUpDown_sysClkAndPhase, extendProp.SystemClock);
            //补偿
            SetNumericUpDownControlValue(numericUpDown_Conpensate, (decimal)extendProp.CompensateValue);
            // Same range guard as the gamma values, applied before Value is assigned directly.
            if ((decimal)extendProp.SystemClock >= numericUpDown_sysClkAndPhase.Minimum && (decimal)extendProp.SystemClock <= numericUpDown_sysClkAndPhase.Maximum)
            {
                numericUpDown_sysClkAndPhase.Value = (decimal)extendProp.SystemClock;
            }
            if ((decimal)extendProp.CompensateValue >= numericUpDown_Conpensate.Minimum && (decimal)extendProp.CompensateValue <= numericUpDown_Conpensate.Maximum)
            {
                numericUpDown_Conpensate.Value = (decimal)extendProp.CompensateValue;
            }
            checkBox_PassThrough.Checked = extendProp.PassThroughMode != 0;

            //漏出 发送
            SetNumericUpDownControlValue(numericUpDown_LineClockPhase, extendProp.LineClockPhase);
            SetNumericUpDownControlValue(numericUpDown_LineOutPutDalay, extendProp.LineOutPutDalay);
            // Checked only when HighFrequenceStatus is exactly 1; any other value clears it.
            label_ElectricityAmend.Checked = extendProp.HighFrequenceStatus == 1;
            // index ends as the position of HighNumber in HighNumberList, compared as strings; for
            // a list 8, 16, 32 and HighNumber 16 the loop stops with index 1.
            int index = 0;
            comboBox_highNumber.Items.Clear();
            foreach (int item in extendProp.HighNumberList)
            {
                comboBox_highNumber.Items.Add(item.ToString());
            }
            foreach (int item in extendProp.HighNumberList)
            {
                if (item.ToString() != extendProp.HighNumber.ToString())
                {
                    ++index;
                    continue;
                }
                else
                {
                    break;
                }
            }
            // When HighNumber is not in the list, index equals Count and the last entry is
            // selected instead: with three items, index 3 selects item 2. With an empty list,
            // index 0 equals Count 0 and SelectedIndex becomes -1, which clears the selection.
            if (index == extendProp.HighNumberList.Count)
            {
                comboBox_highNumber.SelectedIndex = index - 1;
            }
            else
            {
                comboBox_highNumber.SelectedIndex = index;
            }
            //电流修正切换电压
            SetNumericUpDownControlValue(numericUpDown_CourrentThresholdVoltageOne, extendProp.CurrentThresholdVoltateOne);
            SetNumericUpDownControlValue(numericUpDown_CourrentThresholdVoltageTwo, extendProp.CurrentThresholdVoltateTwo);
            SetNumericUpDownControlValue(numericUpDown_CourrentThresholdVoltageThree, extendProp.CurrentThresholdVoltateThree);

            SetNumericUpDownControlValue(numericUpDown_ModePinControlOne, extendProp.ModePinControlOne);
            SetNumericUpDownControlValue(numericUpDown_ModePinControlTwo, extendProp.ModePinControlTwo);
            SetNumericUpDownControlValue(numericUpDown_ModePinControlThree, extendProp.ModePinControlThree);

            //不让输出最小宽度
            SetNumericUpDownControlValue(numericUpDown_MinPWM, extendProp.MinWidth);

            //通信 PWM
            SetNumericUpDownControlValue(numericUpDown_CommunicationPWMHigh, extendProp.OEHiLevel);
            SetNumericUpDownControlValue(numericUpDown_CommunicationPWMLow, extendProp.OELoLevel);

            //校正分散电阻
            extendProp.GetCorrectionDispersion();
            SetNumericUpDownControlValue(numericUpDown_MultiRateR, extendProp.RedResistance);
            SetNumericUpDownControlValue(numericUpDown_MultiRateG, extendProp.GreenResistance);
            SetNumericUpDownControlValue(numericUpDown_MultiRateB, extendProp.BlueResistance);

            SetNumericUpDownControlValue(numericUpDown_FixValue, extendProp.FixValue);
            SetNumericUpDownControlValue(numericUpDown_FirstLineRed, extendProp.ShadowZeroVal0);
            SetNumericUpDownControlValue(numericUpDown_FirstLineGreen, extendProp.ShadowZeroVal1);
            SetNumericUpDownControlValue(numericUpDown_FirstLineBlue, extendProp.ShadowZeroVal2);

            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateOne, extendProp.MidGrayColorCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateTwo, extendProp.MidGrayColorCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateThree, extendProp.MidGrayColorCompensationThree);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointOne, extendProp.HighGraySacleCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointTwo, extendProp.HighGraySacleCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointThree, extendProp.HighGraySacleCompensationThree);

            // The three column blanking modes are set through InitCombobox rather than by
            // assigning SelectedIndex directly.
            InitCombobox(this.comboBox_RColumnBlankingMode, extendProp.ColumnBlankingModeOne);
            InitCombobox(this.comboBox_GColumnBlankingMode, extendProp.ColumnBlankingModeTwo);
            InitCombobox(this.comboBox_BColumnBlankingMode, extendProp.ColumnBlankingModeThree);
            SetNumericUpDownControlValue(numericUpDown_RExtendParam4, extendProp.SlowOpen1One);
            SetNumericUpDownControlValue(numericUpDown_GExtendParam4, extendProp.SlowOpen1Two);
            SetNumericUpDownControlValue(numericUpDown_BExtendParam4, extendProp.SlowOpen1Three);
            SetNumericUpDownControlValue(numericUpDown_RGrayBalanceColorCompsention, extendProp.SlowOpen2One);
            SetNumericUpDownControlValue(numericUpDown_GGrayBalanceColorCompsention, extendProp.SlowOpen2Two);
            SetNumericUpDownControlValue(numericUpDown_BGrayBalanceColorCompsention, extendProp.SlowOpen2Three);
            SetNumericUpDownControlValue(numericUpDown_RExtendParm6, extendProp.SlowOpen3One);
            SetNumericUpDownControlValue(numericUpDown_GExtendParm6, extendProp.SlowOpen3Two);
            SetNumericUpDownControlValue(numericUpDown_BExtendParm6, extendProp.SlowOpen3Three);

            SetNumericUpDownControlValue(numericUpDown_RCouplingOptTime, extendProp.LowAshClampSwitchR);
            SetNumericUpDownControlValue(numericUpDown_GCouplingOptTime, extendProp.LowAshClampSwitchG);
            SetNumericUpDownControlValue(numericUpDown_BCouplingOptTime, extendProp.LowAshClampSwitchB);

            SetNumericUpDownControlValue(numericUpDown_RColBlankTime, extendProp.LowAshClampOpenPositionR);
            SetNumericUpDownControlValue(numericUpDown_GColBlankTime, extendProp.LowAshClampOpenPositionG);
            SetNumericUpDownControlValue(numericUpDown_BColBlankTime, extendProp.LowAshClampOpenPositionB);

            //跳灰补偿

            SetNumericUpDownControlValue(numericUpDown_RHighGrayCompsention, (decimal)extendProp.JumpGrayCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_GHighGrayCompsention, (decimal)extendProp.JumpGrayCompensationThree);
            SetNumericUpDownControlValue(numericUpDown_BHighGrayCompsention, (decimal)extendProp.JumpGrayCompensationTwo);

            this.comboBox_StartRefresh.Items.Clear();
            // Same lookup as the high-number list: indexFlash is the position of StarRefreshRate,
            // and the last entry is selected when no item matches.
            int indexFlash = 0;
            foreach (int item in extendProp.StarRefreshRateList)
            {
                this.comboBox_StartRefresh.Items.Add(item.ToString());
            }
            foreach (int item in extendProp.StarRefreshRateList)
            {
                if (item.ToString() != extendProp.StarRefreshRate.ToString())
                {
                    indexFlash++;
                    continue;
                }
                else
                {
                    break;
                }
            }
            if (indexFlash == extendProperty.StarRefreshRateList.Count)
            {
                this.comboBox_StartRefresh.SelectedIndex = indexFlash - 1;
            }
            else
            {
                this.comboBox_StartRefresh.SelectedIndex = indexFlash;
            }

            // A value below 1 is multiplied by 100 and stored back on the property, so the
            // property itself changes here, not only the display; a value of 1 or more is left
            // unchanged.
            if (extendProp.ROScale < 1)
            {
                extendProp.ROScale = extendProp.ROScale * 100;
            }

            extendProperty.GetShiftClockSelf();
            extendProperty.GetShiftLen6619Self();

            // With no RGB orders loaded, the method stops here, but it still clears both flags
            // first; leaving either flag set would keep the guarded methods returning early.
            if (comboBox_RGBSort.Items.Count == 0)
            {
                _isChangeValue = false;
                _isInitUI = false;
                return;
            }

            // Selects only an existing item, so an RGBSeq at or past the item count leaves the
            // current selection unchanged.
            if (extendProperty.RGBSeq < comboBox_RGBSort.Items.Count)
            {
                comboBox_RGBSort.SelectedIndex = extendProp.RGBSeq;
            }

            _isChangeValue = false;
            _isInitUI = false;
        }

        /// <summary>
        /// Order matters: ranges must be set before values are written into range-checked controls,
        /// and handlers are attached before InitilizeUI so that the flags it sets can suppress
        /// them.
        /// </summary>
        private void OnLoad()
        {
            Translate();

            SetRange();

            AddEventHandlers();

            // 接收卡扩展参数初始化
            InitilizeUI(extendProperty);
            // The scroll handlers are invoked directly with null sender and arguments, so they
            // must not dereference either. The call is skipped in the designer.
            if (!this.DesignMode)
            {
                hScrollBar_RCurrentGain_Scroll(null, null);
                hScrollBar_GCurrentGain_Scroll(null, null);
                hScrollBar_BCurrentGain_Scroll(null, null);
            }
            
            // Starts an asynchronous read; its result arrives later through OnReadCompleteRequest.
            GetLS99xxChipIP();
        }

        /// <summary>
        /// Reloads the default minimum gamma and gamma step from the property. It returns when
        /// there is no property or while controls are being filled.
        /// </summary>
        private void UpdateGamma()
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int minGamma, stepGamma;
            extendProperty.GetGammaDefaultClock(out minGamma, out stepGamma);
            textBox_minGama.Text = minGamma.ToString();
            // Unlike InitilizeUI, this assignment has no range check, so a stepGamma outside the
            // control's Minimum..Maximum throws ArgumentOutOfRangeException.
            numericUpDown_GammaStep.Value = (decimal)stepGamma;
        }

        /// <summary>
        /// Called from InitilizeUI after the property has been refreshed through
        /// GetCurrent6619Self. Each current value must lie within its scroll bar's
        /// Minimum..Maximum, or the Value assignment throws.
        /// </summary>
        private void InitCurrentGain()
        {
            if (extendProperty == null)
            {
                return;
            }

            extendProperty.GetCurrent6619Self();

            hScrollBar_RCurrentGain.Value = extendProperty.CurrentRed;
            hScrollBar_GCurrentGain.Value = extendProperty.CurrentGreen;
            hScrollBar_BCurrentGain.Value = extendProperty.CurrentBlue;

            floatNumberTextbox_RCurrentGain.Text = extendProperty.CurrentRed.ToString();
            floatNumberTextbox_GCurrentGain.Text = extendProperty.CurrentGreen.ToString();
            floatNumberTextbox_BCurrentGain.Text = extendProperty.CurrentBlue.ToString();
        }

        /// <summary>
        /// The single object parameter suits a timer or thread-pool callback, and state is not
        /// used. It returns while controls are being filled.
        /// </summary>
        private void SendDataThreadCabllBack(object state)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // Parameters are rebuilt here and again inside ApplyData before the data is copied and
            // sent.
            extendProperty.UpdateParamaters(false);

            ApplyData();

            SendData();
        }

        /// <summary>
        /// 获取屏体IP：IP计算
        /// </summary>
        private void GetLS99xxChipIP()
        {
            // Stops once the control is disposed, because BeginInvoke on a disposed control
            // throws.
            if (IsDisposed)
            {
                return;
            }

            var senderPortLink = new HWConfigAccessor.SenderPortLinkStatusAccessor(ServerProxy);
            // The status callback may run off the UI thread, so its work is queued onto the UI
            // thread with BeginInvoke.
            senderPortLink.GetSenderPortStatusByCom(base.SelectedPortName, (List<HWConfigAccessor.SenderPortStatus> senderPortStatusList) =>
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    ScanBoardPosition firstLinkedSB;
                    // Without any linked port there is no scan board to query, and nothing is
                    // sent.
                    if (!FindFirstLinkedPort(senderPortStatusList, out firstLinkedSB))
                    {
                        return;
                    }

                    // The tag "ReadLS99xxChipIP" is what OnReadCompleteRequest checks to accept
                    // the reply.
                    var request = TGProtocolParser.ReadICNumber(base.SelectedPortName, (byte)firstLinkedSB.SenderIndex,
                            (byte)firstLinkedSB.PortIndex, (ushort)firstLinkedSB.ScanBdIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadLS99xxChipIP", null, OnReadCompleteRequest);
                    ServerProxy.SendRequestReadData(request);
                }));
            });
        }

        /// <summary>
        /// Declared unsafe because it passes the address of a local int to SDK.SetIPVersion.
        /// </summary>
        private unsafe void OnReadCompleteRequest(object sender, CompletePackageRequestEventArgs e)
        {
            // The reply can arrive on another thread, so the handler calls itself again on the UI
            // thread through a synchronous Invoke.
            if (InvokeRequired)
            {
                Invoke(new CompletePackageRequestEventHandler(OnReadCompleteRequest), new object[] { sender, e });
                return;
            }
            // Replies with another tag, or arriving after the property is gone, are ignored.
            if (e.Request.Tag != "ReadLS99xxChipIP" || extendProperty == null)
            {
                return;
            }

            // The ack code, the communication result and the package result must all report
            // success before parsing. ParseICNumber writes the chipIP field, and it is used only
            // when parsing returns true.
            if (e.Request.AckCode == ErrorCodes.NoErr && e.Request.CommResult == CommResults.Success && e.Request.PackResult == PackageResults.Success
                && TGProtocolParser.ParseICNumber((PackageRequestReadData)e.Request, out chipIP))
            {
                int sdk1 = 0;

                SDK.SetIPVersion(chipIP, &sdk1);

                // The 16-to-16 version list and the current version are reloaded only after the IC
                // number has been handed to the SDK.
                extendProperty.Get16To16VersionListSelf();
                extendProperty.Get16To16VersionSelf();
            }
        }

        /// <summary>
        /// Scans senders in list order and each sender's LinkList by position, returning the first
        /// true entry. For sender 0 with links false, false and sender 1 with links false, true,
        /// the result is SenderIndex 1 and PortIndex 1. The scan board index is always 0. An empty
        /// list, or one with no true link, returns false with a default position.
        /// </summary>
        bool FindFirstLinkedPort(List<HWConfigAccessor.SenderPortStatus> sendPortStatus, out ScanBoardPosition scanBoardInfo)
        {
            scanBoardInfo = default(ScanBoardPosition);
            foreach (var senderPortStatus in sendPortStatus)
            {
                for (int i = 0; i < senderPortStatus.LinkList.Count; i++)
                {
                    if (senderPortStatus.LinkList[i])
                    {
                        scanBoardInfo.SenderIndex = senderPortStatus.SenderIndex;
                        scanBoardInfo.PortIndex = i;
                        
                        scanBoardInfo.ScanBdIndex = 0;

                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #endregion

        #region 公共方法
        /// <summary>
        /// Pushes the edited extension parameters into the scan-board property. It does nothing
        /// while controls are being filled, or when either property is missing.
        /// </summary>
        public void ApplyData()
        {
            if (_scanBdProp == null || extendProperty == null || _isChangeValue)
            {
                return;
            }

            // 设置接收卡端口相位
            extendProperty.UpdateNovaPortPhase(_scanBdProp.PhysicalDataGroupNum); 

            // 更新参数集
            extendProperty.UpdateParamaters(false);

            // 初始化屏体参数
            extendProperty.Initailize(true);

            // 拷贝数据到扫描板参数
            extendProperty.CopyTo(_scanBdProp.ChipPropey as ChipLSExtendProperty);

            // Runs last, after the copy into the scan-board chip property has finished.
            GetDataToScanBdProp();
        }
        #endregion

    }
}
