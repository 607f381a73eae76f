/*
 * Builds and broadcasts scan-board parameter packets and gamma table files through ServerProxy,
 * and keeps an extended chip property object in step with the WinForms controls of this control. A
 * send click queues SendDataThreadCabllBack on the thread pool and shows a progress form. SendData
 * issues its write requests in a fixed order, and only the red gamma file request carries
 * _completedTag and OnWriteCompleteRequest, which closes that form and reports the result on the
 * UI thread. GetDataToScanBdProp copies extendProperty values into _scanBdProp, whose subfield,
 * refresh and gamma fields SendData reads. Most control handlers return early while _isChangeValue
 * is set, so code that fills controls sets that flag first and the displayed values do not echo
 * back into extendProperty.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Nova.Message.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using SyveTra.GigabitSystem.Files;
using SyveTra.GigabitSystem.Common;
using Nova.Control;
using Nova.Windows.Forms;


namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS6853Extend : SyveTra.GigabitSystem.UI.NewChip.UC_ChipExtendBase
    {
        /// <summary>
        /// 发送所有的数据到接收卡
        /// </summary>
        private void SendData()
        {
            // The port name and proxy address the packets, and the two property objects supply
            // every payload. If any of them is null nothing is sent, including the red gamma
            // request, so OnWriteCompleteRequest is not triggered by this call.
            if(_scanBdProp==null|| ServerProxy==null||
               SelectedPortName==null||this.extendProperty==null)
            {
                return;
            }
            #region 发送门控时钟相位
            // Every request here uses the sender, port and scan-board broadcast addresses, so each
            // write goes to all scan boards behind SelectedPortName. The clock phase is read
            // straight from extendProperty.PositiveScan, not from _scanBdProp.GCLKPhase.
            PackageRequestWriteData positiveRequestData = TGProtocolParser.SetGclkPhase(SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "", false, this.extendProperty.PositiveScan, null, null);
            ServerProxy.SendRequestWriteData(positiveRequestData);
            #endregion

            #region 发送门控时钟占空比
            PackageRequestWriteData negtiveReqeust = TGProtocolParser.SetGclkHigh(SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "", false, this.extendProperty.NegetiveScan, null, null);
            ServerProxy.SendRequestWriteData(negtiveReqeust);
            #endregion

            #region 发送子场信息
            // Subfield count and per-subfield bit widths come from _scanBdProp, not
            // extendProperty. They reflect the controls only after GetDataToScanBdProp has copied
            // SubFrameNum and BitsNum across.
            PackageRequestWriteData subfieldRequest = TGProtocolParser.SetSubField(SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "", false, this._scanBdProp.SubFields, this._scanBdProp.SubFieldPart, null, null);
            ServerProxy.SendRequestWriteData(subfieldRequest);
            #endregion

            #region 发送基色刷新倍数
            PackageRequestWriteData factorRequest = TGProtocolParser.SetRefNumPerVs(SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "", false, this._scanBdProp.RefNumPerVs, null, null);
            ServerProxy.SendRequestWriteData(factorRequest);
            #endregion

            #region 发送PMColor1
            // Each of the four colour blocks is optional: a null array skips only its own packet.
            if (this.extendProperty.PmData != null)
            {
                PackageRequestWriteData pmRequestNew = TGProtocolParser.SetScanner_DMSecond(SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "Send9929PmData", false, this.extendProperty.PmData, null, null);
                ServerProxy.SendRequestWriteData(pmRequestNew);
            }
            #endregion

            #region 发送门PmColor2
            // The arrays are not matched to commands by their names: DmFirstData goes with
            // SetScanner_DMWSP, DmSecondData with SetScanner_DMThird and DmThridData with
            // SetScanner_DMFirst. Keep these pairings when editing.
            if (this.extendProperty.DmFirstData != null)
            {
                PackageRequestWriteData dmRequestNew = TGProtocolParser.SetScanner_DMWSP(SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetScanner_DMWSP", false, this.extendProperty.DmFirstData, null, null);
                ServerProxy.SendRequestWriteData(dmRequestNew);
            }
            #endregion

            #region 发送门DmColor3
            if (this.extendProperty.DmSecondData != null)
            {
                PackageRequestWriteData pmColor3 = TGProtocolParser.SetScanner_DMThird(SelectedPortName,
                     SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                     SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                     "SetScanner_DMThird", false, this.extendProperty.DmSecondData, null, null);
                ServerProxy.SendRequestWriteData(pmColor3);
            }
            #endregion

            #region 发送DmColor4
            if (this.extendProperty.DmThridData != null)
            {
                PackageRequestWriteData pmColro4 = TGProtocolParser.SetScanner_DMFirst(SelectedPortName,
                     SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                     SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                     "SetScanner_DMFirst", false, this.extendProperty.DmThridData, null, null);
                ServerProxy.SendRequestWriteData(pmColro4);
            }
            #endregion

            #region 发送OE
            // Unlike the colour blocks, OE data is also skipped when the array is empty.
            if (this.extendProperty.OEData != null && this.extendProperty.OEData.Length > 0)
            {
                PackageRequestWriteData oeRequest = TGProtocolParser.SetScanner_OE(SelectedPortName,
                     SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                     SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                     "SetScanner_OE", false, this.extendProperty.OEData, null, null);
                ServerProxy.SendRequestWriteData(oeRequest);
            }
            #endregion

            #region 发送Gamma参数
            {
                // 生成伽玛文件
                GetGammaTableCreateFile(this._scanBdProp);

                // 发送Gamma文件
                PackageRequestWriteFile requestWriteGammaFile = TGProtocolParser.SetRedGammaTable(SelectedPortName,
                     SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                     SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                     _completedTag, false, ConstValue.TEMP_GAMMA_FILE, 0, null, this.OnWriteCompleteRequest);
                // GetGammaTableCreateFile has just rewritten all three temp files, so the file
                // sent here matches the current tables. This red request is sent on every call,
                // whatever the gamma mode. Its tag and callback make its completion the one that
                // closes the progress form.
                ServerProxy.SendRequestWriteFile(requestWriteGammaFile);

                //支持第四路gamma
                if (this._scanBdProp.isSupportMulticolorGamma)
                {
                    // Green and blue files are sent only when multicolour gamma is supported and
                    // GammaValue is 254 or 255. These are the same two codes for which
                    // GetGammaTableCreateFile keeps separate per-channel tables. With GammaValue
                    // 22, only the red file goes out. Neither request passes a callback, so their
                    // results never reach the progress form.
                    if (this._scanBdProp.GammaValue == 255 ||
                        this._scanBdProp.GammaValue == 254)
                    {

                        //绿色gamma
                        PackageRequestWriteFile requestWriteGammaFileGreen = TGProtocolParser.SetGreenGammaTable(SelectedPortName,
                             SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                             SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                             "SetGreenGammaTable", false, ConstValue.TEMP_GREEN_GAMMA_FILE, 0, null, null);
                        ServerProxy.SendRequestWriteFile(requestWriteGammaFileGreen);

                        //蓝色gamma
                        PackageRequestWriteFile requestWriteGammaFileBlue = TGProtocolParser.SetBlueGammaTable(SelectedPortName,
                             SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS,
                             SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                             "SetBlueGammaTable", false, ConstValue.TEMP_BLUE_GAMMA_FILE, 0, null, null);
                        ServerProxy.SendRequestWriteFile(requestWriteGammaFileBlue);

                    }
                  
                }
            }
            #endregion
        }

        /// <summary>
        /// For ordinary gamma codes, one curve is generated and copied into all three channel
        /// tables of the passed object. Codes 254 and 255 leave those tables untouched. In both
        /// cases all three tables are then written to the temp files that SendData sends next.
        /// </summary>
        private void GetGammaTableCreateFile(ScanBoardProperty scanBoardProp)
        {
            // Generating from a clone lets the curve be built with 22-bit mode off without
            // changing the caller's Enable22BitModel. Only the gamma tables of scanBoardProp
            // itself are modified.
            ScanBoardProperty prop = (ScanBoardProperty)scanBoardProp.Clone();
            prop.Enable22BitModel = false;

            #region 根据特性量计算Gamma表
            {
              
                //进入此分支后红绿蓝gamma值都来自于默认gamma
                if (scanBoardProp.GammaValue != 255 && scanBoardProp.GammaValue != 254)
                {
                    int[] value;
                    // If generation fails, the tables keep their previous content, and those old
                    // values are still written to the files below.
                    if (GammaCoreProcess.GammaDealCore.GenerateGammaTable(out value, prop))
                    {
                        byte[] txTableValue = GammaTableInfo.GetGammaTableValue(value);
                        // Each copy uses the shorter of the two lengths. A longer generated table
                        // is cut off, for example 600 bytes into a 512-byte table copies 512. A
                        // shorter one leaves the tail of the channel table as it was.
                        int txLen = Math.Min( txTableValue.Length, scanBoardProp.RedGammaTable.Length);
                        Array.Copy(txTableValue, scanBoardProp.RedGammaTable, txLen);
                        txLen = Math.Min(txTableValue.Length, scanBoardProp.GreenGammaTable.Length);
                        Array.Copy(txTableValue, scanBoardProp.GreenGammaTable, txLen);
                        txLen = Math.Min(txTableValue.Length, scanBoardProp.BlueGammaTable.Length);
                        Array.Copy(txTableValue, scanBoardProp.BlueGammaTable, txLen);
                    }
                }
                   
            }
            #endregion
            // These writes run unconditionally, so the files always mirror the three tables after
            // any regeneration above.
            GammaFileCreator.WriteGammaTable(ConstValue.TEMP_GAMMA_FILE, scanBoardProp.RedGammaTable, true);
            GammaFileCreator.WriteGammaTable(ConstValue.TEMP_GREEN_GAMMA_FILE, scanBoardProp.GreenGammaTable, true);
            GammaFileCreator.WriteGammaTable(ConstValue.TEMP_BLUE_GAMMA_FILE, scanBoardProp.BlueGammaTable, true);
        }

        /// <summary>
        /// 获取数据到_scanBoard中
        /// </summary>
        private void GetDataToScanBdProp()
        {
            //刷新倍乘
            _scanBdProp.RefNumPerVs = extendProperty.Factor;

            //子场数
            _scanBdProp.SubFields = extendProperty.SubFrameNum;

            //频率划分单元
            _scanBdProp.DclkUnitCycle = (byte)extendProperty.FrequenceDivsion;

            // 子场比特位数
            // 设置位数byte[8]
            int param = (int)extendProperty.BitsNum;
            // The same bit count fills all eight subfield slots. For example, BitsNum 4 gives
            // {4,4,4,4,4,4,4,4}, which SendData passes to SetSubField.
            byte b = (byte)param;
            byte[] BitValue = new byte[] { b, b, b, b, b, b, b, b };
            _scanBdProp.SubFieldPart = BitValue;

            //数据锁存延迟
            _scanBdProp.ShiftUnitNum = extendProperty.ShiftLenth;

            //门控时钟相位
            _scanBdProp.GCLKPhase = (byte)extendProperty.PositiveScan;

            //门控时钟占空比
            _scanBdProp.GCLKDuty = (byte)extendProperty.NegetiveScan;

            //亮度起始
            _scanBdProp.AshValue = extendProperty.GammaStartValue;

            //灰阶步长
            _scanBdProp.StepValue = extendProperty.GammaShift;

            //最大Gamma值
            _scanBdProp.MaxGammaValue = extendProperty.GammaMaxValue;
        }

        /// <summary>
        /// 发送文件请求
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWriteCompleteRequest(object sender, CompletePackageRequestEventArgs e)
        {
            // Completion can arrive off the UI thread. In that case Invoke reruns this handler
            // synchronously on the UI thread, so the progress form and message box are touched
            // only there.
            if (!this.InvokeRequired)
            {
                string strInfo = string.Empty;
                // Success needs all three checks: AckCode 0 and both the communication and package
                // results reported as Successful.
                if (e.Request.AckCode == 0 && e.Request.CommResult == CommResults.Successful &&
                  e.Request.PackResult == PackageResults.Successful)
                {
                    // A successful completion with any other tag does nothing and leaves the
                    // progress form open. In this file only the red gamma file request carries
                    // _completedTag.
                    if (e.Request.Tag == _completedTag)
                    {
                        // 发送成功
                        strInfo = CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", this.LanguageTable, "发送成功！");

                        base.CloseProcessForm();

                        CustomMessageBox.ShowCustomMessageBox(ParentForm, strInfo, "", MessageBoxButtons.OK, MessageBoxIconType.Success);
                    }
                }
                else
                {
                    // 发送失败
                    strInfo = CustomTransform.GetLanguageStringDefault("SendExtendDataFault", this.LanguageTable, "发送失败！");

                    // Unlike the success path, a failed request closes the progress form and shows
                    // the error whatever its tag.
                    base.CloseProcessForm();

                    CustomMessageBox.ShowCustomMessageBox(ParentForm, strInfo, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                }
            }
            else
            {
                // Wrapping the method in its delegate type lets Invoke pass sender and e through
                // unchanged.
                CompletePackageRequestEventHandler method = this.OnWriteCompleteRequest;
                this.Invoke(method, new object[] { sender, e });
            }
        }

        /// <summary>
        /// 修改更新Gamma值
        /// </summary>
        public void UpdataGamma()
        {
            // Returning while _isChangeValue is set avoids refilling the controls from inside
            // another programmatic update.
            if (null == this.extendProperty || _isChangeValue)
            {
                return;
            }

            // A zero result from GetGammaDefaultClockSelf leaves the gamma controls as they are.
            // Otherwise they are refilled from extendProperty's start, step and max values.
            if (0 == extendProperty.GetGammaDefaultClockSelf())
            {
                return;
            }
            // With the flag set, the minimum text and step value handlers return early. Showing
            // these values therefore does not call UpdateGammaStartValue or UpdateGammaLengthValue
            // again.
            _isChangeValue = true;
            
            this.textBox_minGama.Text = this.extendProperty.GammaStartValue.ToString();
            ExtendFunction.SetNumericUpDownControlValueEx(this.numericUpDown_GammaStep, this.extendProperty.GammaShift);
            this.textBox_MaxGama.Text = this.extendProperty.GammaMaxValue.ToString();

            _isChangeValue = false;
        }

        /// <summary>
        /// 保存额外功能数据到本地Ini文件中
        /// </summary>
        public override void  SaveDataParam()
        {
 	       //保存额外功能数据到配置控件
            this.ApplyData();
        }
        #region 控件相应函数
        /// <summary>
        /// Order matters: the clock is updated first, then gamma, then the compensation coefficient
        /// is recomputed from the new state and shown.
        /// </summary>
        void WhenSysClkAndPhaseValueChanged(object sender, EventArgs e)
        {
            if (this._isChangeValue || null == this.extendProperty)
            {
                return;
            }

            // Casting the decimal control value to int drops any fraction.
            int SysClk = (int)numericUpDown_sysClkAndPhase.Value;
            //更新系统时钟
            extendProperty.UpdateSystemClock(SysClk);
            //更新Gamma(这个更新是不能改的，因为系统时钟改了，会对Gamma产生影响)
            UpdateGamma();
            //更行补偿系数
            extendProperty.GetDeltaKSelf();
            // _isChangeValue is not set here, so this assignment raises the compensate control's
            // ValueChanged handlers. If WhenConpensateValueChanged is attached, it passes the
            // recomputed value back through UpdateConpensate.
            this.numericUpDown_Conpensate.Value = (decimal)extendProperty.CompensateValue;

        }
        /// <summary>
        /// 高位数处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenHighNumberModeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._isChangeValue || null == this.extendProperty)
            {
                return;
            }

            //高位数
            int pionHighNumber = Convert.ToInt32(comboBox_highNumber.SelectedItem);
            // HighNumber is stored before UpdateHighNumber runs. InitilizeUI then redraws the
            // controls from the updated object, and only after that is gamma recalculated.
            extendProperty.HighNumber = pionHighNumber;
            //更新接收卡属性（高位数影响到扫描数和刷新率的变化）
            extendProperty.UpdateHighNumber(pionHighNumber);
            //更新界面
            InitilizeUI(extendProperty);
            //更新Gamma
            UpdateGamma();

        }

        /// <summary>
        /// 起始刷新改变处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenStartRefreshSelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler guards on _isInitUI rather than _isChangeValue. It returns only during
            // UI initialisation and still runs while other code holds _isChangeValue.
            if (null == this.extendProperty || this._isInitUI)
            {
                return;
            }
            // 起始刷新
            int startRefreshIndex = Convert.ToInt32(comboBox_StartRefresh.SelectedItem);
            extendProperty.UpdateStartRefresh(startRefreshIndex);

            // The flag stops the minimum text handlers from pushing the recalculated start value
            // back into extendProperty.
            _isChangeValue = true;

            // 起始刷新值由公共函数更改得到，需要刷新界面显示
            textBox_minGama.Text = extendProperty.GammaStartValue.ToString();
            textBox_MaxGama.Text = extendProperty.GammaMaxValue.ToString();

            _isChangeValue = false;
        }

        /// <summary>
        /// 发送数据函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenSendDataClick(object sender, System.EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            // Sending runs on a pool thread with extendProperty as its state, and the progress
            // form is shown right after queuing. The form is closed by OnWriteCompleteRequest, not
            // here.
            ThreadPool.QueueUserWorkItem(SendDataThreadCabllBack, extendProperty);
            string strInfo; 
            // When the language table lacks the key, the built-in Chinese text is used instead.
            if (!CustomTransform.GetLanguageString("Is_sending_parameters", this._hsTable, out strInfo)) strInfo = "正在发送数据，请稍后...";
            base.ShowProcessForm(strInfo, true);
        }
        /// <summary>
        /// gamma起始值改变时处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenMinGamaTextChanged(object sender, System.EventArgs e)
        {
            // Empty text returns early, so clearing the box while typing does not reset it to 2.
            if (null == this.extendProperty || this._isChangeValue ||textBox_minGama.Text=="")
            {
                return;
            }
            int intValue;
            if (!Int32.TryParse(textBox_minGama.Text, out intValue))
            {
                // Non-numeric text such as "abc" is replaced by "2". That assignment raises this
                // handler again, which parses 2 and stores it, so the start value ends at 2.
                textBox_minGama.Text = "2";
                return;
            }
            //更改Gamm起始值
            extendProperty.GammaStartValue = Convert.ToInt32(intValue);
            extendProperty.UpdateGammaStartValue(Convert.ToInt32(intValue));
        }

        /// <summary>
        /// gamma步长值改变时出来函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenGammaStepValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            //更改Gamm步长值
            extendProperty.GammaShift = Convert.ToInt32(numericUpDown_GammaStep.Value);
            // The step is stored and then propagated through UpdateGammaLengthValue with the same
            // integer. Any fraction of the decimal is rounded by Convert.ToInt32.
            extendProperty.UpdateGammaLengthValue(Convert.ToInt32(numericUpDown_GammaStep.Value));
        }

        /// <summary>
        /// gamma特性指数值改变处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenGammaValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            extendProperty.GammaValue = (float)numericUpDown_GammaValue.Value;
            extendProperty.UpdateGammaPara((float)numericUpDown_GammaValue.Value);

            // 计算特性量
            _scanBdProp.GammaValue = (byte)(extendProperty.GammaValue * 10);
        }

        /// <summary>
        /// 默认gamma改变处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenDefaultGammaClick(object sender, System.EventArgs e)
        {
            if (this._isChangeValue || null == this.extendProperty)
            {
                return;
            }

            // This calls UpdateGamma, a different method from UpdataGamma in this file.
            UpdateGamma();
        }

        /// <summary>
        /// 补偿关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenConpensateClick(object sender, System.EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            // The property is set before the control. Any ValueChanged handler fired by the
            // control then sees a value equal to the one already stored.
            double compensat = extendProperty.GetDefaultConpensate();
            extendProperty.CompensateValue = compensat;
            this.numericUpDown_Conpensate.Value = (decimal)compensat;
        }

        /// <summary>
        /// 通道比改变触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhenMultiValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }

            // All three channels are read on every change, so adjusting one value resends all
            // three.
            int redMulti = (int)numericUpDown_MultiRateR.Value;
            int greenMulti = (int)numericUpDown_MultiRateG.Value;
            int blueMulti = (int)numericUpDown_MultiRateB.Value;

            extendProperty.UpdateResistance(redMulti, greenMulti, blueMulti);
        }


        void WhenConpensateValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            extendProperty.UpdateConpensate((double)numericUpDown_Conpensate.Value);

        }

        /// <summary>
        /// 三个通道阈值电压的值改变触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_CourrentThresholdVoltage_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }

            // As with the channel ratios, one changed voltage resends all three.
            int redVoltage = (int)numericUpDown_CourrentThresholdVoltageOne.Value;
            int greenVoltage = (int)numericUpDown_CourrentThresholdVoltageTwo.Value;
            int blueVoltage = (int)numericUpDown_CourrentThresholdVoltageThree.Value;

            extendProperty.UpdateCurrentThresholdVoltate(redVoltage, greenVoltage, blueVoltage);
        }

        /// <summary>
        /// 三个模式引脚电压的值改变触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_ModePinControlOne_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }

            // All three pin values are passed together, so each change resends the full set.
            int redstring = (int)numericUpDown_ModePinControlOne.Value;
            int greenstring = (int)numericUpDown_ModePinControlTwo.Value;
            int bluestring = (int)numericUpDown_ModePinControlThree.Value;

            extendProperty.UpdateModePinControl(redstring, greenstring, bluestring);
        }

        /// <summary>
        /// RGB三通道灰阶值改变触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hScrollBar_RCurrentGain_Scroll(object sender, ScrollEventArgs e)
        {
            if (this._isChangeValue || null == this.extendProperty)
            {
                return;
            }

            // All three bars share CaculatorShowAndSendGainInfo, which applies white-balance
            // linking and sends the gains.
            CaculatorShowAndSendGainInfo(hScrollBar_RCurrentGain.Value);
        }
        private void hScrollBar_GCurrentGain_Scroll(object sender, ScrollEventArgs e)
        {
            if (this._isChangeValue || null == this.extendProperty)
            {
                return;
            }

            // Same path as the red bar, using the green bar's value.
            CaculatorShowAndSendGainInfo(hScrollBar_GCurrentGain.Value);
        }
        private void hScrollBar_BCurrentGain_Scroll(object sender, ScrollEventArgs e)
        {
            if (this._isChangeValue || null == this.extendProperty)
            {
                return;
            }

            // Same path as the red bar, using the blue bar's value.
            CaculatorShowAndSendGainInfo(hScrollBar_BCurrentGain.Value);
        }
        /// <summary>
        /// 统一计算处理灰阶值输入框，并发数据到接收卡
        /// </summary>
        /// <param name="operHcrollBarValue"></param>
        private void CaculatorShowAndSendGainInfo(int operHcrollBarValue)
        {
            // With white balance locked, moving any bar copies its value to all three. For
            // example, R moved to 300 while G is 120 and B is 150 leaves all three at 300.
            if (checkBox_WhiteBalance.Checked)
            {
                hScrollBar_RCurrentGain.Value = operHcrollBarValue;
                hScrollBar_GCurrentGain.Value = operHcrollBarValue;
                hScrollBar_BCurrentGain.Value = operHcrollBarValue;
            }

            // The text boxes are rewritten from the bars after linking, so they always show the
            // values actually sent.
            floatNumberTextbox_RCurrentGain.Text = hScrollBar_RCurrentGain.Value.ToString();
            floatNumberTextbox_GCurrentGain.Text = hScrollBar_GCurrentGain.Value.ToString();
            floatNumberTextbox_BCurrentGain.Text = hScrollBar_BCurrentGain.Value.ToString();

            int redGain = hScrollBar_RCurrentGain.Value;
            int greenGain = hScrollBar_GCurrentGain.Value;
            int blueGain = hScrollBar_BCurrentGain.Value;
            //这里需要输出赋值给接收卡
            if (extendProperty != null)
            {
                // Red, green and blue gains go out together on every change.
                extendProperty.UpdateCurrent(redGain, greenGain, blueGain);
            }

        }

        /// <summary>
        /// 输入框触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void floatNumberTextbox_RCurrentGain_EnterKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Setting Value in code does not raise Scroll, so the scroll handler is called
            // directly to mirror and send the new gain. It ignores its arguments, which is why
            // null is passed.
            hScrollBar_RCurrentGain.Value = UpdateCurrentGain(floatNumberTextbox_RCurrentGain);
            hScrollBar_RCurrentGain_Scroll(null, null);
        }
        private void floatNumberTextbox_GCurrentGain_EnterKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Same parse-and-apply path for the green channel.
            hScrollBar_GCurrentGain.Value = UpdateCurrentGain(floatNumberTextbox_GCurrentGain);
            hScrollBar_GCurrentGain_Scroll(null, null);
        }
        private void floatNumberTextbox_BCurrentGain_EnterKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Same parse-and-apply path for the blue channel.
            hScrollBar_BCurrentGain.Value = UpdateCurrentGain(floatNumberTextbox_BCurrentGain);
            hScrollBar_BCurrentGain_Scroll(null, null);
        }

        private int UpdateCurrentGain(FloatNumberTextbox textbox)
        {
            // Empty or non-numeric text keeps the matching bar's current value. Decimals are
            // rounded. Parsed values are clamped to 0 through 1001,
            // so "1500" becomes 1001 and "-3" becomes 0.
            double dValue;
            // double.TryParse accepts "NaN", and Math.Min would pass NaN through to
            // Convert.ToInt32, which throws OverflowException on NaN. Parsed infinities are
            // clamped normally.
            if (!double.TryParse(textbox.Text, out dValue) || double.IsNaN(dValue))
            {
                // The box is matched by reference. Any box other than the red or green one falls
                // through to the blue bar's value.
                return textbox == floatNumberTextbox_RCurrentGain ? hScrollBar_RCurrentGain.Value
                    : textbox == floatNumberTextbox_GCurrentGain ? hScrollBar_GCurrentGain.Value
                    : hScrollBar_BCurrentGain.Value;
            }
            // Convert.ToInt32 rounds midpoints to even: 2.5 gives 2, 3.5 gives 4 and 1000.7 gives
            // 1001. The two checks that follow leave an already-clamped value unchanged.
            int iValue = Convert.ToInt32(Math.Max(0, Math.Min(1001, dValue)));
            iValue = iValue < 0 ? 0 : iValue;
            iValue = iValue > 1001 ? 1001 : iValue;
            return iValue;
        }

        /// <summary>
        /// 输入框Leave触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void floatNumberTextbox_RCurrentGain_LostFocus(object sender, EventArgs e)
        {
            // Leaving the box applies the same parse and clamp as Enter. When the scroll guard
            // passes, unparsable text such as "abc" is replaced by the bar's current value.
            floatNumberTextbox_RCurrentGain_EnterKeyDownEvent(null, null);
        }
        private void floatNumberTextbox_GCurrentGain_LostFocus(object sender, EventArgs e)
        {
            // Same leave handling for the green box.
            floatNumberTextbox_GCurrentGain_EnterKeyDownEvent(null, null);
        }
        private void floatNumberTextbox_BCurrentGain_LostFocus(object sender, EventArgs e)
        {
            // Same leave handling for the blue box.
            floatNumberTextbox_BCurrentGain_EnterKeyDownEvent(null, null);
        }

        /// <summary>
        /// 开路检测开关值改变触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_OpenTestSwitch_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the switch resends the enable state together with all three limits.
            SetOpenTestInfo();
        }

        /// <summary>
        ///Gamma参数改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_GammaParameter_CheckedChanged(object sender, EventArgs e)
        {
            // This only shows or hides the gamma parameter panel; nothing is sent to
            // extendProperty.
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            //Gamma参数
            panel_GammaParan.Visible = checkBox_GammaParameter.Checked;
        }
        /// <summary>
        /// 默认Gamma参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_DefaultGamma_Click(object sender, EventArgs e)
        {
            if (this._isChangeValue || null == this.extendProperty)
            {
                return;
            }

            //刷新Gamma
            UpdataGamma();
        }

        /// <summary>
        /// 更改开路检测界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_Test_Click(object sender, EventArgs e)
        {
            SetOpenTestInfo();
        }

        /// <summary>
        /// 通用代码
        /// </summary>
        private void SetOpenTestInfo()
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            int redOpenLimitVal = (int)numericUpDown_redOpenTest.Value;
            int greenOpenLimitVal = (int)numericUpDown_greenOpenTest.Value;
            int blueOpenLimitVal = (int)numericUpDown_blueOpenTest.Value;
            int enable = checkBox_OpenTestSwitch.Checked ? 1 : 0;
            // The enable flag is 1 when checked and 0 otherwise. The three limits are always sent
            // together, and a non-zero result means the current settings cannot use open
            // detection.
            int nRes = extendProperty.UpdateOpenDetectionNew(1, enable, redOpenLimitVal, greenOpenLimitVal, blueOpenLimitVal);
            // The controls are rebuilt whatever the result, so they show what extendProperty holds
            // after the call.
            InitilizeUI(extendProperty);
            if (nRes != 0)
            {
                string strShowText;
                if (!CustomTransform.GetLanguageString("OpenDetectionNotSupported", this.LanguageTable, out strShowText)) strShowText = "当前扫描数和最高刷新率下不支持开路检测！";
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strShowText, "", MessageBoxButtons.OK, MessageBoxIconType.Success);
            }
        }
        /// <summary>
        /// A red limit change resends all three limits and the enable state through
        /// SetOpenTestInfo.
        /// </summary>
        private void numericUpDown_redOpenTest_ValueChanged(object sender, EventArgs e)
        {
            SetOpenTestInfo();
        }

        /// <summary>
        /// Only UpdateGammaStartValue is called here, and GammaStartValue is not assigned directly.
        /// For invalid text, setting "2" re-raises this handler, which parses 2 and calls the
        /// update. The outer call then calls it again with 2.
        /// </summary>
        private void textBox_minGama_TextChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue || textBox_minGama.Text == "")
            {
                return;
            }

            int intValue;
            if (!Int32.TryParse(textBox_minGama.Text, out intValue))
            {
                intValue = 2;
                textBox_minGama.Text = "2";
                this.extendProperty.UpdateGammaStartValue(intValue);
                return;
            }

            // TryParse has already succeeded above, so this conversion of the same text cannot
            // fail.
            this.extendProperty.UpdateGammaStartValue(Convert.ToInt32(this.textBox_minGama.Text));
            this._isChangeValue = false;
        }

        /// <summary>
        /// Only UpdateGammaLengthValue is called here, without assigning GammaShift directly.
        /// </summary>
        private void numericUpDown_GammaStep_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.UpdateGammaLengthValue(Convert.ToInt32(this.numericUpDown_GammaStep.Value));
        }

        /// <summary>
        /// The control value is passed to UpdateGammaPara, and the stored GammaValue is then read
        /// back to derive the byte code.
        /// </summary>
        private void numericUpDown_GammaValue_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.UpdateGammaPara(Convert.ToSingle(this.numericUpDown_GammaValue.Value));

            //计算特性量
            _scanBdProp.GammaValue = (byte)(extendProperty.GammaValue * 10 + 0.5);
        }

        private void numericUpDown_StartColorFour_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            // Only the fourth start colour comes from the control; the first three are passed back
            // from extendProperty unchanged.
            int value4 = (int)numericUpDown_StartColorFour.Value;
            extendProperty.UpdateStartColor(this.extendProperty.StartColorOne, this.extendProperty.StartColorTwo, this.extendProperty.StartColorThree, value4);
        }

        private void numericUpDown_RowMergeMode_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            int value = (int)numericUpDown_RowMergeMode.Value;
            // The row merge mode is passed as the integer part of the control value.
            this.extendProperty.UpdateRowMergeMode(value);
        }

        private void numericUpDown_LineClockPhase_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            int value = (int)numericUpDown_LineClockPhase.Value;
            // The line clock phase is passed as the integer part of the control value.
            this.extendProperty.UpdateLineClockPhase(value);
        }

        private void crystalButton_LineClockPhaseDefual_Click(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            // The default is only displayed. With the flag set, the control's ValueChanged handler
            // returns early, so this path does not call UpdateLineClockPhase.
            int value = this.extendProperty.GetDefaultRowPhase9929Self();
            this._isChangeValue = true;
            ExtendFunction.SetNumericUpDownControlValueEx(this.numericUpDown_LineClockPhase, value);
            this._isChangeValue = false;
        }

        private void numericUpDown_LineOutPutDalay_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            int value = (int)numericUpDown_LineOutPutDalay.Value;
            // The row OE delay is passed as the integer part of the control value.
            this.extendProperty.UpdateRowOEDelay(value);
        }

        private void numericUpDown_Frame_ValueChanged(object sender, EventArgs e)
        {
            int value = (int)numericUpDown_Frame.Value;
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            // An unchanged value does nothing. This is also what stops the restore below from
            // recursing when the stored frequency stayed at oldValue.
            if (value != this.extendProperty.FriedFreuquance)
            {
                int oldValue = this.extendProperty.FriedFreuquance;
                // A non-zero return means the frequency was rejected. The old value is captured
                // first so the control can be put back.
                if (this.extendProperty.UpdateFieldFrequency(value) != 0)
                {
                    string strShowText = CustomTransform.GetLanguageStringDefault("ParameterOutRange", this._hsTable, "超出范围！");
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strShowText, "", MessageBoxButtons.OK, MessageBoxIconType.Error);

                    // Restoring without _isChangeValue re-raises this handler. If
                    // UpdateFieldFrequency left FriedFreuquance at oldValue, the comparison above
                    // ends that call at once.
                    SetNumericUpDownControlValue(numericUpDown_Frame, oldValue);
                    return;
                }
                else
                {
                    // A new frequency can change dependent values, so the whole UI is refilled
                    // from extendProperty.
                    this.InitilizeUI(this.extendProperty);
                }
            }
        }

        private void numericUpDown_FixValue_ValueChanged(object sender, EventArgs e)
        {
            if (null == this.extendProperty || this._isChangeValue)
            {
                return;
            }
            int value = (int)numericUpDown_FixValue.Value;
            // Only the fix value changes; the current ROScale is passed back as it is.
            this.extendProperty.UpdateFixvalueAndROScale(value, extendProperty.ROScale);
            // The flag keeps the compensate handler from sending the displayed value back through
            // UpdateConpensate.
            this._isChangeValue = true;
            ExtendFunction.SetNumericUpDownControlValueEx(this.numericUpDown_Conpensate, this.extendProperty.CompensateValue);
            this._isChangeValue = false;
        }

        #endregion
    }
}
