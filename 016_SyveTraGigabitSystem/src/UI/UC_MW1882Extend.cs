using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using Nova.Message.Common;
using Nova.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    public partial class UC_MW1882Extend : UC_ChipExtendBase
    {
        private ToolTip toolTip = new ToolTip();
        private ChipMW1882RGBVExtendProperty _extendProperty = new ChipMW1882RGBVExtendProperty();
        private ushort _RZ_T1L;
        private ushort _RZ_T0L;
        private ushort _RZ_T;
        private ScanBoardProperty _scanBoardProperty = new ScanBoardProperty();
        private string[] _strRegistor = new string[] { "寄存器编号", "高字节", "低字节", "蓝芯片" };
        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        //------ init and load UI
        public UC_MW1882Extend()
        {
            InitializeComponent();
            ChipType = new ChipType(449, false);
            pictureBox_TipOrder.MouseEnter += new System.EventHandler(pictureBox_TipOrder_Enter);
        }

        public override ScanBoardProperty ScanBdProp
        {
            get
            {
                // Each read copies the working property into the scan board property, so callers
                // always see the latest edits.
                _extendProperty.CopyTo(_scanBoardProperty.ChipPropey as ChipMW1882RGBVExtendProperty);
                return _scanBoardProperty;
            }
            set
            {
                if (value.ChipPropey is ChipMW1882RGBVExtendProperty)
                {
                    ChipMW1882RGBVExtendProperty chipProperty = value.ChipPropey as ChipMW1882RGBVExtendProperty;
                    // The incoming property is cloned, so edits in the panel reach the caller's
                    // object only through this getter or a save. The RZ timings are also cached
                    // separately because ResetScanBdPropData puts them back before every save and
                    // UI refresh, and this panel has no editor for them.
                    _extendProperty = (ChipMW1882RGBVExtendProperty)chipProperty.Clone();
                    _RZ_T1L = chipProperty.RZ_T1L;
                    _RZ_T0L = chipProperty.RZ_T0L;
                    _RZ_T = chipProperty.RZ_T;
                }
                _scanBoardProperty = value;
            }
        }

        public override void SaveDataParam()
        {
            // The UI fields and the grid are read first. The cached RZ timings are put back after
            // that, so they keep the values received through ScanBdProp. Only then are the gains
            // taken from the gain control.
            GetNormalFromUI();
            GetDataFromAdvaced();
            ResetScanBdPropData();
            int redGain;
            int greenGain;
            int blueGain;
            uC_ChipCurrentGain1.GetCurrentGain(out redGain, out greenGain, out blueGain);
            _extendProperty.RedGain = redGain;
            _extendProperty.GreenGain = greenGain;
            _extendProperty.BlueGain = blueGain;
            _scanBoardProperty.ChipPropey = _extendProperty;
            _extendProperty.CopyTo(this.ScanBdProp.ChipPropey as ChipMW1882RGBVExtendProperty);
        }

        //-----------------------UI------------------------------
        private void UC_MW1882Extend_Load(object sender, System.EventArgs e)
        {
            UpdateLanguage();
            // Translate must run before InitRegistorList because the column headers are taken from
            // _strRegistor when the columns are built.
            Translate();
            InitCurrentGain(_extendProperty);
            InitRegistorList();
            checkBox_IsOpenMode.Checked = _extendProperty.OpenGain;
            checkBox_IsGain_check();
            UpdateNormalUI();
            UpdateAdvancedUI();
            Size = new Size(674, Size.Height);
        }

        private void ResetScanBdPropData()
        {
            _extendProperty.RZ_T1L = _RZ_T1L;
            _extendProperty.RZ_T0L = _RZ_T0L;
            _extendProperty.RZ_T = _RZ_T;
        }

        private void Translate()
        {
            if (LanguageTable != null)
            {
                // Each entry keeps its built-in text when the language table has no such key.
                _strRegistor[0] = GetLangControlText(LanguageTable, "RegisterID", _strRegistor[0]);
                _strRegistor[1] = GetLangControlText(LanguageTable, "highByte2200", _strRegistor[1]);
                _strRegistor[2] = GetLangControlText(LanguageTable, "lowByte2200", _strRegistor[2]);
                _strRegistor[3] = GetLangControlText(LanguageTable, "BlueChip", _strRegistor[3]);
            }
        }

        private void UpdateAdvancedUI()
        {
            ResetScanBdPropData();
        }

        private void InitRegistorList()
        {
            // The three columns share the grid width to the right of the row headers, each 5
            // pixels narrower than an even split.
            int columnWidth = (dataGridView_RegistorList.Width - dataGridView_RegistorList.RowHeadersWidth) / 3 - 5;

            dataGridView_RegistorList.Columns.Clear();

            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = "RegistorIndex";
            column.HeaderText = _strRegistor[0];
            column.DataPropertyName = "RegistorIndex";
            column.ReadOnly = true;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Width = columnWidth;
            dataGridView_RegistorList.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "HighByte";
            column.HeaderText = _strRegistor[1];
            column.DataPropertyName = "HighByte";
            column.ReadOnly = true;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Width = columnWidth;
            dataGridView_RegistorList.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = "LowByte";
            column.HeaderText = _strRegistor[2];
            column.DataPropertyName = "LowByte";
            column.ReadOnly = true;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Width = columnWidth;
            dataGridView_RegistorList.Columns.Add(column);

            dataGridView_RegistorList.Rows.Clear();

            this.dataGridView_RegistorList.TabStop = false;
            UpdateRegEn(true);

        }
        private void UpdateRegEn(bool ISInit)
        {
            // Every row is first greyed and locked, and the loop below then unlocks the byte cells
            // of the rows the group length covers. With ISInit true the six rows are also added
            // and filled here, so the grid must be empty beforehand.
            for (int i = 0; i < 6; i++)
            {
                if (ISInit)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.Height = 30;
                    dataGridView_RegistorList.Rows.Add(row);
                    // Rows 0 to 2 show slots 0 to 2 and rows 3 to 5 show slots 4 to 6, so slot 3
                    // has no row. Row labels still follow the row index, from REG00 to REG05.
                    if (i >= 3)
                    {
                        dataGridView_RegistorList.Rows[i].Cells[0].Value = "REG" + i.ToString("X2");
                        dataGridView_RegistorList.Rows[i].Cells[1].Value = ((this._extendProperty.RegisterArray[i + 1] >> 8) & 0xff).ToString("X2");
                        dataGridView_RegistorList.Rows[i].Cells[2].Value = (this._extendProperty.RegisterArray[i + 1] & 0xff).ToString("X2");
                    }
                    else
                    {
                        dataGridView_RegistorList.Rows[i].Cells[0].Value = "REG" + i.ToString("X2");
                        dataGridView_RegistorList.Rows[i].Cells[1].Value = ((this._extendProperty.RegisterArray[i] >> 8) & 0xff).ToString("X2");
                        dataGridView_RegistorList.Rows[i].Cells[2].Value = (this._extendProperty.RegisterArray[i] & 0xff).ToString("X2");
                    }
                }

                this.dataGridView_RegistorList.Rows[i].Cells[0].Style.BackColor = this.dataGridView_RegistorList.Rows[i].Cells[2].Style.BackColor = this.dataGridView_RegistorList.Rows[i].Cells[1].Style.BackColor = Color.Gray;
                this.dataGridView_RegistorList.Rows[i].Cells[0].Selected = this.dataGridView_RegistorList.Rows[i].Cells[1].Selected = this.dataGridView_RegistorList.Rows[i].Cells[2].Selected =false;
                this.dataGridView_RegistorList.Rows[i].Cells[0].ReadOnly = true;
                this.dataGridView_RegistorList.Rows[i].Cells[1].ReadOnly = true;
                this.dataGridView_RegistorList.Rows[i].Cells[2].ReadOnly = true;
            }

            // Rounds the byte length up to whole 16-byte rows. For example, 52 gives 4 rows and 96
            // gives 6. The spinner maximum of 96 keeps this within the six rows created at init; a
            // larger count would index past them.
            decimal groupLength = numericUpDown_groupLen.Value % 16 == 0 ? numericUpDown_groupLen.Value / 16 : (int)(numericUpDown_groupLen.Value / 16) + 1;
            for (int i = 0; i < groupLength; i++)
            {
                this.dataGridView_RegistorList.Rows[i].Visible = true;
                this.dataGridView_RegistorList.Rows[i].Cells[0].Style.BackColor = this.dataGridView_RegistorList.Rows[i].Cells[2].Style.BackColor = this.dataGridView_RegistorList.Rows[i].Cells[1].Style.BackColor = Color.White;
                this.dataGridView_RegistorList.Rows[i].Cells[0].Selected = this.dataGridView_RegistorList.Rows[i].Cells[1].Selected = this.dataGridView_RegistorList.Rows[i].Cells[2].Selected =  false;
                this.dataGridView_RegistorList.Rows[i].Cells[0].ReadOnly = true;
                this.dataGridView_RegistorList.Rows[i].Cells[1].ReadOnly = false;
                this.dataGridView_RegistorList.Rows[i].Cells[2].ReadOnly = false;
            }
        }

        private void GetDataFromAdvaced()
        {
            if (dataGridView_RegistorList == null)
            {
                return;
            }

            // Slot 3 of RegisterArray is held at zero and the grid skips it, so grid rows 3 to 5
            // fill slots 4 to 6. This mirrors the mapping used when UpdateRegEn fills the rows.
            for (int index = 0; index <= dataGridView_RegistorList.RowCount; index++)
            {
                if (index == 3 || index == 7)
                {
                    _extendProperty.RegisterArray[index] = 0;
                    continue;
                }
                else if (index > 3)
                {
                    DataGridViewRow dataGridViewRow = dataGridView_RegistorList.Rows[index - 1];
                    // The high byte cell is shifted into bits 8 to 15 and the low byte cell is
                    // added. For example, cells "1A" and "2B" give 0x1A2B. Convert.ToUInt16 throws
                    // on text that is not hex, so every cell must hold hex when this runs.
                    _extendProperty.RegisterArray[index] = (ushort)(((Convert.ToUInt16(dataGridViewRow.Cells[1].Value.ToString(), 16) << 8) & 0xff00)
                        + Convert.ToUInt16(dataGridViewRow.Cells[2].Value.ToString(), 16));
                }
                else
                {
                    DataGridViewRow dataGridViewRow = dataGridView_RegistorList.Rows[index];
                    _extendProperty.RegisterArray[index] = (ushort)(((Convert.ToUInt16(dataGridViewRow.Cells[1].Value.ToString(), 16) << 8) & 0xff00)
                        + Convert.ToUInt16(dataGridViewRow.Cells[2].Value.ToString(), 16));
                }
            }
        }

        private void DataGridView_RegistorList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string errorMessage = string.Empty;
            int rowIndex = e.RowIndex;
            int cellIndex = e.ColumnIndex;
            if (!CustomTransform.GetLanguageString("InputDataFormatError", LanguageTable, out errorMessage))
            {
                errorMessage = "格式不正确！（请输入0x00~0xFF之间两位十六进制数）";
            }
            try
            {
                // Base-16 parsing accepts up to eight digits and wraps, so "FFFFFFFF" gives -1.
                // The lower bound check catches that case as well as values above 0xFF.
                int value = System.Convert.ToInt32(dataGridView_RegistorList.Rows[rowIndex].Cells[cellIndex].Value.ToString(), 16);
                if (value < 0x0000 || value > 0x00ff)
                {
                    dataGridView_RegistorList.Rows[rowIndex].Cells[cellIndex].Value = 0x00.ToString("X2");

                    CustomMessageBox.ShowCustomMessageBox(ParentForm, errorMessage, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    return;
                }
                return;
            }
            catch
            {
                dataGridView_RegistorList.Rows[rowIndex].Cells[cellIndex].Value = 0x00.ToString("X2");
                CustomMessageBox.ShowCustomMessageBox(ParentForm, errorMessage, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }
        }

        private void UpdateNormalUI()
        {
            ResetScanBdPropData();
            SetNumericUpDownControlValue(numericUpDown_groupLen, (int)_extendProperty.GroupLength);
            numTextBox_one.Text = _extendProperty.One.ToString("X");
            textBox_tow.Text = _extendProperty.Two.ToString("X");
            textBox_thr.Text = _extendProperty.Three.ToString("X");
            textBox_four.Text = _extendProperty.Four.ToString("X");
            textBox_five.Text = _extendProperty.Five.ToString("X");
            textBox_six.Text = _extendProperty.Six.ToString("X");
            textBox_seven.Text = _extendProperty.Seven.ToString("X");
            textBox_eight.Text = _extendProperty.Eight.ToString("X");
            numericUpDown_REndBit.Value = _extendProperty.REndBit;
            numericUpDown_GEndBit.Value = _extendProperty.GEndBit;
            numericUpDown_BEndBit.Value = _extendProperty.BEndBit;
            numericUpDown_RStartBit.Value = _extendProperty.RStartBit;
            numericUpDown_GStartBit.Value = _extendProperty.GStartBit;
            numericUpDown_BStartBit.Value = _extendProperty.BStartBit;
            uC_ChipCurrentGain1.SetCurrentGain(_extendProperty.RedGain, _extendProperty.GreenGain, _extendProperty.BlueGain);
            checkBox_WisdomStandByMode.Checked = _extendProperty.WisdomStandByMode;
            checkBox_BreakpointTestMode.Checked = _extendProperty.BreakpointTestMode;
        }
        private void GetNormalFromUI()
        {
            // The data order and the gain registers are set to fixed values on every save; the
            // order text boxes and the gain register spinners are not read. By the tooltip legend,
            // 3 means image data, 2 means register configuration and f ends the order.
            _extendProperty.One = 0x03;
            _extendProperty.Two = 0x02;
            _extendProperty.Three = 0x0f;
            _extendProperty.Four = 0x0f;
            _extendProperty.Five = 0x0f;
            _extendProperty.Six = 0x0f;
            _extendProperty.Seven = 0x0f;
            _extendProperty.Eight = 0x0f;
            _extendProperty.RedGainReg = (ushort)0;
            _extendProperty.GreenGainReg = (ushort)0;
            _extendProperty.BlueGainReg = (ushort)0;
            _extendProperty.REndBit = (ushort)numericUpDown_REndBit.Value;
            _extendProperty.GEndBit = (ushort)numericUpDown_GEndBit.Value;
            _extendProperty.BEndBit = (ushort)numericUpDown_BEndBit.Value;
            _extendProperty.RStartBit = (ushort)numericUpDown_RStartBit.Value;
            _extendProperty.GStartBit = (ushort)numericUpDown_GStartBit.Value;
            _extendProperty.BStartBit = (ushort)numericUpDown_BStartBit.Value;
            _extendProperty.WisdomStandByMode = checkBox_WisdomStandByMode.Checked;
            _extendProperty.BreakpointTestMode = checkBox_BreakpointTestMode.Checked;
        }

        private bool IsHexDigit(char c)
        {
            return (char.IsDigit(c) || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'));
        }

        private void textBoxHex_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 十六进制编辑框，只处理十六进制数字、退格键，并且无选择区域时字符限制为1。
            TextBox textBox = (TextBox)sender;
            if (!IsHexDigit(e.KeyChar) && (e.KeyChar != (char)8)) // 退格键  
            {
                e.Handled = true;
            }
            else
            {
                // With one character already present and nothing selected, every key is swallowed,
                // backspace included. The user must select the character to replace it.
                if ((textBox.TextLength >= 1) && (textBox.SelectionLength == 0))
                {
                    e.Handled = true;
                }
                else
                {
                    int selectionStart = textBox.SelectionStart;
                    int selectionLength = textBox.SelectionLength;
                    // 有选择区域时，处理选择区域，有利于替换字符
                    if (selectionLength > 0)
                    {
                        // Removing the selection by hand leaves the caret at its start, so the
                        // accepted key is inserted there and the box stays at one character.
                        textBox.Text = textBox.Text.Remove(selectionStart, selectionLength);
                        textBox.SelectionStart = selectionStart;
                    }
                }
            }
        }
        private void ShowToolTip()
        {
            string errorMessage = string.Empty;
            if (!CustomTransform.GetLanguageString("TipOrder", LanguageTable, out errorMessage))
            {
                errorMessage = "数据顺序填写要从左向右依次填入，以f表征结束;数据顺序中填写内容含义（根据芯片不同协议选择填写）0：输出常低电平;1：输出常高电平;2：输出寄存器配置;3：输出图像数据;4：结束码;f：状态结束";
            }
            // Clearing first replaces the tip text on each hover, so a language change shows the
            // next time the pointer enters.
            toolTip.RemoveAll();
            toolTip.SetToolTip(pictureBox_TipOrder, errorMessage);
        }
        private void pictureBox_TipOrder_Enter(object sender, EventArgs e)
        {
            ShowToolTip();
        }
        private void SendRegData()
        {
            if (_extendProperty == null)
            {
                return;
            }
            // The UI is saved into the property first so the groups built below reflect the
            // current edits.
            SaveDataParam();
            byte[] regwr = _extendProperty.GetFirstGroupBytes();
            byte[] ram_r = _extendProperty.GetSecondGroupBytes();
            byte[] regrd = _extendProperty.GetThirdGroupBytes();
            byte[] eow = _extendProperty.GetFourthGroupBytes();
            // The groups go out in this order. Only the third carries a tag, so only its
            // acknowledgement can raise the success message.
            SendRegDataToHW(0x1B000000u, _extendProperty.GetSpecialGroupBytes(), "");
            SendRegDataToHW(0x0200008Du, regwr, "");
            SendRegDataToHW(0x020000EAu, ram_r, "");
            SendRegDataToHW(0x02000071u, regrd, "SetConfigRegisterFor2200");
            SendRegDataToHW(0x020000F5u, eow, "");
        }
        private void SendRegDataToHW(uint dataAddr, byte[] data, string strTag)
        {
            // The 32-bit target address is split into two 16-bit halves. For example, 0x0200008D
            // gives top 0x0200 and low 0x008D.
            ushort topAddress = (ushort)(dataAddr >> 16);
            ushort lowAddress = (ushort)dataAddr;
            PackageRequestWriteData request = new PackageRequestWriteData(SelectedPortName, 0xfe, 0xff, 0x01, 0xff, 0xffff, topAddress, lowAddress, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, strTag, false, data, data.Length, null, CompleteRequestSendExtendData);
            ServerProxy.SendRequestWriteData(request);
        }

        private void CompleteRequestSendExtendData(object sender, CompletePackageRequestEventArgs e)
        {

            // The completion callback can arrive off the UI thread. In that case it re-enters
            // itself through Invoke so the message box is shown on the UI thread.
            if (!this.InvokeRequired)
            {
                String tips = string.Empty;
                // A message box appears only when the ack code is zero, the link reported ACK, the
                // package succeeded and the request is the tagged one. Untagged groups and failed
                // sends show no message box here.
                if (e.Request.AckCode == 0 && e.Request.CommResult == CommResults.ACK && e.Request.PackResult == PackageResults.Success && ((PackageRequestWriteData)e.Request).Tag == "SetConfigRegisterFor2200")
                {
                    tips = CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", LanguageTable, "发送成功！");
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, tips, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                }
                else if (((PackageRequestWriteData)e.Request).Tag == "")
                {
                    Console.WriteLine("e.Request.Tag");
                }
            }
            else
            {
                CompletePackageRequestEventHandler d = new CompletePackageRequestEventHandler(CompleteRequestSendExtendData);
                this.Invoke(d, new object[] { sender, e });
            }
        }

        private void checkBox_BlankingOpen2_R_CheckedChanged(object sender, EventArgs e)
        {
            checkBox_IsGain_check();

            UpdateNormalUI();
        }

        private void checkBox_IsGain_check()
        {
            // Open mode is forced on. If it was off, this assignment raises CheckedChanged, whose
            // handler calls this method again. The second assignment changes nothing, so no
            // further event fires and the recursion stops.
            checkBox_IsOpenMode.Checked = true;
            label_TAll1.Visible = checkBox_IsOpenMode.Checked;
            numericUpDown_TAll1.Visible = checkBox_IsOpenMode.Checked;
            label_Gain_16Bit.Visible = checkBox_IsOpenMode.Checked;
            label_TAll0.Visible = checkBox_IsOpenMode.Checked;
            numericUpDown_TAll0.Visible = checkBox_IsOpenMode.Checked;
            label_RedGain.Visible = checkBox_IsOpenMode.Checked;
            label_Gain_16Bit.Text = "* 8 = 0 ns";
            label_RedGain.Text = "* 8 = 0 ns";

            label_NumberOrder.Visible = checkBox_IsOpenMode.Checked;
            numTextBox_one.Visible = checkBox_IsOpenMode.Checked;
            textBox_tow.Visible = checkBox_IsOpenMode.Checked;
            textBox_thr.Visible = checkBox_IsOpenMode.Checked;
            textBox_four.Visible = checkBox_IsOpenMode.Checked;
            textBox_five.Visible = checkBox_IsOpenMode.Checked;
            textBox_six.Visible = checkBox_IsOpenMode.Checked;
            textBox_seven.Visible = checkBox_IsOpenMode.Checked;
            textBox_eight.Visible = checkBox_IsOpenMode.Checked;
            label_HEXS.Visible = checkBox_IsOpenMode.Checked;
            pictureBox_TipOrder.Visible = checkBox_IsOpenMode.Checked;


            //电流增益配置
            checkBox_IsOpenGainConfig.Visible = checkBox_IsOpenMode.Checked;
            // The gain group is visible only when both the open-mode box and the gain-config box
            // are checked.
            groupBox_GainConfig.Visible = checkBox_IsOpenGainConfig.Checked;
            if (!checkBox_IsOpenMode.Checked)
            {
                groupBox_GainConfig.Visible = checkBox_IsOpenMode.Checked;
            }
        }
        private void numericUpDown_Gain_bit_ValueChanged(object sender, EventArgs e)
        {
            label_Gain_16Bit.Text = "* 8 = 0 ns";
        }
        private void numericUpDown_RedGain_ValueChanged(object sender, EventArgs e)
        {
            label_RedGain.Text = "* 8 = 0 ns";
        }
        private void crystalButton_SewndData_Click(object sender, EventArgs e)
        {
            SendRegData();
        }
        /// <summary>
        /// 寄存器长度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_groupLen_ValueChanged(object sender, EventArgs e)
        {
            if (ScanBdProp == null)
            {
                return;
            }
            // GroupLength is stored as 16 whatever the spinner shows. The spinner value only
            // decides which grid rows are editable.
            _extendProperty.GroupLength = 16;
            UpdateRegEn(false);
        }

        #region     电流增益配置
        private void checkBox_IsOpenGainConfig_CheckedChanged(object sender, EventArgs e)
        {
            _extendProperty.OpenGainConfig = checkBox_IsOpenGainConfig.Checked;
            groupBox_GainConfig.Visible = checkBox_IsOpenGainConfig.Checked;
        }

        private void numericUpDown_RedGainReg_ValueChanged(object sender, EventArgs e)
        {
            _extendProperty.RedGainReg= (ushort)0;
        }

        private void numericUpDown_GreenGainReg_ValueChanged(object sender, EventArgs e)
        {
            _extendProperty.GreenGainReg = (ushort)0;
        }

        private void numericUpDown_BlueGainReg_ValueChanged(object sender, EventArgs e)
        {
            _extendProperty.BlueGainReg = (ushort)0;
        }

        private void numericUpDown_RStartBit_ValueChanged(object sender, EventArgs e)
        {
            // Keeps each channel's start bit no higher than its end bit, within the designer range
            // of 0 to 15. Assigning the clamped value raises this event again, which stores it.
            // Example: with end at 5, a start of 7 snaps back to 5.
            if (numericUpDown_RStartBit.Value > numericUpDown_REndBit.Value)
            {
                numericUpDown_RStartBit.Value = numericUpDown_REndBit.Value;
            }
            _extendProperty.RStartBit = (ushort)numericUpDown_RStartBit.Value;
            InitCurrentGain(_extendProperty);
        }

        private void numericUpDown_GStartBit_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDown_GStartBit.Value > numericUpDown_GEndBit.Value)
            {
                numericUpDown_GStartBit.Value = numericUpDown_GEndBit.Value;
            }
            _extendProperty.GStartBit = (ushort)numericUpDown_GStartBit.Value;
            InitCurrentGain(_extendProperty);
        }

        private void numericUpDown_BStartBit_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDown_BStartBit.Value > numericUpDown_BEndBit.Value)
            {
                numericUpDown_BStartBit.Value = numericUpDown_BEndBit.Value;
            }
            _extendProperty.BStartBit = (ushort)numericUpDown_BStartBit.Value;
            InitCurrentGain(_extendProperty);
        }

        private void numericUpDown_REndBit_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the start-bit rule from the other side: an end bit below the start bit is
            // raised to match it.
            if (numericUpDown_REndBit.Value < numericUpDown_RStartBit.Value)
            {
                numericUpDown_REndBit.Value = numericUpDown_RStartBit.Value;
            }
            _extendProperty.REndBit = (ushort)numericUpDown_REndBit.Value;
            InitCurrentGain(_extendProperty);
        }

        private void numericUpDown_GEndBit_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDown_GEndBit.Value < numericUpDown_GStartBit.Value)
            {
                numericUpDown_GEndBit.Value = numericUpDown_GStartBit.Value;
            }
            _extendProperty.GEndBit = (ushort)numericUpDown_GEndBit.Value;
            InitCurrentGain(_extendProperty);
        }

        private void numericUpDown_BEndBit_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDown_BEndBit.Value < numericUpDown_BStartBit.Value)
            {
                numericUpDown_BEndBit.Value = numericUpDown_BStartBit.Value;
            }
            _extendProperty.BEndBit = (ushort)numericUpDown_BEndBit.Value;
            InitCurrentGain(_extendProperty);
        }

        private void InitCurrentGain(ChipMW1882RGBVExtendProperty extendProperty)
        {
            if (extendProperty == null)
            {
                return;
            }
            // Step info is set before the gains, so the gain control already has it when the
            // values arrive.
            this.uC_ChipCurrentGain1.GainStepInfo = _extendProperty.CurrentGainStepInfo;
            this.uC_ChipCurrentGain1.SetCurrentGain(_extendProperty.RedGain, _extendProperty.GreenGain, _extendProperty.BlueGain);
        }

        #endregion

        private void checkBox_WisdomStandByMode_CheckedChanged(object sender, EventArgs e)
        {
            byte[] fourthGroupByte = _extendProperty.GetFourthGroupBytes();
            byte v1 = fourthGroupByte[4];
            byte v2 = fourthGroupByte[5];
            // Bytes 4 and 5 of the fourth group form one little-endian word. Bit 6 (0x40) is the
            // standby flag and bit 7 (0x80) is the breakpoint test flag, and the two are kept
            // mutually exclusive.
            ushort origin = (ushort)(v1 + (v2 << 8));
            if (checkBox_WisdomStandByMode.Checked) //打开智能待机模式，bit6置1，同时关闭断点测试模式，bit7置0
            {
                // Unchecking the other box runs its handler, which writes the group back with bit
                // 7 cleared. This handler then overwrites that write with the word read above,
                // which also has bit 7 cleared, so the two agree. Example: word 0x0085 becomes
                // 0x00C5 after setting bit 6, then 0x0045 after clearing bit 7.
                checkBox_BreakpointTestMode.Checked = false;
                origin |= 0x40;
                origin &= 0xff7f;
            }
            else
            {
                origin &= 0xffbf;
            }
            v1 = (byte)(origin & 0xff);
            v2 = (byte)((origin >> 8) & 0xff);
            fourthGroupByte[4] = v1;
            fourthGroupByte[5] = v2;
            _extendProperty.FromFourthGroupBytes(fourthGroupByte);
        }

        private void checkBox_BreakpointTestMode_CheckedChanged(object sender, EventArgs e)
        {
            byte[] fourthGroupByte = _extendProperty.GetFourthGroupBytes();
            byte v1 = fourthGroupByte[4];
            byte v2 = fourthGroupByte[5];
            ushort origin = (ushort)(v1 + (v2 << 8));
            if (checkBox_BreakpointTestMode.Checked) //断点测试模式，bit7置1，同时关闭智能待机模式，bit6置0
            {
                // Same reentrant pattern as the standby handler: the other handler's write is
                // overwritten by this one, and both clear bit 6.
                checkBox_WisdomStandByMode.Checked = false;
                origin |= 0x80;
                origin &= 0xffbf;
            }
            else
            {
                origin &= 0xff7f;
            }
            v1 = (byte)(origin & 0xff);
            v2 = (byte)((origin >> 8) & 0xff);
            fourthGroupByte[4] = v1;
            fourthGroupByte[5] = v2;
            _extendProperty.FromFourthGroupBytes(fourthGroupByte);
        }
    }
}
