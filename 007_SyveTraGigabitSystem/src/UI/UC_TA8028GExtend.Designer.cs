using System;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using Nova.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// TA8028G扩展参数界面
    /// </summary>
    public class UC_TA8028GExtend : SyveTra.GigabitSystem.UI.NewChip.UC_ChipExtendBase
    {
        /// <summary>
        /// 芯片配置文件存储目录名
        /// </summary>
        private const string CONFIG_DIR_NAME = "RZV2ConfigFile";

        /// <summary>
        /// 气球2.1时序参数
        /// </summary>
        private ushort _RZ_T1L;
        private ushort _RZ_T0L;
        private ushort _RZ_T;

        /// <summary>
        /// 防止寄存器参数链动和高层UI双向链动造成的循环
        /// </summary>
        private bool _isSyncingFromRegister = false;

        /// <summary>
        /// 用于设置界面提示信息。
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();

        #region 公用属性

        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 扩展参数
        /// </summary>
        private SyveTra.GigabitSystem.ChipDataClass.ChipTA8028GRGBVExtendProperty _extendProperty = new SyveTra.GigabitSystem.ChipDataClass.ChipTA8028GRGBVExtendProperty();
        /// <summary>
        /// 扩展参数
        /// </summary>
        public override SyveTra.GigabitSystem.Common.ScanBoardProperty ScanBdProp
        {
            get
            {
                //先复制当前面板上扩展参数，再取值。
                if(_scanBoardProperty?.ChipPropey as SyveTra.GigabitSystem.ChipDataClass.ChipTA8028GRGBVExtendProperty != null)
                {
                    _extendProperty.CopyTo(_scanBoardProperty?.ChipPropey as SyveTra.GigabitSystem.ChipDataClass.ChipTA8028GRGBVExtendProperty);
                }
                
                return _scanBoardProperty;
            }
            set
            {
                //补偿参数
                if (value.ChipPropey is ChipDataClass.ChipTA8028GRGBVExtendProperty)
                { 
                    var propertyTmp = value.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
                    _extendProperty = (ChipDataClass.ChipTA8028GRGBVExtendProperty)propertyTmp.Clone();

                    _RZ_T1L = propertyTmp.RZ_T1H;
                    _RZ_T0L = propertyTmp.RZ_T0L;
                    _RZ_T = propertyTmp.RZ_T;
                }

                _scanBoardProperty = value;
            }
        }

        #endregion

        /// <summary>
        /// 扫描板基本参数
        /// </summary>
        private ScanBoardProperty _scanBoardProperty = new ScanBoardProperty();

        /// <summary>
        /// 数据类型字符串
        /// </summary>
        private string[] _strRegistor = new string[] { "寄存器编号", "高字节", "低字节", "蓝芯片" };

        #region 构造

        public UC_TA8028GExtend()
        {
            InitializeComponent();

            this.ChipType = new SyveTra.GigabitSystem.Common.ChipType(573, false);

            pictureBox_TipOrder.MouseEnter += new EventHandler(this.pictureBox_TipOrder_Enter);
        }

        private void UC_TA8028GExtend_Load(object sender, EventArgs e)
        {
            UpdateLanguage();
            Translate();

            //注册拓展界面高级信息列表
            InitRegistorList();

            checkBox_IsGain_check();

            UpdateNormalUI();
            UpdateAdvancedUI();

            this.Size = new System.Drawing.Size(674, Size.Height);
        }

        public override void SaveDataParam()
        {
            GetNormalFromUI();
            GetDataFromAdvanced();

            ResetScanBdPropData();
            _scanBoardProperty.ChipPropey = (SyveTra.GigabitSystem.Common.ChipBaseExtendPropey)_extendProperty;

            _extendProperty.CopyTo(ScanBdProp?.ChipPropey as SyveTra.GigabitSystem.ChipDataClass.ChipTA8028GRGBVExtendProperty);
        }

        private void ResetScanBdPropData()
        {
            _extendProperty.RZ_T1H = _RZ_T1L;
            _extendProperty.RZ_T0L = _RZ_T0L;
            _extendProperty.RZ_T = _RZ_T;
        }

        /// <summary>
        /// 界面翻译。
        /// </summary>
        private void Translate()
        {
            if (LanguageTable != null)
            {
                _strRegistor[0] = GetLangControlText(LanguageTable, "RegisterID", _strRegistor[0]);
                _strRegistor[1] = GetLangControlText(LanguageTable, "highByte2200", _strRegistor[1]);
                _strRegistor[2] = GetLangControlText(LanguageTable, "lowByte2200", _strRegistor[2]);
                _strRegistor[3] = GetLangControlText(LanguageTable, "BlueChip", _strRegistor[3]);
            }
        }

        /// <summary>
        /// 更新界面显示内容：高级参数
        /// </summary>
        private void UpdateAdvancedUI()
        {
            ResetScanBdPropData();
        }

        #endregion

        #region 高级配置
        /// <summary>
        /// 初始化显示列表
        /// | 寄存器编号 | 高字节 | 低字节 |，共6行
        /// </summary>
        private void InitRegistorList()
        {
            //registor list
            int ColumnWidth = (dataGridView_RegistorList.Width - dataGridView_RegistorList.RowHeadersWidth) / 3 - 5;
            dataGridView_RegistorList.Columns.Clear();

            System.Windows.Forms.DataGridViewTextBoxColumn RegistorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            RegistorName.Name = "RegistorIndex";
            RegistorName.HeaderText = this._strRegistor[0];
            RegistorName.DataPropertyName = "RegistorIndex";
            RegistorName.ReadOnly = true;
            RegistorName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            RegistorName.Width = ColumnWidth;
            this.dataGridView_RegistorList.Columns.Add(RegistorName);
                        
            System.Windows.Forms.DataGridViewTextBoxColumn HighByte = new System.Windows.Forms.DataGridViewTextBoxColumn();
            HighByte.Name = "HighByte";
            HighByte.HeaderText = this._strRegistor[1];
            HighByte.DataPropertyName = "HighByte";
            HighByte.ReadOnly = true;
            HighByte.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            HighByte.Width = ColumnWidth;
            this.dataGridView_RegistorList.Columns.Add(HighByte);
            
            System.Windows.Forms.DataGridViewTextBoxColumn LowByte = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LowByte.Name = "LowByte";
            LowByte.HeaderText = this._strRegistor[2];
            LowByte.DataPropertyName = "LowByte";
            LowByte.ReadOnly = true;
            LowByte.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            LowByte.Width = ColumnWidth;
            this.dataGridView_RegistorList.Columns.Add(LowByte);

            dataGridView_RegistorList.Rows.Clear();
            dataGridView_RegistorList.TabStop = false;

            UpdateRegEn(true);
        }

        /// <summary>
        /// 更新寄存器表格内容
        /// </summary>
        /// <param name="isInit"></param>
        private void UpdateRegEn(bool isInit)
        {
            if (isInit)
            {
                dataGridView_RegistorList.Rows.Clear();
            }
            //6行寄存器
            for (int index = 0; index < 6; index++)
            {
                if (isInit)
                {
                    System.Windows.Forms.DataGridViewRow row = new System.Windows.Forms.DataGridViewRow();
                    row.Height = 30;
                    dataGridView_RegistorList.Rows.Add(row);
                    SetdataGridViewFirstColumn(index);
                }
                if (index < dataGridView_RegistorList.Rows.Count)
                {
                    dataGridView_RegistorList.Rows[index].Cells[1].Value = ((this._extendProperty.RegisterArray[index] >> 8) & 0xFF).ToString("X2");
                    dataGridView_RegistorList.Rows[index].Cells[2].Value = (this._extendProperty.RegisterArray[index] & 0xFF).ToString("X2");
                }
                dataGridView_RegistorList.Rows[index].Cells[1].Style.BackColor = dataGridView_RegistorList.Rows[index].Cells[2].Style.BackColor = dataGridView_RegistorList.Rows[index].Cells[0].Style.BackColor = System.Drawing.Color.Gray;
                dataGridView_RegistorList.Rows[index].Cells[1].Selected = dataGridView_RegistorList.Rows[index].Cells[2].Selected = dataGridView_RegistorList.Rows[index].Cells[0].Selected = false;
                dataGridView_RegistorList.Rows[index].Cells[0].ReadOnly = true;
                dataGridView_RegistorList.Rows[index].Cells[1].ReadOnly = true;
                dataGridView_RegistorList.Rows[index].Cells[2].ReadOnly = true;
            }


            decimal numberOfRow = this.numericUpDown_groupLen.Value % 16 == 0 ? this.numericUpDown_groupLen.Value / 16 : (int)(this.numericUpDown_groupLen.Value / 16) + 1;
            for (int i = 0; i < numberOfRow; i++)
            {
                dataGridView_RegistorList.Rows[i].Visible = true;
                dataGridView_RegistorList.Rows[i].Cells[1].Style.BackColor = dataGridView_RegistorList.Rows[i].Cells[2].Style.BackColor = dataGridView_RegistorList.Rows[i].Cells[0].Style.BackColor = System.Drawing.Color.White;
                dataGridView_RegistorList.Rows[i].Cells[1].Selected = dataGridView_RegistorList.Rows[i].Cells[2].Selected = dataGridView_RegistorList.Rows[i].Cells[0].Selected = false;
                dataGridView_RegistorList.Rows[i].Cells[0].ReadOnly = true;
                dataGridView_RegistorList.Rows[i].Cells[1].ReadOnly = false;
                dataGridView_RegistorList.Rows[i].Cells[2].ReadOnly = false;
            }
        }

        /// <summary>
        /// 设置表格第一列文本。
        /// </summary>
        /// <param name="i"></param>
        public void SetdataGridViewFirstColumn(int i)
        {
            switch (i)
            {
                
                case 0:
                    dataGridView_RegistorList.Rows[i].Cells[0].Value = "bit15 ~ bit0";
                    break;

                case 1:
                    dataGridView_RegistorList.Rows[i].Cells[0].Value = "bit31 ~ bit16";
                    break;

                case 2:
                    dataGridView_RegistorList.Rows[i].Cells[0].Value = "bit47 ~ bit32";
                    break;
                case 3:
                    dataGridView_RegistorList.Rows[i].Cells[0].Value = "bit63 ~ bit48";
                    break;
                case 4:
                    dataGridView_RegistorList.Rows[i].Cells[0].Value = "bit79 ~ bit64";
                    break;
                case 5:
                    dataGridView_RegistorList.Rows[i].Cells[0].Value = "bit95 ~ bit80";
                    break;
            }
        }

        /// <summary>
        /// 刷新扩展页内存数据
        /// </summary>
        private void GetDataFromAdvanced()
        {
            if (dataGridView_RegistorList == null)
            {
                return;
            }
            for (int i = 0; i < 6; i++)
            {
                DataGridViewRow tmpRow = dataGridView_RegistorList.Rows[i];
                object highByteObj = tmpRow.Cells[1].Value ?? "0";
                object lowByteObj = tmpRow.Cells[2].Value ?? "0";
                this._extendProperty.RegisterArray[i] = (ushort)(((Convert.ToUInt16(highByteObj.ToString(), 16)) << 8 & 0xFF00) + Convert.ToUInt16(lowByteObj.ToString(), 16));
            }
        }

        private void DataGridView_RegistorList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string strMsgBoxContent = string.Empty;

            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
            if (!CustomTransform.GetLanguageString("InputDataFormatError", LanguageTable, out strMsgBoxContent))
            {
                strMsgBoxContent = "格式不正确！（请输入0x00~0xFF之间两位十六进制数）";
            }
            try
            {
                int value = Convert.ToInt32(dataGridView_RegistorList.Rows[rowIndex].Cells[columnIndex].Value.ToString(), 16);//支持字母+数字格式

                if (value < 0 || value > 0xff)
                {
                    dataGridView_RegistorList.Rows[rowIndex].Cells[columnIndex].Value = (0).ToString("X2");
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strMsgBoxContent, "", System.Windows.Forms.MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);
                }
                else
                {
                    dataGridView_RegistorList.Rows[rowIndex].Cells[columnIndex].Value = value.ToString("X2");//强制格式+大写
                }
            }
            catch (Exception ex)
            {
                Log.SystemLogCtrl.Error("UC_TA8028GExtend >> DataGridView_RegistorList_CellEndEdit >> " + ex.ToString());
                dataGridView_RegistorList.Rows[rowIndex].Cells[columnIndex].Value = (0).ToString("X2");
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strMsgBoxContent, "", System.Windows.Forms.MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);
            }

            // 寄存器表 -> 参数面板（反向链动）
            SyncRegisterArrayFromGrid();
            SyncParamsUIFromRegisterArray();
        }

        /// <summary>
        /// 从DataGridView读取修改过的寄存器数据，同步到_extendProperty.RegisterArray
        /// </summary>
        private void SyncRegisterArrayFromGrid()
        {
            if (dataGridView_RegistorList == null || dataGridView_RegistorList.Rows.Count < 6)
            {
                return;
            }
            GetDataFromAdvanced();
        }

        /// <summary>
        /// 寄存器表 → 参数面板反向链动（带防循环保护）
        /// dataGridView编辑后调用此方法，将寄存器表最新数据同步到颜色映射参数和UI控件
        /// </summary>
        private void SyncParamsUIFromRegisterArray()
        {
            if (_extendProperty == null)
            {
                return;
            }

            // 从当前寄存器数据还原参数
            _extendProperty.SyncLinkedParamsFromRegisterArray();

            // 更新增益UI控件（防止触发SyncRegisterArrayFromGrid形成循环）
            _isSyncingFromRegister = true;
            try
            {
                SetNumericUpDownControlValue(numericUpDown_RedGainReg, _extendProperty.RedGainReg);
                SetNumericUpDownControlValue(numericUpDown_GreenGainReg, _extendProperty.GreenGainReg);
                SetNumericUpDownControlValue(numericUpDown_BlueGainReg, _extendProperty.BlueGainReg);
                checkBox_SignalOutputEnable.Checked = _extendProperty.SignalOutputEnable;
                if (comboBox_SignalOutputDirection.Items.Count > 0)
                {
                    comboBox_SignalOutputDirection.SelectedIndex = _extendProperty.SignalOutputDirection == 1 ? 1 : 0;
                }
            }
            finally
            {
                _isSyncingFromRegister = false;
            }
        }

        private void ApplyLinkedParamAndRefreshRegisterList(Action applyAction)
        {
            if (_isSyncingFromRegister || applyAction == null)
            {
                return;
            }

            SyncRegisterArrayFromGrid();
            applyAction.Invoke();

            if (_extendProperty.GroupLength > 0 || numericUpDown_groupLen.Value > 0)
            {
                if (dataGridView_RegistorList.Rows.Count < 6)
                {
                    UpdateRegEn(true);
                }
                else
                {
                    UpdateRegEn(false);
                }
            }
        }

        #endregion

        #region 界面显示相关

        /// <summary>
        /// 更新界面显示
        /// </summary>
        private void UpdateNormalUI()
        {
            bool oldSyncState = _isSyncingFromRegister;
            _isSyncingFromRegister = true;
            try
            {
                ResetScanBdPropData();
                SetNumericUpDownControlValue(numericUpDown_TAll1, _extendProperty.Tall1);
                SetNumericUpDownControlValue(numericUpDown_TAll2, _extendProperty.Tall2);
                SetNumericUpDownControlValue(numericUpDown_groupLen, _extendProperty.GroupLength);
                this.TextBox_one.Text = _extendProperty.One.ToString("X");
                this.TextBox_two.Text = _extendProperty.Two.ToString("X");
                this.TextBox_three.Text = _extendProperty.Three.ToString("X");
                this.TextBox_four.Text = _extendProperty.Four.ToString("X");
                this.TextBox_five.Text = _extendProperty.Five.ToString("X");
                this.TextBox_six.Text = _extendProperty.Six.ToString("X");
                this.TextBox_seven.Text = _extendProperty.Seven.ToString("X");
                this.TextBox_eight.Text = _extendProperty.Eight.ToString("X");
                SetNumericUpDownControlValue(numericUpDown_REndBit, _extendProperty.REndBit);
                SetNumericUpDownControlValue(numericUpDown_GEndBit, _extendProperty.GEndBit);
                SetNumericUpDownControlValue(numericUpDown_BEndBit, _extendProperty.BEndBit);
                SetNumericUpDownControlValue(numericUpDown_RStartBit, _extendProperty.RStartBit);
                SetNumericUpDownControlValue(numericUpDown_GStartBit, _extendProperty.GStartBit);
                SetNumericUpDownControlValue(numericUpDown_BStartBit, _extendProperty.BStartBit);
                SetNumericUpDownControlValue(numericUpDown_RedGainReg, _extendProperty.RedGainReg);
                SetNumericUpDownControlValue(numericUpDown_GreenGainReg, _extendProperty.GreenGainReg);
                SetNumericUpDownControlValue(numericUpDown_BlueGainReg, _extendProperty.BlueGainReg);
                checkBox_SignalOutputEnable.Checked = _extendProperty.SignalOutputEnable;
                if (comboBox_SignalOutputDirection.Items.Count > 0)
                {
                    comboBox_SignalOutputDirection.SelectedIndex = _extendProperty.SignalOutputDirection == 1 ? 1 : 0;
                }
                UpdateSignalOutputBitRange();
                SetNumericUpDownControlValue(numericUpDown_SignalOutputEnableBit, _extendProperty.SignalOutputEnableBit);
                SetNumericUpDownControlValue(numericUpDown_SignalOutputDirectionBit, _extendProperty.SignalOutputDirectionBit);

                //检查
                ValidateAndHighlight(numericUpDown_RStartBit, numericUpDown_REndBit, numericUpDown_GStartBit, numericUpDown_GEndBit, numericUpDown_BStartBit, numericUpDown_BEndBit);
                SOValidateAndHighlight();
            }
            finally
            {
                _isSyncingFromRegister = oldSyncState;
            }
        }

        /// <summary>
        /// 获取界面值
        /// </summary>
        private void GetNormalFromUI()
        {
            _extendProperty.Tall1 = (ushort)(this.numericUpDown_TAll1.Value);
            _extendProperty.Tall2 = (ushort)(this.numericUpDown_TAll2.Value);
            _extendProperty.One = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_one.Text) ? "0" : this.TextBox_one.Text, 16);
            _extendProperty.Two = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_two.Text) ? "0" : this.TextBox_two.Text, 16);
            _extendProperty.Three = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_three.Text) ? "0" : this.TextBox_three.Text, 16);
            _extendProperty.Four = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_four.Text) ? "0" : this.TextBox_four.Text, 16);
            _extendProperty.Five = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_five.Text) ? "0" : this.TextBox_five.Text, 16);
            _extendProperty.Six = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_six.Text) ? "0" : this.TextBox_six.Text, 16);
            _extendProperty.Seven = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_seven.Text) ? "0" : this.TextBox_seven.Text, 16);
            _extendProperty.Eight = (ushort)Convert.ToInt32(string.IsNullOrEmpty(this.TextBox_eight.Text) ? "0" : this.TextBox_eight.Text, 16);
            _extendProperty.OpenGain = true;

            _extendProperty.RedGainReg= (ushort)numericUpDown_RedGainReg.Value;
            _extendProperty.GreenGainReg = (ushort)numericUpDown_GreenGainReg.Value;
            _extendProperty.BlueGainReg = (ushort)numericUpDown_BlueGainReg.Value;
            
            _extendProperty.REndBit = (ushort)numericUpDown_REndBit.Value;
            _extendProperty.GEndBit = (ushort)numericUpDown_GEndBit.Value;
            _extendProperty.BEndBit = (ushort)numericUpDown_BEndBit.Value;
            _extendProperty.RStartBit = (ushort)numericUpDown_RStartBit.Value;
            _extendProperty.GStartBit = (ushort)numericUpDown_GStartBit.Value;
            _extendProperty.BStartBit = (ushort)numericUpDown_BStartBit.Value;
            _extendProperty.SignalOutputEnable = checkBox_SignalOutputEnable.Checked;
            _extendProperty.SignalOutputDirection = (ushort)(comboBox_SignalOutputDirection.SelectedIndex == 1 ? 1 : 0);
            _extendProperty.SignalOutputEnableBit = (ushort)numericUpDown_SignalOutputEnableBit.Value;
            _extendProperty.SignalOutputDirectionBit = (ushort)numericUpDown_SignalOutputDirectionBit.Value;
        }

        private void checkBox_BlankingOpen2_R_CheckedChanged(object sender, EventArgs e)
        {
            _extendProperty.OpenGain = true;
            checkBox_IsGain_check();
            UpdateNormalUI();
        }

        /// <summary>
        /// 显示判定函数
        /// </summary>
        private void checkBox_IsGain_check()
        {
            this.label_TAll1.Visible = true;
            this.numericUpDown_TAll1.Visible = true;
            this.label_Gain_16Bit.Visible = true;
            this.label_TAll0.Visible = true;
            this.numericUpDown_TAll2.Visible = true;
            this.label_RedGain.Visible = true;
            this.label_Gain_16Bit.Text = "* 8 = " + ((int)(this.numericUpDown_TAll1.Value) * 8).ToString() + " ns";
            this.label_RedGain.Text = "* 8 = " + ((int)(this.numericUpDown_TAll2.Value) * 8).ToString() + " ns";

            //显示数据行
            this.label_NumberOrder.Visible = true;
            this.TextBox_one.Visible = true;
            this.TextBox_two.Visible = true;
            this.TextBox_three.Visible = true;
            this.TextBox_four.Visible = true;
            this.TextBox_five.Visible = true;
            this.TextBox_six.Visible = true;
            this.TextBox_seven.Visible = true;
            this.TextBox_eight.Visible = true;
            this.label_HEXS.Visible = true;
            this.pictureBox_TipOrder.Visible = true;

            this.checkBox_IsOpenGainConfig.Visible = true;
            this.groupBox_GainConfig.Visible = checkBox_IsOpenGainConfig.Checked;
        }

        private void numericUpDown_Gain_bit_ValueChanged(object sender, EventArgs e)
        {
            _extendProperty.Tall1 = (ushort)(this.numericUpDown_TAll1.Value);
            this.label_Gain_16Bit.Text = "* 8 = " + ((int)(this.numericUpDown_TAll1.Value) * 8).ToString() + " ns";
        }

        private void numericUpDown_RedGain_ValueChanged(object sender, EventArgs e)
        {
            _extendProperty.Tall2 = (ushort)(this.numericUpDown_TAll2.Value);
            this.label_RedGain.Text = "* 8 = " + ((int)(this.numericUpDown_TAll2.Value) * 8).ToString() + " ns";
        }

        private void crystalButton_SendData_Click(object sender, EventArgs e)
        {
            SendRegData();
        }

        //发送额外参数
        private void SendRegData()
        {
            if (_extendProperty == null)
            {
                return;
            }

            SaveDataParam();

            byte[] firstGroupBytes = _extendProperty.GetFirstGroupBytes();
            byte[] secondGroupBytes = _extendProperty.GetSecondGroupBytes();
            byte[] thirdGroupBytes = _extendProperty.GetThirdGroupBytes();
            byte[] fourthGroupBytes = _extendProperty.GetFourthGroupBytes();

            SendRegDataToHW(33554573, firstGroupBytes,"");
            SendRegDataToHW(33554666, secondGroupBytes, "");
            SendRegDataToHW(33554545, thirdGroupBytes, "");
            SendRegDataToHW(33554677, fourthGroupBytes, "");

            SendRegDataToHW(452984832, _extendProperty.GetSpecialGroupBytes(), "SetConfigRegisterFor1B");
        }

        private void SendRegDataToHW(uint dataAddr, byte[] data,string strTag)
        {
            var regHigh = (ushort)(dataAddr >> 16);
            var regLow = (ushort)dataAddr;
            Nova.Message.Common.PackageRequestWriteData request = new Nova.Message.Common.PackageRequestWriteData(SelectedPortName, 0xFE, 0xFF, 0x01, 0xFF, 0xFFFF,
                                                                                                                regHigh,//寄存器地址
                                                                                                                regLow,//寄存器地址
                                                                                                                0,//数据格式  
                                                                                                                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                                                                                                strTag,
                                                                                                                false, 
                                                                                                                data, data.Length,
                                                                                                                null, CompleteRequestSendExtendData);
            ServerProxy.SendRequestWriteData(request);
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        private void CompleteRequestSendExtendData(object sender, Nova.Message.Common.CompletePackageRequestEventArgs e)
        {

            if (this.InvokeRequired)
            {
                if (this.IsDisposed || this.Disposing || !this.IsHandleCreated) return;
                Nova.Message.Common.CompletePackageRequestEventHandler eh = new Nova.Message.Common.CompletePackageRequestEventHandler(this.CompleteRequestSendExtendData);
                this.Invoke(eh, new object[] { sender, e });
            }
            else
            {
                string strMsgBoxContent = string.Empty;
                if (e.Request.AckCode == 0 && e.Request.CommResult == Nova.IO.Port.CommResults.SUCCESS && e.Request.PackResult == Nova.Message.Common.PackageResults.SUCCESS && e.Request.Tag == "SetConfigRegisterFor1B")
                {
                    
                    strMsgBoxContent = CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", this.LanguageTable, "发送成功！");
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, strMsgBoxContent, "", System.Windows.Forms.MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Success);
                }
                else
                {
                    if (e.Request.Tag != "")
                    { 
                        strMsgBoxContent = CustomTransform.GetLanguageStringDefault("SendExtendDataFault", this.LanguageTable, "发送失败！");
                        CustomMessageBox.ShowCustomMessageBox(ParentForm, strMsgBoxContent, "", System.Windows.Forms.MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);
                    }
                }
            }
        }

        private void numericUpDown_groupLen_ValueChanged(object sender, EventArgs e)
        {
            if (ScanBdProp == null)
            { return;}

            int val = (int)this.numericUpDown_groupLen.Value;
            _extendProperty.GroupLength = (byte)val;

            UpdateSignalOutputBitRange();

            UpdateRegEn(false);
        }

        // 只允许输入0-9和a-f/A-F字符
        private bool IsHexDigit(char c)
        {
            return Char.IsDigit(c)
                || c >= 'a' && c <= 'f'
                || c >= 'A' && c <= 'F';
        }        // 文本框KeyPress事件处理
        private void textBoxHex_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 强制转为文本框控件对象
            TextBox txtBox = sender as TextBox;
            // 允许：退格键（Backspace）
            if (!IsHexDigit(e.KeyChar) && e.KeyChar != '\b')
            {
                e.Handled = true; // 拦截非法输入
                return;
            }
            // 仅限输入1位，超过1位则拦截
            if (e.KeyChar != '\b' && txtBox.TextLength >= 1 && txtBox.SelectionLength == 0)
            {
                e.Handled = true;
                return;
            }
            // 如果有选中文本，先删除再输入
            int selStart = txtBox.SelectionStart;
            int selLen = txtBox.SelectionLength;
            if (selLen > 0)
            {
                txtBox.Text = txtBox.Text.Remove(selStart, selLen);
                txtBox.SelectionStart = selStart;
            }
        }

        /// <summary>
        /// 显示提示信息。
        /// </summary>
        private void ShowToolTip()
        {
            string strTip = string.Empty;

            if (!CustomTransform.GetLanguageString("TipOrder", LanguageTable, out strTip))
            {
                strTip = "数据顺序填写要从左向右依次填入，以f表征结束;数据顺序中填写内容含义（根据芯片不同协议选择填写）0：输出常低电平;1：输出常高电平;2：输出寄存器配置;3：输出图像数据;4：结束码;5：全1码，6：全0码;f：状态结束";
            }

            this.toolTip.RemoveAll();
            this.toolTip.SetToolTip(this.pictureBox_TipOrder, strTip);
        }

        private void pictureBox_TipOrder_Enter(object sender, EventArgs e)
        {
            ShowToolTip();
        }


        private void checkBox_IsOpenGainConfig_CheckedChanged(object sender, EventArgs e)
        {
            _extendProperty.OpenGainConfig = checkBox_IsOpenGainConfig.Checked;
            groupBox_GainConfig.Visible = checkBox_IsOpenGainConfig.Checked;
        }
        #endregion

        #region 增益和位 联动
        private void numericUpDown_RedGainReg_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            _extendProperty.RStartBit = (ushort)numericUpDown_RStartBit.Value;
            _extendProperty.REndBit = (ushort)numericUpDown_REndBit.Value;
            // 颜色位域最大值限制在8bit以内（红色域）
            ushort maxBitRange = (ushort)Math.Min(255, Math.Pow(2, _extendProperty.REndBit - _extendProperty.RStartBit + 1) - 1);
            if (numericUpDown_RedGainReg.Value > maxBitRange)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_RedGainReg, maxBitRange);
            }
            _extendProperty.RedGainReg = (ushort)numericUpDown_RedGainReg.Value;
            ApplyLinkedParamAndRefreshRegisterList(() => _extendProperty.RedGain = (ushort)numericUpDown_RedGainReg.Value);
        }

        private void numericUpDown_GreenGainReg_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            _extendProperty.GStartBit = (ushort)numericUpDown_GStartBit.Value;
            _extendProperty.GEndBit = (ushort)numericUpDown_GEndBit.Value;
            // 颜色位域最大值限制在8bit以内（绿色域）
            ushort maxBitRange = (ushort)Math.Min(255, Math.Pow(2, _extendProperty.GEndBit - _extendProperty.GStartBit + 1) - 1);
            if (numericUpDown_GreenGainReg.Value > maxBitRange)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_GreenGainReg, maxBitRange);
            }
            _extendProperty.GreenGainReg = (ushort)numericUpDown_GreenGainReg.Value;
            ApplyLinkedParamAndRefreshRegisterList(() => _extendProperty.GreenGain = (ushort)numericUpDown_GreenGainReg.Value);
        }

        private void numericUpDown_BlueGainReg_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            _extendProperty.BStartBit = (ushort)numericUpDown_BStartBit.Value;
            _extendProperty.BEndBit = (ushort)numericUpDown_BEndBit.Value;
            // 颜色位域最大值限制在8bit以内（蓝色域）
            ushort maxBitRange = (ushort)Math.Min(255, Math.Pow(2, _extendProperty.BEndBit - _extendProperty.BStartBit + 1) - 1);
            if (numericUpDown_BlueGainReg.Value > maxBitRange)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_BlueGainReg, maxBitRange);
            }
            _extendProperty.BlueGainReg = (ushort)numericUpDown_BlueGainReg.Value;
            ApplyLinkedParamAndRefreshRegisterList(() => _extendProperty.BlueGain = (ushort)numericUpDown_BlueGainReg.Value);
        }

        private void numericUpDown_RStartBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            if (numericUpDown_RStartBit.Value > numericUpDown_REndBit.Value)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_RStartBit, numericUpDown_REndBit.Value);
            }
            // 颜色位域最大值限制在8bit以内（红色域）
            if (numericUpDown_RStartBit.Value < numericUpDown_REndBit.Value - 7)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_RStartBit, numericUpDown_REndBit.Value - 7);
            }
            _extendProperty.RStartBit = (ushort)numericUpDown_RStartBit.Value;
            ValidateAndHighlight(numericUpDown_RStartBit, numericUpDown_REndBit, numericUpDown_GStartBit, numericUpDown_GEndBit, numericUpDown_BStartBit, numericUpDown_BEndBit);
            ApplyGainChannelAfterBitRangeChanged(numericUpDown_RedGainReg, _extendProperty.RStartBit, _extendProperty.REndBit,
                value => _extendProperty.RedGainReg = value, value => _extendProperty.RedGain = value);
        }

        private void numericUpDown_GStartBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            if (numericUpDown_GStartBit.Value > numericUpDown_GEndBit.Value)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_GStartBit, numericUpDown_GEndBit.Value);
            }
            // 颜色位域最大值限制在8bit以内（绿色域）
            if (numericUpDown_GStartBit.Value < numericUpDown_GEndBit.Value - 7)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_GStartBit, numericUpDown_GEndBit.Value - 7);
            }
            _extendProperty.GStartBit = (ushort)numericUpDown_GStartBit.Value;
            ValidateAndHighlight(numericUpDown_GStartBit, numericUpDown_GEndBit, numericUpDown_RStartBit, numericUpDown_REndBit, numericUpDown_BStartBit, numericUpDown_BEndBit);
            ApplyGainChannelAfterBitRangeChanged(numericUpDown_GreenGainReg, _extendProperty.GStartBit, _extendProperty.GEndBit,
                value => _extendProperty.GreenGainReg = value, value => _extendProperty.GreenGain = value);
        }

        private void numericUpDown_BStartBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            if (numericUpDown_BStartBit.Value > numericUpDown_BEndBit.Value)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_BStartBit, numericUpDown_BEndBit.Value);
            }
            // 颜色位域最大值限制在8bit以内（蓝色域）
            if (numericUpDown_BStartBit.Value < numericUpDown_BEndBit.Value - 7)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_BStartBit, numericUpDown_BEndBit.Value - 7);
            }
            _extendProperty.BStartBit = (ushort)numericUpDown_BStartBit.Value;
            ValidateAndHighlight(numericUpDown_BStartBit, numericUpDown_BEndBit, numericUpDown_RStartBit, numericUpDown_REndBit, numericUpDown_GStartBit, numericUpDown_GEndBit);
            ApplyGainChannelAfterBitRangeChanged(numericUpDown_BlueGainReg, _extendProperty.BStartBit, _extendProperty.BEndBit,
                value => _extendProperty.BlueGainReg = value, value => _extendProperty.BlueGain = value);
        }

        private void numericUpDown_REndBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            if (numericUpDown_REndBit.Value < numericUpDown_RStartBit.Value)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_REndBit, numericUpDown_RStartBit.Value);
            }
            // 颜色位域最大值限制在8bit以内（红色域）
            if (numericUpDown_REndBit.Value > numericUpDown_RStartBit.Value + 7)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_REndBit, numericUpDown_RStartBit.Value + 7);
            }
            _extendProperty.REndBit = (ushort)numericUpDown_REndBit.Value;
            ValidateAndHighlight(numericUpDown_RStartBit, numericUpDown_REndBit, numericUpDown_GStartBit, numericUpDown_GEndBit, numericUpDown_BStartBit, numericUpDown_BEndBit);
            ApplyGainChannelAfterBitRangeChanged(numericUpDown_RedGainReg, _extendProperty.RStartBit, _extendProperty.REndBit,
                value => _extendProperty.RedGainReg = value, value => _extendProperty.RedGain = value);
        }

        private void numericUpDown_GEndBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            if (numericUpDown_GEndBit.Value < numericUpDown_GStartBit.Value)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_GEndBit, numericUpDown_GStartBit.Value);
            }
            // 颜色位域最大值限制在8bit以内（绿色域）
            if (numericUpDown_GEndBit.Value > numericUpDown_GStartBit.Value + 7)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_GEndBit, numericUpDown_GStartBit.Value + 7);
            }
            _extendProperty.GEndBit = (ushort)numericUpDown_GEndBit.Value;
            ValidateAndHighlight(numericUpDown_GStartBit, numericUpDown_GEndBit, numericUpDown_RStartBit, numericUpDown_REndBit, numericUpDown_BStartBit, numericUpDown_BEndBit);
            ApplyGainChannelAfterBitRangeChanged(numericUpDown_GreenGainReg, _extendProperty.GStartBit, _extendProperty.GEndBit,
                value => _extendProperty.GreenGainReg = value, value => _extendProperty.GreenGain = value);
        }

        private void numericUpDown_BEndBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            if (numericUpDown_BEndBit.Value < numericUpDown_BStartBit.Value)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_BEndBit, numericUpDown_BStartBit.Value);
            }
            // 颜色位域最大值限制在8bit以内（蓝色域）
            if (numericUpDown_BEndBit.Value > numericUpDown_BStartBit.Value + 7)
            {
                SetNumericUpDownValueWithoutEvents(numericUpDown_BEndBit, numericUpDown_BStartBit.Value + 7);
            }
            _extendProperty.BEndBit = (ushort)numericUpDown_BEndBit.Value;
            ValidateAndHighlight(numericUpDown_BStartBit, numericUpDown_BEndBit, numericUpDown_RStartBit, numericUpDown_REndBit, numericUpDown_GStartBit, numericUpDown_GEndBit);
            ApplyGainChannelAfterBitRangeChanged(numericUpDown_BlueGainReg, _extendProperty.BStartBit, _extendProperty.BEndBit,
                value => _extendProperty.BlueGainReg = value, value => _extendProperty.BlueGain = value);
        }

        private void ApplyGainChannelAfterBitRangeChanged(NumericUpDown gainControl, ushort startBit, ushort endBit,
            Action<ushort> setGainReg, Action<ushort> setGainToRegister)
        {
            if (_isSyncingFromRegister || gainControl == null || setGainReg == null || setGainToRegister == null)
            {
                return;
            }

            if (endBit < startBit)
            {
                return;
            }

            // 颜色位域最大值限制在8bit以内
            ushort maxBitRange = (ushort)Math.Min(255, Math.Pow(2, endBit - startBit + 1) - 1);
            if (gainControl.Value > maxBitRange)
            {
                SetNumericUpDownValueWithoutEvents(gainControl, maxBitRange);
                ushort clamped = (ushort)gainControl.Value;
                setGainReg(clamped);
                ApplyLinkedParamAndRefreshRegisterList(() => setGainToRegister(clamped));
            }
            else
            {
                ushort gainValue = (ushort)gainControl.Value;
                setGainReg(gainValue);
                ApplyLinkedParamAndRefreshRegisterList(() => setGainToRegister(gainValue));
            }
        }
        public void ValidateAndHighlight(NumericUpDown c, NumericUpDown d, NumericUpDown a, NumericUpDown b, NumericUpDown e, NumericUpDown f)
        {

            int cVal = (int)c.Value;
            int dVal = (int)d.Value;
            int aVal = (int)a.Value;
            int bVal = (int)b.Value;
            int eVal = (int)e.Value;
            int fVal = (int)f.Value;
            // 重置默认背景色
            c.BackColor = Color.White;
            d.BackColor = Color.White;
            a.BackColor = Color.White;
            b.BackColor = Color.White;
            e.BackColor = Color.White;
            f.BackColor = Color.White;
            // 校验规则：起止位顺序及位域重叠
            if (cVal > dVal)
                c.BackColor = d.BackColor = Color.Red;
            else if (cVal <= bVal && dVal >= aVal)
                c.BackColor = d.BackColor = a.BackColor = b.BackColor = Color.Red;
            else
            {
                if (cVal <= fVal && dVal >= eVal)
                    c.BackColor = d.BackColor = e.BackColor = f.BackColor = Color.Red;

                int soEnableBit = (int)numericUpDown_SignalOutputEnableBit.Value;
                int soDirBit = (int)numericUpDown_SignalOutputDirectionBit.Value;
                if ((aVal <= soEnableBit && bVal >= soEnableBit) || (aVal <= soDirBit && bVal >= soDirBit))
                {
                    a.BackColor = b.BackColor = Color.Red;
                }
                else if ((cVal <= soEnableBit && dVal >= soEnableBit) || (cVal <= soDirBit && dVal >= soDirBit))
                {
                    c.BackColor = d.BackColor = Color.Red;
                }
                else if ((eVal <= soEnableBit && fVal >= soEnableBit) || (eVal <= soDirBit && fVal >= soDirBit))
                {
                    e.BackColor = f.BackColor = Color.Red;
                }
            }
        }
        #endregion
        #region 信号输出联动

        private void checkBox_SignalOutputEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            ApplyLinkedParamAndRefreshRegisterList(() => _extendProperty.SignalOutputEnable = checkBox_SignalOutputEnable.Checked);
        }

        private void comboBox_SignalOutputDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            ApplyLinkedParamAndRefreshRegisterList(() => _extendProperty.SignalOutputDirection = (ushort)(comboBox_SignalOutputDirection.SelectedIndex == 1 ? 1 : 0));
        }

        private void numericUpDown_SignalOutputEnableBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            SOValidateAndHighlight();
            ApplyLinkedParamAndRefreshRegisterList(() => _extendProperty.SignalOutputEnableBit = (ushort)numericUpDown_SignalOutputEnableBit.Value);
        }

        private void numericUpDown_SignalOutputDirectionBit_ValueChanged(object sender, EventArgs e)
        {
            if (_isSyncingFromRegister) return;
            SOValidateAndHighlight();
            ApplyLinkedParamAndRefreshRegisterList(() => _extendProperty.SignalOutputDirectionBit = (ushort)numericUpDown_SignalOutputDirectionBit.Value);
        }

        public void SOValidateAndHighlight()
        {
            int rStartBitVal = (int)numericUpDown_RStartBit.Value;
            int rEndBitVal = (int)numericUpDown_REndBit.Value;
            int gStartBitVal = (int)numericUpDown_GStartBit.Value;
            int gEndBitVal = (int)numericUpDown_GEndBit.Value;
            int bStartBitVal = (int)numericUpDown_BStartBit.Value;
            int bEndBitVal = (int)numericUpDown_BEndBit.Value;
            NumericUpDown soEnableCtrl = numericUpDown_SignalOutputEnableBit;
            NumericUpDown soDirCtrl = numericUpDown_SignalOutputDirectionBit;
            int soEnableVal = (int)numericUpDown_SignalOutputEnableBit.Value;
            int soDirVal = (int)numericUpDown_SignalOutputDirectionBit.Value;

            // 重置背景色
            soEnableCtrl.BackColor = Color.White;
            soDirCtrl.BackColor = Color.White;

            if (soDirVal == soEnableVal)
            {
                soEnableCtrl.BackColor = Color.Red;
                soDirCtrl.BackColor = Color.Red;
                return;
            }

            if ((rStartBitVal <= soEnableVal && rEndBitVal >= soEnableVal) ||
                (gStartBitVal <= soEnableVal && gEndBitVal >= soEnableVal) ||
                (bStartBitVal <= soEnableVal && bEndBitVal >= soEnableVal))
            {
                soEnableCtrl.BackColor = Color.Red;
            }
            else if ((rStartBitVal <= soDirVal && rEndBitVal >= soDirVal) ||
                     (gStartBitVal <= soDirVal && gEndBitVal >= soDirVal) ||
                     (bStartBitVal <= soDirVal && bEndBitVal >= soDirVal))
            {
                soDirCtrl.BackColor = Color.Red;
            }
        }

        private void UpdateSignalOutputBitRange()
        {
            decimal maxBit = numericUpDown_groupLen.Value > 0 ? numericUpDown_groupLen.Value - 1 : 0;
            numericUpDown_SignalOutputEnableBit.Minimum = 0;
            numericUpDown_SignalOutputDirectionBit.Minimum = 0;
            numericUpDown_SignalOutputEnableBit.Maximum = maxBit;
            numericUpDown_SignalOutputDirectionBit.Maximum = maxBit;
            if (numericUpDown_SignalOutputEnableBit.Value > maxBit)
            {
                SetNumericUpDownControlValue(numericUpDown_SignalOutputEnableBit, maxBit);
            }
            if (numericUpDown_SignalOutputDirectionBit.Value > maxBit)
            {
                SetNumericUpDownControlValue(numericUpDown_SignalOutputDirectionBit, maxBit);
            }
        }

        /// <summary>
        /// 静默设置NumericUpDown值，防止触发ValueChanged形成循环
        /// </summary>
        private void SetNumericUpDownValueWithoutEvents(NumericUpDown control, decimal value)
        {
            if (control == null)
            {
                return;
            }

            bool oldSyncState = _isSyncingFromRegister;
            _isSyncingFromRegister = true;
            try
            {
                SetNumericUpDownControlValue(control, value);
            }
            finally
            {
                _isSyncingFromRegister = oldSyncState;
            }
        }
        #endregion
        #region 芯片配置导入导出

        private void SaveConfigToFile(string filePath)
        {
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filePath))
            {
                writer.WriteLine("ChipCode: {0}", ChipType.ChipCode);
                writer.WriteLine("ChipName: {0}", ChipTypeHelper.ChipName(ChipType));
                writer.WriteLine("Color: {0}", _scanBoardProperty.StandardLedModuleProp.SerialColorNum);
                writer.WriteLine("Dot: {0}", _scanBoardProperty.StandardLedModuleProp.SerialDotsNumPerColor);
                writer.WriteLine("comboxBaudRateRZ_T: {0}", _extendProperty.RZ_T);
                writer.WriteLine("numericUpDownBaudRate: {0}", _scanBoardProperty.DclkUnitCycle);
                writer.WriteLine("isOpenBaudRate: {0}", _extendProperty.Open_BTL);
                writer.WriteLine("OneSymbolPeriod: {0}", _extendProperty.RZ_T);
                writer.WriteLine("T1H: {0}", _extendProperty.RZ_T1H);
                writer.WriteLine("T1L: {0}", _scanBoardProperty.DclkUnitCycle - _extendProperty.RZ_T);
                writer.WriteLine("ZeroSymbolPeriod: {0}", _extendProperty.RZ_T);
                writer.WriteLine("T0H: {0}", _extendProperty.RZ_T);
                writer.WriteLine("T0L: {0}", _extendProperty.RZ_T0L);

                writer.WriteLine("numericUpDown_TAll1: {0}", this.numericUpDown_TAll1.Value);
                writer.WriteLine("numericUpDown_TAll2: {0}", this.numericUpDown_TAll2.Value);
                writer.WriteLine("numericUpDown_groupLen: {0}", this.numericUpDown_groupLen.Value);

                writer.WriteLine("DataSeqTextBox_one: {0}", this.TextBox_one.Text);
                writer.WriteLine("DataSeqTextBox_two: {0}", this.TextBox_two.Text);
                writer.WriteLine("DataSeqTextBox_three: {0}", this.TextBox_three.Text);
                writer.WriteLine("DataSeqTextBox_four: {0}", this.TextBox_four.Text);
                writer.WriteLine("DataSeqTextBox_five: {0}", this.TextBox_five.Text);
                writer.WriteLine("DataSeqTextBox_six: {0}", this.TextBox_six.Text);
                writer.WriteLine("DataSeqTextBox_seven: {0}", this.TextBox_seven.Text);
                writer.WriteLine("DataSeqTextBox_eight: {0}", this.TextBox_eight.Text);
                // 增益开关
                writer.WriteLine("isOpenCurrentConfig: {0}", checkBox_IsOpenGainConfig.Checked ? 1 : 0);
                writer.WriteLine("numericUpDown_RedGainReg: {0}", this.numericUpDown_RedGainReg.Value);
                writer.WriteLine("numericUpDown_GreenGainReg: {0}", this.numericUpDown_GreenGainReg.Value);
                writer.WriteLine("numericUpDown_BlueGainReg: {0}", this.numericUpDown_BlueGainReg.Value);
                writer.WriteLine("numericUpDown_REndBit: {0}", this.numericUpDown_REndBit.Value);
                writer.WriteLine("numericUpDown_GEndBit: {0}", this.numericUpDown_GEndBit.Value);
                writer.WriteLine("numericUpDown_BEndBit: {0}", this.numericUpDown_BEndBit.Value);
                writer.WriteLine("numericUpDown_RStartBit: {0}", this.numericUpDown_RStartBit.Value);
                writer.WriteLine("numericUpDown_GStartBit: {0}", this.numericUpDown_GStartBit.Value);
                writer.WriteLine("numericUpDown_BStartBit: {0}", this.numericUpDown_BStartBit.Value);
                writer.WriteLine("checkBox_SignalOutputEnable: {0}", checkBox_SignalOutputEnable.Checked ? 1 : 0);
                writer.WriteLine("comboBox_SignalOutputDirection: {0}", comboBox_SignalOutputDirection.SelectedIndex == 1 ? 1 : 0);
                writer.WriteLine("numericUpDown_SignalOutputEnableBit: {0}", this.numericUpDown_SignalOutputEnableBit.Value);
                writer.WriteLine("numericUpDown_SignalOutputDirectionBit: {0}", this.numericUpDown_SignalOutputDirectionBit.Value);

                // 额外信息
                for (int i = 0; i < 6; i++)
                {
                    writer.WriteLine("dataGridView_RegistorList_{0}_HighByte: {1}", i, dataGridView_RegistorList.Rows[i].Cells[1].Value);
                    writer.WriteLine("dataGridView_RegistorList_{0}_LowByte: {1}", i, dataGridView_RegistorList.Rows[i].Cells[2].Value);
                }
            }
        }

        public bool LoadConfigFromFile(string filePath)
        {
            bool oldSyncState = _isSyncingFromRegister;
            _isSyncingFromRegister = true;
            try
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(filePath))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] parts = line.Split(':');
                        if (parts.Length < 2) continue;

                        string key = parts[0].Trim();
                        string value = parts[1].Trim();

                        if (!GetExtendValue(key, value))
                        {
                            return false;
                        }
                    }

                    _RZ_T1L = _extendProperty.RZ_T1H;
                    _RZ_T0L = _extendProperty.RZ_T0L;
                    _RZ_T = _extendProperty.RZ_T;
                    // 更新界面
                    UpdateNormalUI();
                    UpdateAdvancedUI();
                }
            }
            finally
            {
                _isSyncingFromRegister = oldSyncState;
            }
            return true;
        }

        private bool GetExtendValue(string key, string value)
        {
            try
            {
                switch (key)
                {
                    case "ChipCode":
                        ChipType.ChipCode = (int)Decimal.Parse(value);
                        break;
                    case "Color":
                        _scanBoardProperty.StandardLedModuleProp.SerialColorNum = (byte)Decimal.Parse(value);
                        break;
                    case "Dot":
                        _scanBoardProperty.StandardLedModuleProp.SerialDotsNumPerColor = (byte)Decimal.Parse(value);
                        break;
                    case "comboxBaudRateRZ_T":
                        _extendProperty.RZ_T = (byte)Decimal.Parse(value);
                        break;
                    case "numericUpDownBaudRate":
                        _scanBoardProperty.DclkUnitCycle = (byte)Decimal.Parse(value);
                        break;
                    case "isOpenBaudRate":
                        _extendProperty.Open_BTL = Convert.ToBoolean(value);
                        break;
                    case "T1H":
                        _extendProperty.RZ_T1H = (ushort)Decimal.Parse(value);
                        break;
                    case "T1L":
                        _scanBoardProperty.DclkUnitCycle = (byte)((ushort)Decimal.Parse(value) + _extendProperty.RZ_T);
                        break;
                    case "T0H":
                        _extendProperty.RZ_T = (ushort)Decimal.Parse(value);
                        break;
                    case "T0L":
                        _extendProperty.RZ_T0L = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_TAll1":
                        SetNumericUpDownControlValue(numericUpDown_TAll1, Decimal.Parse(value));
                        _extendProperty.Tall1 = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_TAll2":
                        SetNumericUpDownControlValue(numericUpDown_TAll2, Decimal.Parse(value));
                        _extendProperty.Tall2 = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_groupLen":
                        SetNumericUpDownControlValue(numericUpDown_groupLen, Decimal.Parse(value));
                        _extendProperty.GroupLength = (ushort)Decimal.Parse(value);
                        break;
                    case "DataSeqTextBox_one":
                        this.TextBox_one.Text = value;
                        _extendProperty.One = (ushort)Convert.ToInt32(this.TextBox_one.Text, 16);
                        break;
                    case "DataSeqTextBox_two":
                        this.TextBox_two.Text = value;
                        _extendProperty.Two = (ushort)Convert.ToInt32(this.TextBox_two.Text, 16);
                        break;
                    case "DataSeqTextBox_three":
                        this.TextBox_three.Text = value;
                        _extendProperty.Three = (ushort)Convert.ToInt32(this.TextBox_three.Text, 16);
                        break;
                    case "DataSeqTextBox_four":
                        this.TextBox_four.Text = value;
                        _extendProperty.Four = (ushort)Convert.ToInt32(this.TextBox_four.Text, 16);
                        break;
                    case "DataSeqTextBox_five":
                        this.TextBox_five.Text = value;
                        _extendProperty.Five = (ushort)Convert.ToInt32(this.TextBox_five.Text, 16);
                        break;
                    case "DataSeqTextBox_six":
                        this.TextBox_six.Text = value;
                        _extendProperty.Six = (ushort)Convert.ToInt32(this.TextBox_six.Text, 16);
                        break;
                    case "DataSeqTextBox_seven":
                        this.TextBox_seven.Text = value;
                        _extendProperty.Seven = (ushort)Convert.ToInt32(this.TextBox_seven.Text, 16);
                        break;
                    case "DataSeqTextBox_eight":
                        this.TextBox_eight.Text = value;
                        _extendProperty.Eight = (ushort)Convert.ToInt32(this.TextBox_eight.Text, 16);
                        break;
                    case "isOpenCurrentConfig":
                        checkBox_IsOpenGainConfig.Checked = (int.Parse(value) == 1) ? true : false;
                        _extendProperty.OpenGainConfig = (int.Parse(value) == 1) ? true : false;
                        break;
                    case "numericUpDown_RedGainReg":
                        SetNumericUpDownControlValue(numericUpDown_RedGainReg, Decimal.Parse(value));
                        _extendProperty.RedGainReg = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_GreenGainReg":
                        SetNumericUpDownControlValue(numericUpDown_GreenGainReg, Decimal.Parse(value));
                        _extendProperty.GreenGainReg = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_BlueGainReg":
                        SetNumericUpDownControlValue(numericUpDown_BlueGainReg, Decimal.Parse(value));
                        _extendProperty.BlueGainReg = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_REndBit":
                        SetNumericUpDownControlValue(numericUpDown_REndBit, Decimal.Parse(value));
                        _extendProperty.REndBit = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_GEndBit":
                        SetNumericUpDownControlValue(numericUpDown_GEndBit, Decimal.Parse(value));
                        _extendProperty.GEndBit = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_BEndBit":
                        SetNumericUpDownControlValue(numericUpDown_BEndBit, Decimal.Parse(value));
                        _extendProperty.BEndBit = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_RStartBit":
                        SetNumericUpDownControlValue(numericUpDown_RStartBit, Decimal.Parse(value));
                        _extendProperty.RStartBit = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_GStartBit":
                        SetNumericUpDownControlValue(numericUpDown_GStartBit, Decimal.Parse(value));
                        _extendProperty.GStartBit = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_BStartBit":
                        SetNumericUpDownControlValue(numericUpDown_BStartBit, Decimal.Parse(value));
                        _extendProperty.BStartBit = (ushort)Decimal.Parse(value);
                        break;
                    case "checkBox_SignalOutputEnable":
                        checkBox_SignalOutputEnable.Checked = (int.Parse(value) == 1) ? true : false;
                        _extendProperty.SignalOutputEnable = (int.Parse(value) == 1) ? true : false;
                        break;
                    case "comboBox_SignalOutputDirection":
                        int soDirVal = int.Parse(value);
                        if (comboBox_SignalOutputDirection.Items.Count > 0)
                        {
                            comboBox_SignalOutputDirection.SelectedIndex = (soDirVal == 1) ? 1 : 0;
                        }
                        _extendProperty.SignalOutputDirection = (ushort)(soDirVal == 1 ? 1 : 0);
                        break;
                    case "numericUpDown_SignalOutputEnableBit":
                        UpdateSignalOutputBitRange();
                        SetNumericUpDownControlValue(numericUpDown_SignalOutputEnableBit, Decimal.Parse(value));
                        _extendProperty.SignalOutputEnableBit = (ushort)Decimal.Parse(value);
                        break;
                    case "numericUpDown_SignalOutputDirectionBit":
                        UpdateSignalOutputBitRange();
                        SetNumericUpDownControlValue(numericUpDown_SignalOutputDirectionBit, Decimal.Parse(value));
                        _extendProperty.SignalOutputDirectionBit = (ushort)Decimal.Parse(value);
                        break;
                    default:
                        HandleDefaultCase(key, value);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.SystemLogCtrl.Error("UC_TA8028GExtend >> GetExtendValue >> " + ex.ToString());
                return false;
            }

            return true;
        }


        private void HandleDefaultCase(string key, string value)
        {
            if (!key.StartsWith("dataGridView_RegistorList_"))
                return;

            var keySplit = key.Split('_');
            if (keySplit.Length < 4)
                return;

            // 解析行列坐标
            if (!int.TryParse(keySplit[2], out int rowIndex))
                return;

            if (rowIndex >= 6)
                return;

            string propertyName = keySplit[3];

            //调用dealDataGridViewRegistor
            dealDataGridViewRegistor(key, value,rowIndex, propertyName);
           
        }

        public void dealDataGridViewRegistor(string key,string value,int rowIndex, string propertyName)
        {              
        
            if (rowIndex >= 0 && rowIndex < 6)
            {
                int cellValue_high = 0;
                int cellValue_low = 0;
                var regList = this._extendProperty.RegisterArray[rowIndex];
                // 处理HighByte列
                if (propertyName == "HighByte" && !string.IsNullOrEmpty(value))
                {
                    dataGridView_RegistorList.Rows[rowIndex].Cells[1].Value = value;

                    cellValue_high = Convert.ToInt32(value, 16);
                    this._extendProperty.RegisterArray[rowIndex] = (ushort)(((cellValue_high & 0xFF) << 8) | (regList & 0xFF));
                }
                // 处理LowByte列
                else if (propertyName == "LowByte" && !string.IsNullOrEmpty(value))
                {
                    dataGridView_RegistorList.Rows[rowIndex].Cells[2].Value = value;
                    cellValue_low = Convert.ToInt32(value, 16);
                    this._extendProperty.RegisterArray[rowIndex] = (ushort)((regList & 0xFF00) | (cellValue_low & 0xFF));
                }
            }         
        }
        private void crystalButton_import_Click(object sender, EventArgs e)
        {
            //导入芯片配置文件
            string baseDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME);

            if (!System.IO.Directory.Exists(baseDir))
            {
                System.IO.Directory.CreateDirectory(baseDir);
            }

            using (OpenFileDialog openFileDialog = new OpenFileDialog() { Filter = "TXT File (*.txt)|*.txt|All File (*.*)|*.*", InitialDirectory = baseDir })
            {

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string strMsgBoxContent;
                    if (!LoadConfigFromFile(openFileDialog.FileName))
                    {
                        strMsgBoxContent = CustomTransform.GetLanguageStringDefault("ImportFail", this.LanguageTable, "导入失败！");
                        CustomMessageBox.ShowCustomMessageBox(ParentForm, strMsgBoxContent, "", System.Windows.Forms.MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);
                    }
                    else
                    {
                        strMsgBoxContent = CustomTransform.GetLanguageStringDefault("ImportSuccess", this.LanguageTable, "导入成功！");
                        CustomMessageBox.ShowCustomMessageBox(ParentForm, strMsgBoxContent, "", System.Windows.Forms.MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Success);
                    }

                }
            }

        }

        private void crystalButton_export_Click(object sender, EventArgs e)
        {
            //导出芯片配置文件
            string baseDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME);

            if (!System.IO.Directory.Exists(baseDir))
            {
                System.IO.Directory.CreateDirectory(baseDir);
            }

            string fileName = string.Format("{0}_{1:yyyyMMdd}.txt", this.ChipType.ToString(), DateTime.Now);
            using (SaveFileDialog saveFileDialog = new SaveFileDialog() { Filter = "TXT File (*.txt)|*.txt|All File (*.*)|*.*", FileName = fileName, InitialDirectory = baseDir })
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    SaveConfigToFile(saveFileDialog.FileName);

                    string strMsgBoxContent = CustomTransform.GetLanguageStringDefault("ExportSuccess", this.LanguageTable, "导出成功！");
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, strMsgBoxContent, "", System.Windows.Forms.MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Success);
                }
            }

        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Nova.Drawing.FontAdjuster fontAdjuster1 = new Nova.Drawing.FontAdjuster();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_TA8028GExtend));
            this.crystalButton_SendData = new Nova.Control.CrystalButton();
            this.panel_Expert = new System.Windows.Forms.Panel();
            this.dataGridView_RegistorList = new System.Windows.Forms.DataGridView();
            this.numericUpDown_TAll1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_TAll2 = new System.Windows.Forms.NumericUpDown();
            this.label_TAll1 = new System.Windows.Forms.Label();
            this.panel_Normal = new System.Windows.Forms.Panel();
            this.label_bit = new System.Windows.Forms.Label();
            this.checkBox_IsOpenGainConfig = new System.Windows.Forms.CheckBox();
            this.groupBox_GainConfig = new System.Windows.Forms.GroupBox();
            this.label_SignalOutputDirection = new System.Windows.Forms.Label();
            this.checkBox_SignalOutputEnable = new System.Windows.Forms.CheckBox();
            this.label_SignalOutputEnableBit = new System.Windows.Forms.Label();
            this.numericUpDown_SignalOutputEnableBit = new System.Windows.Forms.NumericUpDown();
            this.comboBox_SignalOutputDirection = new System.Windows.Forms.ComboBox();
            this.label_SignalOutputDirectionBit = new System.Windows.Forms.Label();
            this.numericUpDown_SignalOutputDirectionBit = new System.Windows.Forms.NumericUpDown();
            this.uC_ChipCurrentGain1 = new SyveTra.GigabitSystem.UI.NewChip.UC_ChipCurrentGain();
            this.numericUpDown_BEndBit = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GEndBit = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_REndBit = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_BStartBit = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GStartBit = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_RStartBit = new System.Windows.Forms.NumericUpDown();
            this.label_EndBit = new System.Windows.Forms.Label();
            this.label_StartBit = new System.Windows.Forms.Label();
            this.label_GainReg = new System.Windows.Forms.Label();
            this.numericUpDown_BlueGainReg = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GreenGainReg = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_RedGainReg = new System.Windows.Forms.NumericUpDown();
            this.label_BlueGainReg = new System.Windows.Forms.Label();
            this.label_GreenGainReg = new System.Windows.Forms.Label();
            this.label_RedGainReg = new System.Windows.Forms.Label();
            this.pictureBox_TipOrder = new System.Windows.Forms.PictureBox();
            this.label_RedGain = new System.Windows.Forms.Label();
            this.label_Gain_16Bit = new System.Windows.Forms.Label();
            this.TextBox_eight = new System.Windows.Forms.TextBox();
            this.TextBox_seven = new System.Windows.Forms.TextBox();
            this.TextBox_six = new System.Windows.Forms.TextBox();
            this.TextBox_five = new System.Windows.Forms.TextBox();
            this.label_HEXS = new System.Windows.Forms.Label();
            this.label_NumberOrder = new System.Windows.Forms.Label();
            this.TextBox_four = new System.Windows.Forms.TextBox();
            this.TextBox_three = new System.Windows.Forms.TextBox();
            this.TextBox_two = new System.Windows.Forms.TextBox();
            this.TextBox_one = new System.Windows.Forms.TextBox();
            this.label_TAll0 = new System.Windows.Forms.Label();
            this.label_GroupLen = new System.Windows.Forms.Label();
            this.numericUpDown_groupLen = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_SaveScanProToFile = new Nova.Control.CrystalButton();
            this.crystalButton_LoadScanProFromFile = new Nova.Control.CrystalButton();
            this.toolTip_TipOrder = new System.Windows.Forms.ToolTip(this.components);
            this.panel_Expert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RegistorList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll2)).BeginInit();
            this.panel_Normal.SuspendLayout();
            this.groupBox_GainConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BEndBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GEndBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_REndBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BStartBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GStartBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RStartBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlueGainReg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GreenGainReg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RedGainReg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SignalOutputEnableBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SignalOutputDirectionBit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TipOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_groupLen)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalButton_SendData
            // 
            this.crystalButton_SendData.AutoEllipsis = true;
            this.crystalButton_SendData.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SendData.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SendData.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SendData.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SendData.ButtonCornorRadius = 5;
            this.crystalButton_SendData.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SendData.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SendData.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SendData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SendData.IsButtonFoucs = false;
            this.crystalButton_SendData.Location = new System.Drawing.Point(548, 663);
            this.crystalButton_SendData.Name = "crystalButton_SendData";
            this.crystalButton_SendData.Size = new System.Drawing.Size(107, 28);
            this.crystalButton_SendData.TabIndex = 201;
            this.crystalButton_SendData.Text = "发送";
            this.crystalButton_SendData.Transparency = 50;
            this.crystalButton_SendData.UseVisualStyleBackColor = false;
            this.crystalButton_SendData.Click += new System.EventHandler(this.crystalButton_SendData_Click);
            // 
            // panel_Expert
            // 
            this.panel_Expert.Controls.Add(this.dataGridView_RegistorList);
            this.panel_Expert.Location = new System.Drawing.Point(22, 8);
            this.panel_Expert.Name = "panel_Expert";
            this.panel_Expert.Size = new System.Drawing.Size(649, 219);
            this.panel_Expert.TabIndex = 289;
            // 
            // dataGridView_RegistorList
            // 
            this.dataGridView_RegistorList.AllowUserToAddRows = false;
            this.dataGridView_RegistorList.AllowUserToDeleteRows = false;
            this.dataGridView_RegistorList.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridView_RegistorList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_RegistorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_RegistorList.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dataGridView_RegistorList.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_RegistorList.Name = "dataGridView_RegistorList";
            this.dataGridView_RegistorList.RowHeadersWidth = 62;
            this.dataGridView_RegistorList.RowTemplate.Height = 23;
            this.dataGridView_RegistorList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView_RegistorList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView_RegistorList.Size = new System.Drawing.Size(649, 219);
            this.dataGridView_RegistorList.TabIndex = 4;
            this.dataGridView_RegistorList.TabStop = false;
            this.dataGridView_RegistorList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_RegistorList_CellEndEdit);
            // 
            // numericUpDown_TAll1
            // 
            this.numericUpDown_TAll1.Location = new System.Drawing.Point(90, 90);
            this.numericUpDown_TAll1.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_TAll1.Name = "numericUpDown_TAll1";
            this.numericUpDown_TAll1.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_TAll1.TabIndex = 412;
            this.numericUpDown_TAll1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_TAll1.ValueChanged += new System.EventHandler(this.numericUpDown_Gain_bit_ValueChanged);
            // 
            // numericUpDown_TAll2
            // 
            this.numericUpDown_TAll2.Location = new System.Drawing.Point(393, 93);
            this.numericUpDown_TAll2.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_TAll2.Name = "numericUpDown_TAll2";
            this.numericUpDown_TAll2.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_TAll2.TabIndex = 413;
            this.numericUpDown_TAll2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_TAll2.ValueChanged += new System.EventHandler(this.numericUpDown_RedGain_ValueChanged);
            // 
            // label_TAll1
            // 
            this.label_TAll1.AutoEllipsis = true;
            this.label_TAll1.Location = new System.Drawing.Point(16, 90);
            this.label_TAll1.Name = "label_TAll1";
            this.label_TAll1.Size = new System.Drawing.Size(56, 23);
            this.label_TAll1.TabIndex = 415;
            this.label_TAll1.Text = "TAll1：";
            this.label_TAll1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel_Normal
            // 
            this.panel_Normal.AutoScroll = true;
            this.panel_Normal.Controls.Add(this.label_bit);
            this.panel_Normal.Controls.Add(this.checkBox_IsOpenGainConfig);
            this.panel_Normal.Controls.Add(this.groupBox_GainConfig);
            this.panel_Normal.Controls.Add(this.label_SignalOutputDirection);
            this.panel_Normal.Controls.Add(this.checkBox_SignalOutputEnable);
            this.panel_Normal.Controls.Add(this.label_SignalOutputEnableBit);
            this.panel_Normal.Controls.Add(this.numericUpDown_SignalOutputEnableBit);
            this.panel_Normal.Controls.Add(this.comboBox_SignalOutputDirection);
            this.panel_Normal.Controls.Add(this.label_SignalOutputDirectionBit);
            this.panel_Normal.Controls.Add(this.numericUpDown_SignalOutputDirectionBit);
            this.panel_Normal.Controls.Add(this.pictureBox_TipOrder);
            this.panel_Normal.Controls.Add(this.label_RedGain);
            this.panel_Normal.Controls.Add(this.label_Gain_16Bit);
            this.panel_Normal.Controls.Add(this.TextBox_eight);
            this.panel_Normal.Controls.Add(this.TextBox_seven);
            this.panel_Normal.Controls.Add(this.TextBox_six);
            this.panel_Normal.Controls.Add(this.TextBox_five);
            this.panel_Normal.Controls.Add(this.label_HEXS);
            this.panel_Normal.Controls.Add(this.label_NumberOrder);
            this.panel_Normal.Controls.Add(this.TextBox_four);
            this.panel_Normal.Controls.Add(this.TextBox_three);
            this.panel_Normal.Controls.Add(this.TextBox_two);
            this.panel_Normal.Controls.Add(this.TextBox_one);
            this.panel_Normal.Controls.Add(this.label_TAll0);
            this.panel_Normal.Controls.Add(this.label_GroupLen);
            this.panel_Normal.Controls.Add(this.numericUpDown_groupLen);
            this.panel_Normal.Controls.Add(this.label_TAll1);
            this.panel_Normal.Controls.Add(this.numericUpDown_TAll2);
            this.panel_Normal.Controls.Add(this.numericUpDown_TAll1);
            this.panel_Normal.Location = new System.Drawing.Point(22, 244);
            this.panel_Normal.Name = "panel_Normal";
            this.panel_Normal.Size = new System.Drawing.Size(649, 420);
            this.panel_Normal.TabIndex = 203;
            // 
            // label_bit
            // 
            this.label_bit.AutoEllipsis = true;
            this.label_bit.Location = new System.Drawing.Point(209, 34);
            this.label_bit.Name = "label_bit";
            this.label_bit.Size = new System.Drawing.Size(56, 23);
            this.label_bit.TabIndex = 439;
            this.label_bit.Text = "bit";
            this.label_bit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_IsOpenGainConfig
            // 
            this.checkBox_IsOpenGainConfig.AutoEllipsis = true;
            this.checkBox_IsOpenGainConfig.Location = new System.Drawing.Point(16, 173);
            this.checkBox_IsOpenGainConfig.Name = "checkBox_IsOpenGainConfig";
            this.checkBox_IsOpenGainConfig.Size = new System.Drawing.Size(149, 21);
            this.checkBox_IsOpenGainConfig.TabIndex = 438;
            this.checkBox_IsOpenGainConfig.Text = "是否开启电流增益配置";
            this.checkBox_IsOpenGainConfig.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox_IsOpenGainConfig.UseVisualStyleBackColor = true;
            this.checkBox_IsOpenGainConfig.CheckedChanged += new System.EventHandler(this.checkBox_IsOpenGainConfig_CheckedChanged);
            // 
            // groupBox_GainConfig
            // 
            this.groupBox_GainConfig.Controls.Add(this.uC_ChipCurrentGain1);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_BEndBit);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_GEndBit);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_REndBit);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_BStartBit);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_GStartBit);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_RStartBit);
            this.groupBox_GainConfig.Controls.Add(this.label_EndBit);
            this.groupBox_GainConfig.Controls.Add(this.label_StartBit);
            this.groupBox_GainConfig.Controls.Add(this.label_GainReg);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_BlueGainReg);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_GreenGainReg);
            this.groupBox_GainConfig.Controls.Add(this.numericUpDown_RedGainReg);
            this.groupBox_GainConfig.Controls.Add(this.label_BlueGainReg);
            this.groupBox_GainConfig.Controls.Add(this.label_GreenGainReg);
            this.groupBox_GainConfig.Controls.Add(this.label_RedGainReg);
            this.groupBox_GainConfig.Location = new System.Drawing.Point(19, 212);
            this.groupBox_GainConfig.Name = "groupBox_GainConfig";
            this.groupBox_GainConfig.Size = new System.Drawing.Size(614, 157);
            this.groupBox_GainConfig.TabIndex = 437;
            this.groupBox_GainConfig.TabStop = false;
            this.groupBox_GainConfig.Text = "电流增益配置";
            // 
            // label_SignalOutputDirection
            // 
            this.label_SignalOutputDirection.AutoEllipsis = true;
            this.label_SignalOutputDirection.Location = new System.Drawing.Point(16, 375);
            this.label_SignalOutputDirection.Name = "label_SignalOutputDirection";
            this.label_SignalOutputDirection.Size = new System.Drawing.Size(110, 23);
            this.label_SignalOutputDirection.TabIndex = 440;
            this.label_SignalOutputDirection.Text = "信号输出方向：";
            this.label_SignalOutputDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_SignalOutputEnable
            // 
            this.checkBox_SignalOutputEnable.AutoSize = true;
            this.checkBox_SignalOutputEnable.Checked = true;
            this.checkBox_SignalOutputEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_SignalOutputEnable.Location = new System.Drawing.Point(132, 378);
            this.checkBox_SignalOutputEnable.Name = "checkBox_SignalOutputEnable";
            this.checkBox_SignalOutputEnable.Size = new System.Drawing.Size(15, 14);
            this.checkBox_SignalOutputEnable.TabIndex = 441;
            this.checkBox_SignalOutputEnable.UseVisualStyleBackColor = true;
            this.checkBox_SignalOutputEnable.CheckedChanged += new System.EventHandler(this.checkBox_SignalOutputEnable_CheckedChanged);
            // 
            // label_SignalOutputEnableBit
            // 
            this.label_SignalOutputEnableBit.AutoEllipsis = true;
            this.label_SignalOutputEnableBit.Location = new System.Drawing.Point(155, 375);
            this.label_SignalOutputEnableBit.Name = "label_SignalOutputEnableBit";
            this.label_SignalOutputEnableBit.Size = new System.Drawing.Size(40, 23);
            this.label_SignalOutputEnableBit.TabIndex = 443;
            this.label_SignalOutputEnableBit.Text = "bit位";
            this.label_SignalOutputEnableBit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_SignalOutputEnableBit
            // 
            this.numericUpDown_SignalOutputEnableBit.Location = new System.Drawing.Point(198, 375);
            this.numericUpDown_SignalOutputEnableBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_SignalOutputEnableBit.Name = "numericUpDown_SignalOutputEnableBit";
            this.numericUpDown_SignalOutputEnableBit.Size = new System.Drawing.Size(50, 21);
            this.numericUpDown_SignalOutputEnableBit.TabIndex = 444;
            this.numericUpDown_SignalOutputEnableBit.Value = new decimal(new int[] { 6, 0, 0, 0 });
            this.numericUpDown_SignalOutputEnableBit.ValueChanged += new System.EventHandler(this.numericUpDown_SignalOutputEnableBit_ValueChanged);
            // 
            // comboBox_SignalOutputDirection
            // 
            this.comboBox_SignalOutputDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SignalOutputDirection.FormattingEnabled = true;
            this.comboBox_SignalOutputDirection.Items.AddRange(new object[] {
            "L",
            "R"});
            this.comboBox_SignalOutputDirection.Location = new System.Drawing.Point(260, 374);
            this.comboBox_SignalOutputDirection.Name = "comboBox_SignalOutputDirection";
            this.comboBox_SignalOutputDirection.Size = new System.Drawing.Size(60, 20);
            this.comboBox_SignalOutputDirection.TabIndex = 442;
            this.comboBox_SignalOutputDirection.SelectedIndexChanged += new System.EventHandler(this.comboBox_SignalOutputDirection_SelectedIndexChanged);
            // 
            // label_SignalOutputDirectionBit
            // 
            this.label_SignalOutputDirectionBit.AutoEllipsis = true;
            this.label_SignalOutputDirectionBit.Location = new System.Drawing.Point(328, 375);
            this.label_SignalOutputDirectionBit.Name = "label_SignalOutputDirectionBit";
            this.label_SignalOutputDirectionBit.Size = new System.Drawing.Size(40, 23);
            this.label_SignalOutputDirectionBit.TabIndex = 445;
            this.label_SignalOutputDirectionBit.Text = "bit位";
            this.label_SignalOutputDirectionBit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_SignalOutputDirectionBit
            // 
            this.numericUpDown_SignalOutputDirectionBit.Location = new System.Drawing.Point(371, 375);
            this.numericUpDown_SignalOutputDirectionBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_SignalOutputDirectionBit.Name = "numericUpDown_SignalOutputDirectionBit";
            this.numericUpDown_SignalOutputDirectionBit.Size = new System.Drawing.Size(50, 21);
            this.numericUpDown_SignalOutputDirectionBit.TabIndex = 446;
            this.numericUpDown_SignalOutputDirectionBit.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDown_SignalOutputDirectionBit.ValueChanged += new System.EventHandler(this.numericUpDown_SignalOutputDirectionBit_ValueChanged);
            // 
            // uC_ChipCurrentGain1
            // 
            this.uC_ChipCurrentGain1.FontAdjuster = fontAdjuster1;
            this.uC_ChipCurrentGain1.LanguageFileName = "";
            this.uC_ChipCurrentGain1.LanguageTable = null;
            this.uC_ChipCurrentGain1.Location = new System.Drawing.Point(6, 146);
            this.uC_ChipCurrentGain1.Name = "uC_ChipCurrentGain1";
            this.uC_ChipCurrentGain1.ProxyLangName = "";
            this.uC_ChipCurrentGain1.Size = new System.Drawing.Size(603, 149);
            this.uC_ChipCurrentGain1.TabIndex = 431;
            this.uC_ChipCurrentGain1.Visible = false;
            // 
            // numericUpDown_BEndBit
            // 
            this.numericUpDown_BEndBit.Location = new System.Drawing.Point(91, 123);
            this.numericUpDown_BEndBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_BEndBit.Name = "numericUpDown_BEndBit";
            this.numericUpDown_BEndBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_BEndBit.TabIndex = 430;
            this.numericUpDown_BEndBit.Value = new decimal(new int[] { 36, 0, 0, 0 });
            this.numericUpDown_BEndBit.ValueChanged += new System.EventHandler(this.numericUpDown_BEndBit_ValueChanged);
            // 
            // numericUpDown_GEndBit
            // 
            this.numericUpDown_GEndBit.Location = new System.Drawing.Point(91, 89);
            this.numericUpDown_GEndBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_GEndBit.Name = "numericUpDown_GEndBit";
            this.numericUpDown_GEndBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_GEndBit.TabIndex = 429;
            this.numericUpDown_GEndBit.Value = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUpDown_GEndBit.ValueChanged += new System.EventHandler(this.numericUpDown_GEndBit_ValueChanged);
            // 
            // numericUpDown_REndBit
            // 
            this.numericUpDown_REndBit.Location = new System.Drawing.Point(91, 55);
            this.numericUpDown_REndBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_REndBit.Name = "numericUpDown_REndBit";
            this.numericUpDown_REndBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_REndBit.TabIndex = 428;
            this.numericUpDown_REndBit.Value = new decimal(new int[] { 4, 0, 0, 0 });
            this.numericUpDown_REndBit.ValueChanged += new System.EventHandler(this.numericUpDown_REndBit_ValueChanged);
            // 
            // numericUpDown_BStartBit
            // 
            this.numericUpDown_BStartBit.Location = new System.Drawing.Point(208, 123);
            this.numericUpDown_BStartBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_BStartBit.Name = "numericUpDown_BStartBit";
            this.numericUpDown_BStartBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_BStartBit.TabIndex = 427;
            this.numericUpDown_BStartBit.Value = new decimal(new int[] { 32, 0, 0, 0 });
            this.numericUpDown_BStartBit.ValueChanged += new System.EventHandler(this.numericUpDown_BStartBit_ValueChanged);
            // 
            // numericUpDown_GStartBit
            // 
            this.numericUpDown_GStartBit.Location = new System.Drawing.Point(208, 89);
            this.numericUpDown_GStartBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_GStartBit.Name = "numericUpDown_GStartBit";
            this.numericUpDown_GStartBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_GStartBit.TabIndex = 426;
            this.numericUpDown_GStartBit.Value = new decimal(new int[] { 16, 0, 0, 0 });
            this.numericUpDown_GStartBit.ValueChanged += new System.EventHandler(this.numericUpDown_GStartBit_ValueChanged);
            // 
            // numericUpDown_RStartBit
            // 
            this.numericUpDown_RStartBit.Location = new System.Drawing.Point(208, 55);
            this.numericUpDown_RStartBit.Maximum = new decimal(new int[] { 95, 0, 0, 0 });
            this.numericUpDown_RStartBit.Name = "numericUpDown_RStartBit";
            this.numericUpDown_RStartBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_RStartBit.TabIndex = 425;
            this.numericUpDown_RStartBit.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_RStartBit.ValueChanged += new System.EventHandler(this.numericUpDown_RStartBit_ValueChanged);
            // 
            // label_EndBit
            // 
            this.label_EndBit.AutoEllipsis = true;
            this.label_EndBit.Location = new System.Drawing.Point(91, 22);
            this.label_EndBit.Name = "label_EndBit";
            this.label_EndBit.Size = new System.Drawing.Size(66, 23);
            this.label_EndBit.TabIndex = 424;
            this.label_EndBit.Text = "结束Bit位";
            this.label_EndBit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_StartBit
            // 
            this.label_StartBit.AutoEllipsis = true;
            this.label_StartBit.Location = new System.Drawing.Point(208, 22);
            this.label_StartBit.Name = "label_StartBit";
            this.label_StartBit.Size = new System.Drawing.Size(69, 23);
            this.label_StartBit.TabIndex = 423;
            this.label_StartBit.Text = "起始Bit位";
            this.label_StartBit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GainReg
            // 
            this.label_GainReg.AutoEllipsis = true;
            this.label_GainReg.Location = new System.Drawing.Point(317, 22);
            this.label_GainReg.Name = "label_GainReg";
            this.label_GainReg.Size = new System.Drawing.Size(101, 23);
            this.label_GainReg.TabIndex = 422;
            this.label_GainReg.Text = "电流增益寄存器";
            this.label_GainReg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_BlueGainReg
            // 
            this.numericUpDown_BlueGainReg.Location = new System.Drawing.Point(317, 123);
            this.numericUpDown_BlueGainReg.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_BlueGainReg.Name = "numericUpDown_BlueGainReg";
            this.numericUpDown_BlueGainReg.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_BlueGainReg.TabIndex = 421;
            this.numericUpDown_BlueGainReg.Value = new decimal(new int[] { 18, 0, 0, 0 });
            this.numericUpDown_BlueGainReg.ValueChanged += new System.EventHandler(this.numericUpDown_BlueGainReg_ValueChanged);
            // 
            // numericUpDown_GreenGainReg
            // 
            this.numericUpDown_GreenGainReg.Location = new System.Drawing.Point(317, 89);
            this.numericUpDown_GreenGainReg.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_GreenGainReg.Name = "numericUpDown_GreenGainReg";
            this.numericUpDown_GreenGainReg.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_GreenGainReg.TabIndex = 420;
            this.numericUpDown_GreenGainReg.Value = new decimal(new int[] { 18, 0, 0, 0 });
            this.numericUpDown_GreenGainReg.ValueChanged += new System.EventHandler(this.numericUpDown_GreenGainReg_ValueChanged);
            // 
            // numericUpDown_RedGainReg
            // 
            this.numericUpDown_RedGainReg.Location = new System.Drawing.Point(317, 55);
            this.numericUpDown_RedGainReg.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_RedGainReg.Name = "numericUpDown_RedGainReg";
            this.numericUpDown_RedGainReg.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_RedGainReg.TabIndex = 419;
            this.numericUpDown_RedGainReg.Value = new decimal(new int[] { 18, 0, 0, 0 });
            this.numericUpDown_RedGainReg.ValueChanged += new System.EventHandler(this.numericUpDown_RedGainReg_ValueChanged);
            // 
            // label_BlueGainReg
            // 
            this.label_BlueGainReg.AutoEllipsis = true;
            this.label_BlueGainReg.BackColor = System.Drawing.Color.Blue;
            this.label_BlueGainReg.Location = new System.Drawing.Point(23, 120);
            this.label_BlueGainReg.Name = "label_BlueGainReg";
            this.label_BlueGainReg.Size = new System.Drawing.Size(27, 23);
            this.label_BlueGainReg.TabIndex = 418;
            this.label_BlueGainReg.Text = "B";
            this.label_BlueGainReg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_GreenGainReg
            // 
            this.label_GreenGainReg.AutoEllipsis = true;
            this.label_GreenGainReg.BackColor = System.Drawing.Color.Green;
            this.label_GreenGainReg.Location = new System.Drawing.Point(23, 86);
            this.label_GreenGainReg.Name = "label_GreenGainReg";
            this.label_GreenGainReg.Size = new System.Drawing.Size(27, 23);
            this.label_GreenGainReg.TabIndex = 417;
            this.label_GreenGainReg.Text = "G";
            this.label_GreenGainReg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_RedGainReg
            // 
            this.label_RedGainReg.AutoEllipsis = true;
            this.label_RedGainReg.BackColor = System.Drawing.Color.Red;
            this.label_RedGainReg.Location = new System.Drawing.Point(23, 54);
            this.label_RedGainReg.Name = "label_RedGainReg";
            this.label_RedGainReg.Size = new System.Drawing.Size(27, 23);
            this.label_RedGainReg.TabIndex = 416;
            this.label_RedGainReg.Text = "R";
            this.label_RedGainReg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox_TipOrder
            // 
            this.pictureBox_TipOrder.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_TipOrder.Image")));
            this.pictureBox_TipOrder.Location = new System.Drawing.Point(623, 130);
            this.pictureBox_TipOrder.Name = "pictureBox_TipOrder";
            this.pictureBox_TipOrder.Size = new System.Drawing.Size(23, 23);
            this.pictureBox_TipOrder.TabIndex = 436;
            this.pictureBox_TipOrder.TabStop = false;
            this.pictureBox_TipOrder.Visible = false;
            // 
            // label_RedGain
            // 
            this.label_RedGain.AutoEllipsis = true;
            this.label_RedGain.Location = new System.Drawing.Point(474, 92);
            this.label_RedGain.Name = "label_RedGain";
            this.label_RedGain.Size = new System.Drawing.Size(172, 21);
            this.label_RedGain.TabIndex = 435;
            this.label_RedGain.Text = "* 8 = xxx";
            this.label_RedGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Gain_16Bit
            // 
            this.label_Gain_16Bit.AutoEllipsis = true;
            this.label_Gain_16Bit.Location = new System.Drawing.Point(171, 91);
            this.label_Gain_16Bit.Name = "label_Gain_16Bit";
            this.label_Gain_16Bit.Size = new System.Drawing.Size(142, 21);
            this.label_Gain_16Bit.TabIndex = 434;
            this.label_Gain_16Bit.Text = "* 8 = xxx";
            this.label_Gain_16Bit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox_eight
            // 
            this.TextBox_eight.Location = new System.Drawing.Point(525, 132);
            this.TextBox_eight.Name = "TextBox_eight";
            this.TextBox_eight.Size = new System.Drawing.Size(56, 21);
            this.TextBox_eight.TabIndex = 432;
            this.TextBox_eight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // TextBox_seven
            // 
            this.TextBox_seven.Location = new System.Drawing.Point(463, 132);
            this.TextBox_seven.Name = "TextBox_seven";
            this.TextBox_seven.Size = new System.Drawing.Size(56, 21);
            this.TextBox_seven.TabIndex = 431;
            this.TextBox_seven.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // TextBox_six
            // 
            this.TextBox_six.Location = new System.Drawing.Point(401, 132);
            this.TextBox_six.Name = "TextBox_six";
            this.TextBox_six.Size = new System.Drawing.Size(56, 21);
            this.TextBox_six.TabIndex = 430;
            this.TextBox_six.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // TextBox_five
            // 
            this.TextBox_five.Location = new System.Drawing.Point(339, 132);
            this.TextBox_five.Name = "TextBox_five";
            this.TextBox_five.Size = new System.Drawing.Size(56, 21);
            this.TextBox_five.TabIndex = 429;
            this.TextBox_five.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // label_HEXS
            // 
            this.label_HEXS.AutoEllipsis = true;
            this.label_HEXS.Location = new System.Drawing.Point(587, 131);
            this.label_HEXS.Name = "label_HEXS";
            this.label_HEXS.Size = new System.Drawing.Size(46, 23);
            this.label_HEXS.TabIndex = 428;
            this.label_HEXS.Text = "(HEX)";
            this.label_HEXS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_NumberOrder
            // 
            this.label_NumberOrder.AutoEllipsis = true;
            this.label_NumberOrder.Location = new System.Drawing.Point(16, 132);
            this.label_NumberOrder.Name = "label_NumberOrder";
            this.label_NumberOrder.Size = new System.Drawing.Size(68, 23);
            this.label_NumberOrder.TabIndex = 427;
            this.label_NumberOrder.Text = "数据顺序：";
            this.label_NumberOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox_four
            // 
            this.TextBox_four.Location = new System.Drawing.Point(277, 132);
            this.TextBox_four.Name = "TextBox_four";
            this.TextBox_four.Size = new System.Drawing.Size(56, 21);
            this.TextBox_four.TabIndex = 422;
            this.TextBox_four.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // TextBox_three
            // 
            this.TextBox_three.Location = new System.Drawing.Point(215, 132);
            this.TextBox_three.Name = "TextBox_three";
            this.TextBox_three.Size = new System.Drawing.Size(56, 21);
            this.TextBox_three.TabIndex = 421;
            this.TextBox_three.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // TextBox_two
            // 
            this.TextBox_two.Location = new System.Drawing.Point(153, 132);
            this.TextBox_two.Name = "TextBox_two";
            this.TextBox_two.Size = new System.Drawing.Size(56, 21);
            this.TextBox_two.TabIndex = 420;
            this.TextBox_two.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // TextBox_one
            // 
            this.TextBox_one.Location = new System.Drawing.Point(90, 132);
            this.TextBox_one.Name = "TextBox_one";
            this.TextBox_one.Size = new System.Drawing.Size(56, 21);
            this.TextBox_one.TabIndex = 419;
            this.TextBox_one.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // label_TAll0
            // 
            this.label_TAll0.AutoEllipsis = true;
            this.label_TAll0.Location = new System.Drawing.Point(319, 90);
            this.label_TAll0.Name = "label_TAll0";
            this.label_TAll0.Size = new System.Drawing.Size(56, 23);
            this.label_TAll0.TabIndex = 418;
            this.label_TAll0.Text = "TAll0：";
            this.label_TAll0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GroupLen
            // 
            this.label_GroupLen.AutoEllipsis = true;
            this.label_GroupLen.Location = new System.Drawing.Point(17, 36);
            this.label_GroupLen.Name = "label_GroupLen";
            this.label_GroupLen.Size = new System.Drawing.Size(87, 20);
            this.label_GroupLen.TabIndex = 417;
            this.label_GroupLen.Text = "寄存器长度:";
            this.label_GroupLen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_groupLen
            // 
            this.numericUpDown_groupLen.Location = new System.Drawing.Point(114, 35);
            this.numericUpDown_groupLen.Maximum = new decimal(new int[] { 96, 0, 0, 0 });
            this.numericUpDown_groupLen.Name = "numericUpDown_groupLen";
            this.numericUpDown_groupLen.Size = new System.Drawing.Size(81, 21);
            this.numericUpDown_groupLen.TabIndex = 416;
            this.numericUpDown_groupLen.Value = new decimal(new int[] { 52, 0, 0, 0 });
            this.numericUpDown_groupLen.ValueChanged += new System.EventHandler(this.numericUpDown_groupLen_ValueChanged);
            // 
            // crystalButton_SaveScanProToFile
            // 
            this.crystalButton_SaveScanProToFile.AutoEllipsis = true;
            this.crystalButton_SaveScanProToFile.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SaveScanProToFile.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SaveScanProToFile.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SaveScanProToFile.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SaveScanProToFile.ButtonCornorRadius = 5;
            this.crystalButton_SaveScanProToFile.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SaveScanProToFile.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SaveScanProToFile.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SaveScanProToFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SaveScanProToFile.IsButtonFoucs = false;
            this.crystalButton_SaveScanProToFile.Location = new System.Drawing.Point(151, 663);
            this.crystalButton_SaveScanProToFile.Name = "crystalButton_SaveScanProToFile";
            this.crystalButton_SaveScanProToFile.Size = new System.Drawing.Size(107, 28);
            this.crystalButton_SaveScanProToFile.TabIndex = 440;
            this.crystalButton_SaveScanProToFile.Text = "导出";
            this.crystalButton_SaveScanProToFile.Transparency = 50;
            this.crystalButton_SaveScanProToFile.UseVisualStyleBackColor = false;
            this.crystalButton_SaveScanProToFile.Click += new System.EventHandler(this.crystalButton_export_Click);
            // 
            // crystalButton_LoadScanProFromFile
            // 
            this.crystalButton_LoadScanProFromFile.AutoEllipsis = true;
            this.crystalButton_LoadScanProFromFile.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_LoadScanProFromFile.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LoadScanProFromFile.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LoadScanProFromFile.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_LoadScanProFromFile.ButtonCornorRadius = 5;
            this.crystalButton_LoadScanProFromFile.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LoadScanProFromFile.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LoadScanProFromFile.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_LoadScanProFromFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_LoadScanProFromFile.IsButtonFoucs = false;
            this.crystalButton_LoadScanProFromFile.Location = new System.Drawing.Point(22, 663);
            this.crystalButton_LoadScanProFromFile.Name = "crystalButton_LoadScanProFromFile";
            this.crystalButton_LoadScanProFromFile.Size = new System.Drawing.Size(107, 28);
            this.crystalButton_LoadScanProFromFile.TabIndex = 290;
            this.crystalButton_LoadScanProFromFile.Text = "导入";
            this.crystalButton_LoadScanProFromFile.Transparency = 50;
            this.crystalButton_LoadScanProFromFile.UseVisualStyleBackColor = false;
            this.crystalButton_LoadScanProFromFile.Click += new System.EventHandler(this.crystalButton_import_Click);
            // 
            // UC_TA8028GExtend
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.crystalButton_SaveScanProToFile);
            this.Controls.Add(this.panel_Expert);
            this.Controls.Add(this.crystalButton_LoadScanProFromFile);
            this.Controls.Add(this.crystalButton_SendData);
            this.Controls.Add(this.panel_Normal);
            this.Name = "UC_TA8028GExtend";
            this.Size = new System.Drawing.Size(708, 722);
            this.Load += new System.EventHandler(this.UC_TA8028GExtend_Load);
            this.panel_Expert.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RegistorList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll2)).EndInit();
            this.panel_Normal.ResumeLayout(false);
            this.panel_Normal.PerformLayout();
            this.groupBox_GainConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BEndBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GEndBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_REndBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BStartBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GStartBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RStartBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlueGainReg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GreenGainReg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RedGainReg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SignalOutputEnableBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SignalOutputDirectionBit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TipOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_groupLen)).EndInit();
            this.ResumeLayout(false);

        }

        private Nova.Control.CrystalButton crystalButton_SendData;
        private System.Windows.Forms.Panel panel_Expert;
        private System.Windows.Forms.DataGridView dataGridView_RegistorList;
        private System.Windows.Forms.NumericUpDown numericUpDown_TAll1;
        private System.Windows.Forms.NumericUpDown numericUpDown_TAll2;
        private System.Windows.Forms.Label label_TAll1;
        private System.Windows.Forms.Panel panel_Normal;
        private System.Windows.Forms.Label label_GroupLen;
        private System.Windows.Forms.NumericUpDown numericUpDown_groupLen;
        private System.Windows.Forms.Label label_TAll0;
        private System.Windows.Forms.TextBox TextBox_four;
        private System.Windows.Forms.TextBox TextBox_three;
        private System.Windows.Forms.TextBox TextBox_two;
        private System.Windows.Forms.TextBox TextBox_one;
        private System.Windows.Forms.Label label_NumberOrder;
        private System.Windows.Forms.Label label_HEXS;
        private System.Windows.Forms.TextBox TextBox_eight;
        private System.Windows.Forms.TextBox TextBox_seven;
        private System.Windows.Forms.TextBox TextBox_six;
        private System.Windows.Forms.TextBox TextBox_five;
        private System.Windows.Forms.Label label_RedGain;
        private System.Windows.Forms.Label label_Gain_16Bit;
        private System.Windows.Forms.PictureBox pictureBox_TipOrder;
        private System.Windows.Forms.ToolTip toolTip_TipOrder;
        private System.Windows.Forms.GroupBox groupBox_GainConfig;
        private System.Windows.Forms.CheckBox checkBox_IsOpenGainConfig;
        private System.Windows.Forms.Label label_SignalOutputDirection;
        private System.Windows.Forms.CheckBox checkBox_SignalOutputEnable;
        private System.Windows.Forms.Label label_SignalOutputEnableBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_SignalOutputEnableBit;
        private System.Windows.Forms.ComboBox comboBox_SignalOutputDirection;
        private System.Windows.Forms.Label label_SignalOutputDirectionBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_SignalOutputDirectionBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlueGainReg;
        private System.Windows.Forms.NumericUpDown numericUpDown_GreenGainReg;
        private System.Windows.Forms.NumericUpDown numericUpDown_RedGainReg;
        private System.Windows.Forms.Label label_BlueGainReg;
        private System.Windows.Forms.Label label_GreenGainReg;
        private System.Windows.Forms.Label label_RedGainReg;
        private System.Windows.Forms.NumericUpDown numericUpDown_BEndBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_GEndBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_REndBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_BStartBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_GStartBit;
        private System.Windows.Forms.NumericUpDown numericUpDown_RStartBit;
        private System.Windows.Forms.Label label_EndBit;
        private System.Windows.Forms.Label label_StartBit;
        private System.Windows.Forms.Label label_GainReg;
        private SyveTra.GigabitSystem.UI.NewChip.UC_ChipCurrentGain uC_ChipCurrentGain1;
        private System.Windows.Forms.Label label_bit;
        private Nova.Control.CrystalButton crystalButton_SaveScanProToFile;
        private Nova.Control.CrystalButton crystalButton_LoadScanProFromFile;

        #endregion

    }
}
