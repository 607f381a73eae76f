namespace SyveTra.GigabitSystem.ChipDataClass
{
    partial class UC_Capability_ChipLS6853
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox_PerformanceParameter = new System.Windows.Forms.GroupBox();
            this.numericUpDown_Conpensate = new System.Windows.Forms.NumericUpDown();
            this.label_Phase = new System.Windows.Forms.Label();
            this.label_ClockPhase1 = new System.Windows.Forms.Label();
            this.crystalButton_Default = new Nova.Control.CrystalButton();
            this.label_ShiftClock = new System.Windows.Forms.Label();
            this.comboBox_ShiftClock = new Nova.Control.ComboBoxWithTooltip();
            this.label_MHZ36 = new System.Windows.Forms.Label();
            this.label_MaxRefresh = new System.Windows.Forms.Label();
            this.label_MaxFreUnit = new System.Windows.Forms.Label();
            this.comboBox_MaxRefresh = new Nova.Control.ComboBoxWithTooltip();
            this.lb_BrightEcyValue = new System.Windows.Forms.Label();
            this.label_BrightEfficiency36 = new System.Windows.Forms.Label();
            this.groupBox_RowDecoding = new System.Windows.Forms.GroupBox();
            this.label_ShadowThreeArange = new System.Windows.Forms.Label();
            this.numericUpDown_shadow = new System.Windows.Forms.NumericUpDown();
            this.label_shadowArange = new System.Windows.Forms.Label();
            this.label_ctrlEndPoint = new System.Windows.Forms.Label();
            this.label_lineCP = new System.Windows.Forms.Label();
            this.numericUpDown_ShadowThree = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LineShadow = new System.Windows.Forms.NumericUpDown();
            this.label_LineShadowLimit = new System.Windows.Forms.Label();
            this.label_LineShadowTime = new System.Windows.Forms.Label();
            this.LineCullingParameters = new System.Windows.Forms.GroupBox();
            this.label_RowEliminateVoltage1Range = new System.Windows.Forms.Label();
            this.numericUpDown_RowEliminateVoltage1 = new System.Windows.Forms.NumericUpDown();
            this.label_RowEliminateVoltage1 = new System.Windows.Forms.Label();
            this.comboBox_RowEliminateModeThree = new Nova.Control.ComboBoxWithTooltip();
            this.comboBox_RowEliminateModeTwo = new Nova.Control.ComboBoxWithTooltip();
            this.comboBox_RowEliminateModeOne = new Nova.Control.ComboBoxWithTooltip();
            this.label_RowDownClampLimit = new System.Windows.Forms.Label();
            this.numericUpDown_RowDownClampOne = new System.Windows.Forms.NumericUpDown();
            this.label_RowEliminationClamp = new System.Windows.Forms.Label();
            this.label_RowEliminateMode = new System.Windows.Forms.Label();
            this.groupBox_PerformanceParameter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Conpensate)).BeginInit();
            this.groupBox_RowDecoding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_shadow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ShadowThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineShadow)).BeginInit();
            this.LineCullingParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RowEliminateVoltage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RowDownClampOne)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_PerformanceParameter
            // 
            this.groupBox_PerformanceParameter.Controls.Add(this.numericUpDown_Conpensate);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_Phase);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_ClockPhase1);
            this.groupBox_PerformanceParameter.Controls.Add(this.crystalButton_Default);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_ShiftClock);
            this.groupBox_PerformanceParameter.Controls.Add(this.comboBox_ShiftClock);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_MHZ36);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_MaxRefresh);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_MaxFreUnit);
            this.groupBox_PerformanceParameter.Controls.Add(this.comboBox_MaxRefresh);
            this.groupBox_PerformanceParameter.Location = new System.Drawing.Point(11, 10);
            this.groupBox_PerformanceParameter.Name = "groupBox_PerformanceParameter";
            this.groupBox_PerformanceParameter.Size = new System.Drawing.Size(634, 79);
            this.groupBox_PerformanceParameter.TabIndex = 339;
            this.groupBox_PerformanceParameter.TabStop = false;
            this.groupBox_PerformanceParameter.Text = "性能参数";
            // 
            // numericUpDown_Conpensate
            // 
            this.numericUpDown_Conpensate.Location = new System.Drawing.Point(129, 44);
            this.numericUpDown_Conpensate.Maximum = new decimal(new int[] { 63, 0, 0, 0 });
            this.numericUpDown_Conpensate.Name = "numericUpDown_Conpensate";
            this.numericUpDown_Conpensate.Size = new System.Drawing.Size(76, 21);
            this.numericUpDown_Conpensate.TabIndex = 451;
            this.numericUpDown_Conpensate.ValueChanged += new System.EventHandler(this.numericUpDown_Conpensate_ValueChanged);
            // 
            // label_Phase
            // 
            this.label_Phase.AutoEllipsis = true;
            this.label_Phase.Location = new System.Drawing.Point(13, 44);
            this.label_Phase.Name = "label_Phase";
            this.label_Phase.Size = new System.Drawing.Size(100, 20);
            this.label_Phase.TabIndex = 450;
            this.label_Phase.Text = "DCLK相位:";
            this.label_Phase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ClockPhase1
            // 
            this.label_ClockPhase1.AutoEllipsis = true;
            this.label_ClockPhase1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_ClockPhase1.Location = new System.Drawing.Point(210, 44);
            this.label_ClockPhase1.Name = "label_ClockPhase1";
            this.label_ClockPhase1.Size = new System.Drawing.Size(42, 20);
            this.label_ClockPhase1.TabIndex = 452;
            this.label_ClockPhase1.Text = "(0~63)";
            this.label_ClockPhase1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // crystalButton_Default
            // 
            this.crystalButton_Default.AutoEllipsis = true;
            this.crystalButton_Default.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Default.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Default.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Default.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_Default.ButtonCornorRadius = 3;
            this.crystalButton_Default.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Default.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Default.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_Default.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Default.IsButtonFoucs = false;
            this.crystalButton_Default.Location = new System.Drawing.Point(262, 40);
            this.crystalButton_Default.Name = "crystalButton_Default";
            this.crystalButton_Default.Size = new System.Drawing.Size(53, 25);
            this.crystalButton_Default.TabIndex = 453;
            this.crystalButton_Default.Text = "默认";
            this.crystalButton_Default.Transparency = 50;
            this.crystalButton_Default.UseVisualStyleBackColor = false;
            this.crystalButton_Default.Click += new System.EventHandler(this.crystalButton_Default_Click);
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
            this.comboBox_ShiftClock.Size = new System.Drawing.Size(76, 20);
            this.comboBox_ShiftClock.TabIndex = 273;
            // 
            // label_MHZ36
            // 
            this.label_MHZ36.AutoEllipsis = true;
            this.label_MHZ36.Location = new System.Drawing.Point(215, 22);
            this.label_MHZ36.Name = "label_MHZ36";
            this.label_MHZ36.Size = new System.Drawing.Size(33, 15);
            this.label_MHZ36.TabIndex = 275;
            this.label_MHZ36.Text = "MHz";
            // 
            // label_MaxRefresh
            // 
            this.label_MaxRefresh.AutoEllipsis = true;
            this.label_MaxRefresh.Location = new System.Drawing.Point(372, 18);
            this.label_MaxRefresh.Name = "label_MaxRefresh";
            this.label_MaxRefresh.Size = new System.Drawing.Size(100, 20);
            this.label_MaxRefresh.TabIndex = 276;
            this.label_MaxRefresh.Text = "最高刷新率:";
            this.label_MaxRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_MaxFreUnit
            // 
            this.label_MaxFreUnit.AutoEllipsis = true;
            this.label_MaxFreUnit.Location = new System.Drawing.Point(568, 20);
            this.label_MaxFreUnit.Name = "label_MaxFreUnit";
            this.label_MaxFreUnit.Size = new System.Drawing.Size(33, 17);
            this.label_MaxFreUnit.TabIndex = 280;
            this.label_MaxFreUnit.Text = "Hz";
            // 
            // comboBox_MaxRefresh
            // 
            this.comboBox_MaxRefresh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_MaxRefresh.FormattingEnabled = true;
            this.comboBox_MaxRefresh.Location = new System.Drawing.Point(478, 17);
            this.comboBox_MaxRefresh.MaxDropDownItems = 60;
            this.comboBox_MaxRefresh.Name = "comboBox_MaxRefresh";
            this.comboBox_MaxRefresh.Size = new System.Drawing.Size(80, 20);
            this.comboBox_MaxRefresh.TabIndex = 306;
            // 
            // lb_BrightEcyValue
            // 
            this.lb_BrightEcyValue.AutoEllipsis = true;
            this.lb_BrightEcyValue.Location = new System.Drawing.Point(477, 23);
            this.lb_BrightEcyValue.Name = "lb_BrightEcyValue";
            this.lb_BrightEcyValue.Size = new System.Drawing.Size(52, 18);
            this.lb_BrightEcyValue.TabIndex = 456;
            this.lb_BrightEcyValue.Text = "80%";
            // 
            // label_BrightEfficiency36
            // 
            this.label_BrightEfficiency36.AutoEllipsis = true;
            this.label_BrightEfficiency36.Location = new System.Drawing.Point(374, 19);
            this.label_BrightEfficiency36.Name = "label_BrightEfficiency36";
            this.label_BrightEfficiency36.Size = new System.Drawing.Size(74, 20);
            this.label_BrightEfficiency36.TabIndex = 454;
            this.label_BrightEfficiency36.Text = "亮度有效率:";
            this.label_BrightEfficiency36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox_RowDecoding
            // 
            this.groupBox_RowDecoding.Controls.Add(this.label_ShadowThreeArange);
            this.groupBox_RowDecoding.Controls.Add(this.numericUpDown_shadow);
            this.groupBox_RowDecoding.Controls.Add(this.label_shadowArange);
            this.groupBox_RowDecoding.Controls.Add(this.label_ctrlEndPoint);
            this.groupBox_RowDecoding.Controls.Add(this.label_lineCP);
            this.groupBox_RowDecoding.Controls.Add(this.numericUpDown_ShadowThree);
            this.groupBox_RowDecoding.Controls.Add(this.numericUpDown_LineShadow);
            this.groupBox_RowDecoding.Controls.Add(this.label_LineShadowLimit);
            this.groupBox_RowDecoding.Controls.Add(this.label_LineShadowTime);
            this.groupBox_RowDecoding.Location = new System.Drawing.Point(11, 95);
            this.groupBox_RowDecoding.Name = "groupBox_RowDecoding";
            this.groupBox_RowDecoding.Size = new System.Drawing.Size(634, 75);
            this.groupBox_RowDecoding.TabIndex = 343;
            this.groupBox_RowDecoding.TabStop = false;
            this.groupBox_RowDecoding.Text = "行译码";
            // 
            // label_ShadowThreeArange
            // 
            this.label_ShadowThreeArange.AutoEllipsis = true;
            this.label_ShadowThreeArange.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_ShadowThreeArange.Location = new System.Drawing.Point(560, 16);
            this.label_ShadowThreeArange.Name = "label_ShadowThreeArange";
            this.label_ShadowThreeArange.Size = new System.Drawing.Size(65, 20);
            this.label_ShadowThreeArange.TabIndex = 338;
            this.label_ShadowThreeArange.Text = "(0-31)";
            this.label_ShadowThreeArange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_shadow
            // 
            this.numericUpDown_shadow.Location = new System.Drawing.Point(129, 46);
            this.numericUpDown_shadow.Maximum = new decimal(new int[] { 8191, 0, 0, 0 });
            this.numericUpDown_shadow.Minimum = new decimal(new int[] { 9, 0, 0, 0 });
            this.numericUpDown_shadow.Name = "numericUpDown_shadow";
            this.numericUpDown_shadow.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_shadow.TabIndex = 336;
            this.numericUpDown_shadow.Value = new decimal(new int[] { 9, 0, 0, 0 });
            this.numericUpDown_shadow.ValueChanged += new System.EventHandler(this.numericUpDown_shadow_ValueChanged);
            // 
            // label_shadowArange
            // 
            this.label_shadowArange.AutoEllipsis = true;
            this.label_shadowArange.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_shadowArange.Location = new System.Drawing.Point(200, 47);
            this.label_shadowArange.Name = "label_shadowArange";
            this.label_shadowArange.Size = new System.Drawing.Size(66, 20);
            this.label_shadowArange.TabIndex = 337;
            this.label_shadowArange.Text = "(>=9)";
            this.label_shadowArange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ctrlEndPoint
            // 
            this.label_ctrlEndPoint.AutoEllipsis = true;
            this.label_ctrlEndPoint.Location = new System.Drawing.Point(13, 46);
            this.label_ctrlEndPoint.Name = "label_ctrlEndPoint";
            this.label_ctrlEndPoint.Size = new System.Drawing.Size(110, 20);
            this.label_ctrlEndPoint.TabIndex = 335;
            this.label_ctrlEndPoint.Text = "余辉控制结束时刻";
            this.label_ctrlEndPoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_lineCP
            // 
            this.label_lineCP.AutoEllipsis = true;
            this.label_lineCP.Location = new System.Drawing.Point(372, 17);
            this.label_lineCP.Name = "label_lineCP";
            this.label_lineCP.Size = new System.Drawing.Size(83, 20);
            this.label_lineCP.TabIndex = 333;
            this.label_lineCP.Text = "换行时刻";
            this.label_lineCP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_ShadowThree
            // 
            this.numericUpDown_ShadowThree.Location = new System.Drawing.Point(478, 16);
            this.numericUpDown_ShadowThree.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericUpDown_ShadowThree.Name = "numericUpDown_ShadowThree";
            this.numericUpDown_ShadowThree.Size = new System.Drawing.Size(76, 21);
            this.numericUpDown_ShadowThree.TabIndex = 334;
            this.numericUpDown_ShadowThree.ValueChanged += new System.EventHandler(this.numericUpDown_ShadowThree_ValueChanged);
            // 
            // numericUpDown_LineShadow
            // 
            this.numericUpDown_LineShadow.Location = new System.Drawing.Point(129, 19);
            this.numericUpDown_LineShadow.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_LineShadow.Minimum = new decimal(new int[] { 9, 0, 0, 0 });
            this.numericUpDown_LineShadow.Name = "numericUpDown_LineShadow";
            this.numericUpDown_LineShadow.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_LineShadow.TabIndex = 134;
            this.numericUpDown_LineShadow.Value = new decimal(new int[] { 9, 0, 0, 0 });
            this.numericUpDown_LineShadow.ValueChanged += new System.EventHandler(this.numericUpDown_LineShadow_ValueChanged);
            // 
            // label_LineShadowLimit
            // 
            this.label_LineShadowLimit.AutoEllipsis = true;
            this.label_LineShadowLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_LineShadowLimit.Location = new System.Drawing.Point(200, 19);
            this.label_LineShadowLimit.Name = "label_LineShadowLimit";
            this.label_LineShadowLimit.Size = new System.Drawing.Size(54, 18);
            this.label_LineShadowLimit.TabIndex = 135;
            this.label_LineShadowLimit.Text = "(>=9)";
            this.label_LineShadowLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LineShadowTime
            // 
            this.label_LineShadowTime.AutoEllipsis = true;
            this.label_LineShadowTime.Location = new System.Drawing.Point(13, 17);
            this.label_LineShadowTime.Name = "label_LineShadowTime";
            this.label_LineShadowTime.Size = new System.Drawing.Size(80, 20);
            this.label_LineShadowTime.TabIndex = 133;
            this.label_LineShadowTime.Text = "行消影时间";
            this.label_LineShadowTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LineCullingParameters
            // 
            this.LineCullingParameters.Controls.Add(this.label_RowEliminateVoltage1Range);
            this.LineCullingParameters.Controls.Add(this.numericUpDown_RowEliminateVoltage1);
            this.LineCullingParameters.Controls.Add(this.label_RowEliminateVoltage1);
            this.LineCullingParameters.Controls.Add(this.comboBox_RowEliminateModeThree);
            this.LineCullingParameters.Controls.Add(this.comboBox_RowEliminateModeTwo);
            this.LineCullingParameters.Controls.Add(this.comboBox_RowEliminateModeOne);
            this.LineCullingParameters.Controls.Add(this.label_RowDownClampLimit);
            this.LineCullingParameters.Controls.Add(this.numericUpDown_RowDownClampOne);
            this.LineCullingParameters.Controls.Add(this.label_RowEliminationClamp);
            this.LineCullingParameters.Controls.Add(this.label_RowEliminateMode);
            this.LineCullingParameters.Controls.Add(this.lb_BrightEcyValue);
            this.LineCullingParameters.Controls.Add(this.label_BrightEfficiency36);
            this.LineCullingParameters.Location = new System.Drawing.Point(11, 176);
            this.LineCullingParameters.Name = "LineCullingParameters";
            this.LineCullingParameters.Size = new System.Drawing.Size(634, 141);
            this.LineCullingParameters.TabIndex = 344;
            this.LineCullingParameters.TabStop = false;
            this.LineCullingParameters.Text = "行消影参数";
            // 
            // label_RowEliminateVoltage1Range
            // 
            this.label_RowEliminateVoltage1Range.AutoEllipsis = true;
            this.label_RowEliminateVoltage1Range.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_RowEliminateVoltage1Range.Location = new System.Drawing.Point(191, 80);
            this.label_RowEliminateVoltage1Range.Name = "label_RowEliminateVoltage1Range";
            this.label_RowEliminateVoltage1Range.Size = new System.Drawing.Size(54, 20);
            this.label_RowEliminateVoltage1Range.TabIndex = 473;
            this.label_RowEliminateVoltage1Range.Text = "(0~3)";
            this.label_RowEliminateVoltage1Range.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_RowEliminateVoltage1
            // 
            this.numericUpDown_RowEliminateVoltage1.Location = new System.Drawing.Point(132, 79);
            this.numericUpDown_RowEliminateVoltage1.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_RowEliminateVoltage1.Name = "numericUpDown_RowEliminateVoltage1";
            this.numericUpDown_RowEliminateVoltage1.Size = new System.Drawing.Size(51, 21);
            this.numericUpDown_RowEliminateVoltage1.TabIndex = 472;
            this.numericUpDown_RowEliminateVoltage1.ValueChanged += new System.EventHandler(this.numericUpDown_RowEliminateVoltage1_ValueChanged);
            // 
            // label_RowEliminateVoltage1
            // 
            this.label_RowEliminateVoltage1.AutoEllipsis = true;
            this.label_RowEliminateVoltage1.Location = new System.Drawing.Point(13, 79);
            this.label_RowEliminateVoltage1.Name = "label_RowEliminateVoltage1";
            this.label_RowEliminateVoltage1.Size = new System.Drawing.Size(87, 20);
            this.label_RowEliminateVoltage1.TabIndex = 471;
            this.label_RowEliminateVoltage1.Text = "行消影电位0/1";
            this.label_RowEliminateVoltage1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_RowEliminateModeThree
            // 
            this.comboBox_RowEliminateModeThree.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RowEliminateModeThree.FormattingEnabled = true;
            this.comboBox_RowEliminateModeThree.Items.AddRange(new object[] { "RGB", "BGR", "RBG", "GRB", "GBR", "BRG" });
            this.comboBox_RowEliminateModeThree.Location = new System.Drawing.Point(242, 19);
            this.comboBox_RowEliminateModeThree.Name = "comboBox_RowEliminateModeThree";
            this.comboBox_RowEliminateModeThree.Size = new System.Drawing.Size(51, 20);
            this.comboBox_RowEliminateModeThree.TabIndex = 470;
            this.comboBox_RowEliminateModeThree.Visible = false;
            this.comboBox_RowEliminateModeThree.SelectedIndexChanged += new System.EventHandler(this.comboBox_RowEliminateModeOne_SelectedIndexChanged);
            // 
            // comboBox_RowEliminateModeTwo
            // 
            this.comboBox_RowEliminateModeTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RowEliminateModeTwo.FormattingEnabled = true;
            this.comboBox_RowEliminateModeTwo.Items.AddRange(new object[] { "RGB", "BGR", "RBG", "GRB", "GBR", "BRG" });
            this.comboBox_RowEliminateModeTwo.Location = new System.Drawing.Point(187, 19);
            this.comboBox_RowEliminateModeTwo.Name = "comboBox_RowEliminateModeTwo";
            this.comboBox_RowEliminateModeTwo.Size = new System.Drawing.Size(51, 20);
            this.comboBox_RowEliminateModeTwo.TabIndex = 469;
            this.comboBox_RowEliminateModeTwo.Visible = false;
            this.comboBox_RowEliminateModeTwo.SelectedIndexChanged += new System.EventHandler(this.comboBox_RowEliminateModeOne_SelectedIndexChanged);
            // 
            // comboBox_RowEliminateModeOne
            // 
            this.comboBox_RowEliminateModeOne.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RowEliminateModeOne.FormattingEnabled = true;
            this.comboBox_RowEliminateModeOne.Items.AddRange(new object[] { "RGB", "BGR", "RBG", "GRB", "GBR", "BRG" });
            this.comboBox_RowEliminateModeOne.Location = new System.Drawing.Point(132, 19);
            this.comboBox_RowEliminateModeOne.Name = "comboBox_RowEliminateModeOne";
            this.comboBox_RowEliminateModeOne.Size = new System.Drawing.Size(51, 20);
            this.comboBox_RowEliminateModeOne.TabIndex = 468;
            this.comboBox_RowEliminateModeOne.SelectedIndexChanged += new System.EventHandler(this.comboBox_RowEliminateModeOne_SelectedIndexChanged);
            // 
            // label_RowDownClampLimit
            // 
            this.label_RowDownClampLimit.AutoEllipsis = true;
            this.label_RowDownClampLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_RowDownClampLimit.Location = new System.Drawing.Point(192, 49);
            this.label_RowDownClampLimit.Name = "label_RowDownClampLimit";
            this.label_RowDownClampLimit.Size = new System.Drawing.Size(54, 20);
            this.label_RowDownClampLimit.TabIndex = 467;
            this.label_RowDownClampLimit.Text = "(0~7)";
            this.label_RowDownClampLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_RowDownClampOne
            // 
            this.numericUpDown_RowDownClampOne.Location = new System.Drawing.Point(132, 48);
            this.numericUpDown_RowDownClampOne.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_RowDownClampOne.Name = "numericUpDown_RowDownClampOne";
            this.numericUpDown_RowDownClampOne.Size = new System.Drawing.Size(51, 21);
            this.numericUpDown_RowDownClampOne.TabIndex = 464;
            this.numericUpDown_RowDownClampOne.ValueChanged += new System.EventHandler(this.numericUpDown_RowDownClampOne_ValueChanged);
            // 
            // label_RowEliminationClamp
            // 
            this.label_RowEliminationClamp.AutoEllipsis = true;
            this.label_RowEliminationClamp.Location = new System.Drawing.Point(16, 48);
            this.label_RowEliminationClamp.Name = "label_RowEliminationClamp";
            this.label_RowEliminationClamp.Size = new System.Drawing.Size(87, 20);
            this.label_RowEliminationClamp.TabIndex = 463;
            this.label_RowEliminationClamp.Text = "行消影钳位";
            this.label_RowEliminationClamp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_RowEliminateMode
            // 
            this.label_RowEliminateMode.AutoEllipsis = true;
            this.label_RowEliminateMode.Location = new System.Drawing.Point(16, 19);
            this.label_RowEliminateMode.Name = "label_RowEliminateMode";
            this.label_RowEliminateMode.Size = new System.Drawing.Size(83, 20);
            this.label_RowEliminateMode.TabIndex = 457;
            this.label_RowEliminateMode.Text = "行消影模式";
            this.label_RowEliminateMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_Capability_ChipLS6853
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.groupBox_RowDecoding);
            this.Controls.Add(this.LineCullingParameters);
            this.Controls.Add(this.groupBox_PerformanceParameter);
            this.Name = "UC_Capability_ChipLS6853";
            this.Size = new System.Drawing.Size(654, 340);
            this.groupBox_PerformanceParameter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Conpensate)).EndInit();
            this.groupBox_RowDecoding.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_shadow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ShadowThree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineShadow)).EndInit();
            this.LineCullingParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RowEliminateVoltage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RowDownClampOne)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_PerformanceParameter;
        private System.Windows.Forms.Label label_ShiftClock;
        private Nova.Control.ComboBoxWithTooltip comboBox_ShiftClock;
        private System.Windows.Forms.Label label_MHZ36;
        private System.Windows.Forms.Label label_MaxRefresh;
        private System.Windows.Forms.Label label_MaxFreUnit;
        private Nova.Control.ComboBoxWithTooltip comboBox_MaxRefresh;
        public System.Windows.Forms.NumericUpDown numericUpDown_Conpensate;
        public System.Windows.Forms.Label label_Phase;
        public System.Windows.Forms.Label label_ClockPhase1;
        public Nova.Control.CrystalButton crystalButton_Default;
        public System.Windows.Forms.Label lb_BrightEcyValue;
        public System.Windows.Forms.Label label_BrightEfficiency36;
        public System.Windows.Forms.GroupBox groupBox_RowDecoding;
        public System.Windows.Forms.Label label_ShadowThreeArange;
        public System.Windows.Forms.NumericUpDown numericUpDown_shadow;
        public System.Windows.Forms.Label label_shadowArange;
        public System.Windows.Forms.Label label_ctrlEndPoint;
        public System.Windows.Forms.Label label_lineCP;
        public System.Windows.Forms.NumericUpDown numericUpDown_ShadowThree;
        public System.Windows.Forms.NumericUpDown numericUpDown_LineShadow;
        public System.Windows.Forms.Label label_LineShadowLimit;
        public System.Windows.Forms.Label label_LineShadowTime;
        public System.Windows.Forms.GroupBox LineCullingParameters;
        public Nova.Control.ComboBoxWithTooltip comboBox_RowEliminateModeThree;
        public Nova.Control.ComboBoxWithTooltip comboBox_RowEliminateModeTwo;
        public Nova.Control.ComboBoxWithTooltip comboBox_RowEliminateModeOne;
        public System.Windows.Forms.Label label_RowDownClampLimit;
        public System.Windows.Forms.NumericUpDown numericUpDown_RowDownClampOne;
        public System.Windows.Forms.Label label_RowEliminationClamp;
        public System.Windows.Forms.Label label_RowEliminateMode;
        public System.Windows.Forms.Label label_RowEliminateVoltage1Range;
        public System.Windows.Forms.NumericUpDown numericUpDown_RowEliminateVoltage1;
        public System.Windows.Forms.Label label_RowEliminateVoltage1;
    }
}
