namespace SyveTra.GigabitSystem.ChipDataClass
{
    partial class UC_Capability_ChipLS9025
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.groupBox_PerformanceParameter = new System.Windows.Forms.GroupBox();
            this.lb_BrightEcyValue = new System.Windows.Forms.Label();
            this.label_BrightEfficiency50 = new System.Windows.Forms.Label();
            this.numericUpDown_ICNumPerLine = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ICNumTotal = new System.Windows.Forms.NumericUpDown();
            this.label_ICNum = new System.Windows.Forms.Label();
            this.label_ShiftClock = new System.Windows.Forms.Label();
            this.comboBox_ShiftClock = new Nova.Control.ComboBoxWithTooltip();
            this.label_MHZ = new System.Windows.Forms.Label();
            this.label_MaxRefresh = new System.Windows.Forms.Label();
            this.label_HZ = new System.Windows.Forms.Label();
            this.comboBox_MaxRefresh = new Nova.Control.ComboBoxWithTooltip();
            this.groupBox_PerformanceParameter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ICNumPerLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ICNumTotal)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_PerformanceParameter
            // 
            this.groupBox_PerformanceParameter.Controls.Add(this.lb_BrightEcyValue);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_BrightEfficiency50);
            this.groupBox_PerformanceParameter.Controls.Add(this.numericUpDown_ICNumPerLine);
            this.groupBox_PerformanceParameter.Controls.Add(this.numericUpDown_ICNumTotal);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_ICNum);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_ShiftClock);
            this.groupBox_PerformanceParameter.Controls.Add(this.comboBox_ShiftClock);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_MHZ);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_MaxRefresh);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_HZ);
            this.groupBox_PerformanceParameter.Controls.Add(this.comboBox_MaxRefresh);
            this.groupBox_PerformanceParameter.Location = new System.Drawing.Point(11, 10);
            this.groupBox_PerformanceParameter.Name = "groupBox_PerformanceParameter";
            this.groupBox_PerformanceParameter.Size = new System.Drawing.Size(606, 213);
            this.groupBox_PerformanceParameter.TabIndex = 339;
            this.groupBox_PerformanceParameter.TabStop = false;
            this.groupBox_PerformanceParameter.Text = "性能参数";
            // 
            // lb_BrightEcyValue
            // 
            this.lb_BrightEcyValue.Location = new System.Drawing.Point(127, 121);
            this.lb_BrightEcyValue.Name = "lb_BrightEcyValue";
            this.lb_BrightEcyValue.Size = new System.Drawing.Size(36, 16);
            this.lb_BrightEcyValue.TabIndex = 449;
            this.lb_BrightEcyValue.Text = "5";
            this.lb_BrightEcyValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_BrightEfficiency50
            // 
            this.label_BrightEfficiency50.AutoEllipsis = true;
            this.label_BrightEfficiency50.Location = new System.Drawing.Point(14, 117);
            this.label_BrightEfficiency50.Name = "label_BrightEfficiency50";
            this.label_BrightEfficiency50.Size = new System.Drawing.Size(100, 20);
            this.label_BrightEfficiency50.TabIndex = 447;
            this.label_BrightEfficiency50.Text = "亮度有效率";
            this.label_BrightEfficiency50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_ICNumPerLine
            // 
            this.numericUpDown_ICNumPerLine.Location = new System.Drawing.Point(227, 51);
            this.numericUpDown_ICNumPerLine.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDown_ICNumPerLine.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ICNumPerLine.Name = "numericUpDown_ICNumPerLine";
            this.numericUpDown_ICNumPerLine.Size = new System.Drawing.Size(78, 21);
            this.numericUpDown_ICNumPerLine.TabIndex = 446;
            this.numericUpDown_ICNumPerLine.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ICNumPerLine.Visible = false;
            // 
            // numericUpDown_ICNumTotal
            // 
            this.numericUpDown_ICNumTotal.Location = new System.Drawing.Point(129, 51);
            this.numericUpDown_ICNumTotal.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDown_ICNumTotal.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ICNumTotal.Name = "numericUpDown_ICNumTotal";
            this.numericUpDown_ICNumTotal.Size = new System.Drawing.Size(83, 21);
            this.numericUpDown_ICNumTotal.TabIndex = 445;
            this.numericUpDown_ICNumTotal.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_ICNum
            // 
            this.label_ICNum.AutoEllipsis = true;
            this.label_ICNum.Location = new System.Drawing.Point(13, 49);
            this.label_ICNum.Name = "label_ICNum";
            this.label_ICNum.Size = new System.Drawing.Size(100, 20);
            this.label_ICNum.TabIndex = 307;
            this.label_ICNum.Text = "IC数:";
            this.label_ICNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ShiftClock
            // 
            this.label_ShiftClock.AutoEllipsis = true;
            this.label_ShiftClock.Location = new System.Drawing.Point(13, 17);
            this.label_ShiftClock.Name = "label_ShiftClock";
            this.label_ShiftClock.Size = new System.Drawing.Size(100, 20);
            this.label_ShiftClock.TabIndex = 274;
            this.label_ShiftClock.Text = "DCLK频率:";
            this.label_ShiftClock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_ShiftClock
            // 
            this.comboBox_ShiftClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ShiftClock.FormattingEnabled = true;
            this.comboBox_ShiftClock.Location = new System.Drawing.Point(129, 18);
            this.comboBox_ShiftClock.MaxDropDownItems = 60;
            this.comboBox_ShiftClock.Name = "comboBox_ShiftClock";
            this.comboBox_ShiftClock.Size = new System.Drawing.Size(83, 20);
            this.comboBox_ShiftClock.TabIndex = 273;
            // 
            // label_MHZ
            // 
            this.label_MHZ.AutoEllipsis = true;
            this.label_MHZ.Location = new System.Drawing.Point(218, 21);
            this.label_MHZ.Name = "label_MHZ";
            this.label_MHZ.Size = new System.Drawing.Size(33, 15);
            this.label_MHZ.TabIndex = 275;
            this.label_MHZ.Text = "MHz";
            // 
            // label_MaxRefresh
            // 
            this.label_MaxRefresh.AutoEllipsis = true;
            this.label_MaxRefresh.Location = new System.Drawing.Point(14, 83);
            this.label_MaxRefresh.Name = "label_MaxRefresh";
            this.label_MaxRefresh.Size = new System.Drawing.Size(100, 20);
            this.label_MaxRefresh.TabIndex = 276;
            this.label_MaxRefresh.Text = "最高刷新率:";
            this.label_MaxRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_HZ
            // 
            this.label_HZ.AutoEllipsis = true;
            this.label_HZ.Location = new System.Drawing.Point(225, 88);
            this.label_HZ.Name = "label_HZ";
            this.label_HZ.Size = new System.Drawing.Size(33, 16);
            this.label_HZ.TabIndex = 280;
            this.label_HZ.Text = "Hz";
            // 
            // comboBox_MaxRefresh
            // 
            this.comboBox_MaxRefresh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_MaxRefresh.FormattingEnabled = true;
            this.comboBox_MaxRefresh.Location = new System.Drawing.Point(129, 84);
            this.comboBox_MaxRefresh.MaxDropDownItems = 60;
            this.comboBox_MaxRefresh.Name = "comboBox_MaxRefresh";
            this.comboBox_MaxRefresh.Size = new System.Drawing.Size(83, 20);
            this.comboBox_MaxRefresh.TabIndex = 306;
            // 
            // UC_Capability_ChipLS9025
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_PerformanceParameter);
            this.Name = "UC_Capability_ChipLS9025";
            this.Size = new System.Drawing.Size(629, 232);
            this.groupBox_PerformanceParameter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ICNumPerLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ICNumTotal)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_PerformanceParameter;
        private System.Windows.Forms.Label label_ShiftClock;
        private Nova.Control.ComboBoxWithTooltip comboBox_ShiftClock;
        private System.Windows.Forms.Label label_MHZ;
        private System.Windows.Forms.Label label_MaxRefresh;
        private System.Windows.Forms.Label label_HZ;
        private Nova.Control.ComboBoxWithTooltip comboBox_MaxRefresh;
        private System.Windows.Forms.Label label_ICNum;
        private System.Windows.Forms.NumericUpDown numericUpDown_ICNumTotal;
        private System.Windows.Forms.Label label_BrightEfficiency50;
        private System.Windows.Forms.NumericUpDown numericUpDown_ICNumPerLine;
        private System.Windows.Forms.Label lb_BrightEcyValue;
    }
}
