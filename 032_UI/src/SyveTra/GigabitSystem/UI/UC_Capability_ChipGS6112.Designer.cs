namespace SyveTra.GigabitSystem.UI
{
    partial class UC_Capability_ChipGS6112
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
            this.label_MHZ50 = new System.Windows.Forms.Label();
            this.comboBox_ShiftClock = new Nova.Control.ComboBoxWithTooltip();
            this.label_ShiftClock50 = new System.Windows.Forms.Label();
            this.comboBox_Occupy = new Nova.Control.ComboBoxWithTooltip();
            this.label_OccupyPercent50 = new System.Windows.Forms.Label();
            this.label_Occupy50 = new System.Windows.Forms.Label();
            this.label_BrightEcyValue = new System.Windows.Forms.Label();
            this.label_BrightEfficiency50 = new System.Windows.Forms.Label();
            this.comboBox_Phase = new Nova.Control.ComboBoxWithTooltip();
            this.label_Phase50 = new System.Windows.Forms.Label();
            this.numTextBox_GrayScale = new Nova.Control.ModuleCabinetControl.NumTextBox();
            this.label_GrayScale50 = new System.Windows.Forms.Label();
            this.numTextBox_RefreshRate = new Nova.Control.ModuleCabinetControl.NumTextBox();
            this.label_LEDRefreshRate50 = new System.Windows.Forms.Label();
            this.panel_9739Decode = new System.Windows.Forms.Panel();
            this.numericUpDown_LineBlankVoltage = new System.Windows.Forms.NumericUpDown();
            this.label_LineBlankVoltage = new System.Windows.Forms.Label();
            this.numericUpDown_StartScan2 = new System.Windows.Forms.NumericUpDown();
            this.label_SatrtScan2 = new System.Windows.Forms.Label();
            this.numericUpDown_StartScan1 = new System.Windows.Forms.NumericUpDown();
            this.label_StartScan1 = new System.Windows.Forms.Label();
            this.panel_9739Decode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineBlankVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartScan2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartScan1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_MHZ50
            // 
            this.label_MHZ50.AutoEllipsis = true;
            this.label_MHZ50.Location = new System.Drawing.Point(224, 62);
            this.label_MHZ50.Name = "label_MHZ50";
            this.label_MHZ50.Size = new System.Drawing.Size(33, 20);
            this.label_MHZ50.TabIndex = 96;
            this.label_MHZ50.Text = "MHz";
            this.label_MHZ50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_ShiftClock
            // 
            this.comboBox_ShiftClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ShiftClock.FormattingEnabled = true;
            this.comboBox_ShiftClock.Location = new System.Drawing.Point(124, 62);
            this.comboBox_ShiftClock.Name = "comboBox_ShiftClock";
            this.comboBox_ShiftClock.Size = new System.Drawing.Size(95, 20);
            this.comboBox_ShiftClock.TabIndex = 94;
            this.comboBox_ShiftClock.SelectedIndexChanged += new System.EventHandler(this.comboBox_ShiftClock_SelectedIndexChanged);
            // 
            // label_ShiftClock50
            // 
            this.label_ShiftClock50.AutoEllipsis = true;
            this.label_ShiftClock50.Location = new System.Drawing.Point(12, 61);
            this.label_ShiftClock50.Name = "label_ShiftClock50";
            this.label_ShiftClock50.Size = new System.Drawing.Size(100, 20);
            this.label_ShiftClock50.TabIndex = 95;
            this.label_ShiftClock50.Text = "DCLK频率:";
            this.label_ShiftClock50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_Occupy
            // 
            this.comboBox_Occupy.FormattingEnabled = true;
            this.comboBox_Occupy.Items.AddRange(new object[] {
            "25",
            "50",
            "75"});
            this.comboBox_Occupy.Location = new System.Drawing.Point(436, 105);
            this.comboBox_Occupy.Name = "comboBox_Occupy";
            this.comboBox_Occupy.Size = new System.Drawing.Size(93, 20);
            this.comboBox_Occupy.TabIndex = 97;
            this.comboBox_Occupy.SelectedIndexChanged += new System.EventHandler(this.comboBox_Occupy_SelectedIndexChanged);
            this.comboBox_Occupy.TextChanged += new System.EventHandler(this.comboBox_Occupy_TextChanged);
            this.comboBox_Occupy.Validating += new System.ComponentModel.CancelEventHandler(this.comboBox_Occupy_Validating);
            // 
            // label_OccupyPercent50
            // 
            this.label_OccupyPercent50.AutoEllipsis = true;
            this.label_OccupyPercent50.Location = new System.Drawing.Point(535, 105);
            this.label_OccupyPercent50.Name = "label_OccupyPercent50";
            this.label_OccupyPercent50.Size = new System.Drawing.Size(74, 20);
            this.label_OccupyPercent50.TabIndex = 99;
            this.label_OccupyPercent50.Text = "(25~75) %";
            this.label_OccupyPercent50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Occupy50
            // 
            this.label_Occupy50.AutoEllipsis = true;
            this.label_Occupy50.Location = new System.Drawing.Point(322, 105);
            this.label_Occupy50.Name = "label_Occupy50";
            this.label_Occupy50.Size = new System.Drawing.Size(86, 20);
            this.label_Occupy50.TabIndex = 98;
            this.label_Occupy50.Text = "DCLK占空比:";
            this.label_Occupy50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_BrightEcyValue
            // 
            this.label_BrightEcyValue.Location = new System.Drawing.Point(122, 105);
            this.label_BrightEcyValue.Name = "label_BrightEcyValue";
            this.label_BrightEcyValue.Size = new System.Drawing.Size(67, 20);
            this.label_BrightEcyValue.TabIndex = 111;
            this.label_BrightEcyValue.Text = "label12";
            this.label_BrightEcyValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_BrightEcyValue.Visible = false;
            // 
            // label_BrightEfficiency50
            // 
            this.label_BrightEfficiency50.AutoEllipsis = true;
            this.label_BrightEfficiency50.Location = new System.Drawing.Point(12, 105);
            this.label_BrightEfficiency50.Name = "label_BrightEfficiency50";
            this.label_BrightEfficiency50.Size = new System.Drawing.Size(100, 20);
            this.label_BrightEfficiency50.TabIndex = 110;
            this.label_BrightEfficiency50.Text = "亮度有效率:";
            this.label_BrightEfficiency50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_BrightEfficiency50.Visible = false;
            // 
            // comboBox_Phase
            // 
            this.comboBox_Phase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Phase.FormattingEnabled = true;
            this.comboBox_Phase.Location = new System.Drawing.Point(435, 61);
            this.comboBox_Phase.Name = "comboBox_Phase";
            this.comboBox_Phase.Size = new System.Drawing.Size(95, 20);
            this.comboBox_Phase.TabIndex = 112;
            this.comboBox_Phase.SelectedIndexChanged += new System.EventHandler(this.comboBox_Phase_SelectedIndexChanged);
            // 
            // label_Phase50
            // 
            this.label_Phase50.AutoEllipsis = true;
            this.label_Phase50.Location = new System.Drawing.Point(322, 62);
            this.label_Phase50.Name = "label_Phase50";
            this.label_Phase50.Size = new System.Drawing.Size(100, 20);
            this.label_Phase50.TabIndex = 113;
            this.label_Phase50.Text = "DCLK相位:";
            this.label_Phase50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numTextBox_GrayScale
            // 
            this.numTextBox_GrayScale.Enabled = false;
            this.numTextBox_GrayScale.Location = new System.Drawing.Point(436, 20);
            this.numTextBox_GrayScale.Name = "numTextBox_GrayScale";
            this.numTextBox_GrayScale.ReadOnly = true;
            this.numTextBox_GrayScale.Size = new System.Drawing.Size(94, 21);
            this.numTextBox_GrayScale.TabIndex = 231;
            this.numTextBox_GrayScale.Text = "16Bit";
            this.numTextBox_GrayScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label_GrayScale50
            // 
            this.label_GrayScale50.AutoEllipsis = true;
            this.label_GrayScale50.Location = new System.Drawing.Point(322, 21);
            this.label_GrayScale50.Name = "label_GrayScale50";
            this.label_GrayScale50.Size = new System.Drawing.Size(100, 20);
            this.label_GrayScale50.TabIndex = 232;
            this.label_GrayScale50.Text = "灰度级数:";
            this.label_GrayScale50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numTextBox_RefreshRate
            // 
            this.numTextBox_RefreshRate.Enabled = false;
            this.numTextBox_RefreshRate.Location = new System.Drawing.Point(124, 21);
            this.numTextBox_RefreshRate.Name = "numTextBox_RefreshRate";
            this.numTextBox_RefreshRate.ReadOnly = true;
            this.numTextBox_RefreshRate.Size = new System.Drawing.Size(95, 21);
            this.numTextBox_RefreshRate.TabIndex = 233;
            this.numTextBox_RefreshRate.Text = "60";
            this.numTextBox_RefreshRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numTextBox_RefreshRate.Visible = false;
            // 
            // label_LEDRefreshRate50
            // 
            this.label_LEDRefreshRate50.AutoEllipsis = true;
            this.label_LEDRefreshRate50.Location = new System.Drawing.Point(12, 21);
            this.label_LEDRefreshRate50.Name = "label_LEDRefreshRate50";
            this.label_LEDRefreshRate50.Size = new System.Drawing.Size(100, 20);
            this.label_LEDRefreshRate50.TabIndex = 234;
            this.label_LEDRefreshRate50.Text = "视觉刷新频率:";
            this.label_LEDRefreshRate50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_LEDRefreshRate50.Visible = false;
            // 
            // panel_9739Decode
            // 
            this.panel_9739Decode.Controls.Add(this.numericUpDown_LineBlankVoltage);
            this.panel_9739Decode.Controls.Add(this.label_LineBlankVoltage);
            this.panel_9739Decode.Controls.Add(this.numericUpDown_StartScan2);
            this.panel_9739Decode.Controls.Add(this.label_SatrtScan2);
            this.panel_9739Decode.Controls.Add(this.numericUpDown_StartScan1);
            this.panel_9739Decode.Controls.Add(this.label_StartScan1);
            this.panel_9739Decode.Location = new System.Drawing.Point(3, 142);
            this.panel_9739Decode.Name = "panel_9739Decode";
            this.panel_9739Decode.Size = new System.Drawing.Size(606, 72);
            this.panel_9739Decode.TabIndex = 328;
            // 
            // numericUpDown_LineBlankVoltage
            // 
            this.numericUpDown_LineBlankVoltage.Location = new System.Drawing.Point(121, 43);
            this.numericUpDown_LineBlankVoltage.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDown_LineBlankVoltage.Name = "numericUpDown_LineBlankVoltage";
            this.numericUpDown_LineBlankVoltage.Size = new System.Drawing.Size(95, 21);
            this.numericUpDown_LineBlankVoltage.TabIndex = 211;
            this.numericUpDown_LineBlankVoltage.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDown_LineBlankVoltage.ValueChanged += new System.EventHandler(this.numericUpDown_LineBlankVoltage_ValueChanged);
            // 
            // label_LineBlankVoltage
            // 
            this.label_LineBlankVoltage.AutoEllipsis = true;
            this.label_LineBlankVoltage.Location = new System.Drawing.Point(9, 41);
            this.label_LineBlankVoltage.Name = "label_LineBlankVoltage";
            this.label_LineBlankVoltage.Size = new System.Drawing.Size(80, 20);
            this.label_LineBlankVoltage.TabIndex = 213;
            this.label_LineBlankVoltage.Text = "行消隐电压：";
            this.label_LineBlankVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_StartScan2
            // 
            this.numericUpDown_StartScan2.Location = new System.Drawing.Point(432, 7);
            this.numericUpDown_StartScan2.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_StartScan2.Name = "numericUpDown_StartScan2";
            this.numericUpDown_StartScan2.Size = new System.Drawing.Size(93, 21);
            this.numericUpDown_StartScan2.TabIndex = 216;
            this.numericUpDown_StartScan2.Value = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_StartScan2.ValueChanged += new System.EventHandler(this.numericUpDown_StartScan2_ValueChanged);
            // 
            // label_SatrtScan2
            // 
            this.label_SatrtScan2.AutoEllipsis = true;
            this.label_SatrtScan2.Location = new System.Drawing.Point(319, 5);
            this.label_SatrtScan2.Name = "label_SatrtScan2";
            this.label_SatrtScan2.Size = new System.Drawing.Size(78, 20);
            this.label_SatrtScan2.TabIndex = 215;
            this.label_SatrtScan2.Text = "起始扫描2:";
            this.label_SatrtScan2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_StartScan1
            // 
            this.numericUpDown_StartScan1.Location = new System.Drawing.Point(121, 3);
            this.numericUpDown_StartScan1.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_StartScan1.Name = "numericUpDown_StartScan1";
            this.numericUpDown_StartScan1.Size = new System.Drawing.Size(95, 21);
            this.numericUpDown_StartScan1.TabIndex = 212;
            this.numericUpDown_StartScan1.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDown_StartScan1.ValueChanged += new System.EventHandler(this.numericUpDown_StartScan1_ValueChanged);
            // 
            // label_StartScan1
            // 
            this.label_StartScan1.AutoEllipsis = true;
            this.label_StartScan1.Location = new System.Drawing.Point(9, 3);
            this.label_StartScan1.Name = "label_StartScan1";
            this.label_StartScan1.Size = new System.Drawing.Size(76, 20);
            this.label_StartScan1.TabIndex = 214;
            this.label_StartScan1.Text = "起始扫描1:";
            this.label_StartScan1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_Capability_ChipGS6112
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.panel_9739Decode);
            this.Controls.Add(this.numTextBox_RefreshRate);
            this.Controls.Add(this.label_LEDRefreshRate50);
            this.Controls.Add(this.numTextBox_GrayScale);
            this.Controls.Add(this.label_GrayScale50);
            this.Controls.Add(this.comboBox_Phase);
            this.Controls.Add(this.label_Phase50);
            this.Controls.Add(this.label_BrightEcyValue);
            this.Controls.Add(this.label_BrightEfficiency50);
            this.Controls.Add(this.comboBox_Occupy);
            this.Controls.Add(this.label_OccupyPercent50);
            this.Controls.Add(this.label_Occupy50);
            this.Controls.Add(this.label_MHZ50);
            this.Controls.Add(this.comboBox_ShiftClock);
            this.Controls.Add(this.label_ShiftClock50);
            this.Name = "UC_Capability_ChipGS6112";
            this.Size = new System.Drawing.Size(633, 230);
            this.panel_9739Decode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineBlankVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartScan2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartScan1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_MHZ50;
        private Nova.Control.ComboBoxWithTooltip comboBox_ShiftClock;
        private System.Windows.Forms.Label label_ShiftClock50;
        private Nova.Control.ComboBoxWithTooltip comboBox_Occupy;
        private System.Windows.Forms.Label label_OccupyPercent50;
        private System.Windows.Forms.Label label_Occupy50;
        private System.Windows.Forms.Label label_BrightEcyValue;
        private System.Windows.Forms.Label label_BrightEfficiency50;
        private Nova.Control.ComboBoxWithTooltip comboBox_Phase;
        private System.Windows.Forms.Label label_Phase50;
        private Nova.Control.ModuleCabinetControl.NumTextBox numTextBox_GrayScale;
        private System.Windows.Forms.Label label_GrayScale50;
        private Nova.Control.ModuleCabinetControl.NumTextBox numTextBox_RefreshRate;
        private System.Windows.Forms.Label label_LEDRefreshRate50;
        private System.Windows.Forms.Panel panel_9739Decode;
        private System.Windows.Forms.NumericUpDown numericUpDown_LineBlankVoltage;
        private System.Windows.Forms.Label label_LineBlankVoltage;
        private System.Windows.Forms.NumericUpDown numericUpDown_StartScan2;
        private System.Windows.Forms.Label label_SatrtScan2;
        private System.Windows.Forms.NumericUpDown numericUpDown_StartScan1;
        private System.Windows.Forms.Label label_StartScan1;
    }
}
