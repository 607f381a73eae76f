namespace SyveTra.GigabitSystem.UI
{
    using Nova.Control.ModuleCabinetControl;

    partial class UC_Capability_DriverChipGS6112
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_MHZ50 = new System.Windows.Forms.Label();
            this.comboBox_Occupy = new Nova.Control.ComboBoxWithTooltip();
            this.comboBox_Phase = new Nova.Control.ComboBoxWithTooltip();
            this.label_Phase50 = new System.Windows.Forms.Label();
            this.label_OccupyPercent50 = new System.Windows.Forms.Label();
            this.label_Occupy50 = new System.Windows.Forms.Label();
            this.comboBox_ShiftClock = new Nova.Control.ComboBoxWithTooltip();
            this.label_ShiftClock50 = new System.Windows.Forms.Label();
            this.label_GrayScale50 = new System.Windows.Forms.Label();
            this.label_HZ50 = new System.Windows.Forms.Label();
            this.label_LEDRefreshRate50 = new System.Windows.Forms.Label();
            this.comboBox_RefreshRate = new Nova.Control.ComboBoxWithTooltip();
            this.label_LineBlanking50 = new System.Windows.Forms.Label();
            this.label_BrightEcyValue = new System.Windows.Forms.Label();
            this.label_BrightEfficiency50 = new System.Windows.Forms.Label();
            this.label_MinOEVaue = new System.Windows.Forms.Label();
            this.label_MinOE50 = new System.Windows.Forms.Label();
            this.label_lightTime50 = new System.Windows.Forms.Label();
            this.label_lineMultiple50 = new System.Windows.Forms.Label();
            this.label_lineCP50 = new System.Windows.Forms.Label();
            this.label_lineCPCount50 = new System.Windows.Forms.Label();
            this.numericUpDown_lineBlank = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_lineOccation = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_lightTime = new System.Windows.Forms.NumericUpDown();
            this.label_lightTimePercent50 = new System.Windows.Forms.Label();
            this.numTextBox_GrayScale = new Nova.Control.ModuleCabinetControl.NumTextBox();
            this.label_GCLKMHZ50 = new System.Windows.Forms.Label();
            this.comboBox_gclkFreq = new Nova.Control.ComboBoxWithTooltip();
            this.label_gclkFreq50 = new System.Windows.Forms.Label();
            this.numTextBox_RefreshRate = new Nova.Control.ModuleCabinetControl.NumTextBox();
            this.numericUpDown_ctrlEndPoint = new System.Windows.Forms.NumericUpDown();
            this.label_ctrlEndPointMax = new System.Windows.Forms.Label();
            this.label_ctrlEndPoint = new System.Windows.Forms.Label();
            this.label_blankTimeUnit = new System.Windows.Forms.Label();
            this.comboBox_partNumPerRef = new Nova.Control.ComboBoxWithTooltip();
            this.label_IsOpenExchanged = new System.Windows.Forms.Label();
            this.checkBox_OpenExchange = new System.Windows.Forms.CheckBox();
            this.checkBox_GclkMutiplier = new System.Windows.Forms.CheckBox();
            this.textBox_5051BGray = new System.Windows.Forms.TextBox();
            this.checkBox_MutiRate = new System.Windows.Forms.CheckBox();
            this.checkBox_EnDoubleRefresh = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lineBlank)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lineOccation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lightTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ctrlEndPoint)).BeginInit();
            this.SuspendLayout();
            // 
            // label_MHZ50
            // 
            this.label_MHZ50.AutoEllipsis = true;
            this.label_MHZ50.Location = new System.Drawing.Point(205, 36);
            this.label_MHZ50.Name = "label_MHZ50";
            this.label_MHZ50.Size = new System.Drawing.Size(70, 20);
            this.label_MHZ50.TabIndex = 93;
            this.label_MHZ50.Text = "MHz";
            // 
            // comboBox_Occupy
            // 
            this.comboBox_Occupy.FormattingEnabled = true;
            this.comboBox_Occupy.Items.AddRange(new object[] {
            "25",
            "50",
            "75"});
            this.comboBox_Occupy.Location = new System.Drawing.Point(405, 36);
            this.comboBox_Occupy.Name = "comboBox_Occupy";
            this.comboBox_Occupy.Size = new System.Drawing.Size(94, 20);
            this.comboBox_Occupy.TabIndex = 6;
            this.comboBox_Occupy.SelectedIndexChanged += new System.EventHandler(this.comboBox_Occupy_SelectedIndexChanged);
            this.comboBox_Occupy.TextChanged += new System.EventHandler(this.comboBox_Occupy_TextChanged);
            this.comboBox_Occupy.Validating += new System.ComponentModel.CancelEventHandler(this.comboBox_Occupy_Validating);
            // 
            // comboBox_Phase
            // 
            this.comboBox_Phase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Phase.FormattingEnabled = true;
            this.comboBox_Phase.Location = new System.Drawing.Point(98, 68);
            this.comboBox_Phase.Name = "comboBox_Phase";
            this.comboBox_Phase.Size = new System.Drawing.Size(95, 20);
            this.comboBox_Phase.TabIndex = 2;
            this.comboBox_Phase.SelectedIndexChanged += new System.EventHandler(this.comboBox_Phase_SelectedIndexChanged);
            // 
            // label_Phase50
            // 
            this.label_Phase50.AutoEllipsis = true;
            this.label_Phase50.Location = new System.Drawing.Point(8, 68);
            this.label_Phase50.Name = "label_Phase50";
            this.label_Phase50.Size = new System.Drawing.Size(84, 20);
            this.label_Phase50.TabIndex = 89;
            this.label_Phase50.Text = "DCLK相位:";
            this.label_Phase50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_OccupyPercent50
            // 
            this.label_OccupyPercent50.AutoEllipsis = true;
            this.label_OccupyPercent50.Location = new System.Drawing.Point(513, 36);
            this.label_OccupyPercent50.Name = "label_OccupyPercent50";
            this.label_OccupyPercent50.Size = new System.Drawing.Size(92, 20);
            this.label_OccupyPercent50.TabIndex = 88;
            this.label_OccupyPercent50.Text = "(25~75) %";
            this.label_OccupyPercent50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Occupy50
            // 
            this.label_Occupy50.AutoEllipsis = true;
            this.label_Occupy50.Location = new System.Drawing.Point(288, 36);
            this.label_Occupy50.Name = "label_Occupy50";
            this.label_Occupy50.Size = new System.Drawing.Size(110, 20);
            this.label_Occupy50.TabIndex = 87;
            this.label_Occupy50.Text = "DCLK占空比:";
            this.label_Occupy50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_ShiftClock
            // 
            this.comboBox_ShiftClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ShiftClock.FormattingEnabled = true;
            this.comboBox_ShiftClock.Location = new System.Drawing.Point(98, 36);
            this.comboBox_ShiftClock.Name = "comboBox_ShiftClock";
            this.comboBox_ShiftClock.Size = new System.Drawing.Size(95, 20);
            this.comboBox_ShiftClock.TabIndex = 1;
            this.comboBox_ShiftClock.SelectedIndexChanged += new System.EventHandler(this.comboBox_ShiftClock_SelectedIndexChanged);
            // 
            // label_ShiftClock50
            // 
            this.label_ShiftClock50.AutoEllipsis = true;
            this.label_ShiftClock50.Location = new System.Drawing.Point(8, 36);
            this.label_ShiftClock50.Name = "label_ShiftClock50";
            this.label_ShiftClock50.Size = new System.Drawing.Size(84, 20);
            this.label_ShiftClock50.TabIndex = 85;
            this.label_ShiftClock50.Text = "DCLK频率:";
            this.label_ShiftClock50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GrayScale50
            // 
            this.label_GrayScale50.AutoEllipsis = true;
            this.label_GrayScale50.Location = new System.Drawing.Point(288, 4);
            this.label_GrayScale50.Name = "label_GrayScale50";
            this.label_GrayScale50.Size = new System.Drawing.Size(110, 20);
            this.label_GrayScale50.TabIndex = 83;
            this.label_GrayScale50.Text = "灰度级数:";
            this.label_GrayScale50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_HZ50
            // 
            this.label_HZ50.AutoEllipsis = true;
            this.label_HZ50.Location = new System.Drawing.Point(205, 4);
            this.label_HZ50.Name = "label_HZ50";
            this.label_HZ50.Size = new System.Drawing.Size(70, 20);
            this.label_HZ50.TabIndex = 82;
            this.label_HZ50.Text = "Hz";
            // 
            // label_LEDRefreshRate50
            // 
            this.label_LEDRefreshRate50.AutoEllipsis = true;
            this.label_LEDRefreshRate50.Location = new System.Drawing.Point(8, 4);
            this.label_LEDRefreshRate50.Name = "label_LEDRefreshRate50";
            this.label_LEDRefreshRate50.Size = new System.Drawing.Size(84, 20);
            this.label_LEDRefreshRate50.TabIndex = 81;
            this.label_LEDRefreshRate50.Text = "视觉刷新频率:";
            this.label_LEDRefreshRate50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_RefreshRate
            // 
            this.comboBox_RefreshRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RefreshRate.Enabled = false;
            this.comboBox_RefreshRate.FormattingEnabled = true;
            this.comboBox_RefreshRate.Location = new System.Drawing.Point(98, 6);
            this.comboBox_RefreshRate.Name = "comboBox_RefreshRate";
            this.comboBox_RefreshRate.Size = new System.Drawing.Size(94, 20);
            this.comboBox_RefreshRate.TabIndex = 0;
            this.comboBox_RefreshRate.SelectedIndexChanged += new System.EventHandler(this.numTextBox_RefreshRate_SelectedIndexChanged);
            // 
            // label_LineBlanking50
            // 
            this.label_LineBlanking50.AutoEllipsis = true;
            this.label_LineBlanking50.Location = new System.Drawing.Point(8, 100);
            this.label_LineBlanking50.Name = "label_LineBlanking50";
            this.label_LineBlanking50.Size = new System.Drawing.Size(84, 20);
            this.label_LineBlanking50.TabIndex = 100;
            this.label_LineBlanking50.Text = "行消隐时间:";
            this.label_LineBlanking50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_BrightEcyValue
            // 
            this.label_BrightEcyValue.AutoSize = true;
            this.label_BrightEcyValue.Location = new System.Drawing.Point(102, 168);
            this.label_BrightEcyValue.Name = "label_BrightEcyValue";
            this.label_BrightEcyValue.Size = new System.Drawing.Size(47, 12);
            this.label_BrightEcyValue.TabIndex = 109;
            this.label_BrightEcyValue.Text = "label12";
            // 
            // label_BrightEfficiency50
            // 
            this.label_BrightEfficiency50.AutoEllipsis = true;
            this.label_BrightEfficiency50.Location = new System.Drawing.Point(8, 164);
            this.label_BrightEfficiency50.Name = "label_BrightEfficiency50";
            this.label_BrightEfficiency50.Size = new System.Drawing.Size(84, 20);
            this.label_BrightEfficiency50.TabIndex = 108;
            this.label_BrightEfficiency50.Text = "亮度有效率:";
            // 
            // label_MinOEVaue
            // 
            this.label_MinOEVaue.AutoSize = true;
            this.label_MinOEVaue.Location = new System.Drawing.Point(403, 195);
            this.label_MinOEVaue.Name = "label_MinOEVaue";
            this.label_MinOEVaue.Size = new System.Drawing.Size(47, 12);
            this.label_MinOEVaue.TabIndex = 111;
            this.label_MinOEVaue.Text = "label13";
            this.label_MinOEVaue.Visible = false;
            // 
            // label_MinOE50
            // 
            this.label_MinOE50.AutoEllipsis = true;
            this.label_MinOE50.Location = new System.Drawing.Point(286, 191);
            this.label_MinOE50.Name = "label_MinOE50";
            this.label_MinOE50.Size = new System.Drawing.Size(110, 20);
            this.label_MinOE50.TabIndex = 110;
            this.label_MinOE50.Text = "最小OE宽度:";
            this.label_MinOE50.Visible = false;
            // 
            // label_lightTime50
            // 
            this.label_lightTime50.AutoEllipsis = true;
            this.label_lightTime50.Location = new System.Drawing.Point(22, 222);
            this.label_lightTime50.Name = "label_lightTime50";
            this.label_lightTime50.Size = new System.Drawing.Size(89, 20);
            this.label_lightTime50.TabIndex = 114;
            this.label_lightTime50.Text = "点亮时间:";
            this.label_lightTime50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_lightTime50.Visible = false;
            // 
            // label_lineMultiple50
            // 
            this.label_lineMultiple50.AutoEllipsis = true;
            this.label_lineMultiple50.Location = new System.Drawing.Point(288, 68);
            this.label_lineMultiple50.Name = "label_lineMultiple50";
            this.label_lineMultiple50.Size = new System.Drawing.Size(110, 20);
            this.label_lineMultiple50.TabIndex = 117;
            this.label_lineMultiple50.Text = "换行倍率:";
            this.label_lineMultiple50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_lineCP50
            // 
            this.label_lineCP50.AutoEllipsis = true;
            this.label_lineCP50.Location = new System.Drawing.Point(8, 132);
            this.label_lineCP50.Name = "label_lineCP50";
            this.label_lineCP50.Size = new System.Drawing.Size(84, 20);
            this.label_lineCP50.TabIndex = 121;
            this.label_lineCP50.Text = "换行时刻:";
            this.label_lineCP50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_lineCPCount50
            // 
            this.label_lineCPCount50.AutoEllipsis = true;
            this.label_lineCPCount50.Location = new System.Drawing.Point(205, 132);
            this.label_lineCPCount50.Name = "label_lineCPCount50";
            this.label_lineCPCount50.Size = new System.Drawing.Size(70, 20);
            this.label_lineCPCount50.TabIndex = 123;
            this.label_lineCPCount50.Text = "(0~9)";
            this.label_lineCPCount50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_lineBlank
            // 
            this.numericUpDown_lineBlank.Location = new System.Drawing.Point(98, 100);
            this.numericUpDown_lineBlank.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numericUpDown_lineBlank.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_lineBlank.Name = "numericUpDown_lineBlank";
            this.numericUpDown_lineBlank.Size = new System.Drawing.Size(95, 21);
            this.numericUpDown_lineBlank.TabIndex = 3;
            this.numericUpDown_lineBlank.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown_lineBlank.ValueChanged += new System.EventHandler(this.numericUpDown_lineBlank_ValueChanged);
            // 
            // numericUpDown_lineOccation
            // 
            this.numericUpDown_lineOccation.Location = new System.Drawing.Point(98, 132);
            this.numericUpDown_lineOccation.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericUpDown_lineOccation.Name = "numericUpDown_lineOccation";
            this.numericUpDown_lineOccation.Size = new System.Drawing.Size(95, 21);
            this.numericUpDown_lineOccation.TabIndex = 4;
            this.numericUpDown_lineOccation.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown_lineOccation.ValueChanged += new System.EventHandler(this.numericUpDown_lineOccation_ValueChanged);
            // 
            // numericUpDown_lightTime
            // 
            this.numericUpDown_lightTime.Location = new System.Drawing.Point(118, 222);
            this.numericUpDown_lightTime.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDown_lightTime.Name = "numericUpDown_lightTime";
            this.numericUpDown_lightTime.Size = new System.Drawing.Size(95, 21);
            this.numericUpDown_lightTime.TabIndex = 10;
            this.numericUpDown_lightTime.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown_lightTime.Visible = false;
            this.numericUpDown_lightTime.ValueChanged += new System.EventHandler(this.numericUpDown_lightTime_ValueChanged);
            // 
            // label_lightTimePercent50
            // 
            this.label_lightTimePercent50.AutoSize = true;
            this.label_lightTimePercent50.Location = new System.Drawing.Point(217, 228);
            this.label_lightTimePercent50.Name = "label_lightTimePercent50";
            this.label_lightTimePercent50.Size = new System.Drawing.Size(11, 12);
            this.label_lightTimePercent50.TabIndex = 127;
            this.label_lightTimePercent50.Text = "%";
            this.label_lightTimePercent50.Visible = false;
            // 
            // numTextBox_GrayScale
            // 
            this.numTextBox_GrayScale.Enabled = false;
            this.numTextBox_GrayScale.Location = new System.Drawing.Point(405, 4);
            this.numTextBox_GrayScale.Name = "numTextBox_GrayScale";
            this.numTextBox_GrayScale.Size = new System.Drawing.Size(94, 21);
            this.numTextBox_GrayScale.TabIndex = 5;
            this.numTextBox_GrayScale.Text = "4";
            // 
            // label_GCLKMHZ50
            // 
            this.label_GCLKMHZ50.AutoEllipsis = true;
            this.label_GCLKMHZ50.Location = new System.Drawing.Point(513, 132);
            this.label_GCLKMHZ50.Name = "label_GCLKMHZ50";
            this.label_GCLKMHZ50.Size = new System.Drawing.Size(92, 20);
            this.label_GCLKMHZ50.TabIndex = 131;
            this.label_GCLKMHZ50.Text = "MHz";
            // 
            // comboBox_gclkFreq
            // 
            this.comboBox_gclkFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_gclkFreq.FormattingEnabled = true;
            this.comboBox_gclkFreq.Location = new System.Drawing.Point(405, 132);
            this.comboBox_gclkFreq.Name = "comboBox_gclkFreq";
            this.comboBox_gclkFreq.Size = new System.Drawing.Size(94, 20);
            this.comboBox_gclkFreq.TabIndex = 9;
            this.comboBox_gclkFreq.SelectedIndexChanged += new System.EventHandler(this.comboBox_gclkFreq_SelectedIndexChanged);
            // 
            // label_gclkFreq50
            // 
            this.label_gclkFreq50.AutoEllipsis = true;
            this.label_gclkFreq50.Location = new System.Drawing.Point(288, 132);
            this.label_gclkFreq50.Name = "label_gclkFreq50";
            this.label_gclkFreq50.Size = new System.Drawing.Size(110, 20);
            this.label_gclkFreq50.TabIndex = 129;
            this.label_gclkFreq50.Text = "GCLK频率:";
            this.label_gclkFreq50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numTextBox_RefreshRate
            // 
            this.numTextBox_RefreshRate.Enabled = false;
            this.numTextBox_RefreshRate.Location = new System.Drawing.Point(97, 4);
            this.numTextBox_RefreshRate.Name = "numTextBox_RefreshRate";
            this.numTextBox_RefreshRate.Size = new System.Drawing.Size(95, 21);
            this.numTextBox_RefreshRate.TabIndex = 0;
            this.numTextBox_RefreshRate.Text = "4";
            this.numTextBox_RefreshRate.TextChanged += new System.EventHandler(this.numTextBox_RefreshRate_TextChanged);
            // 
            // numericUpDown_ctrlEndPoint
            // 
            this.numericUpDown_ctrlEndPoint.Location = new System.Drawing.Point(405, 100);
            this.numericUpDown_ctrlEndPoint.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericUpDown_ctrlEndPoint.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ctrlEndPoint.Name = "numericUpDown_ctrlEndPoint";
            this.numericUpDown_ctrlEndPoint.Size = new System.Drawing.Size(94, 21);
            this.numericUpDown_ctrlEndPoint.TabIndex = 8;
            this.numericUpDown_ctrlEndPoint.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDown_ctrlEndPoint.ValueChanged += new System.EventHandler(this.numericUpDown_ctrlEndPoint_ValueChanged);
            // 
            // label_ctrlEndPointMax
            // 
            this.label_ctrlEndPointMax.AutoEllipsis = true;
            this.label_ctrlEndPointMax.Location = new System.Drawing.Point(513, 100);
            this.label_ctrlEndPointMax.Name = "label_ctrlEndPointMax";
            this.label_ctrlEndPointMax.Size = new System.Drawing.Size(92, 20);
            this.label_ctrlEndPointMax.TabIndex = 137;
            this.label_ctrlEndPointMax.Text = "(1~9)";
            this.label_ctrlEndPointMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ctrlEndPoint
            // 
            this.label_ctrlEndPoint.AutoEllipsis = true;
            this.label_ctrlEndPoint.Location = new System.Drawing.Point(288, 100);
            this.label_ctrlEndPoint.Name = "label_ctrlEndPoint";
            this.label_ctrlEndPoint.Size = new System.Drawing.Size(110, 20);
            this.label_ctrlEndPoint.TabIndex = 136;
            this.label_ctrlEndPoint.Text = "余辉控制结束时刻:";
            this.label_ctrlEndPoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_blankTimeUnit
            // 
            this.label_blankTimeUnit.AutoEllipsis = true;
            this.label_blankTimeUnit.Location = new System.Drawing.Point(205, 100);
            this.label_blankTimeUnit.Name = "label_blankTimeUnit";
            this.label_blankTimeUnit.Size = new System.Drawing.Size(70, 20);
            this.label_blankTimeUnit.TabIndex = 139;
            this.label_blankTimeUnit.Text = "ms";
            // 
            // comboBox_partNumPerRef
            // 
            this.comboBox_partNumPerRef.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_partNumPerRef.FormattingEnabled = true;
            this.comboBox_partNumPerRef.Location = new System.Drawing.Point(405, 68);
            this.comboBox_partNumPerRef.Name = "comboBox_partNumPerRef";
            this.comboBox_partNumPerRef.Size = new System.Drawing.Size(94, 20);
            this.comboBox_partNumPerRef.TabIndex = 7;
            this.comboBox_partNumPerRef.SelectedIndexChanged += new System.EventHandler(this.comboBox_partNumPerRef_SelectedIndexChanged);
            // 
            // label_IsOpenExchanged
            // 
            this.label_IsOpenExchanged.AutoEllipsis = true;
            this.label_IsOpenExchanged.Location = new System.Drawing.Point(286, 218);
            this.label_IsOpenExchanged.Name = "label_IsOpenExchanged";
            this.label_IsOpenExchanged.Size = new System.Drawing.Size(110, 20);
            this.label_IsOpenExchanged.TabIndex = 140;
            this.label_IsOpenExchanged.Text = "不发送16扫的数据:";
            this.label_IsOpenExchanged.Visible = false;
            // 
            // checkBox_OpenExchange
            // 
            this.checkBox_OpenExchange.AutoSize = true;
            this.checkBox_OpenExchange.Location = new System.Drawing.Point(403, 220);
            this.checkBox_OpenExchange.Name = "checkBox_OpenExchange";
            this.checkBox_OpenExchange.Size = new System.Drawing.Size(48, 16);
            this.checkBox_OpenExchange.TabIndex = 141;
            this.checkBox_OpenExchange.Text = "开启";
            this.checkBox_OpenExchange.UseVisualStyleBackColor = true;
            this.checkBox_OpenExchange.Visible = false;
            this.checkBox_OpenExchange.CheckedChanged += new System.EventHandler(this.checkBox_OpenExchange_CheckedChanged);
            // 
            // checkBox_GclkMutiplier
            // 
            this.checkBox_GclkMutiplier.AutoSize = true;
            this.checkBox_GclkMutiplier.Location = new System.Drawing.Point(293, 158);
            this.checkBox_GclkMutiplier.Name = "checkBox_GclkMutiplier";
            this.checkBox_GclkMutiplier.Size = new System.Drawing.Size(48, 16);
            this.checkBox_GclkMutiplier.TabIndex = 142;
            this.checkBox_GclkMutiplier.Text = "倍频";
            this.checkBox_GclkMutiplier.UseVisualStyleBackColor = true;
            this.checkBox_GclkMutiplier.Visible = false;
            this.checkBox_GclkMutiplier.CheckedChanged += new System.EventHandler(this.checkBox_GclkMutiplier_CheckedChanged);
            // 
            // textBox_5051BGray
            // 
            this.textBox_5051BGray.Enabled = false;
            this.textBox_5051BGray.Location = new System.Drawing.Point(406, 5);
            this.textBox_5051BGray.Name = "textBox_5051BGray";
            this.textBox_5051BGray.Size = new System.Drawing.Size(93, 21);
            this.textBox_5051BGray.TabIndex = 144;
            this.textBox_5051BGray.Visible = false;
            // 
            // checkBox_MutiRate
            // 
            this.checkBox_MutiRate.AutoEllipsis = true;
            this.checkBox_MutiRate.Location = new System.Drawing.Point(495, 155);
            this.checkBox_MutiRate.Name = "checkBox_MutiRate";
            this.checkBox_MutiRate.Size = new System.Drawing.Size(84, 23);
            this.checkBox_MutiRate.TabIndex = 196;
            this.checkBox_MutiRate.Text = "倍频";
            this.checkBox_MutiRate.UseVisualStyleBackColor = true;
            this.checkBox_MutiRate.Visible = false;
            // 
            // checkBox_EnDoubleRefresh
            // 
            this.checkBox_EnDoubleRefresh.AutoEllipsis = true;
            this.checkBox_EnDoubleRefresh.Location = new System.Drawing.Point(380, 154);
            this.checkBox_EnDoubleRefresh.Name = "checkBox_EnDoubleRefresh";
            this.checkBox_EnDoubleRefresh.Size = new System.Drawing.Size(84, 23);
            this.checkBox_EnDoubleRefresh.TabIndex = 195;
            this.checkBox_EnDoubleRefresh.Text = "双倍刷新率";
            this.checkBox_EnDoubleRefresh.UseVisualStyleBackColor = true;
            this.checkBox_EnDoubleRefresh.Visible = false;
            this.checkBox_EnDoubleRefresh.CheckedChanged += new System.EventHandler(this.checkBox_EnDoubleRefresh_CheckedChanged);
            // 
            // UC_Capability_DriverChipGS6112
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.checkBox_EnDoubleRefresh);
            this.Controls.Add(this.textBox_5051BGray);
            this.Controls.Add(this.checkBox_GclkMutiplier);
            this.Controls.Add(this.checkBox_OpenExchange);
            this.Controls.Add(this.label_IsOpenExchanged);
            this.Controls.Add(this.comboBox_partNumPerRef);
            this.Controls.Add(this.label_blankTimeUnit);
            this.Controls.Add(this.numericUpDown_ctrlEndPoint);
            this.Controls.Add(this.label_ctrlEndPointMax);
            this.Controls.Add(this.label_ctrlEndPoint);
            this.Controls.Add(this.numTextBox_RefreshRate);
            this.Controls.Add(this.label_GCLKMHZ50);
            this.Controls.Add(this.comboBox_gclkFreq);
            this.Controls.Add(this.label_gclkFreq50);
            this.Controls.Add(this.numTextBox_GrayScale);
            this.Controls.Add(this.label_lightTimePercent50);
            this.Controls.Add(this.numericUpDown_lightTime);
            this.Controls.Add(this.numericUpDown_lineOccation);
            this.Controls.Add(this.numericUpDown_lineBlank);
            this.Controls.Add(this.label_lineCPCount50);
            this.Controls.Add(this.label_lineCP50);
            this.Controls.Add(this.label_lineMultiple50);
            this.Controls.Add(this.label_lightTime50);
            this.Controls.Add(this.label_MinOEVaue);
            this.Controls.Add(this.label_MinOE50);
            this.Controls.Add(this.label_BrightEcyValue);
            this.Controls.Add(this.label_BrightEfficiency50);
            this.Controls.Add(this.label_LineBlanking50);
            this.Controls.Add(this.label_MHZ50);
            this.Controls.Add(this.comboBox_Occupy);
            this.Controls.Add(this.comboBox_Phase);
            this.Controls.Add(this.label_Phase50);
            this.Controls.Add(this.label_OccupyPercent50);
            this.Controls.Add(this.label_Occupy50);
            this.Controls.Add(this.comboBox_ShiftClock);
            this.Controls.Add(this.label_ShiftClock50);
            this.Controls.Add(this.label_GrayScale50);
            this.Controls.Add(this.label_HZ50);
            this.Controls.Add(this.label_LEDRefreshRate50);
            this.Controls.Add(this.comboBox_RefreshRate);
            this.Controls.Add(this.checkBox_MutiRate);
            this.Name = "UC_Capability_DriverChipGS6112";
            this.Size = new System.Drawing.Size(711, 263);
            this.Load += new System.EventHandler(this.UC_Capability_Sum2030_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lineBlank)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lineOccation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_lightTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ctrlEndPoint)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_MHZ50;
        private Nova.Control.ComboBoxWithTooltip comboBox_Occupy;
        private Nova.Control.ComboBoxWithTooltip comboBox_Phase;
        private System.Windows.Forms.Label label_Phase50;
        private System.Windows.Forms.Label label_OccupyPercent50;
        private System.Windows.Forms.Label label_Occupy50;
        private Nova.Control.ComboBoxWithTooltip comboBox_ShiftClock;
        private System.Windows.Forms.Label label_ShiftClock50;
        private System.Windows.Forms.Label label_GrayScale50;
        private System.Windows.Forms.Label label_HZ50;
        private System.Windows.Forms.Label label_LEDRefreshRate50;
        private Nova.Control.ComboBoxWithTooltip comboBox_RefreshRate;
        private System.Windows.Forms.Label label_LineBlanking50;
        private System.Windows.Forms.Label label_BrightEcyValue;
        private System.Windows.Forms.Label label_BrightEfficiency50;
        private System.Windows.Forms.Label label_MinOEVaue;
        private System.Windows.Forms.Label label_MinOE50;
        private System.Windows.Forms.Label label_lightTime50;
        private System.Windows.Forms.Label label_lineMultiple50;
        private System.Windows.Forms.Label label_lineCP50;
        private System.Windows.Forms.Label label_lineCPCount50;
        private System.Windows.Forms.NumericUpDown numericUpDown_lineBlank;
        private System.Windows.Forms.NumericUpDown numericUpDown_lineOccation;
        private System.Windows.Forms.NumericUpDown numericUpDown_lightTime;
        private System.Windows.Forms.Label label_lightTimePercent50;
        private Nova.Control.ModuleCabinetControl.NumTextBox numTextBox_GrayScale;
        private System.Windows.Forms.Label label_GCLKMHZ50;
        private Nova.Control.ComboBoxWithTooltip comboBox_gclkFreq;
        private System.Windows.Forms.Label label_gclkFreq50;
        private Nova.Control.ModuleCabinetControl.NumTextBox numTextBox_RefreshRate;
        private System.Windows.Forms.NumericUpDown numericUpDown_ctrlEndPoint;
        private System.Windows.Forms.Label label_ctrlEndPointMax;
        private System.Windows.Forms.Label label_ctrlEndPoint;
        private System.Windows.Forms.Label label_blankTimeUnit;
        private Nova.Control.ComboBoxWithTooltip comboBox_partNumPerRef;
        private System.Windows.Forms.Label label_IsOpenExchanged;
        private System.Windows.Forms.CheckBox checkBox_OpenExchange;
        private System.Windows.Forms.CheckBox checkBox_GclkMutiplier;
        private System.Windows.Forms.TextBox textBox_5051BGray;
        private System.Windows.Forms.CheckBox checkBox_MutiRate;
        private System.Windows.Forms.CheckBox checkBox_EnDoubleRefresh;
    }
}
