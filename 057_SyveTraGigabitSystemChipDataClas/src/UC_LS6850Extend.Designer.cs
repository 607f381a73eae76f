using SyveTra.GigabitSystem.UI.NewChip;
using Nova.Message;


namespace SyveTra.GigabitSystem.ChipDataClass
{
    partial class UC_LS6850Extend
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl_Extend = new System.Windows.Forms.TabControl();
            this.tabPage_Common = new System.Windows.Forms.TabPage();
            this.label_Gain = new System.Windows.Forms.GroupBox();
            this.floatNumberTextbox_BCurrentGain = new Nova.Control.FloatNumberTextbox();
            this.floatNumberTextbox_GCurrentGain = new Nova.Control.FloatNumberTextbox();
            this.floatNumberTextbox_RCurrentGain = new Nova.Control.FloatNumberTextbox();
            this.checkBox_WhiteBalance = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.hScrollBar_BCurrentGain = new System.Windows.Forms.HScrollBar();
            this.hScrollBar_GCurrentGain = new System.Windows.Forms.HScrollBar();
            this.hScrollBar_RCurrentGain = new System.Windows.Forms.HScrollBar();
            this.crystalButton_SendData = new Nova.Control.CrystalButton();
            this.groupBox_NormalSet = new System.Windows.Forms.GroupBox();
            this.crystalButton_Test = new Nova.Control.CrystalButton();
            this.checkBox_GammaParameter = new System.Windows.Forms.CheckBox();
            this.panel_GammaParan = new System.Windows.Forms.Panel();
            this.label_GammaParaRange = new System.Windows.Forms.Label();
            this.label_GammaShiftRange = new System.Windows.Forms.Label();
            this.numericUpDown_GammaValue = new System.Windows.Forms.NumericUpDown();
            this.label_GammaModulus9960 = new System.Windows.Forms.Label();
            this.numericUpDown_GammaStep = new System.Windows.Forms.NumericUpDown();
            this.textBox_minGama = new System.Windows.Forms.TextBox();
            this.label_minGama = new System.Windows.Forms.Label();
            this.crystalButton_DefaultGamma = new Nova.Control.CrystalButton();
            this.textBox_MaxGama = new System.Windows.Forms.TextBox();
            this.label_MaxGama = new System.Windows.Forms.Label();
            this.label_GammaStep = new System.Windows.Forms.Label();
            this.checkBox_65535Align = new System.Windows.Forms.CheckBox();
            this.checkBox_CustomGamma = new System.Windows.Forms.CheckBox();
            this.label_GammaBits = new System.Windows.Forms.Label();
            this.textBox_GammaBits = new System.Windows.Forms.TextBox();
            this.label_OpenTestGradeRange = new System.Windows.Forms.Label();
            this.numericUpDown_blueOpenTest = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_greenOpenTest = new System.Windows.Forms.NumericUpDown();
            this.label_OpenTestGrade = new System.Windows.Forms.Label();
            this.numericUpDown_redOpenTest = new System.Windows.Forms.NumericUpDown();
            this.checkBox_OpenTestSwitch = new System.Windows.Forms.CheckBox();
            this.label_BrightnessMaximumUnit = new System.Windows.Forms.Label();
            this.numericUpDown_BrightnessMaximum = new System.Windows.Forms.NumericUpDown();
            this.label_TheBrightness = new System.Windows.Forms.Label();
            this.numericUpDown_BLowGrayColorCompensation = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GLowGrayColorCompensation = new System.Windows.Forms.NumericUpDown();
            this.label_LowGrayColorCompensationUnit = new System.Windows.Forms.Label();
            this.numericUpDown_RLowGrayColorCompensation = new System.Windows.Forms.NumericUpDown();
            this.label_LowAshColorCastCompensation = new System.Windows.Forms.Label();
            this.numericUpDown_BVC1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GVC1 = new System.Windows.Forms.NumericUpDown();
            this.label_VC1Range = new System.Windows.Forms.Label();
            this.numericUpDown_RVC1 = new System.Windows.Forms.NumericUpDown();
            this.label_VC1 = new System.Windows.Forms.Label();
            this.numericUpDown_BBlankingLevel = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GBlankingLevel = new System.Windows.Forms.NumericUpDown();
            this.label_BlankingLevelRange = new System.Windows.Forms.Label();
            this.numericUpDown_RBlankingLevel = new System.Windows.Forms.NumericUpDown();
            this.label_ShadowEliminationLevel1 = new System.Windows.Forms.Label();
            this.numericUpDown_BCouplingOptimizationOne = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GCouplingOptimizationOne = new System.Windows.Forms.NumericUpDown();
            this.label_CouplingOptimizationOneRange = new System.Windows.Forms.Label();
            this.numericUpDown_RCouplingOptimizationOne = new System.Windows.Forms.NumericUpDown();
            this.label_CrossCouplingToAdjust = new System.Windows.Forms.Label();
            this.numericUpDown_BCaterpillarOptimization = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GCaterpillarOptimization = new System.Windows.Forms.NumericUpDown();
            this.label_CaterpillarOptimizationRange = new System.Windows.Forms.Label();
            this.numericUpDown_RCaterpillarOptimization = new System.Windows.Forms.NumericUpDown();
            this.label_CaterpillarOptimization = new System.Windows.Forms.Label();
            this.numericUpDown_BTimeDivisionOpen = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GTimeDivisionOpen = new System.Windows.Forms.NumericUpDown();
            this.label_TimeDivisionOpenRange = new System.Windows.Forms.Label();
            this.numericUpDown_RTimeDivisionOpen = new System.Windows.Forms.NumericUpDown();
            this.label_TimeDivisionOpen = new System.Windows.Forms.Label();
            this.label_PictureOptimizationRange = new System.Windows.Forms.Label();
            this.numericUpDown_PictureOptimization = new System.Windows.Forms.NumericUpDown();
            this.checkBox_TakePhotosOptimization = new System.Windows.Forms.Label();
            this.tabPage_Extend = new System.Windows.Forms.TabPage();
            this.groupBox_AnotherConfig = new System.Windows.Forms.GroupBox();
            this.label_FlikerRange = new System.Windows.Forms.Label();
            this.numericUpDown_MultiRateB = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_Filker = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_MultiRateG = new System.Windows.Forms.NumericUpDown();
            this.label_showHigh = new System.Windows.Forms.Label();
            this.checkBox_PassThrough = new System.Windows.Forms.CheckBox();
            this.label_SlowOpen3 = new System.Windows.Forms.Label();
            this.numericUpDown_ColEliminateUpPointTwo = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineBlue = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineGreen = new System.Windows.Forms.NumericUpDown();
            this.label_ColEliminateUpPointLimit = new System.Windows.Forms.Label();
            this.label_FirstLineRedL = new System.Windows.Forms.Label();
            this.numericUpDown_ColEliminateUpPointOne = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineRed = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ColEliminateUpPointThree = new System.Windows.Forms.NumericUpDown();
            this.label_SlowOpen1 = new System.Windows.Forms.Label();
            this.label_SlowOpen2 = new System.Windows.Forms.Label();
            this.numericUpDown_ColUpVoltateOne = new System.Windows.Forms.NumericUpDown();
            this.label__ColUpVoltateLimit = new System.Windows.Forms.Label();
            this.numericUpDown_ColUpVoltateThree = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ColUpVoltateTwo = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_MultiRateR = new System.Windows.Forms.NumericUpDown();
            this.label_MultiRateRange = new System.Windows.Forms.Label();
            this.label_CurrentResistance = new System.Windows.Forms.Label();
            this.numericUpDown_Conpensate = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_Conpensate = new Nova.Control.CrystalButton();
            this.label_ConpenSation = new System.Windows.Forms.Label();
            this.comboBox_StartRefresh = new Nova.Control.ComboBoxWithTooltip();
            this.comboBox_highNumber = new Nova.Control.ComboBoxWithTooltip();
            this.label_highNumber = new System.Windows.Forms.Label();
            this.label_Hz = new System.Windows.Forms.Label();
            this.label_StartRefresh = new System.Windows.Forms.Label();
            this.label_FixValueRange = new System.Windows.Forms.Label();
            this.label_FixValue = new System.Windows.Forms.Label();
            this.numericUpDown_FixValue = new System.Windows.Forms.NumericUpDown();
            this.label_sysClkAndPhase_range = new System.Windows.Forms.Label();
            this.numericUpDown_sysClkAndPhase = new System.Windows.Forms.NumericUpDown();
            this.label_Frame_range = new System.Windows.Forms.Label();
            this.numericUpDown_Frame = new System.Windows.Forms.NumericUpDown();
            this.label_sysClkAndPhase = new System.Windows.Forms.Label();
            this.label_MHz = new System.Windows.Forms.Label();
            this.label_Frequence = new System.Windows.Forms.Label();
            this.label_Frame = new System.Windows.Forms.Label();
            this.comboBoxWithTooltip1 = new Nova.Control.ComboBoxWithTooltip();
            this.checkBox_CorrectionEnable = new System.Windows.Forms.CheckBox();
            this.crystalButton_LineClockPhaseDefual = new Nova.Control.CrystalButton();
            this.label_LineOutPutDalayLimit = new System.Windows.Forms.Label();
            this.label_ElectricityAmend = new System.Windows.Forms.CheckBox();
            this.numericUpDown_LineOutPutDalay = new System.Windows.Forms.NumericUpDown();
            this.label_LineOutPutDalay = new System.Windows.Forms.Label();
            this.label_LineClockPhaseLimit = new System.Windows.Forms.Label();
            this.numericUpDown_LineClockPhase = new System.Windows.Forms.NumericUpDown();
            this.label_LineClockPhase = new System.Windows.Forms.Label();
            this.label_RowMergeModeLimit = new System.Windows.Forms.Label();
            this.numericUpDown_RowMergeMode = new System.Windows.Forms.NumericUpDown();
            this.label_RowMergeMode = new System.Windows.Forms.Label();
            this.numericUpDown_StartColorFour = new System.Windows.Forms.NumericUpDown();
            this.label_StartColorLimit = new System.Windows.Forms.Label();
            this.label_StartColor = new System.Windows.Forms.Label();
            this.numericUpDown_CommunicationPWMLow = new System.Windows.Forms.NumericUpDown();
            this.label_CommunicationPWMRange = new System.Windows.Forms.Label();
            this.numericUpDown_CommunicationPWMHigh = new System.Windows.Forms.NumericUpDown();
            this.label_CommunicationPWM = new System.Windows.Forms.Label();
            this.label_MinPWMRange = new System.Windows.Forms.Label();
            this.numericUpDown_MinPWM = new System.Windows.Forms.NumericUpDown();
            this.label_MinPlus = new System.Windows.Forms.Label();
            this.label_ModePinControlRange = new System.Windows.Forms.Label();
            this.numericUpDown_ModePinControlThree = new System.Windows.Forms.NumericUpDown();
            this.label_3DParamRange = new System.Windows.Forms.Label();
            this.numericUpDown_ModePinControlTwo = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_3DParam = new System.Windows.Forms.NumericUpDown();
            this.label_3DParam = new System.Windows.Forms.Label();
            this.numericUpDown_ModePinControlOne = new System.Windows.Forms.NumericUpDown();
            this.label_ModePinControl = new System.Windows.Forms.Label();
            this.label_CourrentThresholdVoltageLimit = new System.Windows.Forms.Label();
            this.comboBox_RGBSort = new System.Windows.Forms.ComboBox();
            this.label_RGBSort = new System.Windows.Forms.Label();
            this.numericUpDown_CourrentThresholdVoltageThree = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CourrentThresholdVoltageTwo = new System.Windows.Forms.NumericUpDown();
            this.label_CourrentThresholdVoltage = new System.Windows.Forms.Label();
            this.numericUpDown_CourrentThresholdVoltageOne = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LineCharge = new System.Windows.Forms.NumericUpDown();
            this.label_LineChargeval = new System.Windows.Forms.Label();
            this.label_LineCharge9929 = new System.Windows.Forms.Label();
            this.tabControl_Extend.SuspendLayout();
            this.tabPage_Common.SuspendLayout();
            this.label_Gain.SuspendLayout();
            this.groupBox_NormalSet.SuspendLayout();
            this.panel_GammaParan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GammaValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GammaStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blueOpenTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_greenOpenTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_redOpenTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BrightnessMaximum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BLowGrayColorCompensation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GLowGrayColorCompensation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RLowGrayColorCompensation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BVC1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GVC1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RVC1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BBlankingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GBlankingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RBlankingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BCouplingOptimizationOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GCouplingOptimizationOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RCouplingOptimizationOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BCaterpillarOptimization)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GCaterpillarOptimization)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RCaterpillarOptimization)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BTimeDivisionOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GTimeDivisionOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RTimeDivisionOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PictureOptimization)).BeginInit();
            this.tabPage_Extend.SuspendLayout();
            this.groupBox_AnotherConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MultiRateB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Filker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MultiRateG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColEliminateUpPointTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColEliminateUpPointOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColEliminateUpPointThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColUpVoltateOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColUpVoltateThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColUpVoltateTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MultiRateR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Conpensate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FixValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sysClkAndPhase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Frame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineOutPutDalay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineClockPhase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RowMergeMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartColorFour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CommunicationPWMLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CommunicationPWMHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MinPWM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModePinControlThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModePinControlTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_3DParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModePinControlOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CourrentThresholdVoltageThree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CourrentThresholdVoltageTwo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CourrentThresholdVoltageOne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineCharge)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl_Extend
            // 
            this.tabControl_Extend.Controls.Add(this.tabPage_Common);
            this.tabControl_Extend.Controls.Add(this.tabPage_Extend);
            this.tabControl_Extend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_Extend.Location = new System.Drawing.Point(0, 0);
            this.tabControl_Extend.Name = "tabControl_Extend";
            this.tabControl_Extend.SelectedIndex = 0;
            this.tabControl_Extend.Size = new System.Drawing.Size(700, 576);
            this.tabControl_Extend.TabIndex = 0;
            // 
            // tabPage_Common
            // 
            this.tabPage_Common.Controls.Add(this.label_Gain);
            this.tabPage_Common.Controls.Add(this.crystalButton_SendData);
            this.tabPage_Common.Controls.Add(this.groupBox_NormalSet);
            this.tabPage_Common.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Common.Name = "tabPage_Common";
            this.tabPage_Common.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Common.Size = new System.Drawing.Size(692, 568);
            this.tabPage_Common.TabIndex = 0;
            this.tabPage_Common.Text = "常规";
            this.tabPage_Common.UseVisualStyleBackColor = true;
            // 
            // label_Gain
            // 
            this.label_Gain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Gain.Controls.Add(this.floatNumberTextbox_BCurrentGain);
            this.label_Gain.Controls.Add(this.floatNumberTextbox_GCurrentGain);
            this.label_Gain.Controls.Add(this.floatNumberTextbox_RCurrentGain);
            this.label_Gain.Controls.Add(this.checkBox_WhiteBalance);
            this.label_Gain.Controls.Add(this.label4);
            this.label_Gain.Controls.Add(this.label5);
            this.label_Gain.Controls.Add(this.label6);
            this.label_Gain.Controls.Add(this.hScrollBar_BCurrentGain);
            this.label_Gain.Controls.Add(this.hScrollBar_GCurrentGain);
            this.label_Gain.Controls.Add(this.hScrollBar_RCurrentGain);
            this.label_Gain.ForeColor = System.Drawing.Color.Black;
            this.label_Gain.Location = new System.Drawing.Point(1, 384);
            this.label_Gain.Name = "label_Gain";
            this.label_Gain.Size = new System.Drawing.Size(685, 136);
            this.label_Gain.TabIndex = 317;
            this.label_Gain.TabStop = false;
            this.label_Gain.Text = "电流增益";
            // 
            // floatNumberTextbox_BCurrentGain
            // 
            this.floatNumberTextbox_BCurrentGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.floatNumberTextbox_BCurrentGain.Location = new System.Drawing.Point(635, 78);
            this.floatNumberTextbox_BCurrentGain.Name = "floatNumberTextbox_BCurrentGain";
            this.floatNumberTextbox_BCurrentGain.Size = new System.Drawing.Size(44, 21);
            this.floatNumberTextbox_BCurrentGain.TabIndex = 38;
            this.floatNumberTextbox_BCurrentGain.Text = "100";
            this.floatNumberTextbox_BCurrentGain.EnterKeyDownEvent += new System.Windows.Forms.KeyEventHandler(this.floatNumberTextbox_BCurrentGain_EnterKeyDownEvent);
            // 
            // floatNumberTextbox_GCurrentGain
            // 
            this.floatNumberTextbox_GCurrentGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.floatNumberTextbox_GCurrentGain.Location = new System.Drawing.Point(635, 49);
            this.floatNumberTextbox_GCurrentGain.Name = "floatNumberTextbox_GCurrentGain";
            this.floatNumberTextbox_GCurrentGain.Size = new System.Drawing.Size(44, 21);
            this.floatNumberTextbox_GCurrentGain.TabIndex = 38;
            this.floatNumberTextbox_GCurrentGain.Text = "100";
            this.floatNumberTextbox_GCurrentGain.EnterKeyDownEvent += new System.Windows.Forms.KeyEventHandler(this.floatNumberTextbox_GCurrentGain_EnterKeyDownEvent);
            // 
            // floatNumberTextbox_RCurrentGain
            // 
            this.floatNumberTextbox_RCurrentGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.floatNumberTextbox_RCurrentGain.Location = new System.Drawing.Point(635, 20);
            this.floatNumberTextbox_RCurrentGain.Name = "floatNumberTextbox_RCurrentGain";
            this.floatNumberTextbox_RCurrentGain.Size = new System.Drawing.Size(44, 21);
            this.floatNumberTextbox_RCurrentGain.TabIndex = 38;
            this.floatNumberTextbox_RCurrentGain.Text = "100";
            this.floatNumberTextbox_RCurrentGain.EnterKeyDownEvent += new System.Windows.Forms.KeyEventHandler(this.floatNumberTextbox_RCurrentGain_EnterKeyDownEvent);
            // 
            // checkBox_WhiteBalance
            // 
            this.checkBox_WhiteBalance.AutoEllipsis = true;
            this.checkBox_WhiteBalance.Location = new System.Drawing.Point(10, NormalSetExtraRowHeight);
            this.checkBox_WhiteBalance.Name = "checkBox_WhiteBalance";
            this.checkBox_WhiteBalance.Size = new System.Drawing.Size(139, 20);
            this.checkBox_WhiteBalance.TabIndex = 37;
            this.checkBox_WhiteBalance.Text = "同步";
            this.checkBox_WhiteBalance.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.DodgerBlue;
            this.label4.Location = new System.Drawing.Point(8, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 25);
            this.label4.TabIndex = 11;
            this.label4.Tag = "";
            this.label4.Text = "B";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.LimeGreen;
            this.label5.Location = new System.Drawing.Point(8, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(21, 25);
            this.label5.TabIndex = 10;
            this.label5.Tag = "";
            this.label5.Text = "G";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(8, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 25);
            this.label6.TabIndex = 9;
            this.label6.Tag = "";
            this.label6.Text = "R";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hScrollBar_BCurrentGain
            // 
            this.hScrollBar_BCurrentGain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar_BCurrentGain.LargeChange = 1;
            this.hScrollBar_BCurrentGain.Location = new System.Drawing.Point(40, 78);
            this.hScrollBar_BCurrentGain.Maximum = 255;
            this.hScrollBar_BCurrentGain.Name = "hScrollBar_BCurrentGain";
            this.hScrollBar_BCurrentGain.Size = new System.Drawing.Size(592, 20);
            this.hScrollBar_BCurrentGain.TabIndex = 7;
            this.hScrollBar_BCurrentGain.TabStop = true;
            this.hScrollBar_BCurrentGain.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_BCurrentGain_Scroll);
            // 
            // hScrollBar_GCurrentGain
            // 
            this.hScrollBar_GCurrentGain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar_GCurrentGain.LargeChange = 1;
            this.hScrollBar_GCurrentGain.Location = new System.Drawing.Point(40, 50);
            this.hScrollBar_GCurrentGain.Maximum = 255;
            this.hScrollBar_GCurrentGain.Name = "hScrollBar_GCurrentGain";
            this.hScrollBar_GCurrentGain.Size = new System.Drawing.Size(592, 20);
            this.hScrollBar_GCurrentGain.TabIndex = 4;
            this.hScrollBar_GCurrentGain.TabStop = true;
            this.hScrollBar_GCurrentGain.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_GCurrentGain_Scroll);
            // 
            // hScrollBar_RCurrentGain
            // 
            this.hScrollBar_RCurrentGain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar_RCurrentGain.LargeChange = 1;
            this.hScrollBar_RCurrentGain.Location = new System.Drawing.Point(40, 20);
            this.hScrollBar_RCurrentGain.Maximum = 255;
            this.hScrollBar_RCurrentGain.Name = "hScrollBar_RCurrentGain";
            this.hScrollBar_RCurrentGain.Size = new System.Drawing.Size(592, 20);
            this.hScrollBar_RCurrentGain.TabIndex = 1;
            this.hScrollBar_RCurrentGain.TabStop = true;
            this.hScrollBar_RCurrentGain.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_RCurrentGain_Scroll);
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
            this.crystalButton_SendData.Location = new System.Drawing.Point(585, 530);
            this.crystalButton_SendData.Name = "crystalButton_SendData";
            this.crystalButton_SendData.Size = new System.Drawing.Size(85, 28);
            this.crystalButton_SendData.TabIndex = 316;
            this.crystalButton_SendData.Text = "发送";
            this.crystalButton_SendData.Transparency = 50;
            this.crystalButton_SendData.UseVisualStyleBackColor = false;
            // 
            // groupBox_NormalSet
            // 
            this.groupBox_NormalSet.Controls.Add(this.crystalButton_Test);
            this.groupBox_NormalSet.Controls.Add(this.checkBox_GammaParameter);
            this.groupBox_NormalSet.Controls.Add(this.panel_GammaParan);
            this.groupBox_NormalSet.Controls.Add(this.label_OpenTestGradeRange);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_blueOpenTest);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_greenOpenTest);
            this.groupBox_NormalSet.Controls.Add(this.label_OpenTestGrade);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_redOpenTest);
            this.groupBox_NormalSet.Controls.Add(this.checkBox_OpenTestSwitch);
            this.groupBox_NormalSet.Controls.Add(this.label_BrightnessMaximumUnit);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_BrightnessMaximum);
            this.groupBox_NormalSet.Controls.Add(this.label_TheBrightness);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_BLowGrayColorCompensation);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_GLowGrayColorCompensation);
            this.groupBox_NormalSet.Controls.Add(this.label_LowGrayColorCompensationUnit);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_RLowGrayColorCompensation);
            this.groupBox_NormalSet.Controls.Add(this.label_LowAshColorCastCompensation);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_BVC1);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_GVC1);
            this.groupBox_NormalSet.Controls.Add(this.label_VC1Range);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_RVC1);
            this.groupBox_NormalSet.Controls.Add(this.label_VC1);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_BBlankingLevel);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_GBlankingLevel);
            this.groupBox_NormalSet.Controls.Add(this.label_BlankingLevelRange);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_RBlankingLevel);
            this.groupBox_NormalSet.Controls.Add(this.label_ShadowEliminationLevel1);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_BCouplingOptimizationOne);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_GCouplingOptimizationOne);
            this.groupBox_NormalSet.Controls.Add(this.label_CouplingOptimizationOneRange);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_RCouplingOptimizationOne);
            this.groupBox_NormalSet.Controls.Add(this.label_CrossCouplingToAdjust);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_BCaterpillarOptimization);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_GCaterpillarOptimization);
            this.groupBox_NormalSet.Controls.Add(this.label_CaterpillarOptimizationRange);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_RCaterpillarOptimization);
            this.groupBox_NormalSet.Controls.Add(this.label_CaterpillarOptimization);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_BTimeDivisionOpen);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_GTimeDivisionOpen);
            this.groupBox_NormalSet.Controls.Add(this.label_TimeDivisionOpenRange);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_RTimeDivisionOpen);
            this.groupBox_NormalSet.Controls.Add(this.label_TimeDivisionOpen);
            this.groupBox_NormalSet.Controls.Add(this.label_PictureOptimizationRange);
            this.groupBox_NormalSet.Controls.Add(this.numericUpDown_PictureOptimization);
            this.groupBox_NormalSet.Controls.Add(this.checkBox_TakePhotosOptimization);
            this.groupBox_NormalSet.Location = new System.Drawing.Point(6, 6);
            this.groupBox_NormalSet.Name = "groupBox_NormalSet";
            this.groupBox_NormalSet.Size = new System.Drawing.Size(680, 371);
            this.groupBox_NormalSet.TabIndex = 283;
            this.groupBox_NormalSet.TabStop = false;
            // 
            // crystalButton_Test
            // 
            this.crystalButton_Test.AutoEllipsis = true;
            this.crystalButton_Test.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Test.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Test.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Test.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_Test.ButtonCornorRadius = 3;
            this.crystalButton_Test.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Test.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Test.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_Test.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Test.IsButtonFoucs = false;
            this.crystalButton_Test.Location = new System.Drawing.Point(514, 12);
            this.crystalButton_Test.Name = "crystalButton_Test";
            this.crystalButton_Test.Size = new System.Drawing.Size(75, 25);
            this.crystalButton_Test.TabIndex = 440;
            this.crystalButton_Test.Text = "检测";
            this.crystalButton_Test.Transparency = 50;
            this.crystalButton_Test.UseVisualStyleBackColor = false;
            this.crystalButton_Test.Click += new System.EventHandler(this.crystalButton_Test_Click);
            // 
            // checkBox_GammaParameter
            // 
            this.checkBox_GammaParameter.AutoSize = true;
            this.checkBox_GammaParameter.Location = new System.Drawing.Point(419, 69);
            this.checkBox_GammaParameter.Name = "checkBox_GammaParameter";
            this.checkBox_GammaParameter.Size = new System.Drawing.Size(72, 16);
            this.checkBox_GammaParameter.TabIndex = 439;
            this.checkBox_GammaParameter.Text = "伽马参数";
            this.checkBox_GammaParameter.UseVisualStyleBackColor = true;
            this.checkBox_GammaParameter.CheckedChanged += new System.EventHandler(this.checkBox_GammaParameter_CheckedChanged);
            // 
            // panel_GammaParan
            // 
            this.panel_GammaParan.BackColor = System.Drawing.Color.White;
            this.panel_GammaParan.Controls.Add(this.checkBox_CustomGamma);
            this.panel_GammaParan.Controls.Add(this.textBox_GammaBits);
            this.panel_GammaParan.Controls.Add(this.label_GammaBits);
            this.panel_GammaParan.Controls.Add(this.checkBox_65535Align);
            this.panel_GammaParan.Controls.Add(this.label_GammaParaRange);
            this.panel_GammaParan.Controls.Add(this.label_GammaShiftRange);
            this.panel_GammaParan.Controls.Add(this.numericUpDown_GammaValue);
            this.panel_GammaParan.Controls.Add(this.label_GammaModulus9960);
            this.panel_GammaParan.Controls.Add(this.numericUpDown_GammaStep);
            this.panel_GammaParan.Controls.Add(this.textBox_minGama);
            this.panel_GammaParan.Controls.Add(this.label_minGama);
            this.panel_GammaParan.Controls.Add(this.crystalButton_DefaultGamma);
            this.panel_GammaParan.Controls.Add(this.textBox_MaxGama);
            this.panel_GammaParan.Controls.Add(this.label_MaxGama);
            this.panel_GammaParan.Controls.Add(this.label_GammaStep);
            this.panel_GammaParan.Location = new System.Drawing.Point(416, 92);
            this.panel_GammaParan.Name = "panel_GammaParan";
            this.panel_GammaParan.Size = new System.Drawing.Size(257, 198);
            this.panel_GammaParan.TabIndex = 438;
            this.panel_GammaParan.Visible = false;
            // 
            // label_GammaParaRange
            // 
            this.label_GammaParaRange.AutoSize = true;
            this.label_GammaParaRange.Location = new System.Drawing.Point(195, 97);
            this.label_GammaParaRange.Name = "label_GammaParaRange";
            this.label_GammaParaRange.Size = new System.Drawing.Size(59, 12);
            this.label_GammaParaRange.TabIndex = 354;
            this.label_GammaParaRange.Text = "(1.0~4.0)";
            // 
            // label_GammaShiftRange
            // 
            this.label_GammaShiftRange.AutoSize = true;
            this.label_GammaShiftRange.Location = new System.Drawing.Point(203, 70);
            this.label_GammaShiftRange.Name = "label_GammaShiftRange";
            this.label_GammaShiftRange.Size = new System.Drawing.Size(35, 12);
            this.label_GammaShiftRange.TabIndex = 353;
            this.label_GammaShiftRange.Text = "(>=1)";
            // 
            // numericUpDown_GammaValue
            // 
            this.numericUpDown_GammaValue.DecimalPlaces = 1;
            this.numericUpDown_GammaValue.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDown_GammaValue.Location = new System.Drawing.Point(109, 93);
            this.numericUpDown_GammaValue.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            65536});
            this.numericUpDown_GammaValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_GammaValue.Name = "numericUpDown_GammaValue";
            this.numericUpDown_GammaValue.Size = new System.Drawing.Size(83, 21);
            this.numericUpDown_GammaValue.TabIndex = 352;
            this.numericUpDown_GammaValue.Value = new decimal(new int[] {
            28,
            0,
            0,
            65536});
            // 
            // label_GammaModulus9960
            // 
            this.label_GammaModulus9960.AutoEllipsis = true;
            this.label_GammaModulus9960.Location = new System.Drawing.Point(7, 94);
            this.label_GammaModulus9960.Name = "label_GammaModulus9960";
            this.label_GammaModulus9960.Size = new System.Drawing.Size(92, 18);
            this.label_GammaModulus9960.TabIndex = 351;
            this.label_GammaModulus9960.Text = "Gamma系数：";
            // 
            // numericUpDown_GammaStep
            // 
            this.numericUpDown_GammaStep.Location = new System.Drawing.Point(109, 66);
            this.numericUpDown_GammaStep.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_GammaStep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_GammaStep.Name = "numericUpDown_GammaStep";
            this.numericUpDown_GammaStep.Size = new System.Drawing.Size(83, 21);
            this.numericUpDown_GammaStep.TabIndex = 345;
            this.numericUpDown_GammaStep.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // textBox_minGama
            // 
            this.textBox_minGama.Location = new System.Drawing.Point(109, 10);
            this.textBox_minGama.Name = "textBox_minGama";
            this.textBox_minGama.Size = new System.Drawing.Size(83, 21);
            this.textBox_minGama.TabIndex = 340;
            // 
            // label_minGama
            // 
            this.label_minGama.AutoEllipsis = true;
            this.label_minGama.Location = new System.Drawing.Point(7, 13);
            this.label_minGama.Name = "label_minGama";
            this.label_minGama.Size = new System.Drawing.Size(92, 18);
            this.label_minGama.TabIndex = 341;
            this.label_minGama.Text = "Gamma起辉值:";
            // 
            // crystalButton_DefaultGamma
            // 
            this.crystalButton_DefaultGamma.AutoEllipsis = true;
            this.crystalButton_DefaultGamma.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_DefaultGamma.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_DefaultGamma.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_DefaultGamma.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_DefaultGamma.ButtonCornorRadius = 3;
            this.crystalButton_DefaultGamma.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_DefaultGamma.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_DefaultGamma.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_DefaultGamma.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_DefaultGamma.IsButtonFoucs = false;
            this.crystalButton_DefaultGamma.Location = new System.Drawing.Point(203, 11);
            this.crystalButton_DefaultGamma.Name = "crystalButton_DefaultGamma";
            this.crystalButton_DefaultGamma.Size = new System.Drawing.Size(43, 20);
            this.crystalButton_DefaultGamma.TabIndex = 348;
            this.crystalButton_DefaultGamma.Text = "默认";
            this.crystalButton_DefaultGamma.Transparency = 50;
            this.crystalButton_DefaultGamma.UseVisualStyleBackColor = false;
            this.crystalButton_DefaultGamma.Click += new System.EventHandler(this.crystalButton_DefaultGamma_Click);
            // 
            // textBox_MaxGama
            // 
            this.textBox_MaxGama.Enabled = false;
            this.textBox_MaxGama.Location = new System.Drawing.Point(109, 37);
            this.textBox_MaxGama.Name = "textBox_MaxGama";
            this.textBox_MaxGama.Size = new System.Drawing.Size(83, 21);
            this.textBox_MaxGama.TabIndex = 342;
            // 
            // label_MaxGama
            // 
            this.label_MaxGama.AutoEllipsis = true;
            this.label_MaxGama.Location = new System.Drawing.Point(7, 40);
            this.label_MaxGama.Name = "label_MaxGama";
            this.label_MaxGama.Size = new System.Drawing.Size(92, 18);
            this.label_MaxGama.TabIndex = 343;
            this.label_MaxGama.Text = "Gamma最大值:";
            // 
            // label_GammaStep
            // 
            this.label_GammaStep.AutoEllipsis = true;
            this.label_GammaStep.Location = new System.Drawing.Point(7, 67);
            this.label_GammaStep.Name = "label_GammaStep";
            this.label_GammaStep.Size = new System.Drawing.Size(92, 18);
            this.label_GammaStep.TabIndex = 344;
            this.label_GammaStep.Text = "Gamma步长：";
            this.label_GammaStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_65535Align
            // 
            this.checkBox_65535Align.AutoSize = true;
            this.checkBox_65535Align.Location = new System.Drawing.Point(109, 120);
            this.checkBox_65535Align.Name = "checkBox_65535Align";
            this.checkBox_65535Align.Size = new System.Drawing.Size(54, 16);
            this.checkBox_65535Align.TabIndex = 355;
            this.checkBox_65535Align.Text = "65535";
            this.checkBox_65535Align.UseVisualStyleBackColor = true;
            this.checkBox_65535Align.CheckedChanged += new System.EventHandler(this.checkBox_65535Align_CheckedChanged);
            // 
            // checkBox_CustomGamma
            // 
            this.checkBox_CustomGamma.AutoEllipsis = true;
            this.checkBox_CustomGamma.Location = new System.Drawing.Point(109, 168);
            this.checkBox_CustomGamma.Name = "checkBox_CustomGamma";
            this.checkBox_CustomGamma.Size = new System.Drawing.Size(148, 18);
            this.checkBox_CustomGamma.TabIndex = 358;
            this.checkBox_CustomGamma.Text = "自定义Gamma";
            this.checkBox_CustomGamma.UseVisualStyleBackColor = true;
            this.checkBox_CustomGamma.CheckedChanged += new System.EventHandler(this.checkBox_CustomGamma_CheckedChanged);
            // 
            // label_GammaBits
            // 
            this.label_GammaBits.AutoEllipsis = true;
            this.label_GammaBits.Location = new System.Drawing.Point(7, 147);
            this.label_GammaBits.Name = "label_GammaBits";
            this.label_GammaBits.Size = new System.Drawing.Size(92, 18);
            this.label_GammaBits.TabIndex = 356;
            this.label_GammaBits.Text = "Gamma位数：";
            // 
            // textBox_GammaBits
            // 
            this.textBox_GammaBits.Enabled = false;
            this.textBox_GammaBits.Location = new System.Drawing.Point(109, 144);
            this.textBox_GammaBits.Name = "textBox_GammaBits";
            this.textBox_GammaBits.ReadOnly = true;
            this.textBox_GammaBits.Size = new System.Drawing.Size(83, 21);
            this.textBox_GammaBits.TabIndex = 357;
            // 
            // label_OpenTestGradeRange
            // 
            this.label_OpenTestGradeRange.AutoEllipsis = true;
            this.label_OpenTestGradeRange.Location = new System.Drawing.Point(618, 44);
            this.label_OpenTestGradeRange.Name = "label_OpenTestGradeRange";
            this.label_OpenTestGradeRange.Size = new System.Drawing.Size(55, 20);
            this.label_OpenTestGradeRange.TabIndex = 437;
            this.label_OpenTestGradeRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_blueOpenTest
            // 
            this.numericUpDown_blueOpenTest.Location = new System.Drawing.Point(568, 44);
            this.numericUpDown_blueOpenTest.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_blueOpenTest.Name = "numericUpDown_blueOpenTest";
            this.numericUpDown_blueOpenTest.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_blueOpenTest.TabIndex = 436;
            this.numericUpDown_blueOpenTest.ValueChanged += new System.EventHandler(this.numericUpDown_redOpenTest_ValueChanged);
            // 
            // numericUpDown_greenOpenTest
            // 
            this.numericUpDown_greenOpenTest.Location = new System.Drawing.Point(518, 44);
            this.numericUpDown_greenOpenTest.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_greenOpenTest.Name = "numericUpDown_greenOpenTest";
            this.numericUpDown_greenOpenTest.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_greenOpenTest.TabIndex = 435;
            this.numericUpDown_greenOpenTest.ValueChanged += new System.EventHandler(this.numericUpDown_redOpenTest_ValueChanged);
            // 
            // label_OpenTestGrade
            // 
            this.label_OpenTestGrade.AutoEllipsis = true;
            this.label_OpenTestGrade.Location = new System.Drawing.Point(407, 44);
            this.label_OpenTestGrade.Name = "label_OpenTestGrade";
            this.label_OpenTestGrade.Size = new System.Drawing.Size(61, 20);
            this.label_OpenTestGrade.TabIndex = 434;
            this.label_OpenTestGrade.Text = "检测等级:";
            this.label_OpenTestGrade.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_redOpenTest
            // 
            this.numericUpDown_redOpenTest.Location = new System.Drawing.Point(468, 44);
            this.numericUpDown_redOpenTest.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_redOpenTest.Name = "numericUpDown_redOpenTest";
            this.numericUpDown_redOpenTest.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_redOpenTest.TabIndex = 432;
            this.numericUpDown_redOpenTest.ValueChanged += new System.EventHandler(this.numericUpDown_redOpenTest_ValueChanged);
            // 
            // checkBox_OpenTestSwitch
            // 
            this.checkBox_OpenTestSwitch.AutoEllipsis = true;
            this.checkBox_OpenTestSwitch.Location = new System.Drawing.Point(407, 16);
            this.checkBox_OpenTestSwitch.Name = "checkBox_OpenTestSwitch";
            this.checkBox_OpenTestSwitch.Size = new System.Drawing.Size(101, 18);
            this.checkBox_OpenTestSwitch.TabIndex = 433;
            this.checkBox_OpenTestSwitch.Text = "开路检测开关";
            this.checkBox_OpenTestSwitch.UseVisualStyleBackColor = true;
            this.checkBox_OpenTestSwitch.CheckedChanged += new System.EventHandler(this.checkBox_OpenTestSwitch_CheckedChanged);
            // 
            // label_BrightnessMaximumUnit
            // 
            this.label_BrightnessMaximumUnit.AutoSize = true;
            this.label_BrightnessMaximumUnit.Location = new System.Drawing.Point(190, 206);
            this.label_BrightnessMaximumUnit.Name = "label_BrightnessMaximumUnit";
            this.label_BrightnessMaximumUnit.Size = new System.Drawing.Size(11, 12);
            this.label_BrightnessMaximumUnit.TabIndex = 81;
            this.label_BrightnessMaximumUnit.Text = "%";
            // 
            // numericUpDown_BrightnessMaximum
            // 
            this.numericUpDown_BrightnessMaximum.Location = new System.Drawing.Point(104, 200);
            this.numericUpDown_BrightnessMaximum.Name = "numericUpDown_BrightnessMaximum";
            this.numericUpDown_BrightnessMaximum.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_BrightnessMaximum.TabIndex = 80;
            this.numericUpDown_BrightnessMaximum.ValueChanged += new System.EventHandler(this.numericUpDown_BrightnessMaximum_ValueChanged);
            // 
            // label_TheBrightness
            // 
            this.label_TheBrightness.AutoEllipsis = true;
            this.label_TheBrightness.Location = new System.Drawing.Point(6, 206);
            this.label_TheBrightness.Name = "label_TheBrightness";
            this.label_TheBrightness.Size = new System.Drawing.Size(65, 12);
            this.label_TheBrightness.TabIndex = 79;
            this.label_TheBrightness.Text = "亮度最值：";
            // 
            // numericUpDown_BLowGrayColorCompensation
            // 
            this.numericUpDown_BLowGrayColorCompensation.Location = new System.Drawing.Point(283, 173);
            this.numericUpDown_BLowGrayColorCompensation.Name = "numericUpDown_BLowGrayColorCompensation";
            this.numericUpDown_BLowGrayColorCompensation.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_BLowGrayColorCompensation.TabIndex = 74;
            this.numericUpDown_BLowGrayColorCompensation.ValueChanged += new System.EventHandler(this.numericUpDown_RLowGrayColorCompensation_ValueChanged);
            // 
            // numericUpDown_GLowGrayColorCompensation
            // 
            this.numericUpDown_GLowGrayColorCompensation.Location = new System.Drawing.Point(192, 173);
            this.numericUpDown_GLowGrayColorCompensation.Name = "numericUpDown_GLowGrayColorCompensation";
            this.numericUpDown_GLowGrayColorCompensation.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_GLowGrayColorCompensation.TabIndex = 73;
            this.numericUpDown_GLowGrayColorCompensation.ValueChanged += new System.EventHandler(this.numericUpDown_RLowGrayColorCompensation_ValueChanged);
            // 
            // label_LowGrayColorCompensationUnit
            // 
            this.label_LowGrayColorCompensationUnit.AutoSize = true;
            this.label_LowGrayColorCompensationUnit.Location = new System.Drawing.Point(357, 179);
            this.label_LowGrayColorCompensationUnit.Name = "label_LowGrayColorCompensationUnit";
            this.label_LowGrayColorCompensationUnit.Size = new System.Drawing.Size(11, 12);
            this.label_LowGrayColorCompensationUnit.TabIndex = 72;
            this.label_LowGrayColorCompensationUnit.Text = "%";
            // 
            // numericUpDown_RLowGrayColorCompensation
            // 
            this.numericUpDown_RLowGrayColorCompensation.Location = new System.Drawing.Point(104, 173);
            this.numericUpDown_RLowGrayColorCompensation.Name = "numericUpDown_RLowGrayColorCompensation";
            this.numericUpDown_RLowGrayColorCompensation.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_RLowGrayColorCompensation.TabIndex = 71;
            this.numericUpDown_RLowGrayColorCompensation.ValueChanged += new System.EventHandler(this.numericUpDown_RLowGrayColorCompensation_ValueChanged);
            // 
            // label_LowAshColorCastCompensation
            // 
            this.label_LowAshColorCastCompensation.AutoEllipsis = true;
            this.label_LowAshColorCastCompensation.Location = new System.Drawing.Point(6, 179);
            this.label_LowAshColorCastCompensation.Name = "label_LowAshColorCastCompensation";
            this.label_LowAshColorCastCompensation.Size = new System.Drawing.Size(89, 12);
            this.label_LowAshColorCastCompensation.TabIndex = 70;
            this.label_LowAshColorCastCompensation.Text = "低灰偏色补偿：";
            // 
            // numericUpDown_BVC1
            // 
            this.numericUpDown_BVC1.Location = new System.Drawing.Point(283, 146);
            this.numericUpDown_BVC1.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_BVC1.Name = "numericUpDown_BVC1";
            this.numericUpDown_BVC1.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_BVC1.TabIndex = 69;
            this.numericUpDown_BVC1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_BVC1.ValueChanged += new System.EventHandler(this.numericUpDown_RVC1_ValueChanged);
            // 
            // numericUpDown_GVC1
            // 
            this.numericUpDown_GVC1.Location = new System.Drawing.Point(192, 146);
            this.numericUpDown_GVC1.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_GVC1.Name = "numericUpDown_GVC1";
            this.numericUpDown_GVC1.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_GVC1.TabIndex = 68;
            this.numericUpDown_GVC1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_GVC1.ValueChanged += new System.EventHandler(this.numericUpDown_RVC1_ValueChanged);
            // 
            // label_VC1Range
            // 
            this.label_VC1Range.AutoSize = true;
            this.label_VC1Range.Location = new System.Drawing.Point(357, 152);
            this.label_VC1Range.Name = "label_VC1Range";
            this.label_VC1Range.Size = new System.Drawing.Size(41, 12);
            this.label_VC1Range.TabIndex = 67;
            this.label_VC1Range.Text = "(0-31)";
            // 
            // numericUpDown_RVC1
            // 
            this.numericUpDown_RVC1.Location = new System.Drawing.Point(104, 146);
            this.numericUpDown_RVC1.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_RVC1.Name = "numericUpDown_RVC1";
            this.numericUpDown_RVC1.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_RVC1.TabIndex = 66;
            this.numericUpDown_RVC1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_RVC1.ValueChanged += new System.EventHandler(this.numericUpDown_RVC1_ValueChanged);
            // 
            // label_VC1
            // 
            this.label_VC1.AutoSize = true;
            this.label_VC1.Location = new System.Drawing.Point(6, 152);
            this.label_VC1.Name = "label_VC1";
            this.label_VC1.Size = new System.Drawing.Size(23, 12);
            this.label_VC1.TabIndex = 65;
            this.label_VC1.Text = "VC1";
            // 
            // numericUpDown_BBlankingLevel
            // 
            this.numericUpDown_BBlankingLevel.Location = new System.Drawing.Point(283, 119);
            this.numericUpDown_BBlankingLevel.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_BBlankingLevel.Name = "numericUpDown_BBlankingLevel";
            this.numericUpDown_BBlankingLevel.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_BBlankingLevel.TabIndex = 64;
            this.numericUpDown_BBlankingLevel.ValueChanged += new System.EventHandler(this.numericUpDown_RBlankingLevel_ValueChanged);
            // 
            // numericUpDown_GBlankingLevel
            // 
            this.numericUpDown_GBlankingLevel.Location = new System.Drawing.Point(192, 119);
            this.numericUpDown_GBlankingLevel.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_GBlankingLevel.Name = "numericUpDown_GBlankingLevel";
            this.numericUpDown_GBlankingLevel.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_GBlankingLevel.TabIndex = 63;
            this.numericUpDown_GBlankingLevel.ValueChanged += new System.EventHandler(this.numericUpDown_RBlankingLevel_ValueChanged);
            // 
            // label_BlankingLevelRange
            // 
            this.label_BlankingLevelRange.AutoSize = true;
            this.label_BlankingLevelRange.Location = new System.Drawing.Point(357, 125);
            this.label_BlankingLevelRange.Name = "label_BlankingLevelRange";
            this.label_BlankingLevelRange.Size = new System.Drawing.Size(41, 12);
            this.label_BlankingLevelRange.TabIndex = ExtendTabShiftDeltaFull;
            this.label_BlankingLevelRange.Text = "(0-31)";
            // 
            // numericUpDown_RBlankingLevel
            // 
            this.numericUpDown_RBlankingLevel.Location = new System.Drawing.Point(104, 119);
            this.numericUpDown_RBlankingLevel.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_RBlankingLevel.Name = "numericUpDown_RBlankingLevel";
            this.numericUpDown_RBlankingLevel.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_RBlankingLevel.TabIndex = 61;
            this.numericUpDown_RBlankingLevel.ValueChanged += new System.EventHandler(this.numericUpDown_RBlankingLevel_ValueChanged);
            // 
            // label_ShadowEliminationLevel1
            // 
            this.label_ShadowEliminationLevel1.AutoEllipsis = true;
            this.label_ShadowEliminationLevel1.Location = new System.Drawing.Point(6, 125);
            this.label_ShadowEliminationLevel1.Name = "label_ShadowEliminationLevel1";
            this.label_ShadowEliminationLevel1.Size = new System.Drawing.Size(65, 12);
            this.label_ShadowEliminationLevel1.TabIndex = 60;
            this.label_ShadowEliminationLevel1.Text = "消影等级：";
            // 
            // numericUpDown_BCouplingOptimizationOne
            // 
            this.numericUpDown_BCouplingOptimizationOne.Location = new System.Drawing.Point(283, 92);
            this.numericUpDown_BCouplingOptimizationOne.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_BCouplingOptimizationOne.Name = "numericUpDown_BCouplingOptimizationOne";
            this.numericUpDown_BCouplingOptimizationOne.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_BCouplingOptimizationOne.TabIndex = 59;
            this.numericUpDown_BCouplingOptimizationOne.ValueChanged += new System.EventHandler(this.numericUpDown_RCouplingOptimizationOne_ValueChanged);
            // 
            // numericUpDown_GCouplingOptimizationOne
            // 
            this.numericUpDown_GCouplingOptimizationOne.Location = new System.Drawing.Point(192, 92);
            this.numericUpDown_GCouplingOptimizationOne.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_GCouplingOptimizationOne.Name = "numericUpDown_GCouplingOptimizationOne";
            this.numericUpDown_GCouplingOptimizationOne.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_GCouplingOptimizationOne.TabIndex = 58;
            this.numericUpDown_GCouplingOptimizationOne.ValueChanged += new System.EventHandler(this.numericUpDown_RCouplingOptimizationOne_ValueChanged);
            // 
            // label_CouplingOptimizationOneRange
            // 
            this.label_CouplingOptimizationOneRange.AutoSize = true;
            this.label_CouplingOptimizationOneRange.Location = new System.Drawing.Point(357, 98);
            this.label_CouplingOptimizationOneRange.Name = "label_CouplingOptimizationOneRange";
            this.label_CouplingOptimizationOneRange.Size = new System.Drawing.Size(41, 12);
            this.label_CouplingOptimizationOneRange.TabIndex = 57;
            this.label_CouplingOptimizationOneRange.Text = "(0-31)";
            // 
            // numericUpDown_RCouplingOptimizationOne
            // 
            this.numericUpDown_RCouplingOptimizationOne.Location = new System.Drawing.Point(104, 92);
            this.numericUpDown_RCouplingOptimizationOne.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_RCouplingOptimizationOne.Name = "numericUpDown_RCouplingOptimizationOne";
            this.numericUpDown_RCouplingOptimizationOne.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_RCouplingOptimizationOne.TabIndex = 56;
            this.numericUpDown_RCouplingOptimizationOne.ValueChanged += new System.EventHandler(this.numericUpDown_RCouplingOptimizationOne_ValueChanged);
            // 
            // label_CrossCouplingToAdjust
            // 
            this.label_CrossCouplingToAdjust.AutoEllipsis = true;
            this.label_CrossCouplingToAdjust.Location = new System.Drawing.Point(6, 98);
            this.label_CrossCouplingToAdjust.Name = "label_CrossCouplingToAdjust";
            this.label_CrossCouplingToAdjust.Size = new System.Drawing.Size(71, 12);
            this.label_CrossCouplingToAdjust.TabIndex = 55;
            this.label_CrossCouplingToAdjust.Text = "耦合优化1：";
            // 
            // numericUpDown_BCaterpillarOptimization
            // 
            this.numericUpDown_BCaterpillarOptimization.Location = new System.Drawing.Point(283, 65);
            this.numericUpDown_BCaterpillarOptimization.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_BCaterpillarOptimization.Name = "numericUpDown_BCaterpillarOptimization";
            this.numericUpDown_BCaterpillarOptimization.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_BCaterpillarOptimization.TabIndex = 54;
            this.numericUpDown_BCaterpillarOptimization.ValueChanged += new System.EventHandler(this.numericUpDown_RCaterpillarOptimization_ValueChanged);
            // 
            // numericUpDown_GCaterpillarOptimization
            // 
            this.numericUpDown_GCaterpillarOptimization.Location = new System.Drawing.Point(192, 65);
            this.numericUpDown_GCaterpillarOptimization.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_GCaterpillarOptimization.Name = "numericUpDown_GCaterpillarOptimization";
            this.numericUpDown_GCaterpillarOptimization.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_GCaterpillarOptimization.TabIndex = 53;
            this.numericUpDown_GCaterpillarOptimization.ValueChanged += new System.EventHandler(this.numericUpDown_RCaterpillarOptimization_ValueChanged);
            // 
            // label_CaterpillarOptimizationRange
            // 
            this.label_CaterpillarOptimizationRange.AutoSize = true;
            this.label_CaterpillarOptimizationRange.Location = new System.Drawing.Point(357, 71);
            this.label_CaterpillarOptimizationRange.Name = "label_CaterpillarOptimizationRange";
            this.label_CaterpillarOptimizationRange.Size = new System.Drawing.Size(41, 12);
            this.label_CaterpillarOptimizationRange.TabIndex = 52;
            this.label_CaterpillarOptimizationRange.Text = "(0-31)";
            // 
            // numericUpDown_RCaterpillarOptimization
            // 
            this.numericUpDown_RCaterpillarOptimization.Location = new System.Drawing.Point(104, 65);
            this.numericUpDown_RCaterpillarOptimization.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_RCaterpillarOptimization.Name = "numericUpDown_RCaterpillarOptimization";
            this.numericUpDown_RCaterpillarOptimization.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_RCaterpillarOptimization.TabIndex = 51;
            this.numericUpDown_RCaterpillarOptimization.ValueChanged += new System.EventHandler(this.numericUpDown_RCaterpillarOptimization_ValueChanged);
            // 
            // label_CaterpillarOptimization
            // 
            this.label_CaterpillarOptimization.AutoEllipsis = true;
            this.label_CaterpillarOptimization.Location = new System.Drawing.Point(6, 71);
            this.label_CaterpillarOptimization.Name = "label_CaterpillarOptimization";
            this.label_CaterpillarOptimization.Size = new System.Drawing.Size(77, 12);
            this.label_CaterpillarOptimization.TabIndex = 50;
            this.label_CaterpillarOptimization.Text = "毛毛虫优化：";
            // 
            // numericUpDown_BTimeDivisionOpen
            // 
            this.numericUpDown_BTimeDivisionOpen.Location = new System.Drawing.Point(283, 38);
            this.numericUpDown_BTimeDivisionOpen.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_BTimeDivisionOpen.Name = "numericUpDown_BTimeDivisionOpen";
            this.numericUpDown_BTimeDivisionOpen.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_BTimeDivisionOpen.TabIndex = 49;
            this.numericUpDown_BTimeDivisionOpen.ValueChanged += new System.EventHandler(this.numericUpDown_RTimeDivisionOpen_ValueChanged);
            // 
            // numericUpDown_GTimeDivisionOpen
            // 
            this.numericUpDown_GTimeDivisionOpen.Location = new System.Drawing.Point(192, 38);
            this.numericUpDown_GTimeDivisionOpen.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_GTimeDivisionOpen.Name = "numericUpDown_GTimeDivisionOpen";
            this.numericUpDown_GTimeDivisionOpen.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_GTimeDivisionOpen.TabIndex = 48;
            this.numericUpDown_GTimeDivisionOpen.ValueChanged += new System.EventHandler(this.numericUpDown_RTimeDivisionOpen_ValueChanged);
            // 
            // label_TimeDivisionOpenRange
            // 
            this.label_TimeDivisionOpenRange.AutoSize = true;
            this.label_TimeDivisionOpenRange.Location = new System.Drawing.Point(357, 44);
            this.label_TimeDivisionOpenRange.Name = "label_TimeDivisionOpenRange";
            this.label_TimeDivisionOpenRange.Size = new System.Drawing.Size(35, 12);
            this.label_TimeDivisionOpenRange.TabIndex = 47;
            this.label_TimeDivisionOpenRange.Text = "(0-3)";
            // 
            // numericUpDown_RTimeDivisionOpen
            // 
            this.numericUpDown_RTimeDivisionOpen.Location = new System.Drawing.Point(104, 38);
            this.numericUpDown_RTimeDivisionOpen.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_RTimeDivisionOpen.Name = "numericUpDown_RTimeDivisionOpen";
            this.numericUpDown_RTimeDivisionOpen.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_RTimeDivisionOpen.TabIndex = 46;
            this.numericUpDown_RTimeDivisionOpen.ValueChanged += new System.EventHandler(this.numericUpDown_RTimeDivisionOpen_ValueChanged);
            // 
            // label_TimeDivisionOpen
            // 
            this.label_TimeDivisionOpen.AllowDrop = true;
            this.label_TimeDivisionOpen.AutoEllipsis = true;
            this.label_TimeDivisionOpen.Location = new System.Drawing.Point(6, 44);
            this.label_TimeDivisionOpen.Name = "label_TimeDivisionOpen";
            this.label_TimeDivisionOpen.Size = new System.Drawing.Size(65, 12);
            this.label_TimeDivisionOpen.TabIndex = 45;
            this.label_TimeDivisionOpen.Text = "分时打开：";
            // 
            // label_PictureOptimizationRange
            // 
            this.label_PictureOptimizationRange.AutoSize = true;
            this.label_PictureOptimizationRange.Location = new System.Drawing.Point(178, 17);
            this.label_PictureOptimizationRange.Name = "label_PictureOptimizationRange";
            this.label_PictureOptimizationRange.Size = new System.Drawing.Size(59, 12);
            this.label_PictureOptimizationRange.TabIndex = 44;
            this.label_PictureOptimizationRange.Text = "(1.0~6.0)";
            // 
            // numericUpDown_PictureOptimization
            // 
            this.numericUpDown_PictureOptimization.Location = new System.Drawing.Point(104, 11);
            this.numericUpDown_PictureOptimization.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDown_PictureOptimization.Name = "numericUpDown_PictureOptimization";
            this.numericUpDown_PictureOptimization.Size = new System.Drawing.Size(68, 21);
            this.numericUpDown_PictureOptimization.TabIndex = 43;
            this.numericUpDown_PictureOptimization.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown_PictureOptimization.ValueChanged += new System.EventHandler(this.numericUpDown_PictureOptimization_ValueChanged);
            // 
            // checkBox_TakePhotosOptimization
            // 
            this.checkBox_TakePhotosOptimization.AutoEllipsis = true;
            this.checkBox_TakePhotosOptimization.Location = new System.Drawing.Point(6, 17);
            this.checkBox_TakePhotosOptimization.Name = "checkBox_TakePhotosOptimization";
            this.checkBox_TakePhotosOptimization.Size = new System.Drawing.Size(65, 12);
            this.checkBox_TakePhotosOptimization.TabIndex = 42;
            this.checkBox_TakePhotosOptimization.Text = "拍照优化：";
            // 
            // tabPage_Extend
            // 
            this.tabPage_Extend.Controls.Add(this.groupBox_AnotherConfig);
            this.tabPage_Extend.Controls.Add(this.comboBoxWithTooltip1);
            this.tabPage_Extend.Controls.Add(this.checkBox_CorrectionEnable);
            this.tabPage_Extend.Controls.Add(this.crystalButton_LineClockPhaseDefual);
            this.tabPage_Extend.Controls.Add(this.label_LineOutPutDalayLimit);
            this.tabPage_Extend.Controls.Add(this.label_ElectricityAmend);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_LineOutPutDalay);
            this.tabPage_Extend.Controls.Add(this.label_LineOutPutDalay);
            this.tabPage_Extend.Controls.Add(this.label_LineClockPhaseLimit);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_LineClockPhase);
            this.tabPage_Extend.Controls.Add(this.label_LineClockPhase);
            this.tabPage_Extend.Controls.Add(this.label_RowMergeModeLimit);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_RowMergeMode);
            this.tabPage_Extend.Controls.Add(this.label_RowMergeMode);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_StartColorFour);
            this.tabPage_Extend.Controls.Add(this.label_StartColorLimit);
            this.tabPage_Extend.Controls.Add(this.label_StartColor);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_CommunicationPWMLow);
            this.tabPage_Extend.Controls.Add(this.label_CommunicationPWMRange);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_CommunicationPWMHigh);
            this.tabPage_Extend.Controls.Add(this.label_CommunicationPWM);
            this.tabPage_Extend.Controls.Add(this.label_MinPWMRange);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_MinPWM);
            this.tabPage_Extend.Controls.Add(this.label_MinPlus);
            this.tabPage_Extend.Controls.Add(this.label_ModePinControlRange);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_ModePinControlThree);
            this.tabPage_Extend.Controls.Add(this.label_3DParamRange);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_ModePinControlTwo);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_3DParam);
            this.tabPage_Extend.Controls.Add(this.label_3DParam);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_ModePinControlOne);
            this.tabPage_Extend.Controls.Add(this.label_ModePinControl);
            this.tabPage_Extend.Controls.Add(this.label_CourrentThresholdVoltageLimit);
            this.tabPage_Extend.Controls.Add(this.comboBox_RGBSort);
            this.tabPage_Extend.Controls.Add(this.label_RGBSort);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_CourrentThresholdVoltageThree);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_CourrentThresholdVoltageTwo);
            this.tabPage_Extend.Controls.Add(this.label_CourrentThresholdVoltage);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_CourrentThresholdVoltageOne);
            this.tabPage_Extend.Controls.Add(this.numericUpDown_LineCharge);
            this.tabPage_Extend.Controls.Add(this.label_LineChargeval);
            this.tabPage_Extend.Controls.Add(this.label_LineCharge9929);
            this.tabPage_Extend.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Extend.Name = "tabPage_Extend";
            this.tabPage_Extend.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Extend.Size = new System.Drawing.Size(692, 450);
            this.tabPage_Extend.TabIndex = 1;
            this.tabPage_Extend.Text = "高级";
            this.tabPage_Extend.UseVisualStyleBackColor = true;
            // 
            // groupBox_AnotherConfig
            // 
            this.groupBox_AnotherConfig.Controls.Add(this.label_FlikerRange);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_MultiRateB);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_Filker);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_MultiRateG);
            this.groupBox_AnotherConfig.Controls.Add(this.label_showHigh);
            this.groupBox_AnotherConfig.Controls.Add(this.checkBox_PassThrough);
            this.groupBox_AnotherConfig.Controls.Add(this.label_SlowOpen3);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_ColEliminateUpPointTwo);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_FirstLineBlue);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_FirstLineGreen);
            this.groupBox_AnotherConfig.Controls.Add(this.label_ColEliminateUpPointLimit);
            this.groupBox_AnotherConfig.Controls.Add(this.label_FirstLineRedL);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_ColEliminateUpPointOne);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_FirstLineRed);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_ColEliminateUpPointThree);
            this.groupBox_AnotherConfig.Controls.Add(this.label_SlowOpen1);
            this.groupBox_AnotherConfig.Controls.Add(this.label_SlowOpen2);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_ColUpVoltateOne);
            this.groupBox_AnotherConfig.Controls.Add(this.label__ColUpVoltateLimit);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_ColUpVoltateThree);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_ColUpVoltateTwo);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_MultiRateR);
            this.groupBox_AnotherConfig.Controls.Add(this.label_MultiRateRange);
            this.groupBox_AnotherConfig.Controls.Add(this.label_CurrentResistance);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_Conpensate);
            this.groupBox_AnotherConfig.Controls.Add(this.crystalButton_Conpensate);
            this.groupBox_AnotherConfig.Controls.Add(this.label_ConpenSation);
            this.groupBox_AnotherConfig.Controls.Add(this.comboBox_StartRefresh);
            this.groupBox_AnotherConfig.Controls.Add(this.comboBox_highNumber);
            this.groupBox_AnotherConfig.Controls.Add(this.label_highNumber);
            this.groupBox_AnotherConfig.Controls.Add(this.label_Hz);
            this.groupBox_AnotherConfig.Controls.Add(this.label_StartRefresh);
            this.groupBox_AnotherConfig.Controls.Add(this.label_FixValueRange);
            this.groupBox_AnotherConfig.Controls.Add(this.label_FixValue);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_FixValue);
            this.groupBox_AnotherConfig.Controls.Add(this.label_sysClkAndPhase_range);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_sysClkAndPhase);
            this.groupBox_AnotherConfig.Controls.Add(this.label_Frame_range);
            this.groupBox_AnotherConfig.Controls.Add(this.numericUpDown_Frame);
            this.groupBox_AnotherConfig.Controls.Add(this.label_sysClkAndPhase);
            this.groupBox_AnotherConfig.Controls.Add(this.label_MHz);
            this.groupBox_AnotherConfig.Controls.Add(this.label_Frequence);
            this.groupBox_AnotherConfig.Controls.Add(this.label_Frame);
            this.groupBox_AnotherConfig.Location = new System.Drawing.Point(328, 6);
            this.groupBox_AnotherConfig.Name = "groupBox_AnotherConfig";
            this.groupBox_AnotherConfig.Size = new System.Drawing.Size(358, 438);
            this.groupBox_AnotherConfig.TabIndex = 421;
            this.groupBox_AnotherConfig.TabStop = false;
            this.groupBox_AnotherConfig.Text = "其它配置";
            // 
            // label_FlikerRange
            // 
            this.label_FlikerRange.AutoEllipsis = true;
            this.label_FlikerRange.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_FlikerRange.Location = new System.Drawing.Point(194, 17);
            this.label_FlikerRange.Name = "label_FlikerRange";
            this.label_FlikerRange.Size = new System.Drawing.Size(42, 20);
            this.label_FlikerRange.TabIndex = 514;
            this.label_FlikerRange.Text = "(0~8)";
            this.label_FlikerRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_MultiRateB
            // 
            this.numericUpDown_MultiRateB.Location = new System.Drawing.Point(232, 326);
            this.numericUpDown_MultiRateB.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_MultiRateB.Name = "numericUpDown_MultiRateB";
            this.numericUpDown_MultiRateB.Size = new System.Drawing.Size(45, 21);
            this.numericUpDown_MultiRateB.TabIndex = 474;
            this.numericUpDown_MultiRateB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDown_Filker
            // 
            this.numericUpDown_Filker.Location = new System.Drawing.Point(131, 17);
            this.numericUpDown_Filker.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericUpDown_Filker.Name = "numericUpDown_Filker";
            this.numericUpDown_Filker.Size = new System.Drawing.Size(54, 21);
            this.numericUpDown_Filker.TabIndex = 513;
            this.numericUpDown_Filker.ValueChanged += new System.EventHandler(this.numericUpDown_Filker_ValueChanged);
            // 
            // numericUpDown_MultiRateG
            // 
            this.numericUpDown_MultiRateG.Location = new System.Drawing.Point(181, 326);
            this.numericUpDown_MultiRateG.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_MultiRateG.Name = "numericUpDown_MultiRateG";
            this.numericUpDown_MultiRateG.Size = new System.Drawing.Size(45, 21);
            this.numericUpDown_MultiRateG.TabIndex = 473;
            this.numericUpDown_MultiRateG.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_showHigh
            // 
            this.label_showHigh.AutoEllipsis = true;
            this.label_showHigh.Location = new System.Drawing.Point(16, 17);
            this.label_showHigh.Name = "label_showHigh";
            this.label_showHigh.Size = new System.Drawing.Size(85, 20);
            this.label_showHigh.TabIndex = 512;
            this.label_showHigh.Text = "显示抖动";
            this.label_showHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_PassThrough
            // 
            this.checkBox_PassThrough.AutoEllipsis = true;
            this.checkBox_PassThrough.Location = new System.Drawing.Point(13, 354);
            this.checkBox_PassThrough.Name = "checkBox_PassThrough";
            this.checkBox_PassThrough.Size = new System.Drawing.Size(184, 20);
            this.checkBox_PassThrough.TabIndex = 471;
            this.checkBox_PassThrough.Text = "直通";
            this.checkBox_PassThrough.UseVisualStyleBackColor = true;
            this.checkBox_PassThrough.CheckedChanged += new System.EventHandler(this.checkBox_PassThrough_CheckedChanged);
            // 
            // label_SlowOpen3
            // 
            this.label_SlowOpen3.AutoEllipsis = true;
            this.label_SlowOpen3.Location = new System.Drawing.Point(11, 268);
            this.label_SlowOpen3.Name = "label_SlowOpen3";
            this.label_SlowOpen3.Size = new System.Drawing.Size(113, 20);
            this.label_SlowOpen3.TabIndex = 461;
            this.label_SlowOpen3.Text = "缓慢打开3";
            this.label_SlowOpen3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_ColEliminateUpPointTwo
            // 
            this.numericUpDown_ColEliminateUpPointTwo.Location = new System.Drawing.Point(181, 268);
            this.numericUpDown_ColEliminateUpPointTwo.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ColEliminateUpPointTwo.Name = "numericUpDown_ColEliminateUpPointTwo";
            this.numericUpDown_ColEliminateUpPointTwo.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_ColEliminateUpPointTwo.TabIndex = 463;
            this.numericUpDown_ColEliminateUpPointTwo.ValueChanged += new System.EventHandler(this.numericUpDown_ColUpVoltateTwo_ValueChanged);
            // 
            // numericUpDown_FirstLineBlue
            // 
            this.numericUpDown_FirstLineBlue.Location = new System.Drawing.Point(231, 206);
            this.numericUpDown_FirstLineBlue.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_FirstLineBlue.Name = "numericUpDown_FirstLineBlue";
            this.numericUpDown_FirstLineBlue.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_FirstLineBlue.TabIndex = 456;
            this.numericUpDown_FirstLineBlue.ValueChanged += new System.EventHandler(this.numericUpDown_FirstLineRed_ValueChanged);
            // 
            // numericUpDown_FirstLineGreen
            // 
            this.numericUpDown_FirstLineGreen.Location = new System.Drawing.Point(181, 206);
            this.numericUpDown_FirstLineGreen.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_FirstLineGreen.Name = "numericUpDown_FirstLineGreen";
            this.numericUpDown_FirstLineGreen.Size = new System.Drawing.Size(47, 21);
            this.numericUpDown_FirstLineGreen.TabIndex = 460;
            this.numericUpDown_FirstLineGreen.ValueChanged += new System.EventHandler(this.numericUpDown_FirstLineRed_ValueChanged);
            // 
            // label_ColEliminateUpPointLimit
            // 
            this.label_ColEliminateUpPointLimit.AutoEllipsis = true;
            this.label_ColEliminateUpPointLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_ColEliminateUpPointLimit.Location = new System.Drawing.Point(280, 268);
            this.label_ColEliminateUpPointLimit.Name = "label_ColEliminateUpPointLimit";
            this.label_ColEliminateUpPointLimit.Size = new System.Drawing.Size(64, 20);
            this.label_ColEliminateUpPointLimit.TabIndex = 465;
            this.label_ColEliminateUpPointLimit.Text = "(0~3)";
            this.label_ColEliminateUpPointLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_FirstLineRedL
            // 
            this.label_FirstLineRedL.AutoEllipsis = true;
            this.label_FirstLineRedL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_FirstLineRedL.Location = new System.Drawing.Point(280, 206);
            this.label_FirstLineRedL.Name = "label_FirstLineRedL";
            this.label_FirstLineRedL.Size = new System.Drawing.Size(64, 20);
            this.label_FirstLineRedL.TabIndex = 459;
            this.label_FirstLineRedL.Text = "(0~3)";
            this.label_FirstLineRedL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_ColEliminateUpPointOne
            // 
            this.numericUpDown_ColEliminateUpPointOne.Location = new System.Drawing.Point(131, 268);
            this.numericUpDown_ColEliminateUpPointOne.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ColEliminateUpPointOne.Name = "numericUpDown_ColEliminateUpPointOne";
            this.numericUpDown_ColEliminateUpPointOne.Size = new System.Drawing.Size(47, 21);
            this.numericUpDown_ColEliminateUpPointOne.TabIndex = 462;
            this.numericUpDown_ColEliminateUpPointOne.ValueChanged += new System.EventHandler(this.numericUpDown_ColUpVoltateOne_ValueChanged);
            // 
            // numericUpDown_FirstLineRed
            // 
            this.numericUpDown_FirstLineRed.Location = new System.Drawing.Point(131, 206);
            this.numericUpDown_FirstLineRed.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_FirstLineRed.Name = "numericUpDown_FirstLineRed";
            this.numericUpDown_FirstLineRed.Size = new System.Drawing.Size(47, 21);
            this.numericUpDown_FirstLineRed.TabIndex = 458;
            this.numericUpDown_FirstLineRed.ValueChanged += new System.EventHandler(this.numericUpDown_FirstLineRed_ValueChanged);
            // 
            // numericUpDown_ColEliminateUpPointThree
            // 
            this.numericUpDown_ColEliminateUpPointThree.Location = new System.Drawing.Point(231, 268);
            this.numericUpDown_ColEliminateUpPointThree.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ColEliminateUpPointThree.Name = "numericUpDown_ColEliminateUpPointThree";
            this.numericUpDown_ColEliminateUpPointThree.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_ColEliminateUpPointThree.TabIndex = 464;
            this.numericUpDown_ColEliminateUpPointThree.ValueChanged += new System.EventHandler(this.numericUpDown_ColUpVoltateThree_ValueChanged);
            // 
            // label_SlowOpen1
            // 
            this.label_SlowOpen1.AutoEllipsis = true;
            this.label_SlowOpen1.Location = new System.Drawing.Point(11, 206);
            this.label_SlowOpen1.Name = "label_SlowOpen1";
            this.label_SlowOpen1.Size = new System.Drawing.Size(113, 20);
            this.label_SlowOpen1.TabIndex = 457;
            this.label_SlowOpen1.Text = "缓慢打开1";
            this.label_SlowOpen1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_SlowOpen2
            // 
            this.label_SlowOpen2.AutoEllipsis = true;
            this.label_SlowOpen2.Location = new System.Drawing.Point(11, 237);
            this.label_SlowOpen2.Name = "label_SlowOpen2";
            this.label_SlowOpen2.Size = new System.Drawing.Size(113, 20);
            this.label_SlowOpen2.TabIndex = 466;
            this.label_SlowOpen2.Text = "缓慢打开2";
            this.label_SlowOpen2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_ColUpVoltateOne
            // 
            this.numericUpDown_ColUpVoltateOne.Location = new System.Drawing.Point(131, 237);
            this.numericUpDown_ColUpVoltateOne.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ColUpVoltateOne.Name = "numericUpDown_ColUpVoltateOne";
            this.numericUpDown_ColUpVoltateOne.Size = new System.Drawing.Size(47, 21);
            this.numericUpDown_ColUpVoltateOne.TabIndex = 467;
            this.numericUpDown_ColUpVoltateOne.ValueChanged += new System.EventHandler(this.numericUpDown_ColUpVoltateOne_ValueChanged);
            // 
            // label__ColUpVoltateLimit
            // 
            this.label__ColUpVoltateLimit.AutoEllipsis = true;
            this.label__ColUpVoltateLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label__ColUpVoltateLimit.Location = new System.Drawing.Point(280, 237);
            this.label__ColUpVoltateLimit.Name = "label__ColUpVoltateLimit";
            this.label__ColUpVoltateLimit.Size = new System.Drawing.Size(64, 20);
            this.label__ColUpVoltateLimit.TabIndex = 470;
            this.label__ColUpVoltateLimit.Text = "(0~3)";
            this.label__ColUpVoltateLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_ColUpVoltateThree
            // 
            this.numericUpDown_ColUpVoltateThree.Location = new System.Drawing.Point(231, 237);
            this.numericUpDown_ColUpVoltateThree.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ColUpVoltateThree.Name = "numericUpDown_ColUpVoltateThree";
            this.numericUpDown_ColUpVoltateThree.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_ColUpVoltateThree.TabIndex = 469;
            this.numericUpDown_ColUpVoltateThree.ValueChanged += new System.EventHandler(this.numericUpDown_ColUpVoltateThree_ValueChanged);
            // 
            // numericUpDown_ColUpVoltateTwo
            // 
            this.numericUpDown_ColUpVoltateTwo.Location = new System.Drawing.Point(181, 237);
            this.numericUpDown_ColUpVoltateTwo.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ColUpVoltateTwo.Name = "numericUpDown_ColUpVoltateTwo";
            this.numericUpDown_ColUpVoltateTwo.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_ColUpVoltateTwo.TabIndex = 468;
            this.numericUpDown_ColUpVoltateTwo.ValueChanged += new System.EventHandler(this.numericUpDown_ColUpVoltateTwo_ValueChanged);
            // 
            // numericUpDown_MultiRateR
            // 
            this.numericUpDown_MultiRateR.Location = new System.Drawing.Point(130, 327);
            this.numericUpDown_MultiRateR.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_MultiRateR.Name = "numericUpDown_MultiRateR";
            this.numericUpDown_MultiRateR.Size = new System.Drawing.Size(45, 21);
            this.numericUpDown_MultiRateR.TabIndex = 455;
            this.numericUpDown_MultiRateR.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_MultiRateRange
            // 
            this.label_MultiRateRange.AutoEllipsis = true;
            this.label_MultiRateRange.Location = new System.Drawing.Point(283, 328);
            this.label_MultiRateRange.Name = "label_MultiRateRange";
            this.label_MultiRateRange.Size = new System.Drawing.Size(66, 20);
            this.label_MultiRateRange.TabIndex = 454;
            this.label_MultiRateRange.Text = "%";
            this.label_MultiRateRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_CurrentResistance
            // 
            this.label_CurrentResistance.AutoEllipsis = true;
            this.label_CurrentResistance.Location = new System.Drawing.Point(16, 328);
            this.label_CurrentResistance.Name = "label_CurrentResistance";
            this.label_CurrentResistance.Size = new System.Drawing.Size(65, 20);
            this.label_CurrentResistance.TabIndex = 453;
            this.label_CurrentResistance.Text = "电流限制";
            this.label_CurrentResistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_Conpensate
            // 
            this.numericUpDown_Conpensate.Location = new System.Drawing.Point(130, AnotherConfigShiftThresholdY);
            this.numericUpDown_Conpensate.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_Conpensate.Name = "numericUpDown_Conpensate";
            this.numericUpDown_Conpensate.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_Conpensate.TabIndex = 434;
            // 
            // crystalButton_Conpensate
            // 
            this.crystalButton_Conpensate.AutoEllipsis = true;
            this.crystalButton_Conpensate.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Conpensate.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Conpensate.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Conpensate.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_Conpensate.ButtonCornorRadius = 3;
            this.crystalButton_Conpensate.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Conpensate.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Conpensate.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_Conpensate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Conpensate.IsButtonFoucs = false;
            this.crystalButton_Conpensate.Location = new System.Drawing.Point(219, 301);
            this.crystalButton_Conpensate.Name = "crystalButton_Conpensate";
            this.crystalButton_Conpensate.Size = new System.Drawing.Size(43, 20);
            this.crystalButton_Conpensate.TabIndex = 430;
            this.crystalButton_Conpensate.Text = "默认";
            this.crystalButton_Conpensate.Transparency = 50;
            this.crystalButton_Conpensate.UseVisualStyleBackColor = false;
            // 
            // label_ConpenSation
            // 
            this.label_ConpenSation.AutoEllipsis = true;
            this.label_ConpenSation.Location = new System.Drawing.Point(15, 303);
            this.label_ConpenSation.Name = "label_ConpenSation";
            this.label_ConpenSation.Size = new System.Drawing.Size(109, 20);
            this.label_ConpenSation.TabIndex = 429;
            this.label_ConpenSation.Text = "补偿";
            this.label_ConpenSation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_StartRefresh
            // 
            this.comboBox_StartRefresh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_StartRefresh.FormattingEnabled = true;
            this.comboBox_StartRefresh.Location = new System.Drawing.Point(130, 172);
            this.comboBox_StartRefresh.MaxDropDownItems = 60;
            this.comboBox_StartRefresh.Name = "comboBox_StartRefresh";
            this.comboBox_StartRefresh.Size = new System.Drawing.Size(75, 20);
            this.comboBox_StartRefresh.TabIndex = 428;
            // 
            // comboBox_highNumber
            // 
            this.comboBox_highNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_highNumber.FormattingEnabled = true;
            this.comboBox_highNumber.Location = new System.Drawing.Point(130, 143);
            this.comboBox_highNumber.MaxDropDownItems = 60;
            this.comboBox_highNumber.Name = "comboBox_highNumber";
            this.comboBox_highNumber.Size = new System.Drawing.Size(75, 20);
            this.comboBox_highNumber.TabIndex = 427;
            // 
            // label_highNumber
            // 
            this.label_highNumber.AutoEllipsis = true;
            this.label_highNumber.Location = new System.Drawing.Point(15, 143);
            this.label_highNumber.Name = "label_highNumber";
            this.label_highNumber.Size = new System.Drawing.Size(109, 20);
            this.label_highNumber.TabIndex = 426;
            this.label_highNumber.Text = "模式:";
            this.label_highNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Hz
            // 
            this.label_Hz.AutoEllipsis = true;
            this.label_Hz.Location = new System.Drawing.Point(220, 172);
            this.label_Hz.Name = "label_Hz";
            this.label_Hz.Size = new System.Drawing.Size(33, 20);
            this.label_Hz.TabIndex = 425;
            this.label_Hz.Text = "Hz";
            this.label_Hz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_StartRefresh
            // 
            this.label_StartRefresh.AutoEllipsis = true;
            this.label_StartRefresh.Location = new System.Drawing.Point(15, 172);
            this.label_StartRefresh.Name = "label_StartRefresh";
            this.label_StartRefresh.Size = new System.Drawing.Size(109, 20);
            this.label_StartRefresh.TabIndex = 424;
            this.label_StartRefresh.Text = "起辉刷新率:";
            this.label_StartRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_FixValueRange
            // 
            this.label_FixValueRange.AutoEllipsis = true;
            this.label_FixValueRange.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_FixValueRange.Location = new System.Drawing.Point(217, 110);
            this.label_FixValueRange.Name = "label_FixValueRange";
            this.label_FixValueRange.Size = new System.Drawing.Size(88, 20);
            this.label_FixValueRange.TabIndex = 423;
            this.label_FixValueRange.Text = "(0~16)";
            this.label_FixValueRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_FixValue
            // 
            this.label_FixValue.AutoEllipsis = true;
            this.label_FixValue.Location = new System.Drawing.Point(15, 110);
            this.label_FixValue.Name = "label_FixValue";
            this.label_FixValue.Size = new System.Drawing.Size(109, 20);
            this.label_FixValue.TabIndex = 421;
            this.label_FixValue.Text = "修正值";
            this.label_FixValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_FixValue
            // 
            this.numericUpDown_FixValue.Location = new System.Drawing.Point(130, 110);
            this.numericUpDown_FixValue.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.numericUpDown_FixValue.Name = "numericUpDown_FixValue";
            this.numericUpDown_FixValue.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_FixValue.TabIndex = 422;
            this.numericUpDown_FixValue.ValueChanged += new System.EventHandler(this.numericUpDown_FixValue_ValueChanged);
            // 
            // label_sysClkAndPhase_range
            // 
            this.label_sysClkAndPhase_range.AutoEllipsis = true;
            this.label_sysClkAndPhase_range.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_sysClkAndPhase_range.Location = new System.Drawing.Point(262, 80);
            this.label_sysClkAndPhase_range.Name = "label_sysClkAndPhase_range";
            this.label_sysClkAndPhase_range.Size = new System.Drawing.Size(79, 20);
            this.label_sysClkAndPhase_range.TabIndex = 420;
            this.label_sysClkAndPhase_range.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_sysClkAndPhase
            // 
            this.numericUpDown_sysClkAndPhase.Location = new System.Drawing.Point(130, 80);
            this.numericUpDown_sysClkAndPhase.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_sysClkAndPhase.Name = "numericUpDown_sysClkAndPhase";
            this.numericUpDown_sysClkAndPhase.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_sysClkAndPhase.TabIndex = 419;
            this.numericUpDown_sysClkAndPhase.Value = new decimal (new int[] {
            125,
            0,
            0,
            0});
            // 
            // label_Frame_range
            // 
            this.label_Frame_range.AutoEllipsis = true;
            this.label_Frame_range.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_Frame_range.Location = new System.Drawing.Point(262, 48);
            this.label_Frame_range.Name = "label_Frame_range";
            this.label_Frame_range.Size = new System.Drawing.Size(79, 20);
            this.label_Frame_range.TabIndex = 418;
            this.label_Frame_range.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_Frame
            // 
            this.numericUpDown_Frame.Location = new System.Drawing.Point(130, 48);
            this.numericUpDown_Frame.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.numericUpDown_Frame.Minimum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericUpDown_Frame.Name = "numericUpDown_Frame";
            this.numericUpDown_Frame.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_Frame.TabIndex = 417;
            this.numericUpDown_Frame.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericUpDown_Frame.ValueChanged += new System.EventHandler(this.numericUpDown_Frame_ValueChanged);
            // 
            // label_sysClkAndPhase
            // 
            this.label_sysClkAndPhase.AutoEllipsis = true;
            this.label_sysClkAndPhase.Location = new System.Drawing.Point(15, 80);
            this.label_sysClkAndPhase.Name = "label_sysClkAndPhase";
            this.label_sysClkAndPhase.Size = new System.Drawing.Size(109, 20);
            this.label_sysClkAndPhase.TabIndex = 415;
            this.label_sysClkAndPhase.Text = "系统时钟:";
            this.label_sysClkAndPhase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_MHz
            // 
            this.label_MHz.AutoEllipsis = true;
            this.label_MHz.Location = new System.Drawing.Point(223, 80);
            this.label_MHz.Name = "label_MHz";
            this.label_MHz.Size = new System.Drawing.Size(33, 20);
            this.label_MHz.TabIndex = 416;
            this.label_MHz.Text = "MHz";
            this.label_MHz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Frequence
            // 
            this.label_Frequence.AutoEllipsis = true;
            this.label_Frequence.Location = new System.Drawing.Point(223, 48);
            this.label_Frequence.Name = "label_Frequence";
            this.label_Frequence.Size = new System.Drawing.Size(33, 20);
            this.label_Frequence.TabIndex = 414;
            this.label_Frequence.Text = "Hz";
            this.label_Frequence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Frame
            // 
            this.label_Frame.AutoEllipsis = true;
            this.label_Frame.Location = new System.Drawing.Point(15, 48);
            this.label_Frame.Name = "label_Frame";
            this.label_Frame.Size = new System.Drawing.Size(109, 20);
            this.label_Frame.TabIndex = 413;
            this.label_Frame.Text = "场频:";
            this.label_Frame.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxWithTooltip1
            // 
            this.comboBoxWithTooltip1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWithTooltip1.FormattingEnabled = true;
            this.comboBoxWithTooltip1.Location = new System.Drawing.Point(115, 256);
            this.comboBoxWithTooltip1.MaxDropDownItems = 60;
            this.comboBoxWithTooltip1.Name = "comboBoxWithTooltip1";
            this.comboBoxWithTooltip1.Size = new System.Drawing.Size(140, 20);
            this.comboBoxWithTooltip1.TabIndex = 475;
            this.comboBoxWithTooltip1.SelectedIndexChanged += new System.EventHandler(this.comboBoxWithTooltip1_SelectedIndexChanged);
            // 
            // checkBox_CorrectionEnable
            // 
            this.checkBox_CorrectionEnable.AutoEllipsis = true;
            this.checkBox_CorrectionEnable.Location = new System.Drawing.Point(9, 256);
            this.checkBox_CorrectionEnable.Name = "checkBox_CorrectionEnable";
            this.checkBox_CorrectionEnable.Size = new System.Drawing.Size(184, 20);
            this.checkBox_CorrectionEnable.TabIndex = 475;
            this.checkBox_CorrectionEnable.Text = "开启校正";
            this.checkBox_CorrectionEnable.UseVisualStyleBackColor = true;
            this.checkBox_CorrectionEnable.Visible = false;
            this.checkBox_CorrectionEnable.CheckedChanged += new System.EventHandler(this.checkBox_CorrectionEnable_CheckedChanged);
            // 
            // crystalButton_LineClockPhaseDefual
            // 
            this.crystalButton_LineClockPhaseDefual.AutoEllipsis = true;
            this.crystalButton_LineClockPhaseDefual.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_LineClockPhaseDefual.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LineClockPhaseDefual.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LineClockPhaseDefual.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_LineClockPhaseDefual.ButtonCornorRadius = 3;
            this.crystalButton_LineClockPhaseDefual.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LineClockPhaseDefual.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LineClockPhaseDefual.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_LineClockPhaseDefual.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_LineClockPhaseDefual.IsButtonFoucs = false;
            this.crystalButton_LineClockPhaseDefual.Location = new System.Drawing.Point(220, 202);
            this.crystalButton_LineClockPhaseDefual.Name = "crystalButton_LineClockPhaseDefual";
            this.crystalButton_LineClockPhaseDefual.Size = new System.Drawing.Size(43, 20);
            this.crystalButton_LineClockPhaseDefual.TabIndex = 511;
            this.crystalButton_LineClockPhaseDefual.Text = "默认";
            this.crystalButton_LineClockPhaseDefual.Transparency = 50;
            this.crystalButton_LineClockPhaseDefual.UseVisualStyleBackColor = false;
            this.crystalButton_LineClockPhaseDefual.Click += new System.EventHandler(this.crystalButton_LineClockPhaseDefual_Click);
            // 
            // label_LineOutPutDalayLimit
            // 
            this.label_LineOutPutDalayLimit.AutoEllipsis = true;
            this.label_LineOutPutDalayLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_LineOutPutDalayLimit.Location = new System.Drawing.Point(178, 229);
            this.label_LineOutPutDalayLimit.Name = "label_LineOutPutDalayLimit";
            this.label_LineOutPutDalayLimit.Size = new System.Drawing.Size(42, 20);
            this.label_LineOutPutDalayLimit.TabIndex = 510;
            this.label_LineOutPutDalayLimit.Text = "(0~3)";
            this.label_LineOutPutDalayLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ElectricityAmend
            // 
            this.label_ElectricityAmend.AutoEllipsis = true;
            this.label_ElectricityAmend.Location = new System.Drawing.Point(9, 345);
            this.label_ElectricityAmend.Name = "label_ElectricityAmend";
            this.label_ElectricityAmend.Size = new System.Drawing.Size(184, 20);
            this.label_ElectricityAmend.TabIndex = 472;
            this.label_ElectricityAmend.Text = "电流修正";
            this.label_ElectricityAmend.UseVisualStyleBackColor = true;
            this.label_ElectricityAmend.Visible = false;
            this.label_ElectricityAmend.CheckedChanged += new System.EventHandler(this.label_ElectricityAmend_CheckedChanged);
            // 
            // numericUpDown_LineOutPutDalay
            // 
            this.numericUpDown_LineOutPutDalay.Location = new System.Drawing.Point(115, 229);
            this.numericUpDown_LineOutPutDalay.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_LineOutPutDalay.Name = "numericUpDown_LineOutPutDalay";
            this.numericUpDown_LineOutPutDalay.Size = new System.Drawing.Size(54, 21);
            this.numericUpDown_LineOutPutDalay.TabIndex = 509;
            this.numericUpDown_LineOutPutDalay.ValueChanged += new System.EventHandler(this.numericUpDown_LineOutPutDalay_ValueChanged);
            // 
            // label_LineOutPutDalay
            // 
            this.label_LineOutPutDalay.AutoEllipsis = true;
            this.label_LineOutPutDalay.Location = new System.Drawing.Point(8, 229);
            this.label_LineOutPutDalay.Name = "label_LineOutPutDalay";
            this.label_LineOutPutDalay.Size = new System.Drawing.Size(85, 20);
            this.label_LineOutPutDalay.TabIndex = 508;
            this.label_LineOutPutDalay.Text = "行输出延时";
            this.label_LineOutPutDalay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LineClockPhaseLimit
            // 
            this.label_LineClockPhaseLimit.AutoEllipsis = true;
            this.label_LineClockPhaseLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_LineClockPhaseLimit.Location = new System.Drawing.Point(175, 202);
            this.label_LineClockPhaseLimit.Name = "label_LineClockPhaseLimit";
            this.label_LineClockPhaseLimit.Size = new System.Drawing.Size(42, 20);
            this.label_LineClockPhaseLimit.TabIndex = 504;
            this.label_LineClockPhaseLimit.Text = "(0~63)";
            this.label_LineClockPhaseLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_LineClockPhase
            // 
            this.numericUpDown_LineClockPhase.Location = new System.Drawing.Point(115, 202);
            this.numericUpDown_LineClockPhase.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.numericUpDown_LineClockPhase.Name = "numericUpDown_LineClockPhase";
            this.numericUpDown_LineClockPhase.Size = new System.Drawing.Size(55, 21);
            this.numericUpDown_LineClockPhase.TabIndex = 503;
            this.numericUpDown_LineClockPhase.ValueChanged += new System.EventHandler(this.numericUpDown_LineClockPhase_ValueChanged);
            // 
            // label_LineClockPhase
            // 
            this.label_LineClockPhase.AutoEllipsis = true;
            this.label_LineClockPhase.Location = new System.Drawing.Point(8, 202);
            this.label_LineClockPhase.Name = "label_LineClockPhase";
            this.label_LineClockPhase.Size = new System.Drawing.Size(85, 20);
            this.label_LineClockPhase.TabIndex = 502;
            this.label_LineClockPhase.Text = "行时钟相位";
            this.label_LineClockPhase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_RowMergeModeLimit
            // 
            this.label_RowMergeModeLimit.AutoEllipsis = true;
            this.label_RowMergeModeLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_RowMergeModeLimit.Location = new System.Drawing.Point(175, 172);
            this.label_RowMergeModeLimit.Name = "label_RowMergeModeLimit";
            this.label_RowMergeModeLimit.Size = new System.Drawing.Size(42, 20);
            this.label_RowMergeModeLimit.TabIndex = 501;
            this.label_RowMergeModeLimit.Text = "(0~3)";
            this.label_RowMergeModeLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_RowMergeMode
            // 
            this.numericUpDown_RowMergeMode.Location = new System.Drawing.Point(115, 172);
            this.numericUpDown_RowMergeMode.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_RowMergeMode.Name = "numericUpDown_RowMergeMode";
            this.numericUpDown_RowMergeMode.Size = new System.Drawing.Size(55, 21);
            this.numericUpDown_RowMergeMode.TabIndex = 500;
            this.numericUpDown_RowMergeMode.ValueChanged += new System.EventHandler(this.numericUpDown_RowMergeMode_ValueChanged);
            // 
            // label_RowMergeMode
            // 
            this.label_RowMergeMode.AutoEllipsis = true;
            this.label_RowMergeMode.Location = new System.Drawing.Point(8, 172);
            this.label_RowMergeMode.Name = "label_RowMergeMode";
            this.label_RowMergeMode.Size = new System.Drawing.Size(85, 20);
            this.label_RowMergeMode.TabIndex = 499;
            this.label_RowMergeMode.Text = "行合并模式";
            this.label_RowMergeMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_StartColorFour
            // 
            this.numericUpDown_StartColorFour.Location = new System.Drawing.Point(117, 145);
            this.numericUpDown_StartColorFour.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_StartColorFour.Name = "numericUpDown_StartColorFour";
            this.numericUpDown_StartColorFour.Size = new System.Drawing.Size(35, 21);
            this.numericUpDown_StartColorFour.TabIndex = 498;
            this.numericUpDown_StartColorFour.ValueChanged += new System.EventHandler(this.numericUpDown_StartColorFour_ValueChanged);
            // 
            // label_StartColorLimit
            // 
            this.label_StartColorLimit.AutoEllipsis = true;
            this.label_StartColorLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_StartColorLimit.Location = new System.Drawing.Point(156, 145);
            this.label_StartColorLimit.Name = "label_StartColorLimit";
            this.label_StartColorLimit.Size = new System.Drawing.Size(45, 20);
            this.label_StartColorLimit.TabIndex = 497;
            this.label_StartColorLimit.Text = "(0~3)";
            this.label_StartColorLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_StartColor
            // 
            this.label_StartColor.AutoEllipsis = true;
            this.label_StartColor.Location = new System.Drawing.Point(10, 145);
            this.label_StartColor.Name = "label_StartColor";
            this.label_StartColor.Size = new System.Drawing.Size(87, 20);
            this.label_StartColor.TabIndex = 493;
            this.label_StartColor.Text = "起始颜色";
            this.label_StartColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_CommunicationPWMLow
            // 
            this.numericUpDown_CommunicationPWMLow.Enabled = false;
            this.numericUpDown_CommunicationPWMLow.Location = new System.Drawing.Point(174, 118);
            this.numericUpDown_CommunicationPWMLow.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_CommunicationPWMLow.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_CommunicationPWMLow.Name = "numericUpDown_CommunicationPWMLow";
            this.numericUpDown_CommunicationPWMLow.Size = new System.Drawing.Size(50, 21);
            this.numericUpDown_CommunicationPWMLow.TabIndex = 492;
            this.numericUpDown_CommunicationPWMLow.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_CommunicationPWMLow.ValueChanged += new System.EventHandler(this.numericUpDown_CommunicationPWMLow_ValueChanged);
            // 
            // label_CommunicationPWMRange
            // 
            this.label_CommunicationPWMRange.AutoSize = true;
            this.label_CommunicationPWMRange.Location = new System.Drawing.Point(270, 124);
            this.label_CommunicationPWMRange.Name = "label_CommunicationPWMRange";
            this.label_CommunicationPWMRange.Size = new System.Drawing.Size(41, 12);
            this.label_CommunicationPWMRange.TabIndex = 491;
            this.label_CommunicationPWMRange.Text = "(3-31)";
            // 
            // numericUpDown_CommunicationPWMHigh
            // 
            this.numericUpDown_CommunicationPWMHigh.Enabled = false;
            this.numericUpDown_CommunicationPWMHigh.Location = new System.Drawing.Point(118, 118);
            this.numericUpDown_CommunicationPWMHigh.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDown_CommunicationPWMHigh.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_CommunicationPWMHigh.Name = "numericUpDown_CommunicationPWMHigh";
            this.numericUpDown_CommunicationPWMHigh.Size = new System.Drawing.Size(50, 21);
            this.numericUpDown_CommunicationPWMHigh.TabIndex = 490;
            this.numericUpDown_CommunicationPWMHigh.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_CommunicationPWMHigh.ValueChanged += new System.EventHandler(this.numericUpDown_CommunicationPWMHigh_ValueChanged);
            // 
            // label_CommunicationPWM
            // 
            this.label_CommunicationPWM.AutoEllipsis = true;
            this.label_CommunicationPWM.Location = new System.Drawing.Point(10, 124);
            this.label_CommunicationPWM.Name = "label_CommunicationPWM";
            this.label_CommunicationPWM.Size = new System.Drawing.Size(83, 12);
            this.label_CommunicationPWM.TabIndex = 489;
            this.label_CommunicationPWM.Text = "通讯脉宽高/低";
            // 
            // label_MinPWMRange
            // 
            this.label_MinPWMRange.AutoSize = true;
            this.label_MinPWMRange.Location = new System.Drawing.Point(270, 97);
            this.label_MinPWMRange.Name = "label_MinPWMRange";
            this.label_MinPWMRange.Size = new System.Drawing.Size(35, 12);
            this.label_MinPWMRange.TabIndex = 488;
            this.label_MinPWMRange.Text = "(1-8)";
            // 
            // numericUpDown_MinPWM
            // 
            this.numericUpDown_MinPWM.Location = new System.Drawing.Point(118, 91);
            this.numericUpDown_MinPWM.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericUpDown_MinPWM.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_MinPWM.Name = "numericUpDown_MinPWM";
            this.numericUpDown_MinPWM.Size = new System.Drawing.Size(50, 21);
            this.numericUpDown_MinPWM.TabIndex = 487;
            this.numericUpDown_MinPWM.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_MinPWM.ValueChanged += new System.EventHandler(this.numericUpDown_MinPWM_ValueChanged);
            // 
            // label_MinPlus
            // 
            this.label_MinPlus.AutoEllipsis = true;
            this.label_MinPlus.Location = new System.Drawing.Point(10, 97);
            this.label_MinPlus.Name = "label_MinPlus";
            this.label_MinPlus.Size = new System.Drawing.Size(53, 12);
            this.label_MinPlus.TabIndex = 486;
            this.label_MinPlus.Text = "最小脉宽";
            // 
            // label_ModePinControlRange
            // 
            this.label_ModePinControlRange.AutoEllipsis = true;
            this.label_ModePinControlRange.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_ModePinControlRange.Location = new System.Drawing.Point(268, 65);
            this.label_ModePinControlRange.Name = "label_ModePinControlRange";
            this.label_ModePinControlRange.Size = new System.Drawing.Size(42, 20);
            this.label_ModePinControlRange.TabIndex = 485;
            this.label_ModePinControlRange.Text = "(0~3)";
            this.label_ModePinControlRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_ModePinControlThree
            // 
            this.numericUpDown_ModePinControlThree.Location = new System.Drawing.Point(217, 64);
            this.numericUpDown_ModePinControlThree.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ModePinControlThree.Name = "numericUpDown_ModePinControlThree";
            this.numericUpDown_ModePinControlThree.Size = new System.Drawing.Size(45, 21);
            this.numericUpDown_ModePinControlThree.TabIndex = 484;
            // 
            // label_3DParamRange
            // 
            this.label_3DParamRange.AutoSize = true;
            this.label_3DParamRange.Location = new System.Drawing.Point(174, 324);
            this.label_3DParamRange.Name = "label_3DParamRange";
            this.label_3DParamRange.Size = new System.Drawing.Size(53, 12);
            this.label_3DParamRange.TabIndex = 452;
            this.label_3DParamRange.Text = "(0-5000)";
            this.label_3DParamRange.Visible = false;
            // 
            // numericUpDown_ModePinControlTwo
            // 
            this.numericUpDown_ModePinControlTwo.Location = new System.Drawing.Point(166, 64);
            this.numericUpDown_ModePinControlTwo.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ModePinControlTwo.Name = "numericUpDown_ModePinControlTwo";
            this.numericUpDown_ModePinControlTwo.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_ModePinControlTwo.TabIndex = 483;
            // 
            // numericUpDown_3DParam
            // 
            this.numericUpDown_3DParam.Location = new System.Drawing.Point(124, 318);
            this.numericUpDown_3DParam.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDown_3DParam.Name = "numericUpDown_3DParam";
            this.numericUpDown_3DParam.Size = new System.Drawing.Size(44, 21);
            this.numericUpDown_3DParam.TabIndex = 451;
            this.numericUpDown_3DParam.Visible = false;
            this.numericUpDown_3DParam.ValueChanged += new System.EventHandler(this.numericUpDown_3DParam_ValueChanged);
            // 
            // label_3DParam
            // 
            this.label_3DParam.AutoEllipsis = true;
            this.label_3DParam.Location = new System.Drawing.Point(9, 324);
            this.label_3DParam.Name = "label_3DParam";
            this.label_3DParam.Size = new System.Drawing.Size(41, 12);
            this.label_3DParam.TabIndex = 450;
            this.label_3DParam.Text = "3D参数";
            this.label_3DParam.Visible = false;
            // 
            // numericUpDown_ModePinControlOne
            // 
            this.numericUpDown_ModePinControlOne.Location = new System.Drawing.Point(118, 64);
            this.numericUpDown_ModePinControlOne.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_ModePinControlOne.Name = "numericUpDown_ModePinControlOne";
            this.numericUpDown_ModePinControlOne.Size = new System.Drawing.Size(44, 21);
            this.numericUpDown_ModePinControlOne.TabIndex = 482;
            // 
            // label_ModePinControl
            // 
            this.label_ModePinControl.AutoEllipsis = true;
            this.label_ModePinControl.Location = new System.Drawing.Point(10, 65);
            this.label_ModePinControl.Name = "label_ModePinControl";
            this.label_ModePinControl.Size = new System.Drawing.Size(103, 20);
            this.label_ModePinControl.TabIndex = 481;
            this.label_ModePinControl.Text = "模式管脚控制";
            this.label_ModePinControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_CourrentThresholdVoltageLimit
            // 
            this.label_CourrentThresholdVoltageLimit.AutoEllipsis = true;
            this.label_CourrentThresholdVoltageLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_CourrentThresholdVoltageLimit.Location = new System.Drawing.Point(268, 36);
            this.label_CourrentThresholdVoltageLimit.Name = "label_CourrentThresholdVoltageLimit";
            this.label_CourrentThresholdVoltageLimit.Size = new System.Drawing.Size(42, 20);
            this.label_CourrentThresholdVoltageLimit.TabIndex = 480;
            this.label_CourrentThresholdVoltageLimit.Text = "(0~3)";
            this.label_CourrentThresholdVoltageLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_RGBSort
            // 
            this.comboBox_RGBSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RGBSort.FormattingEnabled = true;
            this.comboBox_RGBSort.Items.AddRange(new object[] {
            "RGB",
            "BGR",
            "RBG",
            "GRB",
            "GBR",
            "BRG"});
            this.comboBox_RGBSort.Location = new System.Drawing.Point(121, 292);
            this.comboBox_RGBSort.Name = "comboBox_RGBSort";
            this.comboBox_RGBSort.Size = new System.Drawing.Size(75, 20);
            this.comboBox_RGBSort.TabIndex = 432;
            this.comboBox_RGBSort.SelectedIndexChanged += new System.EventHandler(this.comboBox_RGBSort_SelectedIndexChanged);
            // 
            // label_RGBSort
            // 
            this.label_RGBSort.Location = new System.Drawing.Point(6, 292);
            this.label_RGBSort.Name = "label_RGBSort";
            this.label_RGBSort.Size = new System.Drawing.Size(109, 20);
            this.label_RGBSort.TabIndex = 431;
            this.label_RGBSort.Text = "RGB顺序:";
            this.label_RGBSort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_CourrentThresholdVoltageThree
            // 
            this.numericUpDown_CourrentThresholdVoltageThree.Location = new System.Drawing.Point(217, 35);
            this.numericUpDown_CourrentThresholdVoltageThree.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_CourrentThresholdVoltageThree.Name = "numericUpDown_CourrentThresholdVoltageThree";
            this.numericUpDown_CourrentThresholdVoltageThree.Size = new System.Drawing.Size(45, 21);
            this.numericUpDown_CourrentThresholdVoltageThree.TabIndex = 479;
            // 
            // numericUpDown_CourrentThresholdVoltageTwo
            // 
            this.numericUpDown_CourrentThresholdVoltageTwo.Location = new System.Drawing.Point(166, 35);
            this.numericUpDown_CourrentThresholdVoltageTwo.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_CourrentThresholdVoltageTwo.Name = "numericUpDown_CourrentThresholdVoltageTwo";
            this.numericUpDown_CourrentThresholdVoltageTwo.Size = new System.Drawing.Size(46, 21);
            this.numericUpDown_CourrentThresholdVoltageTwo.TabIndex = 478;
            // 
            // label_CourrentThresholdVoltage
            // 
            this.label_CourrentThresholdVoltage.AutoEllipsis = true;
            this.label_CourrentThresholdVoltage.Location = new System.Drawing.Point(10, 36);
            this.label_CourrentThresholdVoltage.Name = "label_CourrentThresholdVoltage";
            this.label_CourrentThresholdVoltage.Size = new System.Drawing.Size(103, 20);
            this.label_CourrentThresholdVoltage.TabIndex = 476;
            this.label_CourrentThresholdVoltage.Text = "恒流阈值电压";
            this.label_CourrentThresholdVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_CourrentThresholdVoltageOne
            // 
            this.numericUpDown_CourrentThresholdVoltageOne.Location = new System.Drawing.Point(118, 35);
            this.numericUpDown_CourrentThresholdVoltageOne.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDown_CourrentThresholdVoltageOne.Name = "numericUpDown_CourrentThresholdVoltageOne";
            this.numericUpDown_CourrentThresholdVoltageOne.Size = new System.Drawing.Size(44, 21);
            this.numericUpDown_CourrentThresholdVoltageOne.TabIndex = 477;
            // 
            // numericUpDown_LineCharge
            // 
            this.numericUpDown_LineCharge.Location = new System.Drawing.Point(117, 8);
            this.numericUpDown_LineCharge.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDown_LineCharge.Name = "numericUpDown_LineCharge";
            this.numericUpDown_LineCharge.Size = new System.Drawing.Size(76, 21);
            this.numericUpDown_LineCharge.TabIndex = 469;
            this.numericUpDown_LineCharge.ValueChanged += new System.EventHandler(this.numericUpDown_LineCharge_ValueChanged);
            // 
            // label_LineChargeval
            // 
            this.label_LineChargeval.AutoEllipsis = true;
            this.label_LineChargeval.Location = new System.Drawing.Point(9, 9);
            this.label_LineChargeval.Name = "label_LineChargeval";
            this.label_LineChargeval.Size = new System.Drawing.Size(103, 20);
            this.label_LineChargeval.TabIndex = 468;
            this.label_LineChargeval.Text = "列消影时间";
            this.label_LineChargeval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LineCharge9929
            // 
            this.label_LineCharge9929.AutoEllipsis = true;
            this.label_LineCharge9929.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_LineCharge9929.Location = new System.Drawing.Point(197, 9);
            this.label_LineCharge9929.Name = "label_LineCharge9929";
            this.label_LineCharge9929.Size = new System.Drawing.Size(55, 20);
            this.label_LineCharge9929.TabIndex = 470;
            this.label_LineCharge9929.Text = "(0~7)";
            this.label_LineCharge9929.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_LS6850Extend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl_Extend);
            this.Name = "UC_LS6850Extend";
            this.Size = new System.Drawing.Size(700, 576);
            this.tabControl_Extend.ResumeLayout(false);
            this.tabPage_Common.ResumeLayout(false);
            this.label_Gain.ResumeLayout(false);
            this.label_Gain.PerformLayout();
            this.groupBox_NormalSet.ResumeLayout(false);
            this.groupBox_NormalSet.PerformLayout();
            this.panel_GammaParan.ResumeLayout(false);
            this.panel_GammaParan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GammaValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GammaStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_blueOpenTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_greenOpenTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_redOpenTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BrightnessMaximum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BLowGrayColorCompensation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GLowGrayColorCompensation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RLowGrayColorCompensation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BVC1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GVC1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RVC1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BBlankingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GBlankingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RBlankingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BCouplingOptimizationOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GCouplingOptimizationOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RCouplingOptimizationOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BCaterpillarOptimization)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GCaterpillarOptimization)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RCaterpillarOptimization)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BTimeDivisionOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GTimeDivisionOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RTimeDivisionOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PictureOptimization)).EndInit();
            this.tabPage_Extend.ResumeLayout(false);
            this.tabPage_Extend.PerformLayout();
            this.groupBox_AnotherConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MultiRateB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Filker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MultiRateG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColEliminateUpPointTwo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColEliminateUpPointOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColEliminateUpPointThree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColUpVoltateOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColUpVoltateThree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ColUpVoltateTwo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MultiRateR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Conpensate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FixValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sysClkAndPhase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Frame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineOutPutDalay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineClockPhase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RowMergeMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartColorFour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CommunicationPWMLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CommunicationPWMHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MinPWM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModePinControlThree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModePinControlTwo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_3DParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModePinControlOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CourrentThresholdVoltageThree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CourrentThresholdVoltageTwo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CourrentThresholdVoltageOne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineCharge)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
