namespace SyveTra.GigabitSystem.UI
{
    partial class UC_MW1882Extend
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_MW1882Extend));
            this.crystalButton_SewndData = new Nova.Control.CrystalButton();
            this.panel_Expert = new System.Windows.Forms.Panel();
            this.dataGridView_RegistorList = new System.Windows.Forms.DataGridView();
            this.checkBox_IsOpenMode = new System.Windows.Forms.CheckBox();
            this.numericUpDown_TAll1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_TAll0 = new System.Windows.Forms.NumericUpDown();
            this.label_TAll1 = new System.Windows.Forms.Label();
            this.panel_Normal = new System.Windows.Forms.Panel();
            this.checkBox_BreakpointTestMode = new System.Windows.Forms.CheckBox();
            this.checkBox_WisdomStandByMode = new System.Windows.Forms.CheckBox();
            this.checkBox_IsOpenGainConfig = new System.Windows.Forms.CheckBox();
            this.groupBox_GainConfig = new System.Windows.Forms.GroupBox();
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
            this.textBox_eight = new System.Windows.Forms.TextBox();
            this.textBox_seven = new System.Windows.Forms.TextBox();
            this.textBox_six = new System.Windows.Forms.TextBox();
            this.textBox_five = new System.Windows.Forms.TextBox();
            this.label_HEXS = new System.Windows.Forms.Label();
            this.label_NumberOrder = new System.Windows.Forms.Label();
            this.textBox_four = new System.Windows.Forms.TextBox();
            this.textBox_thr = new System.Windows.Forms.TextBox();
            this.textBox_tow = new System.Windows.Forms.TextBox();
            this.numTextBox_one = new System.Windows.Forms.TextBox();
            this.label_TAll0 = new System.Windows.Forms.Label();
            this.label_GroupLen = new System.Windows.Forms.Label();
            this.numericUpDown_groupLen = new System.Windows.Forms.NumericUpDown();
            this.toolTip_TipOrder = new System.Windows.Forms.ToolTip(this.components);
            this.panel_Expert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RegistorList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll0)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TipOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_groupLen)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalButton_SewndData
            // 
            this.crystalButton_SewndData.AutoEllipsis = true;
            this.crystalButton_SewndData.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SewndData.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SewndData.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SewndData.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SewndData.ButtonCornorRadius = 5;
            this.crystalButton_SewndData.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SewndData.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SewndData.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SewndData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SewndData.IsButtonFoucs = false;
            this.crystalButton_SewndData.Location = new System.Drawing.Point(547, 707);
            this.crystalButton_SewndData.Name = "crystalButton_SewndData";
            this.crystalButton_SewndData.Size = new System.Drawing.Size(107, 28);
            this.crystalButton_SewndData.TabIndex = 201;
            this.crystalButton_SewndData.Text = "发送";
            this.crystalButton_SewndData.Transparency = 50;
            this.crystalButton_SewndData.UseVisualStyleBackColor = false;
            this.crystalButton_SewndData.Click += new System.EventHandler(this.crystalButton_SewndData_Click);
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
            this.dataGridView_RegistorList.RowTemplate.Height = 23;
            this.dataGridView_RegistorList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView_RegistorList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView_RegistorList.Size = new System.Drawing.Size(649, 219);
            this.dataGridView_RegistorList.TabIndex = 4;
            this.dataGridView_RegistorList.TabStop = false;
            this.dataGridView_RegistorList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_RegistorList_CellEndEdit);
            // 
            // checkBox_IsOpenMode
            // 
            this.checkBox_IsOpenMode.AutoEllipsis = true;
            this.checkBox_IsOpenMode.Enabled = false;
            this.checkBox_IsOpenMode.Location = new System.Drawing.Point(87, 51);
            this.checkBox_IsOpenMode.Name = "checkBox_IsOpenMode";
            this.checkBox_IsOpenMode.Size = new System.Drawing.Size(132, 21);
            this.checkBox_IsOpenMode.TabIndex = 301;
            this.checkBox_IsOpenMode.Text = "是否开启高级模式";
            this.checkBox_IsOpenMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox_IsOpenMode.UseVisualStyleBackColor = true;
            this.checkBox_IsOpenMode.CheckedChanged += new System.EventHandler(this.checkBox_BlankingOpen2_R_CheckedChanged);
            // 
            // numericUpDown_TAll1
            // 
            this.numericUpDown_TAll1.Enabled = false;
            this.numericUpDown_TAll1.Location = new System.Drawing.Point(90, 90);
            this.numericUpDown_TAll1.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_TAll1.Name = "numericUpDown_TAll1";
            this.numericUpDown_TAll1.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_TAll1.TabIndex = 412;
            this.numericUpDown_TAll1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_TAll1.ValueChanged += new System.EventHandler(this.numericUpDown_Gain_bit_ValueChanged);
            // 
            // numericUpDown_TAll0
            // 
            this.numericUpDown_TAll0.Enabled = false;
            this.numericUpDown_TAll0.Location = new System.Drawing.Point(393, 93);
            this.numericUpDown_TAll0.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_TAll0.Name = "numericUpDown_TAll0";
            this.numericUpDown_TAll0.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_TAll0.TabIndex = 413;
            this.numericUpDown_TAll0.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_TAll0.ValueChanged += new System.EventHandler(this.numericUpDown_RedGain_ValueChanged);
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
            this.panel_Normal.Controls.Add(this.checkBox_BreakpointTestMode);
            this.panel_Normal.Controls.Add(this.checkBox_WisdomStandByMode);
            this.panel_Normal.Controls.Add(this.checkBox_IsOpenGainConfig);
            this.panel_Normal.Controls.Add(this.groupBox_GainConfig);
            this.panel_Normal.Controls.Add(this.pictureBox_TipOrder);
            this.panel_Normal.Controls.Add(this.label_RedGain);
            this.panel_Normal.Controls.Add(this.label_Gain_16Bit);
            this.panel_Normal.Controls.Add(this.textBox_eight);
            this.panel_Normal.Controls.Add(this.textBox_seven);
            this.panel_Normal.Controls.Add(this.textBox_six);
            this.panel_Normal.Controls.Add(this.textBox_five);
            this.panel_Normal.Controls.Add(this.label_HEXS);
            this.panel_Normal.Controls.Add(this.label_NumberOrder);
            this.panel_Normal.Controls.Add(this.textBox_four);
            this.panel_Normal.Controls.Add(this.textBox_thr);
            this.panel_Normal.Controls.Add(this.textBox_tow);
            this.panel_Normal.Controls.Add(this.numTextBox_one);
            this.panel_Normal.Controls.Add(this.label_TAll0);
            this.panel_Normal.Controls.Add(this.label_GroupLen);
            this.panel_Normal.Controls.Add(this.numericUpDown_groupLen);
            this.panel_Normal.Controls.Add(this.label_TAll1);
            this.panel_Normal.Controls.Add(this.numericUpDown_TAll0);
            this.panel_Normal.Controls.Add(this.numericUpDown_TAll1);
            this.panel_Normal.Controls.Add(this.checkBox_IsOpenMode);
            this.panel_Normal.Location = new System.Drawing.Point(22, 244);
            this.panel_Normal.Name = "panel_Normal";
            this.panel_Normal.Size = new System.Drawing.Size(649, 442);
            this.panel_Normal.TabIndex = 203;
            // 
            // checkBox_BreakpointTestMode
            // 
            this.checkBox_BreakpointTestMode.AutoEllipsis = true;
            this.checkBox_BreakpointTestMode.Location = new System.Drawing.Point(17, 552);
            this.checkBox_BreakpointTestMode.Name = "checkBox_BreakpointTestMode";
            this.checkBox_BreakpointTestMode.Size = new System.Drawing.Size(132, 21);
            this.checkBox_BreakpointTestMode.TabIndex = 440;
            this.checkBox_BreakpointTestMode.Text = "断点测试模式";
            this.checkBox_BreakpointTestMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox_BreakpointTestMode.UseVisualStyleBackColor = true;
            this.checkBox_BreakpointTestMode.CheckedChanged += new System.EventHandler(this.checkBox_BreakpointTestMode_CheckedChanged);
            // 
            // checkBox_WisdomStandByMode
            // 
            this.checkBox_WisdomStandByMode.AutoEllipsis = true;
            this.checkBox_WisdomStandByMode.Location = new System.Drawing.Point(18, 518);
            this.checkBox_WisdomStandByMode.Name = "checkBox_WisdomStandByMode";
            this.checkBox_WisdomStandByMode.Size = new System.Drawing.Size(132, 21);
            this.checkBox_WisdomStandByMode.TabIndex = 439;
            this.checkBox_WisdomStandByMode.Text = "智慧待机模式";
            this.checkBox_WisdomStandByMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox_WisdomStandByMode.UseVisualStyleBackColor = true;
            this.checkBox_WisdomStandByMode.CheckedChanged += new System.EventHandler(this.checkBox_WisdomStandByMode_CheckedChanged);
            // 
            // checkBox_IsOpenGainConfig
            // 
            this.checkBox_IsOpenGainConfig.AutoEllipsis = true;
            this.checkBox_IsOpenGainConfig.Location = new System.Drawing.Point(87, 170);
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
            this.groupBox_GainConfig.Location = new System.Drawing.Point(18, 197);
            this.groupBox_GainConfig.Name = "groupBox_GainConfig";
            this.groupBox_GainConfig.Size = new System.Drawing.Size(614, 306);
            this.groupBox_GainConfig.TabIndex = 437;
            this.groupBox_GainConfig.TabStop = false;
            this.groupBox_GainConfig.Text = "电流增益配置";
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
            // 
            // numericUpDown_BEndBit
            // 
            this.numericUpDown_BEndBit.Location = new System.Drawing.Point(294, 122);
            this.numericUpDown_BEndBit.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BEndBit.Name = "numericUpDown_BEndBit";
            this.numericUpDown_BEndBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_BEndBit.TabIndex = 430;
            this.numericUpDown_BEndBit.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_BEndBit.ValueChanged += new System.EventHandler(this.numericUpDown_BEndBit_ValueChanged);
            // 
            // numericUpDown_GEndBit
            // 
            this.numericUpDown_GEndBit.Location = new System.Drawing.Point(294, 88);
            this.numericUpDown_GEndBit.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_GEndBit.Name = "numericUpDown_GEndBit";
            this.numericUpDown_GEndBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_GEndBit.TabIndex = 429;
            this.numericUpDown_GEndBit.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_GEndBit.ValueChanged += new System.EventHandler(this.numericUpDown_GEndBit_ValueChanged);
            // 
            // numericUpDown_REndBit
            // 
            this.numericUpDown_REndBit.Location = new System.Drawing.Point(294, 54);
            this.numericUpDown_REndBit.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_REndBit.Name = "numericUpDown_REndBit";
            this.numericUpDown_REndBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_REndBit.TabIndex = 428;
            this.numericUpDown_REndBit.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_REndBit.ValueChanged += new System.EventHandler(this.numericUpDown_REndBit_ValueChanged);
            // 
            // numericUpDown_BStartBit
            // 
            this.numericUpDown_BStartBit.Location = new System.Drawing.Point(436, 122);
            this.numericUpDown_BStartBit.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BStartBit.Name = "numericUpDown_BStartBit";
            this.numericUpDown_BStartBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_BStartBit.TabIndex = 427;
            this.numericUpDown_BStartBit.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_BStartBit.ValueChanged += new System.EventHandler(this.numericUpDown_BStartBit_ValueChanged);
            // 
            // numericUpDown_GStartBit
            // 
            this.numericUpDown_GStartBit.Location = new System.Drawing.Point(436, 88);
            this.numericUpDown_GStartBit.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_GStartBit.Name = "numericUpDown_GStartBit";
            this.numericUpDown_GStartBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_GStartBit.TabIndex = 426;
            this.numericUpDown_GStartBit.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_GStartBit.ValueChanged += new System.EventHandler(this.numericUpDown_GStartBit_ValueChanged);
            // 
            // numericUpDown_RStartBit
            // 
            this.numericUpDown_RStartBit.Location = new System.Drawing.Point(436, 54);
            this.numericUpDown_RStartBit.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_RStartBit.Name = "numericUpDown_RStartBit";
            this.numericUpDown_RStartBit.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_RStartBit.TabIndex = 425;
            this.numericUpDown_RStartBit.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_RStartBit.ValueChanged += new System.EventHandler(this.numericUpDown_RStartBit_ValueChanged);
            // 
            // label_EndBit
            // 
            this.label_EndBit.AutoEllipsis = true;
            this.label_EndBit.Location = new System.Drawing.Point(292, 17);
            this.label_EndBit.Name = "label_EndBit";
            this.label_EndBit.Size = new System.Drawing.Size(101, 23);
            this.label_EndBit.TabIndex = 424;
            this.label_EndBit.Text = "结束Bit位";
            this.label_EndBit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_StartBit
            // 
            this.label_StartBit.AutoEllipsis = true;
            this.label_StartBit.Location = new System.Drawing.Point(433, 17);
            this.label_StartBit.Name = "label_StartBit";
            this.label_StartBit.Size = new System.Drawing.Size(101, 23);
            this.label_StartBit.TabIndex = 423;
            this.label_StartBit.Text = "起始Bit位";
            this.label_StartBit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GainReg
            // 
            this.label_GainReg.AutoEllipsis = true;
            this.label_GainReg.Location = new System.Drawing.Point(117, 17);
            this.label_GainReg.Name = "label_GainReg";
            this.label_GainReg.Size = new System.Drawing.Size(101, 23);
            this.label_GainReg.TabIndex = 422;
            this.label_GainReg.Text = "电流增益寄存器";
            this.label_GainReg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_BlueGainReg
            // 
            this.numericUpDown_BlueGainReg.Enabled = false;
            this.numericUpDown_BlueGainReg.Location = new System.Drawing.Point(134, 121);
            this.numericUpDown_BlueGainReg.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDown_BlueGainReg.Name = "numericUpDown_BlueGainReg";
            this.numericUpDown_BlueGainReg.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_BlueGainReg.TabIndex = 421;
            this.numericUpDown_BlueGainReg.ValueChanged += new System.EventHandler(this.numericUpDown_BlueGainReg_ValueChanged);
            // 
            // numericUpDown_GreenGainReg
            // 
            this.numericUpDown_GreenGainReg.Enabled = false;
            this.numericUpDown_GreenGainReg.Location = new System.Drawing.Point(134, 87);
            this.numericUpDown_GreenGainReg.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDown_GreenGainReg.Name = "numericUpDown_GreenGainReg";
            this.numericUpDown_GreenGainReg.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_GreenGainReg.TabIndex = 420;
            this.numericUpDown_GreenGainReg.ValueChanged += new System.EventHandler(this.numericUpDown_GreenGainReg_ValueChanged);
            // 
            // numericUpDown_RedGainReg
            // 
            this.numericUpDown_RedGainReg.Enabled = false;
            this.numericUpDown_RedGainReg.Location = new System.Drawing.Point(134, 53);
            this.numericUpDown_RedGainReg.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDown_RedGainReg.Name = "numericUpDown_RedGainReg";
            this.numericUpDown_RedGainReg.Size = new System.Drawing.Size(57, 21);
            this.numericUpDown_RedGainReg.TabIndex = 419;
            this.numericUpDown_RedGainReg.ValueChanged += new System.EventHandler(this.numericUpDown_RedGainReg_ValueChanged);
            // 
            // label_BlueGainReg
            // 
            this.label_BlueGainReg.AutoEllipsis = true;
            this.label_BlueGainReg.BackColor = System.Drawing.Color.Blue;
            this.label_BlueGainReg.Location = new System.Drawing.Point(67, 120);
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
            this.label_GreenGainReg.Location = new System.Drawing.Point(67, 86);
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
            this.label_RedGainReg.Location = new System.Drawing.Point(67, 54);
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
            // textBox_eight
            // 
            this.textBox_eight.Enabled = false;
            this.textBox_eight.Location = new System.Drawing.Point(525, 132);
            this.textBox_eight.Name = "textBox_eight";
            this.textBox_eight.Size = new System.Drawing.Size(56, 21);
            this.textBox_eight.TabIndex = 432;
            this.textBox_eight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // textBox_seven
            // 
            this.textBox_seven.Enabled = false;
            this.textBox_seven.Location = new System.Drawing.Point(463, 132);
            this.textBox_seven.Name = "textBox_seven";
            this.textBox_seven.Size = new System.Drawing.Size(56, 21);
            this.textBox_seven.TabIndex = 431;
            this.textBox_seven.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // textBox_six
            // 
            this.textBox_six.Enabled = false;
            this.textBox_six.Location = new System.Drawing.Point(401, 132);
            this.textBox_six.Name = "textBox_six";
            this.textBox_six.Size = new System.Drawing.Size(56, 21);
            this.textBox_six.TabIndex = 430;
            this.textBox_six.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // textBox_five
            // 
            this.textBox_five.Enabled = false;
            this.textBox_five.Location = new System.Drawing.Point(339, 132);
            this.textBox_five.Name = "textBox_five";
            this.textBox_five.Size = new System.Drawing.Size(56, 21);
            this.textBox_five.TabIndex = 429;
            this.textBox_five.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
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
            // textBox_four
            // 
            this.textBox_four.Enabled = false;
            this.textBox_four.Location = new System.Drawing.Point(277, 132);
            this.textBox_four.Name = "textBox_four";
            this.textBox_four.Size = new System.Drawing.Size(56, 21);
            this.textBox_four.TabIndex = 422;
            this.textBox_four.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // textBox_thr
            // 
            this.textBox_thr.Enabled = false;
            this.textBox_thr.Location = new System.Drawing.Point(215, 132);
            this.textBox_thr.Name = "textBox_thr";
            this.textBox_thr.Size = new System.Drawing.Size(56, 21);
            this.textBox_thr.TabIndex = 421;
            this.textBox_thr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // textBox_tow
            // 
            this.textBox_tow.Enabled = false;
            this.textBox_tow.Location = new System.Drawing.Point(153, 132);
            this.textBox_tow.Name = "textBox_tow";
            this.textBox_tow.Size = new System.Drawing.Size(56, 21);
            this.textBox_tow.TabIndex = 420;
            this.textBox_tow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
            // 
            // numTextBox_one
            // 
            this.numTextBox_one.Enabled = false;
            this.numTextBox_one.Location = new System.Drawing.Point(90, 132);
            this.numTextBox_one.Name = "numTextBox_one";
            this.numTextBox_one.Size = new System.Drawing.Size(56, 21);
            this.numTextBox_one.TabIndex = 419;
            this.numTextBox_one.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxHex_KeyPress);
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
            this.label_GroupLen.Location = new System.Drawing.Point(85, 16);
            this.label_GroupLen.Name = "label_GroupLen";
            this.label_GroupLen.Size = new System.Drawing.Size(87, 20);
            this.label_GroupLen.TabIndex = 417;
            this.label_GroupLen.Text = "寄存器长度:";
            this.label_GroupLen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_groupLen
            // 
            this.numericUpDown_groupLen.Enabled = false;
            this.numericUpDown_groupLen.Location = new System.Drawing.Point(182, 15);
            this.numericUpDown_groupLen.Maximum = new decimal(new int[] { 96, 0, 0, 0 });
            this.numericUpDown_groupLen.Name = "numericUpDown_groupLen";
            this.numericUpDown_groupLen.Size = new System.Drawing.Size(81, 21);
            this.numericUpDown_groupLen.TabIndex = 416;
            this.numericUpDown_groupLen.Value = new decimal(new int[] { 52, 0, 0, 0 });
            this.numericUpDown_groupLen.ValueChanged += new System.EventHandler(this.numericUpDown_groupLen_ValueChanged);
            // 
            // UC_MW1882Extend
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.panel_Expert);
            this.Controls.Add(this.crystalButton_SewndData);
            this.Controls.Add(this.panel_Normal);
            this.Name = "UC_MW1882Extend";
            this.Size = new System.Drawing.Size(708, 750);
            this.Load += new System.EventHandler(this.UC_MW1882Extend_Load);
            this.panel_Expert.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RegistorList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TAll0)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TipOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_groupLen)).EndInit();
            this.ResumeLayout(false);
        }

        private Nova.Control.CrystalButton crystalButton_SewndData;
        private System.Windows.Forms.Panel panel_Expert;
        private System.Windows.Forms.DataGridView dataGridView_RegistorList;
        private System.Windows.Forms.CheckBox checkBox_IsOpenMode;
        private System.Windows.Forms.NumericUpDown numericUpDown_TAll1;
        private System.Windows.Forms.NumericUpDown numericUpDown_TAll0;
        private System.Windows.Forms.Label label_TAll1;
        private System.Windows.Forms.Panel panel_Normal;
        private System.Windows.Forms.Label label_GroupLen;
        private System.Windows.Forms.NumericUpDown numericUpDown_groupLen;
        private System.Windows.Forms.Label label_TAll0;
        private System.Windows.Forms.TextBox textBox_four;
        private System.Windows.Forms.TextBox textBox_thr;
        private System.Windows.Forms.TextBox textBox_tow;
        private System.Windows.Forms.TextBox numTextBox_one;
        private System.Windows.Forms.Label label_NumberOrder;
        private System.Windows.Forms.Label label_HEXS;
        private System.Windows.Forms.TextBox textBox_eight;
        private System.Windows.Forms.TextBox textBox_seven;
        private System.Windows.Forms.TextBox textBox_six;
        private System.Windows.Forms.TextBox textBox_five;
        private System.Windows.Forms.Label label_RedGain;
        private System.Windows.Forms.Label label_Gain_16Bit;
        private System.Windows.Forms.PictureBox pictureBox_TipOrder;
        private System.Windows.Forms.ToolTip toolTip_TipOrder;
        private System.Windows.Forms.GroupBox groupBox_GainConfig;
        private System.Windows.Forms.CheckBox checkBox_IsOpenGainConfig;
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
        private System.Windows.Forms.CheckBox checkBox_BreakpointTestMode;
        private System.Windows.Forms.CheckBox checkBox_WisdomStandByMode;
    }
}
