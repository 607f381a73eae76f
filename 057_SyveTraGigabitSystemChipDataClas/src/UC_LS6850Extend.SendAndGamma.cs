/*
 * Backs the 6850 chip's advanced parameter page. Control event handlers write user edits into
 * extendProperty through its Update* methods, and some handlers also update _scanBdProp. The send
 * button queues SendDataThreadCabllBack on the thread pool and shows a progress form. SendData
 * then writes GCLK, subfield, register, OE and gamma data to broadcast addresses, and
 * OnWriteCompleteRequest closes the form and reports the result on the UI thread. The shared
 * _isChangeValue flag is set whenever code writes to controls, so that handlers which check it
 * ignore those writes and do not push the values back.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Nova.Windows.Forms;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Control;
using Nova.Equipment.Protocol;
using Nova.Equipment.Protocol.TGProtocol;
using SyveTra.GigabitSystem;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.ProtocolEnum;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Files;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// 隆坤 6850 芯片高级参数页。
    /// 这个类是参数编辑和下发的主入口，重点关注扩展属性刷新、UI 改值和最终发送组包。
    /// </summary>
    public partial class UC_LS6850Extend : UC_ChipExtendBase
    {
        #region 核心流程：下发参数
        /// <summary>6850 特有扩展数据下发：GCLK、子场、寄存器数据、OE 和 Gamma 表。</summary>
        private void SendData()
        {
            // With no proxy, port or extend property the method returns before sending anything,
            // so no completion callback runs from it.
            if (ServerProxy == null || SelectedPortName == null || extendProperty == null)
            {
                return;
            }

            // Every request here targets the broadcast sender, port and scan board addresses, so
            // all receivers get the same value. The GCLK phase write carries PositiveScan, which
            // GetDataToScanBdProp also copies into _scanBdProp.GCLKPhase.
            PackageRequestWriteData request = TGProtocolParser.SetGclkPhase(
                SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS,
                SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "",
                false,
                extendProperty.PositiveScan,
                null,
                null);
            ServerProxy.SendRequestWriteData(request);

            // The GCLK high write carries NegetiveScan, the value GetDataToScanBdProp maps to
            // GCLKDuty. This write and the phase write pass no reply handler, so their outcome is
            // not reported.
            request = TGProtocolParser.SetGclkHigh(
                SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS,
                SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "",
                false,
                extendProperty.NegetiveScan,
                null,
                null);
            ServerProxy.SendRequestWriteData(request);

            // Subfield count and per-subfield bits are read from _scanBdProp, not extendProperty,
            // so they reflect the user's edits only after GetDataToScanBdProp has copied
            // SubFrameNum and BitsNum across.
            request = TGProtocolParser.SetSubField(
                SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS,
                SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "",
                false,
                _scanBdProp.SubFields,
                _scanBdProp.SubFieldPart,
                null,
                null);
            ServerProxy.SendRequestWriteData(request);

            // RefNumPerVs is the value GetDataToScanBdProp fills from extendProperty.Factor.
            request = TGProtocolParser.SetRefNumPerVs(
                SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS,
                SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "",
                false,
                _scanBdProp.RefNumPerVs,
                null,
                null);
            ServerProxy.SendRequestWriteData(request);

            // Each register block below is sent only when present. PmData goes out through
            // SetScanner_DMSecond with no reply handler.
            if (extendProperty.PmData != null)
            {
                request = TGProtocolParser.SetScanner_DMSecond(
                    SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "Send9929PmData",
                    false,
                    extendProperty.PmData,
                    null,
                    null);
                ServerProxy.SendRequestWriteData(request);
            }

            // From here on, replies go to OnWriteCompleteRequest, which shows an error box for any
            // failed write.
            if (extendProperty.DmFirstData != null)
            {
                request = TGProtocolParser.SetScanner_DMWSP(
                    SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetScanner_DMWSP",
                    false,
                    extendProperty.DmFirstData,
                    null,
                    OnWriteCompleteRequest);
                ServerProxy.SendRequestWriteData(request);
            }

            // DmSecondData is not built by a parser helper. CreateDmSecondDataWriteRequest6850
            // aims it at the DM third address and trims it to that area's occupancy. A null result
            // is skipped, although the length check here already excludes the cases that return
            // null.
            if (extendProperty.DmSecondData != null && extendProperty.DmSecondData.Length > 0)
            {
                request = CreateDmSecondDataWriteRequest6850(
                    extendProperty.DmSecondData,
                    "SetScanner_DmSecond6850",
                    OnWriteCompleteRequest);
                if (request != null)
                {
                    ServerProxy.SendRequestWriteData(request);
                }
            }

            if (extendProperty.DmThridData != null)
            {
                request = TGProtocolParser.SetScanner_DMFirst(
                    SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetScanner_DMFirst",
                    false,
                    extendProperty.DmThridData,
                    null,
                    OnWriteCompleteRequest);
                ServerProxy.SendRequestWriteData(request);
            }

            // "SetScanner_OE" is the only tag for which OnWriteCompleteRequest closes the progress
            // form and shows success. When OEData is null or empty, none of the writes in this
            // method produces the success message.
            if (extendProperty.OEData != null && extendProperty.OEData.Length > 0)
            {
                request = TGProtocolParser.SetScanner_OE(
                    SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetScanner_OE",
                    false,
                    extendProperty.OEData,
                    null,
                    OnWriteCompleteRequest);
                ServerProxy.SendRequestWriteData(request);
            }

            // The gamma files are rebuilt from _scanBdProp before any gamma write, because the
            // write requests name the temporary file paths rather than carrying the bytes. The red
            // table is sent on every call.
            GetGammaTableCreateFile(_scanBdProp);
            PackageRequestWriteFile requestWrite = TGProtocolParser.SetRedGammaTable(
                SelectedPortName,
                SystemAddress.SENDER_BROADCAST_ADDRESS,
                SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "SetRedGammaTable",
                false,
                ConstValue.TEMP_GAMMA_FILE,
                0,
                null,
                null);
            ServerProxy.SendRequestWriteFile(requestWrite);

            // Green and blue files are sent only when the board supports multicolor gamma and
            // GammaValue is 255 or 254. Otherwise only red is sent, and for other gamma values
            // GetGammaTableCreateFile has copied one generated table into all three colors when
            // generation succeeded.
            if (_scanBdProp.isSupportMulticolorGamma && (_scanBdProp.GammaValue == 255 || _scanBdProp.GammaValue == 254))
            {
                requestWrite = TGProtocolParser.SetGreenGammaTable(
                    SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetGreenGammaTable",
                    false,
                    ConstValue.TEMP_GREEN_GAMMA_FILE,
                    0,
                    null,
                    null);
                ServerProxy.SendRequestWriteFile(requestWrite);

                requestWrite = TGProtocolParser.SetBlueGammaTable(
                    SelectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                    "SetBlueGammaTable",
                    false,
                    ConstValue.TEMP_BLUE_GAMMA_FILE,
                    0,
                    null,
                    null);
                ServerProxy.SendRequestWriteFile(requestWrite);
            }
        }
        #endregion

        #region 核心流程：生成 Gamma 表
        /// <summary>
        /// For GammaValue 255 or 254 the stored per-color tables are written unchanged. For any
        /// other value a table generated from a clone with Enable22BitModel forced off replaces all
        /// three colors. The three temporary files are always written, even when generation fails,
        /// in which case they hold the tables as they were.
        /// </summary>
        private void GetGammaTableCreateFile(ScanBoardProperty scanBoardProp)
        {
            ScanBoardProperty scan = (ScanBoardProperty)scanBoardProp.Clone();
            scan.Enable22BitModel = false;
            if (scanBoardProp.GammaValue != 255 && scanBoardProp.GammaValue != 254)
            {
                if (GammaCoreProcess.GammaDealCore.GenerateGammaTable(out int[] gm, scan))
                {
                    byte[] gammaTable = GammaTableInfo.GetGammaTableValue(gm);
                    // Array.Copy throws ArgumentException if a color table is shorter than the
                    // generated table, so each table must hold at least gammaTable.Length bytes.
                    Array.Copy(gammaTable, scanBoardProp.RedGammaTable, gammaTable.Length);
                    Array.Copy(gammaTable, scanBoardProp.GreenGammaTable, gammaTable.Length);
                    Array.Copy(gammaTable, scanBoardProp.BlueGammaTable, gammaTable.Length);
                }
            }

            GammaFileCreator.WriteGammaTable(ConstValue.TEMP_GAMMA_FILE, scanBoardProp.RedGammaTable, true);
            GammaFileCreator.WriteGammaTable(ConstValue.TEMP_GREEN_GAMMA_FILE, scanBoardProp.GreenGammaTable, true);
            GammaFileCreator.WriteGammaTable(ConstValue.TEMP_BLUE_GAMMA_FILE, scanBoardProp.BlueGammaTable, true);
        }
        #endregion

        #region 数据转换
        /// <summary>
        /// Copies the page's values into the _scanBdProp fields that SendData and gamma generation
        /// read. Example: BitsNum 6 gives SubFieldPart of eight bytes, each 6. The byte casts keep
        /// only the low 8 bits in C#'s default unchecked context, so a FrequenceDivsion of 300
        /// stores 44.
        /// </summary>
        private void GetDataToScanBdProp()
        {
            _scanBdProp.RefNumPerVs = extendProperty.Factor;
            _scanBdProp.SubFields = extendProperty.SubFrameNum;
            _scanBdProp.DclkUnitCycle = (byte)extendProperty.FrequenceDivsion;
            byte value = (byte)extendProperty.BitsNum;
            byte[] subFieldPart = new byte[]
            {
                value, value, value, value, value, value, value, value,
            };
            _scanBdProp.SubFieldPart = subFieldPart;
            _scanBdProp.ShiftUnitNum = extendProperty.ShiftLenth;
            _scanBdProp.GCLKPhase = (byte)extendProperty.PositiveScan;
            _scanBdProp.GCLKDuty = (byte)extendProperty.NegetiveScan;
            _scanBdProp.AshValue = extendProperty.GammaStartValue;
            _scanBdProp.StepValue = extendProperty.GammaShift;
            _scanBdProp.MaxGammaValue = extendProperty.GammaMaxValue;
        }
        #endregion

        #region 组包
        /// <summary>
        /// Builds a raw write to Scanner_DMThirdAddr and returns null for null or empty data.
        /// Longer data is cut to Scanner_DmThirdOccupancy: with an occupancy of 512, 600 bytes send
        /// the first 512. Shorter data is sent at its own length without padding.
        /// </summary>
        private PackageRequestWriteData CreateDmSecondDataWriteRequest6850(
            byte[] dmSecondData,
            string tag,
            CompletePackageRequestEventHandler recvReplyEvent)
        {
            if (dmSecondData == null || dmSecondData.Length == 0)
            {
                return null;
            }

            int occupancy = AddressMapping.Scanner_DmThirdOccupancy;
            byte[] data = dmSecondData;
            if (dmSecondData.Length > occupancy)
            {
                data = new byte[occupancy];
                Array.Copy(dmSecondData, data, occupancy);
            }

            // The 32-bit address is split into two 16-bit offsets, e.g. 0x00123456 gives high
            // 0x0012 and low 0x3456.
            ushort offsetHigh = (ushort)(AddressMapping.Scanner_DMThirdAddr >> 16);
            ushort offsetLow = (ushort)(AddressMapping.Scanner_DMThirdAddr & 0xFFFF);
            return new PackageRequestWriteData(
                SelectedPortName,
                254,
                SystemAddress.SENDER_BROADCAST_ADDRESS,
                1,
                SystemAddress.PORT_BROADCAST_ADDRESS,
                SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                offsetHigh,
                offsetLow,
                0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                tag,
                false,
                data,
                data.Length,
                null,
                recvReplyEvent);
        }
        #endregion

        #region 回调
        /// <summary>6850 扩展参数下发完成后的结果处理。</summary>
        private void OnWriteCompleteRequest(object sender, CompletePackageRequestEventArgs e)
        {
            // Replies can arrive off the UI thread. In that case the handler re-invokes itself
            // through Invoke, which blocks the calling thread until the UI thread has run it.
            if (!InvokeRequired)
            {
                string message = string.Empty;
                // A write counts as successful only when the ack code is 0 and both the
                // communication and packing results are SUCCESS.
                if (e.Request.AckCode == 0
                    && e.Request.CommResult == CommResults.SUCCESS
                    && e.Request.PackResult == PackageResults.SUCCESS)
                {
                    // Successful writes with other tags are silent. Every failed write closes the
                    // form and shows an error, so several failures show several boxes.
                    if (e.Request.Tag == "SetScanner_OE")
                    {
                        message = CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", LanguageTable, "发送成功！");
                        CloseProcessForm();
                        CustomMessageBox.ShowCustomMessageBox(ParentForm, message, string.Empty, MessageBoxButtons.OK, MessageBoxIconType.Information);
                    }
                }
                else
                {
                    message = CustomTransform.GetLanguageStringDefault("SendExtendDataFault", LanguageTable, "发送失败！");
                    CloseProcessForm();
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, message, string.Empty, MessageBoxButtons.OK, MessageBoxIconType.Error);
                }
            }
            else
            {
                CompletePackageRequestEventHandler callback = new CompletePackageRequestEventHandler(OnWriteCompleteRequest);
                Invoke(callback, new object[] { sender, e });
            }
        }
        #endregion

        #region UI 变更：Gamma
        /// <summary>按 6850 扩展属性刷新 Gamma 面板显示。</summary>
        public void UpdataGamma()
        {
            // Skipped during programmatic updates. It also returns without touching any control
            // when GetGammaDefaultClockSelf yields 0.
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            if (extendProperty.GetGammaDefaultClockSelf() == 0)
            {
                return;
            }

            // Max value and bit count are recomputed on extendProperty before they are copied into
            // the controls.
            extendProperty.GetGammaMax6619Self();
            extendProperty.SyncGammaBitsFromSdk();
            // Raising the flag makes handlers such as WhenMinGamaTextChanged and
            // WhenGammaStepValueChanged ignore the control writes below instead of feeding them
            // back into extendProperty.
            _isChangeValue = true;
            textBox_minGama.Text = NormalizeGammaStartValue6850(extendProperty.GammaStartValue).ToString();
            ExtendFunction.SetNumericUpDownControlValueEx(numericUpDown_GammaStep, extendProperty.GammaShift);
            textBox_MaxGama.Text = extendProperty.GammaMaxValue.ToString();
            textBox_GammaBits.Text = extendProperty.GammaBits.ToString();
            // The box is checked when Is18Bit is 0, the same mapping
            // checkBox_65535Align_CheckedChanged uses when it passes 0 for checked.
            checkBox_65535Align.Checked = extendProperty.Is18Bit == 0;
            _isChangeValue = false;
        }
        #endregion

        #region 数据入口
        public override void SaveDataParam()
        {
            ApplyData();
        }

        /// <summary>系统时钟和补偿相位变化会联动重算 Gamma 参数和补偿值。</summary>
        private void WhenSysClkAndPhaseValueChanged(object sender, EventArgs e)
        {
            if (_isChangeValue || extendProperty == null)
            {
                return;
            }

            // Order matters: set the clock, recompute gamma, then derive the compensation from the
            // updated state and show it.
            extendProperty.UpdateSystemClock((int)numericUpDown_sysClkAndPhase.Value);
            UpdateGamma();
            extendProperty.GetDeltaKSelf();
            // NumericUpDown.Value throws ArgumentOutOfRangeException if the computed compensation
            // is outside the control's Minimum..Maximum.
            numericUpDown_Conpensate.Value = (decimal)extendProperty.CompensateValue;
        }

        /// <summary>高刷比例变化会联动刷新界面和 Gamma 参数。</summary>
        private void WhenHighNumberModeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isChangeValue || extendProperty == null)
            {
                return;
            }

            // Convert.ToInt32 turns a null selection into 0 and parses a string item such as "2"
            // into 2.
            int newItem = Convert.ToInt32(comboBox_highNumber.SelectedItem);
            extendProperty.HighNumber = newItem;
            extendProperty.UpdateHighNumber(newItem);
            RefreshUIAfterHighNumberChange();
            UpdateGamma();
        }

        private void WhenStartRefreshSelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler is guarded by _isInitUI rather than _isChangeValue, so it still runs
            // during programmatic updates but not while the page is initializing.
            if (extendProperty == null || _isInitUI)
            {
                return;
            }

            int selectedIndex = Convert.ToInt32(comboBox_StartRefresh.SelectedItem);
            extendProperty.UpdateStartRefresh(selectedIndex);
            // Both text boxes are rewritten under the flag so WhenMinGamaTextChanged does not
            // re-apply the start value.
            _isChangeValue = true;
            textBox_minGama.Text = NormalizeGammaStartValue6850(extendProperty.GammaStartValue).ToString();
            textBox_MaxGama.Text = extendProperty.GammaMaxValue.ToString();
            _isChangeValue = false;
        }

        /// <summary>点击发送按钮后在后台线程下发参数。</summary>
        private void WhenSendDataClick(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // extendProperty is passed as the work item's state. The progress form is shown after
            // queuing, and OnWriteCompleteRequest is what closes it.
            ThreadPool.QueueUserWorkItem(SendDataThreadCabllBack, extendProperty);
            if (!CustomTransform.GetLanguageString("Is_sending_parameters", _hsTable, out string message))
            {
                message = "正在发送数据，请稍后...";
            }

            ShowProcessForm(message, true);
        }

        /// <summary>Gamma 起始值输入联动更新 Gamma 参数。</summary>
        private void WhenMinGamaTextChanged(object sender, EventArgs e)
        {
            // An empty box is ignored, so clearing the text while typing does not immediately
            // force the value to 1.
            if (extendProperty == null || _isChangeValue || textBox_minGama.Text == string.Empty)
            {
                return;
            }

            ApplyGammaStartFromTextBox();
        }

        /// <summary>
        /// Example: 0 or -5 become 1, and 7 stays 7.
        /// </summary>
        private static int NormalizeGammaStartValue6850(int value)
        {
            // 仅用于本芯片的界面显示和数值同步，不改动其他芯片的 Gamma 起始值口径。
            return value <= 0 ? 1 : value;
        }

        private void ApplyGammaStartFromTextBox()
        {
            if (extendProperty == null)
            {
                return;
            }

            int value;
            // Text that does not parse, such as "abc", becomes 1, and "-3" is normalized to 1.
            // int.TryParse accepts surrounding spaces, so " 12" becomes 12.
            if (!int.TryParse(textBox_minGama.Text, out value))
            {
                value = 1;
            }
            else
            {
                value = NormalizeGammaStartValue6850(value);
            }

            string normalizedText = value.ToString();
            // Writing the normalized text back under the flag keeps this TextChanged handler from
            // running again on its own change.
            if (textBox_minGama.Text != normalizedText)
            {
                _isChangeValue = true;
                textBox_minGama.Text = normalizedText;
                _isChangeValue = false;
            }

            extendProperty.GammaStartValue = value;
            extendProperty.UpdateGammaStartValue(value);
        }

        /// <summary>Gamma 台阶长度变化后同步更新 Gamma 参数和 bit 数。</summary>
        private void WhenGammaStepValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // The step is stored, pushed into the gamma calculation, and then the bit count is
            // re-read before the bits box is refreshed.
            extendProperty.GammaShift = Convert.ToInt32(numericUpDown_GammaStep.Value);
            extendProperty.UpdateGammaLengthValue(Convert.ToInt32(numericUpDown_GammaStep.Value));
            extendProperty.SyncGammaBitsFromSdk();

            RefreshGammaBitsUI();
        }

        /// <summary>Gamma 数值变化时同步扩展属性和扫描板 Gamma 值。</summary>
        private void WhenGammaValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // The scan board keeps gamma as a byte scaled by ten, e.g. 2.2 becomes 22. When custom
            // gamma is on, _scanBdProp.GammaValue is left as it was.
            extendProperty.GammaValue = (float)numericUpDown_GammaValue.Value;
            extendProperty.UpdateGammaPara((float)numericUpDown_GammaValue.Value);
            if (_scanBdProp == null || extendProperty.CustomGammaFlag)
            {
                return;
            }

            _scanBdProp.GammaValue = (byte)(extendProperty.GammaValue * 10);
        }

        /// <summary>恢复默认 Gamma 也走 Gamma 参数重算入口。</summary>
        private void WhenDefaultGammaClick(object sender, EventArgs e)
        {
            if (_isChangeValue || extendProperty == null)
            {
                return;
            }

            // This runs UpdateGamma, whereas crystalButton_DefaultGamma_Click runs UpdataGamma,
            // which refreshes the panel from extendProperty.
            UpdateGamma();
        }

        /// <summary>补偿复位时取默认补偿值。</summary>
        private void WhenConpensateClick(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // Both the property and the control get the default. Setting the control raises
            // ValueChanged only if the value actually changes.
            double value = extendProperty.GetDefaultConpensate();
            extendProperty.CompensateValue = value;
            numericUpDown_Conpensate.Value = (decimal)value;
        }

        private void WhenMultiValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // Decimal control values are truncated to int, and all three resistances are sent
            // together even when only one changed.
            extendProperty.UpdateResistance(
                (int)numericUpDown_MultiRateR.Value,
                (int)numericUpDown_MultiRateG.Value,
                (int)numericUpDown_MultiRateB.Value);
        }

        /// <summary>补偿输入框直接改值并同步到 extendProperty。</summary>
        private void WhenConpensateValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            extendProperty.UpdateConpensate((double)numericUpDown_Conpensate.Value);
        }

        #region 电流增益与开路
        private void numericUpDown_CourrentThresholdVoltage_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // All three thresholds are read and passed together, whichever control raised the
            // event.
            int rValue = (int)numericUpDown_CourrentThresholdVoltageOne.Value;
            int gValue = (int)numericUpDown_CourrentThresholdVoltageTwo.Value;
            int bValue = (int)numericUpDown_CourrentThresholdVoltageThree.Value;
            extendProperty.UpdateCurrentThresholdVoltate(rValue, gValue, bValue);
        }

        private void numericUpDown_ModePinControlOne_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int modePinOne = (int)numericUpDown_ModePinControlOne.Value;
            int modePinTwo = (int)numericUpDown_ModePinControlTwo.Value;
            int modePinThree = (int)numericUpDown_ModePinControlThree.Value;
            extendProperty.UpdateModePinControl(modePinOne, modePinTwo, modePinThree);
            // Only pin two affects whether open detection is locked, so only its changes refresh
            // the switch.
            if (sender == numericUpDown_ModePinControlTwo)
            {
                RefreshOpenDetectionSwitchUI();
            }
        }

        private void hScrollBar_RCurrentGain_Scroll(object sender, ScrollEventArgs e)
        {
            if (_isChangeValue || extendProperty == null)
            {
                return;
            }

            CaculatorShowAndSendGainInfo(hScrollBar_RCurrentGain.Value);
        }

        private void hScrollBar_GCurrentGain_Scroll(object sender, ScrollEventArgs e)
        {
            if (_isChangeValue || extendProperty == null)
            {
                return;
            }

            CaculatorShowAndSendGainInfo(hScrollBar_GCurrentGain.Value);
        }

        private void hScrollBar_BCurrentGain_Scroll(object sender, ScrollEventArgs e)
        {
            if (_isChangeValue || extendProperty == null)
            {
                return;
            }

            CaculatorShowAndSendGainInfo(hScrollBar_BCurrentGain.Value);
        }

        private void CaculatorShowAndSendGainInfo(int operHcrollBarValue)
        {
            // With white balance checked, moving one bar moves all three, e.g. dragging R to 120
            // sets G and B to 120. Setting ScrollBar.Value in code raises ValueChanged, not
            // Scroll, so this does not recurse through the Scroll handlers.
            if (checkBox_WhiteBalance.Checked)
            {
                hScrollBar_RCurrentGain.Value = operHcrollBarValue;
                hScrollBar_GCurrentGain.Value = operHcrollBarValue;
                hScrollBar_BCurrentGain.Value = operHcrollBarValue;
            }

            floatNumberTextbox_RCurrentGain.Text = hScrollBar_RCurrentGain.Value.ToString();
            floatNumberTextbox_GCurrentGain.Text = hScrollBar_GCurrentGain.Value.ToString();
            floatNumberTextbox_BCurrentGain.Text = hScrollBar_BCurrentGain.Value.ToString();
            int r = hScrollBar_RCurrentGain.Value;
            int g = hScrollBar_GCurrentGain.Value;
            int b = hScrollBar_BCurrentGain.Value;
            // The current gains go to extendProperty first, and the mid-gray compensation display
            // is then refreshed from it.
            if (extendProperty != null)
            {
                extendProperty.UpdateCurrent(r, g, b);
                RefreshMidGrayColorComp6850UI();
            }
        }

        private void floatNumberTextbox_RCurrentGain_EnterKeyDownEvent(object sender, KeyEventArgs e)
        {
            // The typed value is clamped into the bar and then handled as a scroll. The Scroll
            // handler ignores its arguments, so null is passed.
            hScrollBar_RCurrentGain.Value = UpdateCurrentGain(floatNumberTextbox_RCurrentGain);
            hScrollBar_RCurrentGain_Scroll(null, null);
        }

        private void floatNumberTextbox_GCurrentGain_EnterKeyDownEvent(object sender, KeyEventArgs e)
        {
            hScrollBar_GCurrentGain.Value = UpdateCurrentGain(floatNumberTextbox_GCurrentGain);
            hScrollBar_GCurrentGain_Scroll(null, null);
        }

        private void floatNumberTextbox_BCurrentGain_EnterKeyDownEvent(object sender, KeyEventArgs e)
        {
            hScrollBar_BCurrentGain.Value = UpdateCurrentGain(floatNumberTextbox_BCurrentGain);
            hScrollBar_BCurrentGain_Scroll(null, null);
        }

        /// <summary>
        /// Clamps to 0..255, e.g. 300 gives 255 and -4 gives 0. Decimal text is truncated, e.g.
        /// "12.5" gives 12; text that is not a number, such as an empty box, keeps the bar's value.
        /// </summary>
        private int UpdateCurrentGain(FloatNumberTextbox textbox)
        {
            double parsed;
            // Parsing uses the current culture. "NaN" is rejected here, while "Infinity" parses
            // and is clamped to 255 below.
            if (!double.TryParse(textbox.Text, out parsed) || double.IsNaN(parsed))
            {
                return textbox == floatNumberTextbox_RCurrentGain ? hScrollBar_RCurrentGain.Value
                    : textbox == floatNumberTextbox_GCurrentGain ? hScrollBar_GCurrentGain.Value
                    : hScrollBar_BCurrentGain.Value;
            }

            int value = (int)Math.Max(0, Math.Min(255, parsed));
            value = value < 0 ? 0 : value;
            value = value > 255 ? 255 : value;
            return value;
        }

        private void floatNumberTextbox_RCurrentGain_LostFocus(object sender, EventArgs e)
        {
            // Leaving the box applies the value exactly as pressing Enter does.
            floatNumberTextbox_RCurrentGain_EnterKeyDownEvent(null, null);
        }

        private void floatNumberTextbox_GCurrentGain_LostFocus(object sender, EventArgs e)
        {
            floatNumberTextbox_GCurrentGain_EnterKeyDownEvent(null, null);
        }

        private void floatNumberTextbox_BCurrentGain_LostFocus(object sender, EventArgs e)
        {
            floatNumberTextbox_BCurrentGain_EnterKeyDownEvent(null, null);
        }
        #endregion

        #region Gamma 面板控制
        private void checkBox_OpenTestSwitch_CheckedChanged(object sender, EventArgs e)
        {
            // Only the switch is sent. The per-color detection times are taken from
            // extendProperty, not from the numeric boxes.
            SetOpenTestSwitchOnly();
        }

        private void checkBox_GammaParameter_CheckedChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // Panel visibility follows the checkbox except during programmatic updates.
            panel_GammaParan.Visible = checkBox_GammaParameter.Checked;
        }

        private void checkBox_65535Align_CheckedChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // Checked maps to 0 and unchecked to 1, the inverse of how UpdataGamma sets the box
            // from Is18Bit.
            int value = checkBox_65535Align.Checked ? 0 : 1;
            extendProperty.Set65535Align6850(value);
            RefreshGammaPanelAfter65535UI();
        }

        private void checkBox_CustomGamma_CheckedChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            extendProperty.SetCustomGamma6850(checkBox_CustomGamma.Checked);
            if (_scanBdProp != null)
            {
                // RefreshScanBoardProperty takes _scanBdProp by ref, so it may replace the field
                // with a different object.
                extendProperty.RefreshScanBoardProperty(ref _scanBdProp);
            }
        }

        private void crystalButton_DefaultGamma_Click(object sender, EventArgs e)
        {
            if (_isChangeValue || extendProperty == null)
            {
                return;
            }

            UpdataGamma();
        }

        /// <summary>开路检测测试按钮使用当前开关和各色检测值发送参数。</summary>
        private void crystalButton_Test_Click(object sender, EventArgs e)
        {
            SetOpenTestInfo(true);
        }

        /// <summary>
        /// Passes 1 as the first argument, the same value SetOpenTestInfo uses when runDetection is
        /// true. A nonzero result shows the "not supported" message after the switch UI has been
        /// refreshed.
        /// </summary>
        private void SetOpenTestSwitchOnly()
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int switchValue = checkBox_OpenTestSwitch.Checked ? 1 : 0;
            int ret = extendProperty.UpdateOpenDetectionNew(1, switchValue, extendProperty.RedOpenDetection,
                extendProperty.GreenOpenDetection, extendProperty.BlueOpenDetection);
            RefreshOpenDetectionSwitchUI();
            if (ret != 0)
            {
                if (!CustomTransform.GetLanguageString("OpenDetectionNotSupported", LanguageTable, out string message))
                {
                    message = "当前扫描数和最高刷新率下不支持开路检测！";
                }

                CustomMessageBox.ShowCustomMessageBox(ParentForm, message, string.Empty,
                    MessageBoxButtons.OK, MessageBoxIconType.Information);
            }
        }

        /// <summary>
        /// Unlike SetOpenTestSwitchOnly, this reads the red, green and blue times from the numeric
        /// boxes and refreshes the whole open-detection UI.
        /// </summary>
        private void SetOpenTestInfo(bool runDetection)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int switchValue = checkBox_OpenTestSwitch.Checked ? 1 : 0;
            int redTime = (int)numericUpDown_redOpenTest.Value;
            int greenTime = (int)numericUpDown_greenOpenTest.Value;
            int blueTime = (int)numericUpDown_blueOpenTest.Value;
            int ret = extendProperty.UpdateOpenDetectionNew(
                runDetection ? 1 : 0,
                switchValue,
                redTime,
                greenTime,
                blueTime);
            RefreshOpenDetectionUI();
            if (ret != 0)
            {
                if (!CustomTransform.GetLanguageString("OpenDetectionNotSupported", LanguageTable, out string message))
                {
                    message = "当前扫描数和最高刷新率下不支持开路检测！";
                }

                CustomMessageBox.ShowCustomMessageBox(ParentForm, message, string.Empty,
                    MessageBoxButtons.OK, MessageBoxIconType.Information);
            }
        }

        /// <summary>
        /// Values 2 and 3 lock the switch. Any other value, such as 0, 1 or 4, leaves it free.
        /// </summary>
        private static bool IsOpenDetectionLockedByModePinTwo(int modePinTwo)
        {
            return modePinTwo == 2 || modePinTwo == 3;
        }

        private void RefreshOpenDetectionSwitchUI()
        {
            if (extendProperty == null)
            {
                return;
            }

            // The previous flag is saved and restored, not cleared, so a caller that already holds
            // the flag keeps it. Setting Checked under the flag keeps
            // checkBox_OpenTestSwitch_CheckedChanged from calling SetOpenTestSwitchOnly, which
            // itself calls this method.
            bool oldChanging = _isChangeValue;
            _isChangeValue = true;
            bool locked = IsOpenDetectionLockedByModePinTwo((int)numericUpDown_ModePinControlTwo.Value);
            checkBox_OpenTestSwitch.Enabled = !locked;
            if (locked)
            {
                // When locked, the box is unchecked and disabled, without writing anything to
                // extendProperty.
                checkBox_OpenTestSwitch.Checked = false;
            }
            else
            {
                // When unlocked, the box mirrors ModuleSwitch, checked for any positive value.
                checkBox_OpenTestSwitch.Checked = extendProperty.ModuleSwitch > 0;
            }

            _isChangeValue = oldChanging;
        }
        #endregion
        #endregion
    }
}
