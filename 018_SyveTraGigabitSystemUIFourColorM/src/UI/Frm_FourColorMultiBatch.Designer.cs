namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI
{
    partial class Frm_FourColorMultiBatch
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models.RgbwAdjustValues rgbwAdjustValues1 = new SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models.RgbwAdjustValues();
            this.tabControl_Screens = new System.Windows.Forms.TabControl();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.label_BrightnessPercent = new System.Windows.Forms.Label();
            this.label_BrightnessValue = new System.Windows.Forms.Label();
            this.hScrollBar_Brightness = new System.Windows.Forms.HScrollBar();
            this.label_Brightness = new System.Windows.Forms.Label();
            this.checkBox_MultiBatchSwitch = new System.Windows.Forms.CheckBox();
            this.panel_ImportExport = new System.Windows.Forms.Panel();
            this.button_Erase = new Nova.Control.CrystalButton();
            this.button_Export = new Nova.Control.CrystalButton();
            this.button_Import = new Nova.Control.CrystalButton();
            this.panel_WorkArea = new System.Windows.Forms.Panel();
            this.groupBox_Main = new System.Windows.Forms.GroupBox();
            this.splitContainer_Main = new System.Windows.Forms.SplitContainer();
            this.panel_TopologyHost = new System.Windows.Forms.Panel();
            this.label_SelectionHint = new System.Windows.Forms.Label();
            this.uc_RgbwAdjust = new SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI.Controls.UC_FourColorRgbwAdjust();
            this.panel_ToolRow = new System.Windows.Forms.Panel();
            this.button_EyeDisplay = new System.Windows.Forms.Button();
            this.comboBox_DisplayPosition = new System.Windows.Forms.ComboBox();
            this.label_DisplayPosition = new System.Windows.Forms.Label();
            this.comboBox_DisplayMethod = new System.Windows.Forms.ComboBox();
            this.label_DisplayMethod = new System.Windows.Forms.Label();
            this.button_OverwriteApply = new Nova.Control.CrystalButton();
            this.checkBox_OverwriteEnable = new System.Windows.Forms.CheckBox();
            this.radio_ModeModule = new System.Windows.Forms.RadioButton();
            this.radio_ModeCabinet = new System.Windows.Forms.RadioButton();
            this.label_Mode = new System.Windows.Forms.Label();
            this.numeric_OwRows = new System.Windows.Forms.NumericUpDown();
            this.numeric_OwCols = new System.Windows.Forms.NumericUpDown();
            this.label_OwRows = new System.Windows.Forms.Label();
            this.label_OwCols = new System.Windows.Forms.Label();
            this.button_Close = new Nova.Control.CrystalButton();
            this.contextMenu_Topology = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip_Main = new System.Windows.Forms.ToolTip(this.components);
            this.panel_Top.SuspendLayout();
            this.panel_ImportExport.SuspendLayout();
            this.panel_WorkArea.SuspendLayout();
            this.groupBox_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Main)).BeginInit();
            this.splitContainer_Main.Panel1.SuspendLayout();
            this.splitContainer_Main.Panel2.SuspendLayout();
            this.splitContainer_Main.SuspendLayout();
            this.panel_ToolRow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_OwRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_OwCols)).BeginInit();
            this.contextMenu_Topology.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl_Screens
            // 
            this.tabControl_Screens.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl_Screens.Location = new System.Drawing.Point(0, 0);
            this.tabControl_Screens.Name = "tabControl_Screens";
            this.tabControl_Screens.SelectedIndex = 0;
            this.tabControl_Screens.Size = new System.Drawing.Size(1000, 28);
            this.tabControl_Screens.TabIndex = 0;
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.label_BrightnessPercent);
            this.panel_Top.Controls.Add(this.label_BrightnessValue);
            this.panel_Top.Controls.Add(this.hScrollBar_Brightness);
            this.panel_Top.Controls.Add(this.label_Brightness);
            this.panel_Top.Controls.Add(this.checkBox_MultiBatchSwitch);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Top.Location = new System.Drawing.Point(0, 28);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(1000, 40);
            this.panel_Top.TabIndex = 1;
            // 
            // label_BrightnessPercent
            // 
            this.label_BrightnessPercent.AutoSize = true;
            this.label_BrightnessPercent.Location = new System.Drawing.Point(506, 13);
            this.label_BrightnessPercent.Name = "label_BrightnessPercent";
            this.label_BrightnessPercent.Size = new System.Drawing.Size(11, 12);
            this.label_BrightnessPercent.TabIndex = 0;
            this.label_BrightnessPercent.Text = "%";
            // 
            // label_BrightnessValue
            // 
            this.label_BrightnessValue.AutoSize = true;
            this.label_BrightnessValue.Location = new System.Drawing.Point(471, 13);
            this.label_BrightnessValue.Name = "label_BrightnessValue";
            this.label_BrightnessValue.Size = new System.Drawing.Size(23, 12);
            this.label_BrightnessValue.TabIndex = 1;
            this.label_BrightnessValue.Text = "0.0";
            // 
            // hScrollBar_Brightness
            // 
            this.hScrollBar_Brightness.LargeChange = 1;
            this.hScrollBar_Brightness.Location = new System.Drawing.Point(80, 10);
            this.hScrollBar_Brightness.Maximum = 255;
            this.hScrollBar_Brightness.Name = "hScrollBar_Brightness";
            this.hScrollBar_Brightness.Size = new System.Drawing.Size(359, 20);
            this.hScrollBar_Brightness.TabIndex = 0;
            this.hScrollBar_Brightness.TabStop = true;
            this.hScrollBar_Brightness.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Brightness_Scroll);
            // 
            // label_Brightness
            // 
            this.label_Brightness.AutoSize = true;
            this.label_Brightness.Location = new System.Drawing.Point(12, 14);
            this.label_Brightness.Name = "label_Brightness";
            this.label_Brightness.Size = new System.Drawing.Size(59, 12);
            this.label_Brightness.TabIndex = 2;
            this.label_Brightness.Text = "亮度调节:";
            // 
            // checkBox_MultiBatchSwitch
            // 
            this.checkBox_MultiBatchSwitch.AutoSize = true;
            this.checkBox_MultiBatchSwitch.Location = new System.Drawing.Point(554, 12);
            this.checkBox_MultiBatchSwitch.Name = "checkBox_MultiBatchSwitch";
            this.checkBox_MultiBatchSwitch.Size = new System.Drawing.Size(84, 16);
            this.checkBox_MultiBatchSwitch.TabIndex = 1;
            this.checkBox_MultiBatchSwitch.Text = "多批次开关";
            this.checkBox_MultiBatchSwitch.UseVisualStyleBackColor = true;
            this.checkBox_MultiBatchSwitch.CheckedChanged += new System.EventHandler(this.checkBox_MultiBatchSwitch_CheckedChanged);
            // 
            // panel_ImportExport
            // 
            this.panel_ImportExport.Controls.Add(this.button_Erase);
            this.panel_ImportExport.Controls.Add(this.button_Export);
            this.panel_ImportExport.Controls.Add(this.button_Import);
            this.panel_ImportExport.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ImportExport.Location = new System.Drawing.Point(0, 68);
            this.panel_ImportExport.Name = "panel_ImportExport";
            this.panel_ImportExport.Size = new System.Drawing.Size(1000, 36);
            this.panel_ImportExport.TabIndex = 2;
            // 
            // button_Erase
            // 
            this.button_Erase.AutoEllipsis = true;
            this.button_Erase.AutoSize = false;
            this.button_Erase.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_Erase.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.button_Erase.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Erase.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.button_Erase.ButtonCornorRadius = 3;
            this.button_Erase.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Erase.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.button_Erase.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Erase.IsButtonFoucs = false;
            this.button_Erase.Location = new System.Drawing.Point(188, 4);
            this.button_Erase.Name = "button_Erase";
            this.button_Erase.Size = new System.Drawing.Size(80, 26);
            this.button_Erase.TabIndex = 2;
            this.button_Erase.Text = "擦除";
            this.button_Erase.Transparency = ((uint)(50u));
            this.button_Erase.UseVisualStyleBackColor = false;
            this.button_Erase.Visible = false;
            this.button_Erase.Click += new System.EventHandler(this.button_Erase_Click);
            // 
            // button_Export
            // 
            this.button_Export.AutoEllipsis = true;
            this.button_Export.AutoSize = false;
            this.button_Export.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_Export.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.button_Export.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Export.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.button_Export.ButtonCornorRadius = 3;
            this.button_Export.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Export.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.button_Export.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Export.IsButtonFoucs = false;
            this.button_Export.Location = new System.Drawing.Point(100, 4);
            this.button_Export.Name = "button_Export";
            this.button_Export.Size = new System.Drawing.Size(80, 26);
            this.button_Export.TabIndex = 1;
            this.button_Export.Text = "导出";
            this.button_Export.Transparency = ((uint)(50u));
            this.button_Export.UseVisualStyleBackColor = false;
            this.button_Export.Click += new System.EventHandler(this.button_Export_Click);
            // 
            // button_Import
            // 
            this.button_Import.AutoEllipsis = true;
            this.button_Import.AutoSize = false;
            this.button_Import.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_Import.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.button_Import.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Import.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.button_Import.ButtonCornorRadius = 3;
            this.button_Import.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Import.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.button_Import.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Import.IsButtonFoucs = false;
            this.button_Import.Location = new System.Drawing.Point(12, 4);
            this.button_Import.Name = "button_Import";
            this.button_Import.Size = new System.Drawing.Size(80, 26);
            this.button_Import.TabIndex = 0;
            this.button_Import.Text = "导入";
            this.button_Import.Transparency = ((uint)(50u));
            this.button_Import.UseVisualStyleBackColor = false;
            this.button_Import.Click += new System.EventHandler(this.button_Import_Click);
            // 
            // panel_WorkArea
            // 
            this.panel_WorkArea.Controls.Add(this.groupBox_Main);
            this.panel_WorkArea.Controls.Add(this.button_Close);
            this.panel_WorkArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_WorkArea.Location = new System.Drawing.Point(0, 104);
            this.panel_WorkArea.Name = "panel_WorkArea";
            this.panel_WorkArea.Padding = new System.Windows.Forms.Padding(8);
            this.panel_WorkArea.Size = new System.Drawing.Size(1000, 496);
            this.panel_WorkArea.TabIndex = 3;
            // 
            // groupBox_Main
            // 
            this.groupBox_Main.Controls.Add(this.splitContainer_Main);
            this.groupBox_Main.Controls.Add(this.panel_ToolRow);
            this.groupBox_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_Main.Location = new System.Drawing.Point(8, 8);
            this.groupBox_Main.Name = "groupBox_Main";
            this.groupBox_Main.Size = new System.Drawing.Size(984, 480);
            this.groupBox_Main.TabIndex = 0;
            this.groupBox_Main.TabStop = false;
            this.groupBox_Main.Text = "四色调节";
            // 
            // splitContainer_Main
            // 
            this.splitContainer_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Main.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer_Main.Location = new System.Drawing.Point(3, 53);
            this.splitContainer_Main.Name = "splitContainer_Main";
            // 
            // splitContainer_Main.Panel1
            // 
            this.splitContainer_Main.Panel1.Controls.Add(this.panel_TopologyHost);
            this.splitContainer_Main.Panel1.Controls.Add(this.label_SelectionHint);
            this.splitContainer_Main.Panel1MinSize = 320;
            // 
            // splitContainer_Main.Panel2
            // 
            this.splitContainer_Main.Panel2.Controls.Add(this.uc_RgbwAdjust);
            this.splitContainer_Main.Panel2MinSize = 280;
            this.splitContainer_Main.Size = new System.Drawing.Size(978, 424);
            this.splitContainer_Main.SplitterDistance = 680;
            this.splitContainer_Main.TabIndex = 1;
            // 
            // panel_TopologyHost
            // 
            this.panel_TopologyHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_TopologyHost.Location = new System.Drawing.Point(0, 0);
            this.panel_TopologyHost.Name = "panel_TopologyHost";
            this.panel_TopologyHost.Size = new System.Drawing.Size(680, 402);
            this.panel_TopologyHost.TabIndex = 0;
            // 
            // label_SelectionHint
            // 
            this.label_SelectionHint.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label_SelectionHint.Location = new System.Drawing.Point(0, 402);
            this.label_SelectionHint.Name = "label_SelectionHint";
            this.label_SelectionHint.Size = new System.Drawing.Size(680, 22);
            this.label_SelectionHint.TabIndex = 1;
            this.label_SelectionHint.Text = "请在左侧拓扑中选择箱体（支持多选）；右键或Ctrl+C/V可复制/粘贴";
            this.label_SelectionHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_RgbwAdjust
            // 
            this.uc_RgbwAdjust.BackColor = System.Drawing.Color.AliceBlue;
            this.uc_RgbwAdjust.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_RgbwAdjust.Location = new System.Drawing.Point(0, 0);
            this.uc_RgbwAdjust.Name = "uc_RgbwAdjust";
            this.uc_RgbwAdjust.Padding = new System.Windows.Forms.Padding(0, 0, 0, 22);
            this.uc_RgbwAdjust.SelectedPrimary = SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models.FourColorPrimary.White;
            this.uc_RgbwAdjust.Size = new System.Drawing.Size(294, 424);
            this.uc_RgbwAdjust.TabIndex = 0;
            rgbwAdjustValues1.BlueB = 0;
            rgbwAdjustValues1.BlueG = 0;
            rgbwAdjustValues1.BlueR = 0;
            rgbwAdjustValues1.GreenB = 0;
            rgbwAdjustValues1.GreenG = 0;
            rgbwAdjustValues1.GreenR = 0;
            rgbwAdjustValues1.RedB = 0;
            rgbwAdjustValues1.RedG = 0;
            rgbwAdjustValues1.RedR = 0;
            rgbwAdjustValues1.WhiteB = 0;
            rgbwAdjustValues1.WhiteG = 0;
            rgbwAdjustValues1.WhiteMain = 0;
            rgbwAdjustValues1.WhiteR = 0;
            this.uc_RgbwAdjust.Values = rgbwAdjustValues1;
            // 
            // panel_ToolRow
            // 
            this.panel_ToolRow.Controls.Add(this.button_EyeDisplay);
            this.panel_ToolRow.Controls.Add(this.comboBox_DisplayPosition);
            this.panel_ToolRow.Controls.Add(this.label_DisplayPosition);
            this.panel_ToolRow.Controls.Add(this.comboBox_DisplayMethod);
            this.panel_ToolRow.Controls.Add(this.label_DisplayMethod);
            this.panel_ToolRow.Controls.Add(this.button_OverwriteApply);
            this.panel_ToolRow.Controls.Add(this.checkBox_OverwriteEnable);
            this.panel_ToolRow.Controls.Add(this.radio_ModeModule);
            this.panel_ToolRow.Controls.Add(this.radio_ModeCabinet);
            this.panel_ToolRow.Controls.Add(this.label_Mode);
            this.panel_ToolRow.Controls.Add(this.numeric_OwRows);
            this.panel_ToolRow.Controls.Add(this.numeric_OwCols);
            this.panel_ToolRow.Controls.Add(this.label_OwRows);
            this.panel_ToolRow.Controls.Add(this.label_OwCols);
            this.panel_ToolRow.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ToolRow.Location = new System.Drawing.Point(3, 17);
            this.panel_ToolRow.Name = "panel_ToolRow";
            this.panel_ToolRow.Size = new System.Drawing.Size(978, 42);
            this.panel_ToolRow.TabIndex = 0;
            // 
            // button_EyeDisplay
            // 
            this.button_EyeDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_EyeDisplay.AutoSize = false;
            this.button_EyeDisplay.BackColor = System.Drawing.SystemColors.Control;
            this.button_EyeDisplay.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.button_EyeDisplay.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.button_EyeDisplay.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.button_EyeDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_EyeDisplay.Location = new System.Drawing.Point(940, 4);
            this.button_EyeDisplay.Name = "button_EyeDisplay";
            this.button_EyeDisplay.Size = new System.Drawing.Size(28, 26);
            this.button_EyeDisplay.TabIndex = 10;
            this.toolTip_Main.SetToolTip(this.button_EyeDisplay, "显示/隐藏打屏");
            this.button_EyeDisplay.UseVisualStyleBackColor = false;
            this.button_EyeDisplay.Click += new System.EventHandler(this.button_EyeDisplay_Click);
            this.button_EyeDisplay.Paint += new System.Windows.Forms.PaintEventHandler(this.button_EyeDisplay_Paint);
            // 
            // comboBox_DisplayPosition
            // 
            this.comboBox_DisplayPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DisplayPosition.FormattingEnabled = true;
            this.comboBox_DisplayPosition.Location = new System.Drawing.Point(900, 6);
            this.comboBox_DisplayPosition.Name = "comboBox_DisplayPosition";
            this.comboBox_DisplayPosition.Size = new System.Drawing.Size(100, 20);
            this.comboBox_DisplayPosition.TabIndex = 9;
            this.comboBox_DisplayPosition.SelectedIndexChanged += new System.EventHandler(this.comboBox_DisplayPosition_SelectedIndexChanged);
            // 
            // label_DisplayPosition
            // 
            this.label_DisplayPosition.AutoEllipsis = true;
            this.label_DisplayPosition.AutoSize = false;
            this.label_DisplayPosition.Location = new System.Drawing.Point(840, 11);
            this.label_DisplayPosition.Name = "label_DisplayPosition";
            this.label_DisplayPosition.Size = new System.Drawing.Size(53, 12);
            this.label_DisplayPosition.TabIndex = 8;
            this.label_DisplayPosition.Text = "打屏位置";
            this.toolTip_Main.SetToolTip(this.label_DisplayPosition, "打屏位置");
            // 
            // comboBox_DisplayMethod
            // 
            this.comboBox_DisplayMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DisplayMethod.FormattingEnabled = true;
            this.comboBox_DisplayMethod.Location = new System.Drawing.Point(740, 6);
            this.comboBox_DisplayMethod.Name = "comboBox_DisplayMethod";
            this.comboBox_DisplayMethod.Size = new System.Drawing.Size(90, 20);
            this.comboBox_DisplayMethod.TabIndex = 7;
            this.comboBox_DisplayMethod.SelectedIndexChanged += new System.EventHandler(this.comboBox_DisplayMethod_SelectedIndexChanged);
            // 
            // label_DisplayMethod
            // 
            this.label_DisplayMethod.AutoEllipsis = true;
            this.label_DisplayMethod.AutoSize = false;
            this.label_DisplayMethod.Location = new System.Drawing.Point(660, 11);
            this.label_DisplayMethod.Name = "label_DisplayMethod";
            this.label_DisplayMethod.Size = new System.Drawing.Size(53, 12);
            this.label_DisplayMethod.TabIndex = 6;
            this.label_DisplayMethod.Text = "打屏方式";
            this.toolTip_Main.SetToolTip(this.label_DisplayMethod, "打屏方式");
            // 
            // button_OverwriteApply
            // 
            this.button_OverwriteApply.AutoEllipsis = true;
            this.button_OverwriteApply.AutoSize = false;
            this.button_OverwriteApply.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_OverwriteApply.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.button_OverwriteApply.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_OverwriteApply.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.button_OverwriteApply.ButtonCornorRadius = 3;
            this.button_OverwriteApply.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_OverwriteApply.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.button_OverwriteApply.Enabled = false;
            this.button_OverwriteApply.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_OverwriteApply.IsButtonFoucs = false;
            this.button_OverwriteApply.Location = new System.Drawing.Point(300, 6);
            this.button_OverwriteApply.Name = "button_OverwriteApply";
            this.button_OverwriteApply.Size = new System.Drawing.Size(100, 22);
            this.button_OverwriteApply.TabIndex = 3;
            this.button_OverwriteApply.Text = "应用覆写";
            this.button_OverwriteApply.Transparency = ((uint)(50u));
            this.button_OverwriteApply.UseVisualStyleBackColor = false;
            this.button_OverwriteApply.Click += new System.EventHandler(this.button_OverwriteApply_Click);
            // 
            // checkBox_OverwriteEnable
            // 
            this.checkBox_OverwriteEnable.AutoSize = false;
            this.checkBox_OverwriteEnable.Location = new System.Drawing.Point(10, 10);
            this.checkBox_OverwriteEnable.Name = "checkBox_OverwriteEnable";
            this.checkBox_OverwriteEnable.Size = new System.Drawing.Size(96, 16);
            this.checkBox_OverwriteEnable.TabIndex = 0;
            this.checkBox_OverwriteEnable.Text = "箱体规格覆写";
            this.toolTip_Main.SetToolTip(this.checkBox_OverwriteEnable, "箱体规格覆写");
            this.checkBox_OverwriteEnable.UseVisualStyleBackColor = true;
            this.checkBox_OverwriteEnable.CheckedChanged += new System.EventHandler(this.checkBox_OverwriteEnable_CheckedChanged);
            // 
            // radio_ModeModule
            // 
            this.radio_ModeModule.AutoSize = false;
            this.radio_ModeModule.Location = new System.Drawing.Point(564, 9);
            this.radio_ModeModule.Name = "radio_ModeModule";
            this.radio_ModeModule.Size = new System.Drawing.Size(88, 16);
            this.radio_ModeModule.TabIndex = 5;
            this.radio_ModeModule.Text = "模组(F8)";
            this.toolTip_Main.SetToolTip(this.radio_ModeModule, "模组");
            this.radio_ModeModule.UseVisualStyleBackColor = true;
            this.radio_ModeModule.CheckedChanged += new System.EventHandler(this.radio_Mode_CheckedChanged);
            // 
            // radio_ModeCabinet
            // 
            this.radio_ModeCabinet.AutoSize = false;
            this.radio_ModeCabinet.Checked = true;
            this.radio_ModeCabinet.Location = new System.Drawing.Point(480, 9);
            this.radio_ModeCabinet.Name = "radio_ModeCabinet";
            this.radio_ModeCabinet.Size = new System.Drawing.Size(80, 16);
            this.radio_ModeCabinet.TabIndex = 4;
            this.radio_ModeCabinet.TabStop = true;
            this.radio_ModeCabinet.Text = "箱体(F7)";
            this.toolTip_Main.SetToolTip(this.radio_ModeCabinet, "箱体");
            this.radio_ModeCabinet.UseVisualStyleBackColor = true;
            this.radio_ModeCabinet.CheckedChanged += new System.EventHandler(this.radio_Mode_CheckedChanged);
            // 
            // label_Mode
            // 
            this.label_Mode.AutoEllipsis = true;
            this.label_Mode.AutoSize = false;
            this.label_Mode.Location = new System.Drawing.Point(420, 11);
            this.label_Mode.Name = "label_Mode";
            this.label_Mode.Size = new System.Drawing.Size(53, 12);
            this.label_Mode.TabIndex = 7;
            this.label_Mode.Text = "模式选择";
            this.toolTip_Main.SetToolTip(this.label_Mode, "模式选择");
            // 
            // numeric_OwRows
            // 
            this.numeric_OwRows.Enabled = false;
            this.numeric_OwRows.Location = new System.Drawing.Point(240, 7);
            this.numeric_OwRows.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.numeric_OwRows.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numeric_OwRows.Name = "numeric_OwRows";
            this.numeric_OwRows.Size = new System.Drawing.Size(48, 21);
            this.numeric_OwRows.TabIndex = 2;
            this.numeric_OwRows.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numeric_OwCols
            // 
            this.numeric_OwCols.Enabled = false;
            this.numeric_OwCols.Location = new System.Drawing.Point(148, 7);
            this.numeric_OwCols.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.numeric_OwCols.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numeric_OwCols.Name = "numeric_OwCols";
            this.numeric_OwCols.Size = new System.Drawing.Size(48, 21);
            this.numeric_OwCols.TabIndex = 1;
            this.numeric_OwCols.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_OwRows
            // 
            this.label_OwRows.AutoEllipsis = true;
            this.label_OwRows.AutoSize = false;
            this.label_OwRows.Location = new System.Drawing.Point(206, 11);
            this.label_OwRows.Name = "label_OwRows";
            this.label_OwRows.Size = new System.Drawing.Size(29, 12);
            this.label_OwRows.TabIndex = 8;
            this.label_OwRows.Text = "行数";
            this.toolTip_Main.SetToolTip(this.label_OwRows, "行数");
            // 
            // label_OwCols
            // 
            this.label_OwCols.AutoEllipsis = true;
            this.label_OwCols.AutoSize = false;
            this.label_OwCols.Location = new System.Drawing.Point(114, 11);
            this.label_OwCols.Name = "label_OwCols";
            this.label_OwCols.Size = new System.Drawing.Size(29, 12);
            this.label_OwCols.TabIndex = 9;
            this.label_OwCols.Text = "列数";
            this.toolTip_Main.SetToolTip(this.label_OwCols, "列数");
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.AutoEllipsis = true;
            this.button_Close.AutoSize = false;
            this.button_Close.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_Close.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.button_Close.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Close.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.button_Close.ButtonCornorRadius = 3;
            this.button_Close.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.button_Close.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.button_Close.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Close.IsButtonFoucs = false;
            this.button_Close.Location = new System.Drawing.Point(892, 458);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(90, 26);
            this.button_Close.TabIndex = 1;
            this.button_Close.Text = "关闭";
            this.button_Close.Transparency = ((uint)(50u));
            this.button_Close.UseVisualStyleBackColor = false;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // contextMenu_Topology
            // 
            this.contextMenu_Topology.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Copy,
            this.menuItem_Paste});
            this.contextMenu_Topology.Name = "contextMenu_Topology";
            this.contextMenu_Topology.Size = new System.Drawing.Size(101, 48);
            this.contextMenu_Topology.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Topology_Opening);
            // 
            // menuItem_Copy
            // 
            this.menuItem_Copy.Name = "menuItem_Copy";
            this.menuItem_Copy.Size = new System.Drawing.Size(100, 22);
            this.menuItem_Copy.Text = "复制";
            this.menuItem_Copy.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // menuItem_Paste
            // 
            this.menuItem_Paste.Name = "menuItem_Paste";
            this.menuItem_Paste.Size = new System.Drawing.Size(100, 22);
            this.menuItem_Paste.Text = "粘贴";
            this.menuItem_Paste.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // Frm_FourColorMultiBatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(1100, 600);
            this.Controls.Add(this.panel_WorkArea);
            this.Controls.Add(this.panel_ImportExport);
            this.Controls.Add(this.panel_Top);
            this.Controls.Add(this.tabControl_Screens);
            this.MinimumSize = new System.Drawing.Size(1100, 600);
            this.Name = "Frm_FourColorMultiBatch";
            this.KeyPreview = true;
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "四色多批次调节";
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.panel_ImportExport.ResumeLayout(false);
            this.panel_WorkArea.ResumeLayout(false);
            this.groupBox_Main.ResumeLayout(false);
            this.splitContainer_Main.Panel1.ResumeLayout(false);
            this.splitContainer_Main.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Main)).EndInit();
            this.splitContainer_Main.ResumeLayout(false);
            this.panel_ToolRow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numeric_OwRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_OwCols)).EndInit();
            this.contextMenu_Topology.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl_Screens;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.Label label_Brightness;
        private System.Windows.Forms.HScrollBar hScrollBar_Brightness;
        private System.Windows.Forms.Label label_BrightnessValue;
        private System.Windows.Forms.Label label_BrightnessPercent;
        private System.Windows.Forms.CheckBox checkBox_MultiBatchSwitch;
        private System.Windows.Forms.Panel panel_ImportExport;
        private Nova.Control.CrystalButton button_Import;
        private Nova.Control.CrystalButton button_Export;
        private Nova.Control.CrystalButton button_Erase;
        private System.Windows.Forms.Panel panel_WorkArea;
        private System.Windows.Forms.GroupBox groupBox_Main;
        private System.Windows.Forms.SplitContainer splitContainer_Main;
        private System.Windows.Forms.Panel panel_TopologyHost;
        private System.Windows.Forms.Label label_SelectionHint;
        private Controls.UC_FourColorRgbwAdjust uc_RgbwAdjust;
        private System.Windows.Forms.Panel panel_ToolRow;
        private System.Windows.Forms.CheckBox checkBox_OverwriteEnable;
        private System.Windows.Forms.RadioButton radio_ModeModule;
        private System.Windows.Forms.RadioButton radio_ModeCabinet;
        private System.Windows.Forms.Label label_Mode;
        private System.Windows.Forms.Label label_OwRows;
        private System.Windows.Forms.Label label_OwCols;
        private System.Windows.Forms.NumericUpDown numeric_OwRows;
        private System.Windows.Forms.NumericUpDown numeric_OwCols;
        private Nova.Control.CrystalButton button_OverwriteApply;
        private System.Windows.Forms.Label label_DisplayMethod;
        private System.Windows.Forms.ComboBox comboBox_DisplayMethod;
        private System.Windows.Forms.Label label_DisplayPosition;
        private System.Windows.Forms.ComboBox comboBox_DisplayPosition;
        private System.Windows.Forms.Button button_EyeDisplay;
        private Nova.Control.CrystalButton button_Close;
        private System.Windows.Forms.ContextMenuStrip contextMenu_Topology;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Copy;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Paste;
        private System.Windows.Forms.ToolTip toolTip_Main;
    }
}
