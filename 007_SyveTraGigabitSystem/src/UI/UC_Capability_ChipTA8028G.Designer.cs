namespace SyveTra.GigabitSystem.UI
{
    partial class UC_Capability_ChipTA8028G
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
            this.label_BPS = new System.Windows.Forms.Label();
            this.comboBox_ShiftClock = new System.Windows.Forms.ComboBox();
            this.label_ShiftClock3001 = new System.Windows.Forms.Label();
            this.label_GrayDepth = new System.Windows.Forms.Label();
            this.TextBox_GrayLevel = new System.Windows.Forms.TextBox();
            this.label_T1 = new System.Windows.Forms.Label();
            this.label_T0 = new System.Windows.Forms.Label();
            this.label_T1T = new System.Windows.Forms.Label();
            this.label_T0T = new System.Windows.Forms.Label();
            this.label_T1H = new System.Windows.Forms.Label();
            this.label_T1L = new System.Windows.Forms.Label();
            this.label_T0H = new System.Windows.Forms.Label();
            this.label_T0L = new System.Windows.Forms.Label();
            this.numUD_T1H = new System.Windows.Forms.NumericUpDown();
            this.numUD_T0L = new System.Windows.Forms.NumericUpDown();
            this.label_T1HUnit = new System.Windows.Forms.Label();
            this.label_T1LUnit = new System.Windows.Forms.Label();
            this.label_T0HUnit = new System.Windows.Forms.Label();
            this.label_T0LUnit = new System.Windows.Forms.Label();
            this.textBox_T0H = new System.Windows.Forms.TextBox();
            this.textBox_T1L = new System.Windows.Forms.TextBox();
            this.checkBox_myBTL = new System.Windows.Forms.CheckBox();
            this.numericUpDown_myShiftClock = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_T1H)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_T0L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_myShiftClock)).BeginInit();
            this.SuspendLayout();
            // 
            // label_BPS
            // 
            this.label_BPS.AutoEllipsis = true;
            this.label_BPS.Location = new System.Drawing.Point(198, 50);
            this.label_BPS.Name = "label_BPS";
            this.label_BPS.Size = new System.Drawing.Size(59, 20);
            this.label_BPS.TabIndex = 146;
            this.label_BPS.Text = "Kbps";
            this.label_BPS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_ShiftClock
            // 
            this.comboBox_ShiftClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ShiftClock.FormattingEnabled = true;
            this.comboBox_ShiftClock.Location = new System.Drawing.Point(97, 48);
            this.comboBox_ShiftClock.Name = "comboBox_ShiftClock";
            this.comboBox_ShiftClock.Size = new System.Drawing.Size(83, 20);
            this.comboBox_ShiftClock.TabIndex = 133;
            this.comboBox_ShiftClock.SelectedIndexChanged += new System.EventHandler(this.comboBox_ShiftClock_SelectedIndexChanged);
            // 
            // label_ShiftClock3001
            // 
            this.label_ShiftClock3001.AutoEllipsis = true;
            this.label_ShiftClock3001.Location = new System.Drawing.Point(19, 50);
            this.label_ShiftClock3001.Name = "label_ShiftClock3001";
            this.label_ShiftClock3001.Size = new System.Drawing.Size(71, 20);
            this.label_ShiftClock3001.TabIndex = 140;
            this.label_ShiftClock3001.Text = "波特率:";
            this.label_ShiftClock3001.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GrayDepth
            // 
            this.label_GrayDepth.AutoEllipsis = true;
            this.label_GrayDepth.Location = new System.Drawing.Point(19, 17);
            this.label_GrayDepth.Name = "label_GrayDepth";
            this.label_GrayDepth.Size = new System.Drawing.Size(73, 20);
            this.label_GrayDepth.TabIndex = 139;
            this.label_GrayDepth.Text = "灰度级数:";
            this.label_GrayDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextBox_GrayLevel
            // 
            this.TextBox_GrayLevel.Enabled = false;
            this.TextBox_GrayLevel.Location = new System.Drawing.Point(98, 17);
            this.TextBox_GrayLevel.Name = "TextBox_GrayLevel";
            this.TextBox_GrayLevel.ReadOnly = true;
            this.TextBox_GrayLevel.Size = new System.Drawing.Size(83, 21);
            this.TextBox_GrayLevel.TabIndex = 371;
            // 
            // label_T1
            // 
            this.label_T1.AutoEllipsis = true;
            this.label_T1.Location = new System.Drawing.Point(293, 17);
            this.label_T1.Name = "label_T1";
            this.label_T1.Size = new System.Drawing.Size(84, 20);
            this.label_T1.TabIndex = 374;
            this.label_T1.Text = "一码周期:";
            this.label_T1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T0
            // 
            this.label_T0.AutoEllipsis = true;
            this.label_T0.Location = new System.Drawing.Point(293, 110);
            this.label_T0.Name = "label_T0";
            this.label_T0.Size = new System.Drawing.Size(84, 20);
            this.label_T0.TabIndex = 375;
            this.label_T0.Text = "零码周期:";
            this.label_T0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T1T
            // 
            this.label_T1T.AutoEllipsis = true;
            this.label_T1T.Location = new System.Drawing.Point(383, 17);
            this.label_T1T.Name = "label_T1T";
            this.label_T1T.Size = new System.Drawing.Size(83, 20);
            this.label_T1T.TabIndex = 376;
            this.label_T1T.Text = "xx ns";
            // 
            // label_T0T
            // 
            this.label_T0T.AutoEllipsis = true;
            this.label_T0T.Location = new System.Drawing.Point(383, 112);
            this.label_T0T.Name = "label_T0T";
            this.label_T0T.Size = new System.Drawing.Size(83, 20);
            this.label_T0T.TabIndex = 377;
            this.label_T0T.Text = "xx ns";
            this.label_T0T.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T1H
            // 
            this.label_T1H.AutoEllipsis = true;
            this.label_T1H.Location = new System.Drawing.Point(293, 48);
            this.label_T1H.Name = "label_T1H";
            this.label_T1H.Size = new System.Drawing.Size(84, 20);
            this.label_T1H.TabIndex = 378;
            this.label_T1H.Text = "T1H:";
            this.label_T1H.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T1L
            // 
            this.label_T1L.AutoEllipsis = true;
            this.label_T1L.Location = new System.Drawing.Point(293, 79);
            this.label_T1L.Name = "label_T1L";
            this.label_T1L.Size = new System.Drawing.Size(84, 20);
            this.label_T1L.TabIndex = 379;
            this.label_T1L.Text = "T1L:";
            this.label_T1L.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T0H
            // 
            this.label_T0H.AutoEllipsis = true;
            this.label_T0H.Location = new System.Drawing.Point(293, 141);
            this.label_T0H.Name = "label_T0H";
            this.label_T0H.Size = new System.Drawing.Size(84, 20);
            this.label_T0H.TabIndex = 380;
            this.label_T0H.Text = "T0H:";
            this.label_T0H.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T0L
            // 
            this.label_T0L.AutoEllipsis = true;
            this.label_T0L.Location = new System.Drawing.Point(293, 172);
            this.label_T0L.Name = "label_T0L";
            this.label_T0L.Size = new System.Drawing.Size(84, 20);
            this.label_T0L.TabIndex = 381;
            this.label_T0L.Text = "T0L:";
            this.label_T0L.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUD_T1H
            // 
            this.numUD_T1H.Location = new System.Drawing.Point(383, 48);
            this.numUD_T1H.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numUD_T1H.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUD_T1H.Name = "numUD_T1H";
            this.numUD_T1H.Size = new System.Drawing.Size(83, 21);
            this.numUD_T1H.TabIndex = 391;
            this.numUD_T1H.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUD_T1H.ValueChanged += new System.EventHandler(this.numUD_T1H_ValueChanged);
            // 
            // numUD_T0L
            // 
            this.numUD_T0L.Location = new System.Drawing.Point(383, 172);
            this.numUD_T0L.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numUD_T0L.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUD_T0L.Name = "numUD_T0L";
            this.numUD_T0L.Size = new System.Drawing.Size(83, 21);
            this.numUD_T0L.TabIndex = 393;
            this.numUD_T0L.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUD_T0L.ValueChanged += new System.EventHandler(this.numUD_T0H_ValueChanged);
            // 
            // label_T1HUnit
            // 
            this.label_T1HUnit.AutoEllipsis = true;
            this.label_T1HUnit.Location = new System.Drawing.Point(479, 48);
            this.label_T1HUnit.Name = "label_T1HUnit";
            this.label_T1HUnit.Size = new System.Drawing.Size(86, 21);
            this.label_T1HUnit.TabIndex = 395;
            this.label_T1HUnit.Text = "* 8 = xxx";
            this.label_T1HUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T1LUnit
            // 
            this.label_T1LUnit.AutoEllipsis = true;
            this.label_T1LUnit.Location = new System.Drawing.Point(479, 78);
            this.label_T1LUnit.Name = "label_T1LUnit";
            this.label_T1LUnit.Size = new System.Drawing.Size(86, 23);
            this.label_T1LUnit.TabIndex = 396;
            this.label_T1LUnit.Text = "* 8 = xxx";
            this.label_T1LUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T0HUnit
            // 
            this.label_T0HUnit.AutoEllipsis = true;
            this.label_T0HUnit.Location = new System.Drawing.Point(479, 142);
            this.label_T0HUnit.Name = "label_T0HUnit";
            this.label_T0HUnit.Size = new System.Drawing.Size(86, 19);
            this.label_T0HUnit.TabIndex = 397;
            this.label_T0HUnit.Text = "* 8 = xxx";
            this.label_T0HUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_T0LUnit
            // 
            this.label_T0LUnit.AutoEllipsis = true;
            this.label_T0LUnit.Location = new System.Drawing.Point(479, 173);
            this.label_T0LUnit.Name = "label_T0LUnit";
            this.label_T0LUnit.Size = new System.Drawing.Size(86, 19);
            this.label_T0LUnit.TabIndex = 398;
            this.label_T0LUnit.Text = "* 8 = xxx";
            this.label_T0LUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_T0H
            // 
            this.textBox_T0H.Enabled = false;
            this.textBox_T0H.Location = new System.Drawing.Point(383, 141);
            this.textBox_T0H.Name = "textBox_T0H";
            this.textBox_T0H.ReadOnly = true;
            this.textBox_T0H.Size = new System.Drawing.Size(83, 21);
            this.textBox_T0H.TabIndex = 399;
            // 
            // textBox_T1L
            // 
            this.textBox_T1L.Enabled = false;
            this.textBox_T1L.Location = new System.Drawing.Point(383, 79);
            this.textBox_T1L.Name = "textBox_T1L";
            this.textBox_T1L.ReadOnly = true;
            this.textBox_T1L.Size = new System.Drawing.Size(83, 21);
            this.textBox_T1L.TabIndex = 400;
            // 
            // checkBox_myBTL
            // 
            this.checkBox_myBTL.AutoEllipsis = true;
            this.checkBox_myBTL.Location = new System.Drawing.Point(21, 84);
            this.checkBox_myBTL.Name = "checkBox_myBTL";
            this.checkBox_myBTL.Size = new System.Drawing.Size(160, 16);
            this.checkBox_myBTL.TabIndex = 401;
            this.checkBox_myBTL.Text = "开启自定义波特率";
            this.checkBox_myBTL.UseVisualStyleBackColor = true;
            this.checkBox_myBTL.Click += new System.EventHandler(this.checkBox_myBTL_Click);
            // 
            // numericUpDown_myShiftClock
            // 
            this.numericUpDown_myShiftClock.Location = new System.Drawing.Point(98, 48);
            this.numericUpDown_myShiftClock.Maximum = new decimal(new int[] { 1800, 0, 0, 0 });
            this.numericUpDown_myShiftClock.Minimum = new decimal(new int[] { 400, 0, 0, 0 });
            this.numericUpDown_myShiftClock.Name = "numericUpDown_myShiftClock";
            this.numericUpDown_myShiftClock.Size = new System.Drawing.Size(83, 21);
            this.numericUpDown_myShiftClock.TabIndex = 402;
            this.numericUpDown_myShiftClock.Value = new decimal(new int[] { 400, 0, 0, 0 });
            this.numericUpDown_myShiftClock.ValueChanged += new System.EventHandler(this.numericUpDown_myShiftClock_ValueChanged);
            // 
            // UC_Capability_ChipTA8028G
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.checkBox_myBTL);
            this.Controls.Add(this.textBox_T1L);
            this.Controls.Add(this.textBox_T0H);
            this.Controls.Add(this.label_T0LUnit);
            this.Controls.Add(this.label_T0HUnit);
            this.Controls.Add(this.label_T1LUnit);
            this.Controls.Add(this.label_T1HUnit);
            this.Controls.Add(this.numUD_T0L);
            this.Controls.Add(this.numUD_T1H);
            this.Controls.Add(this.label_T0L);
            this.Controls.Add(this.label_T0H);
            this.Controls.Add(this.label_T1L);
            this.Controls.Add(this.label_T1H);
            this.Controls.Add(this.label_T0T);
            this.Controls.Add(this.label_T1T);
            this.Controls.Add(this.label_T0);
            this.Controls.Add(this.label_T1);
            this.Controls.Add(this.TextBox_GrayLevel);
            this.Controls.Add(this.label_BPS);
            this.Controls.Add(this.comboBox_ShiftClock);
            this.Controls.Add(this.label_ShiftClock3001);
            this.Controls.Add(this.label_GrayDepth);
            this.Controls.Add(this.numericUpDown_myShiftClock);
            this.Name = "UC_Capability_ChipTA8028G";
            this.Size = new System.Drawing.Size(579, 208);
            ((System.ComponentModel.ISupportInitialize)(this.numUD_T1H)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_T0L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_myShiftClock)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBox_ShiftClock;
        private System.Windows.Forms.Label label_ShiftClock3001;
        private System.Windows.Forms.Label label_GrayDepth;
        private System.Windows.Forms.Label label_BPS;
        private System.Windows.Forms.TextBox TextBox_GrayLevel;
        private System.Windows.Forms.Label label_T1;
        private System.Windows.Forms.Label label_T0;
        private System.Windows.Forms.Label label_T1T;
        private System.Windows.Forms.Label label_T0T;
        private System.Windows.Forms.Label label_T1H;
        private System.Windows.Forms.Label label_T1L;
        private System.Windows.Forms.Label label_T0H;
        private System.Windows.Forms.Label label_T0L;
        private System.Windows.Forms.NumericUpDown numUD_T1H;
        private System.Windows.Forms.NumericUpDown numUD_T0L;
        private System.Windows.Forms.Label label_T1HUnit;
        private System.Windows.Forms.Label label_T1LUnit;
        private System.Windows.Forms.Label label_T0HUnit;
        private System.Windows.Forms.Label label_T0LUnit;
        private System.Windows.Forms.TextBox textBox_T0H;
        private System.Windows.Forms.TextBox textBox_T1L;
        private System.Windows.Forms.CheckBox checkBox_myBTL;
        private System.Windows.Forms.NumericUpDown numericUpDown_myShiftClock;
    }
}
