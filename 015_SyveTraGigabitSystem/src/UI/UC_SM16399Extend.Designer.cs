namespace SyveTra.GigabitSystem.UI
{
    public partial class UC_SM16399Extend
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            Nova.Drawing.FontAdjuster fontAdjuster1 = new Nova.Drawing.FontAdjuster();
            Nova.Drawing.FontAdjuster fontAdjuster2 = new Nova.Drawing.FontAdjuster();
            this.crystalButton_Advance = new Nova.Control.CrystalButton();
            this.crystalButton_DefalutValue = new Nova.Control.CrystalButton();
            this.crystalButton_Send = new Nova.Control.CrystalButton();
            this.dataGridView_RegistorList = new System.Windows.Forms.DataGridView();
            this.panel_Expert = new System.Windows.Forms.Panel();
            this.panel_Normal = new System.Windows.Forms.Panel();
            this.checkBox_LedShortCircuitOptim3En_B = new System.Windows.Forms.CheckBox();
            this.checkBox_LedShortCircuitOptim3En_G = new System.Windows.Forms.CheckBox();
            this.checkBox_LedShortCircuitOptim3En_R = new System.Windows.Forms.CheckBox();
            this.CrystalButton_DefaultFour = new Nova.Control.CrystalButton();
            this.CrystalButton_DefaultTwo = new Nova.Control.CrystalButton();
            this.CrystalButton_DefaultOne = new Nova.Control.CrystalButton();
            this.CrystalButton_DefaultThree = new Nova.Control.CrystalButton();
            this.checkBox_OpenCircuitCheckEnable = new System.Windows.Forms.CheckBox();
            this.label_OpenShortRoadTest = new System.Windows.Forms.Label();
            this.checkBox_TakePhotoOptim = new System.Windows.Forms.CheckBox();
            this.checkBox_TakePhotosOptimization = new System.Windows.Forms.Label();
            this.checkBox_SmartEnergySaving = new System.Windows.Forms.CheckBox();
            this.checkBox_WisdomEnergyConservation = new System.Windows.Forms.Label();
            this.checkBox_SleepMode = new System.Windows.Forms.CheckBox();
            this.SleepMode = new System.Windows.Forms.Label();
            this.numericUpDown_CouplingLevel_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CouplingLevel_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CouplingLevel_R = new System.Windows.Forms.NumericUpDown();
            this.label_CouplingGrade = new System.Windows.Forms.Label();
            this.checkBox_CrossVersionOptim2En_B = new System.Windows.Forms.CheckBox();
            this.checkBox_CrossVersionOptim2En_G = new System.Windows.Forms.CheckBox();
            this.checkBox_CrossVersionOptim2En_R = new System.Windows.Forms.CheckBox();
            this.numericUpDown_CrossVersionOptim2_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CrossVersionOptim2_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CrossVersionOptim2_R = new System.Windows.Forms.NumericUpDown();
            this.label_CrossBoardOptimizationTwo = new System.Windows.Forms.Label();
            this.checkBox_LedShortCircuitOptim1En_B = new System.Windows.Forms.CheckBox();
            this.checkBox_LedShortCircuitOptim1En_G = new System.Windows.Forms.CheckBox();
            this.checkBox_LedShortCircuitOptim1En_R = new System.Windows.Forms.CheckBox();
            this.numericUpDown_LedShortCircuitOptim1_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LedShortCircuitOptim1_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LedShortCircuitOptim1_R = new System.Windows.Forms.NumericUpDown();
            this.label_GradualTransitionOptimization2 = new System.Windows.Forms.Label();
            this.numericUpDown_GradientTransOptim2_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GradientTransOptim2_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GradientTransOptim2_B = new System.Windows.Forms.NumericUpDown();
            this.label_GradualTransitionOptimization1 = new System.Windows.Forms.Label();
            this.numericUpDown_GradientTransOptim1_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GradientTransOptim1_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GradientTransOptim1_B = new System.Windows.Forms.NumericUpDown();
            this.uC_ChipCurrentGain2 = new SyveTra.GigabitSystem.UI.NewChip.UC_ChipCurrentGain();
            this.label_LowAshUniformity = new System.Windows.Forms.Label();
            this.numericUpDown_LowGrayHomogeneity_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayHomogeneity_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayHomogeneity_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CrossVersionOptim1_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CrossVersionOptim1_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CrossVersionOptim1_R = new System.Windows.Forms.NumericUpDown();
            this.label_CrossBoardOptimizationOne = new System.Windows.Forms.Label();
            this.label_FirstLineDarkCompensationTime = new System.Windows.Forms.Label();
            this.uC_ChipCurrentGain1 = new SyveTra.GigabitSystem.UI.NewChip.UC_ChipCurrentGain();
            this.numericUpDown_CouplingOptimization_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CouplingOptimization_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CouplingOptimization_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LedShortCircuitOptim3_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LedShortCircuitOptim3_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LedShortCircuitOptim3_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineCompensation_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineCompensation_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineCompensation_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineDarkCompensationGrade_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineDarkCompensationGrade_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FirstLineDarkCompensationGrade_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_BlankingGrade2_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_BlankingGrade2_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_BlankingGrade2_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GhostedText_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GhostedText_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_GhostedText_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_BlankingGrade1_B = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_BlankingGrade1_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_BlankingGrade1_R = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_SetConfig = new Nova.Control.CrystalButton();
            this.label_EliminateOpenCrossGrade = new System.Windows.Forms.Label();
            this.numericUpDown_EliminateOpenCrossGrade_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_EliminateOpenCrossGrade_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_EliminateOpenCrossGrade_B = new System.Windows.Forms.NumericUpDown();
            this.label_LEDShortCircuitOptimization2 = new System.Windows.Forms.Label();
            this.numericUpDown_LedShortCircuitOptim2_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LedShortCircuitOptim2_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LedShortCircuitOptim2_B = new System.Windows.Forms.NumericUpDown();
            this.label_CouplingOptimization = new System.Windows.Forms.Label();
            this.label_LEDShortCircuitOptimization3 = new System.Windows.Forms.Label();
            this.label_LEDShortCircuitOptimization1 = new System.Windows.Forms.Label();
            this.label_LowGrayHorizontalStripesImproved = new System.Windows.Forms.Label();
            this.numericUpDown_LowGrayAcrossStripeOptimize_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayAcrossStripeOptimize_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayAcrossStripeOptimize_B = new System.Windows.Forms.NumericUpDown();
            this.label_LowAshCompensationTwo = new System.Windows.Forms.Label();
            this.numericUpDown_LowGrayOptimize2_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayOptimize2_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayOptimize2_B = new System.Windows.Forms.NumericUpDown();
            this.label_LowAshCompensationOne = new System.Windows.Forms.Label();
            this.numericUpDown_LowGrayOptimize1_R = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayOptimize1_G = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_LowGrayOptimize1_B = new System.Windows.Forms.NumericUpDown();
            this.label_ShadowTwo = new System.Windows.Forms.Label();
            this.checkBox_BlankingOpen2En_B = new System.Windows.Forms.CheckBox();
            this.checkBox_BlankingOpen2En_R = new System.Windows.Forms.CheckBox();
            this.checkBox_BlankingOpen2En_G = new System.Windows.Forms.CheckBox();
            this.label_EliminateGhostedText = new System.Windows.Forms.Label();
            this.label_FirstLineDarkCompensationLevel = new System.Windows.Forms.Label();
            this.label_ShadowEliminationLevel1_1 = new System.Windows.Forms.Label();
            this.label_redChip = new System.Windows.Forms.Label();
            this.label_greenChip = new System.Windows.Forms.Label();
            this.label_blueChip = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RegistorList)).BeginInit();
            this.panel_Expert.SuspendLayout();
            this.panel_Normal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingLevel_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingLevel_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingLevel_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim2_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim2_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim2_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim1_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim1_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim1_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim2_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim2_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim2_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim1_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim1_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim1_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayHomogeneity_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayHomogeneity_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayHomogeneity_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim1_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim1_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim1_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingOptimization_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingOptimization_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingOptimization_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim3_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim3_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim3_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineCompensation_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineCompensation_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineCompensation_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineDarkCompensationGrade_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineDarkCompensationGrade_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineDarkCompensationGrade_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade2_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade2_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade2_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GhostedText_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GhostedText_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GhostedText_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade1_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade1_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade1_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateOpenCrossGrade_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateOpenCrossGrade_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateOpenCrossGrade_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim2_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim2_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim2_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayAcrossStripeOptimize_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayAcrossStripeOptimize_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayAcrossStripeOptimize_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize2_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize2_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize2_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize1_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize1_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize1_B)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalButton_Advance
            // 
            this.crystalButton_Advance.AutoEllipsis = true;
            this.crystalButton_Advance.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Advance.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Advance.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Advance.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_Advance.ButtonCornorRadius = 5;
            this.crystalButton_Advance.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Advance.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Advance.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_Advance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Advance.IsButtonFoucs = false;
            this.crystalButton_Advance.Location = new System.Drawing.Point(9, 675);
            this.crystalButton_Advance.Name = "crystalButton_Advance";
            this.crystalButton_Advance.Size = new System.Drawing.Size(112, 28);
            this.crystalButton_Advance.TabIndex = 200;
            this.crystalButton_Advance.Text = "高级模式";
            this.crystalButton_Advance.Transparency = 50;
            this.crystalButton_Advance.UseVisualStyleBackColor = false;
            this.crystalButton_Advance.TextChanged += new System.EventHandler(this.crystalButton_expert_TextChanged);
            this.crystalButton_Advance.Click += new System.EventHandler(this.crystalButton_expert_Click);
            // 
            // crystalButton_DefalutValue
            // 
            this.crystalButton_DefalutValue.AutoEllipsis = true;
            this.crystalButton_DefalutValue.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_DefalutValue.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_DefalutValue.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_DefalutValue.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_DefalutValue.ButtonCornorRadius = 5;
            this.crystalButton_DefalutValue.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_DefalutValue.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_DefalutValue.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_DefalutValue.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_DefalutValue.IsButtonFoucs = false;
            this.crystalButton_DefalutValue.Location = new System.Drawing.Point(397, 675);
            this.crystalButton_DefalutValue.Name = "crystalButton_DefalutValue";
            this.crystalButton_DefalutValue.Size = new System.Drawing.Size(104, 28);
            this.crystalButton_DefalutValue.TabIndex = 202;
            this.crystalButton_DefalutValue.Text = "默认设置";
            this.crystalButton_DefalutValue.Transparency = 50;
            this.crystalButton_DefalutValue.UseVisualStyleBackColor = false;
            this.crystalButton_DefalutValue.Click += new System.EventHandler(this.crystalButton_DefalutValue_Click);
            // 
            // crystalButton_Send
            // 
            this.crystalButton_Send.AutoEllipsis = true;
            this.crystalButton_Send.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Send.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Send.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Send.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_Send.ButtonCornorRadius = 5;
            this.crystalButton_Send.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Send.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Send.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_Send.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Send.IsButtonFoucs = false;
            this.crystalButton_Send.Location = new System.Drawing.Point(515, 675);
            this.crystalButton_Send.Name = "crystalButton_Send";
            this.crystalButton_Send.Size = new System.Drawing.Size(107, 28);
            this.crystalButton_Send.TabIndex = 201;
            this.crystalButton_Send.Text = "发送";
            this.crystalButton_Send.Transparency = 50;
            this.crystalButton_Send.UseVisualStyleBackColor = false;
            this.crystalButton_Send.Click += new System.EventHandler(this.crystalButton_SewndData_Click);
            // 
            // dataGridView_RegistorList
            // 
            this.dataGridView_RegistorList.AllowUserToAddRows = false;
            this.dataGridView_RegistorList.AllowUserToDeleteRows = false;
            this.dataGridView_RegistorList.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridView_RegistorList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_RegistorList.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView_RegistorList.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dataGridView_RegistorList.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_RegistorList.Name = "dataGridView_RegistorList";
            this.dataGridView_RegistorList.RowTemplate.Height = 23;
            this.dataGridView_RegistorList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView_RegistorList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView_RegistorList.Size = new System.Drawing.Size(628, 652);
            this.dataGridView_RegistorList.TabIndex = 288;
            this.dataGridView_RegistorList.TabStop = false;
            this.dataGridView_RegistorList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RegistorList_CellEndEdit);
            // 
            // panel_Expert
            // 
            this.panel_Expert.Controls.Add(this.dataGridView_RegistorList);
            this.panel_Expert.Location = new System.Drawing.Point(660, 3);
            this.panel_Expert.Name = "panel_Expert";
            this.panel_Expert.Size = new System.Drawing.Size(628, 652);
            this.panel_Expert.TabIndex = 289;
            // 
            // panel_Normal
            // 
            this.panel_Normal.AutoScroll = true;
            this.panel_Normal.Controls.Add(this.checkBox_LedShortCircuitOptim3En_B);
            this.panel_Normal.Controls.Add(this.checkBox_LedShortCircuitOptim3En_G);
            this.panel_Normal.Controls.Add(this.checkBox_LedShortCircuitOptim3En_R);
            this.panel_Normal.Controls.Add(this.CrystalButton_DefaultFour);
            this.panel_Normal.Controls.Add(this.CrystalButton_DefaultTwo);
            this.panel_Normal.Controls.Add(this.CrystalButton_DefaultOne);
            this.panel_Normal.Controls.Add(this.CrystalButton_DefaultThree);
            this.panel_Normal.Controls.Add(this.checkBox_OpenCircuitCheckEnable);
            this.panel_Normal.Controls.Add(this.label_OpenShortRoadTest);
            this.panel_Normal.Controls.Add(this.checkBox_TakePhotoOptim);
            this.panel_Normal.Controls.Add(this.checkBox_TakePhotosOptimization);
            this.panel_Normal.Controls.Add(this.checkBox_SmartEnergySaving);
            this.panel_Normal.Controls.Add(this.checkBox_WisdomEnergyConservation);
            this.panel_Normal.Controls.Add(this.checkBox_SleepMode);
            this.panel_Normal.Controls.Add(this.SleepMode);
            this.panel_Normal.Controls.Add(this.numericUpDown_CouplingLevel_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_CouplingLevel_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_CouplingLevel_R);
            this.panel_Normal.Controls.Add(this.label_CouplingGrade);
            this.panel_Normal.Controls.Add(this.checkBox_CrossVersionOptim2En_B);
            this.panel_Normal.Controls.Add(this.checkBox_CrossVersionOptim2En_G);
            this.panel_Normal.Controls.Add(this.checkBox_CrossVersionOptim2En_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_CrossVersionOptim2_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_CrossVersionOptim2_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_CrossVersionOptim2_R);
            this.panel_Normal.Controls.Add(this.label_CrossBoardOptimizationTwo);
            this.panel_Normal.Controls.Add(this.checkBox_LedShortCircuitOptim1En_B);
            this.panel_Normal.Controls.Add(this.checkBox_LedShortCircuitOptim1En_G);
            this.panel_Normal.Controls.Add(this.checkBox_LedShortCircuitOptim1En_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim1_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim1_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim1_R);
            this.panel_Normal.Controls.Add(this.label_GradualTransitionOptimization2);
            this.panel_Normal.Controls.Add(this.numericUpDown_GradientTransOptim2_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_GradientTransOptim2_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_GradientTransOptim2_B);
            this.panel_Normal.Controls.Add(this.label_GradualTransitionOptimization1);
            this.panel_Normal.Controls.Add(this.numericUpDown_GradientTransOptim1_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_GradientTransOptim1_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_GradientTransOptim1_B);
            this.panel_Normal.Controls.Add(this.uC_ChipCurrentGain2);
            this.panel_Normal.Controls.Add(this.label_LowAshUniformity);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayHomogeneity_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayHomogeneity_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayHomogeneity_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_CrossVersionOptim1_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_CrossVersionOptim1_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_CrossVersionOptim1_R);
            this.panel_Normal.Controls.Add(this.label_CrossBoardOptimizationOne);
            this.panel_Normal.Controls.Add(this.label_FirstLineDarkCompensationTime);
            this.panel_Normal.Controls.Add(this.uC_ChipCurrentGain1);
            this.panel_Normal.Controls.Add(this.numericUpDown_CouplingOptimization_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_CouplingOptimization_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_CouplingOptimization_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim3_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim3_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim3_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_FirstLineCompensation_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_FirstLineCompensation_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_FirstLineCompensation_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_FirstLineDarkCompensationGrade_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_FirstLineDarkCompensationGrade_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_FirstLineDarkCompensationGrade_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_BlankingGrade2_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_BlankingGrade2_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_BlankingGrade2_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_GhostedText_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_GhostedText_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_GhostedText_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_BlankingGrade1_B);
            this.panel_Normal.Controls.Add(this.numericUpDown_BlankingGrade1_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_BlankingGrade1_R);
            this.panel_Normal.Controls.Add(this.crystalButton_SetConfig);
            this.panel_Normal.Controls.Add(this.label_EliminateOpenCrossGrade);
            this.panel_Normal.Controls.Add(this.numericUpDown_EliminateOpenCrossGrade_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_EliminateOpenCrossGrade_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_EliminateOpenCrossGrade_B);
            this.panel_Normal.Controls.Add(this.label_LEDShortCircuitOptimization2);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim2_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim2_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_LedShortCircuitOptim2_B);
            this.panel_Normal.Controls.Add(this.label_CouplingOptimization);
            this.panel_Normal.Controls.Add(this.label_LEDShortCircuitOptimization3);
            this.panel_Normal.Controls.Add(this.label_LEDShortCircuitOptimization1);
            this.panel_Normal.Controls.Add(this.label_LowGrayHorizontalStripesImproved);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayAcrossStripeOptimize_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayAcrossStripeOptimize_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayAcrossStripeOptimize_B);
            this.panel_Normal.Controls.Add(this.label_LowAshCompensationTwo);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayOptimize2_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayOptimize2_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayOptimize2_B);
            this.panel_Normal.Controls.Add(this.label_LowAshCompensationOne);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayOptimize1_R);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayOptimize1_G);
            this.panel_Normal.Controls.Add(this.numericUpDown_LowGrayOptimize1_B);
            this.panel_Normal.Controls.Add(this.label_ShadowTwo);
            this.panel_Normal.Controls.Add(this.checkBox_BlankingOpen2En_B);
            this.panel_Normal.Controls.Add(this.checkBox_BlankingOpen2En_R);
            this.panel_Normal.Controls.Add(this.checkBox_BlankingOpen2En_G);
            this.panel_Normal.Controls.Add(this.label_EliminateGhostedText);
            this.panel_Normal.Controls.Add(this.label_FirstLineDarkCompensationLevel);
            this.panel_Normal.Controls.Add(this.label_ShadowEliminationLevel1_1);
            this.panel_Normal.Controls.Add(this.label_redChip);
            this.panel_Normal.Controls.Add(this.label_greenChip);
            this.panel_Normal.Controls.Add(this.label_blueChip);
            this.panel_Normal.Location = new System.Drawing.Point(6, 8);
            this.panel_Normal.Name = "panel_Normal";
            this.panel_Normal.Size = new System.Drawing.Size(627, 647);
            this.panel_Normal.TabIndex = 203;
            // 
            // checkBox_LedShortCircuitOptim3En_B
            // 
            this.checkBox_LedShortCircuitOptim3En_B.AutoEllipsis = true;
            this.checkBox_LedShortCircuitOptim3En_B.Location = new System.Drawing.Point(547, 407);
            this.checkBox_LedShortCircuitOptim3En_B.Name = "checkBox_LedShortCircuitOptim3En_B";
            this.checkBox_LedShortCircuitOptim3En_B.Size = new System.Drawing.Size(43, 21);
            this.checkBox_LedShortCircuitOptim3En_B.TabIndex = 689;
            this.checkBox_LedShortCircuitOptim3En_B.UseVisualStyleBackColor = true;
            // 
            // checkBox_LedShortCircuitOptim3En_G
            // 
            this.checkBox_LedShortCircuitOptim3En_G.AutoEllipsis = true;
            this.checkBox_LedShortCircuitOptim3En_G.Location = new System.Drawing.Point(386, 407);
            this.checkBox_LedShortCircuitOptim3En_G.Name = "checkBox_LedShortCircuitOptim3En_G";
            this.checkBox_LedShortCircuitOptim3En_G.Size = new System.Drawing.Size(43, 21);
            this.checkBox_LedShortCircuitOptim3En_G.TabIndex = 688;
            this.checkBox_LedShortCircuitOptim3En_G.UseVisualStyleBackColor = true;
            // 
            // checkBox_LedShortCircuitOptim3En_R
            // 
            this.checkBox_LedShortCircuitOptim3En_R.AutoEllipsis = true;
            this.checkBox_LedShortCircuitOptim3En_R.Location = new System.Drawing.Point(225, 407);
            this.checkBox_LedShortCircuitOptim3En_R.Name = "checkBox_LedShortCircuitOptim3En_R";
            this.checkBox_LedShortCircuitOptim3En_R.Size = new System.Drawing.Size(43, 21);
            this.checkBox_LedShortCircuitOptim3En_R.TabIndex = 687;
            this.checkBox_LedShortCircuitOptim3En_R.UseVisualStyleBackColor = true;
            // 
            // CrystalButton_DefaultFour
            // 
            this.CrystalButton_DefaultFour.AutoEllipsis = true;
            this.CrystalButton_DefaultFour.BackColor = System.Drawing.Color.DodgerBlue;
            this.CrystalButton_DefaultFour.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultFour.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultFour.ButtonClickColor = System.Drawing.Color.Green;
            this.CrystalButton_DefaultFour.ButtonCornorRadius = 5;
            this.CrystalButton_DefaultFour.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultFour.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultFour.ForeColor = System.Drawing.Color.Black;
            this.CrystalButton_DefaultFour.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CrystalButton_DefaultFour.IsButtonFoucs = false;
            this.CrystalButton_DefaultFour.Location = new System.Drawing.Point(466, 982);
            this.CrystalButton_DefaultFour.Name = "CrystalButton_DefaultFour";
            this.CrystalButton_DefaultFour.Size = new System.Drawing.Size(112, 28);
            this.CrystalButton_DefaultFour.TabIndex = 683;
            this.CrystalButton_DefaultFour.Text = "默认参数4";
            this.CrystalButton_DefaultFour.Transparency = 50;
            this.CrystalButton_DefaultFour.UseVisualStyleBackColor = false;
            this.CrystalButton_DefaultFour.Click += new System.EventHandler(this.CrystalButton_DefaultFour_Click);
            // 
            // CrystalButton_DefaultTwo
            // 
            this.CrystalButton_DefaultTwo.AutoEllipsis = true;
            this.CrystalButton_DefaultTwo.BackColor = System.Drawing.Color.DodgerBlue;
            this.CrystalButton_DefaultTwo.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultTwo.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultTwo.ButtonClickColor = System.Drawing.Color.Green;
            this.CrystalButton_DefaultTwo.ButtonCornorRadius = 5;
            this.CrystalButton_DefaultTwo.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultTwo.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultTwo.ForeColor = System.Drawing.Color.Black;
            this.CrystalButton_DefaultTwo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CrystalButton_DefaultTwo.IsButtonFoucs = false;
            this.CrystalButton_DefaultTwo.Location = new System.Drawing.Point(162, 982);
            this.CrystalButton_DefaultTwo.Name = "CrystalButton_DefaultTwo";
            this.CrystalButton_DefaultTwo.Size = new System.Drawing.Size(112, 28);
            this.CrystalButton_DefaultTwo.TabIndex = 685;
            this.CrystalButton_DefaultTwo.Text = "默认参数2";
            this.CrystalButton_DefaultTwo.Transparency = 50;
            this.CrystalButton_DefaultTwo.UseVisualStyleBackColor = false;
            this.CrystalButton_DefaultTwo.Click += new System.EventHandler(this.CrystalButton_DefaultTwo_Click);
            // 
            // CrystalButton_DefaultOne
            // 
            this.CrystalButton_DefaultOne.AutoEllipsis = true;
            this.CrystalButton_DefaultOne.BackColor = System.Drawing.Color.DodgerBlue;
            this.CrystalButton_DefaultOne.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultOne.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultOne.ButtonClickColor = System.Drawing.Color.Green;
            this.CrystalButton_DefaultOne.ButtonCornorRadius = 5;
            this.CrystalButton_DefaultOne.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultOne.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultOne.ForeColor = System.Drawing.Color.Black;
            this.CrystalButton_DefaultOne.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CrystalButton_DefaultOne.IsButtonFoucs = false;
            this.CrystalButton_DefaultOne.Location = new System.Drawing.Point(10, 982);
            this.CrystalButton_DefaultOne.Name = "CrystalButton_DefaultOne";
            this.CrystalButton_DefaultOne.Size = new System.Drawing.Size(112, 28);
            this.CrystalButton_DefaultOne.TabIndex = 686;
            this.CrystalButton_DefaultOne.Text = "默认参数1";
            this.CrystalButton_DefaultOne.Transparency = 50;
            this.CrystalButton_DefaultOne.UseVisualStyleBackColor = false;
            this.CrystalButton_DefaultOne.Click += new System.EventHandler(this.CrystalButton_DefaultOne_Click);
            // 
            // CrystalButton_DefaultThree
            // 
            this.CrystalButton_DefaultThree.AutoEllipsis = true;
            this.CrystalButton_DefaultThree.BackColor = System.Drawing.Color.DodgerBlue;
            this.CrystalButton_DefaultThree.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultThree.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultThree.ButtonClickColor = System.Drawing.Color.Green;
            this.CrystalButton_DefaultThree.ButtonCornorRadius = 5;
            this.CrystalButton_DefaultThree.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.CrystalButton_DefaultThree.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.CrystalButton_DefaultThree.ForeColor = System.Drawing.Color.Black;
            this.CrystalButton_DefaultThree.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CrystalButton_DefaultThree.IsButtonFoucs = false;
            this.CrystalButton_DefaultThree.Location = new System.Drawing.Point(314, 982);
            this.CrystalButton_DefaultThree.Name = "CrystalButton_DefaultThree";
            this.CrystalButton_DefaultThree.Size = new System.Drawing.Size(112, 28);
            this.CrystalButton_DefaultThree.TabIndex = 684;
            this.CrystalButton_DefaultThree.Text = "默认参数3";
            this.CrystalButton_DefaultThree.Transparency = 50;
            this.CrystalButton_DefaultThree.UseVisualStyleBackColor = false;
            this.CrystalButton_DefaultThree.Click += new System.EventHandler(this.CrystalButton_DefaultThree_Click);
            // 
            // checkBox_OpenCircuitCheckEnable
            // 
            this.checkBox_OpenCircuitCheckEnable.AutoEllipsis = true;
            this.checkBox_OpenCircuitCheckEnable.Location = new System.Drawing.Point(144, 656);
            this.checkBox_OpenCircuitCheckEnable.Name = "checkBox_OpenCircuitCheckEnable";
            this.checkBox_OpenCircuitCheckEnable.Size = new System.Drawing.Size(18, 21);
            this.checkBox_OpenCircuitCheckEnable.TabIndex = 682;
            this.checkBox_OpenCircuitCheckEnable.UseVisualStyleBackColor = true;
            this.checkBox_OpenCircuitCheckEnable.Click += new System.EventHandler(this.checkBox_OpenCircuitCheckEnable_Click);
            // 
            // label_OpenShortRoadTest
            // 
            this.label_OpenShortRoadTest.AutoEllipsis = true;
            this.label_OpenShortRoadTest.Location = new System.Drawing.Point(8, 656);
            this.label_OpenShortRoadTest.Name = "label_OpenShortRoadTest";
            this.label_OpenShortRoadTest.Size = new System.Drawing.Size(130, 23);
            this.label_OpenShortRoadTest.TabIndex = 681;
            this.label_OpenShortRoadTest.Text = "开短路检测：";
            this.label_OpenShortRoadTest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_TakePhotoOptim
            // 
            this.checkBox_TakePhotoOptim.AutoEllipsis = true;
            this.checkBox_TakePhotoOptim.Location = new System.Drawing.Point(144, 629);
            this.checkBox_TakePhotoOptim.Name = "checkBox_TakePhotoOptim";
            this.checkBox_TakePhotoOptim.Size = new System.Drawing.Size(18, 21);
            this.checkBox_TakePhotoOptim.TabIndex = 680;
            this.checkBox_TakePhotoOptim.UseVisualStyleBackColor = true;
            // 
            // checkBox_TakePhotosOptimization
            // 
            this.checkBox_TakePhotosOptimization.AutoEllipsis = true;
            this.checkBox_TakePhotosOptimization.Location = new System.Drawing.Point(8, 627);
            this.checkBox_TakePhotosOptimization.Name = "checkBox_TakePhotosOptimization";
            this.checkBox_TakePhotosOptimization.Size = new System.Drawing.Size(130, 23);
            this.checkBox_TakePhotosOptimization.TabIndex = 679;
            this.checkBox_TakePhotosOptimization.Text = "拍照优化：";
            this.checkBox_TakePhotosOptimization.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_SmartEnergySaving
            // 
            this.checkBox_SmartEnergySaving.AutoEllipsis = true;
            this.checkBox_SmartEnergySaving.Location = new System.Drawing.Point(144, 601);
            this.checkBox_SmartEnergySaving.Name = "checkBox_SmartEnergySaving";
            this.checkBox_SmartEnergySaving.Size = new System.Drawing.Size(18, 21);
            this.checkBox_SmartEnergySaving.TabIndex = 678;
            this.checkBox_SmartEnergySaving.UseVisualStyleBackColor = true;
            // 
            // checkBox_WisdomEnergyConservation
            // 
            this.checkBox_WisdomEnergyConservation.AutoEllipsis = true;
            this.checkBox_WisdomEnergyConservation.Location = new System.Drawing.Point(8, 599);
            this.checkBox_WisdomEnergyConservation.Name = "checkBox_WisdomEnergyConservation";
            this.checkBox_WisdomEnergyConservation.Size = new System.Drawing.Size(130, 23);
            this.checkBox_WisdomEnergyConservation.TabIndex = 677;
            this.checkBox_WisdomEnergyConservation.Text = "智慧节能：";
            this.checkBox_WisdomEnergyConservation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_SleepMode
            // 
            this.checkBox_SleepMode.AutoEllipsis = true;
            this.checkBox_SleepMode.Location = new System.Drawing.Point(144, 575);
            this.checkBox_SleepMode.Name = "checkBox_SleepMode";
            this.checkBox_SleepMode.Size = new System.Drawing.Size(18, 21);
            this.checkBox_SleepMode.TabIndex = 676;
            this.checkBox_SleepMode.UseVisualStyleBackColor = true;
            // 
            // SleepMode
            // 
            this.SleepMode.AutoEllipsis = true;
            this.SleepMode.Location = new System.Drawing.Point(8, 571);
            this.SleepMode.Name = "SleepMode";
            this.SleepMode.Size = new System.Drawing.Size(130, 23);
            this.SleepMode.TabIndex = 675;
            this.SleepMode.Text = "睡眠模式：";
            this.SleepMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_CouplingLevel_B
            // 
            this.numericUpDown_CouplingLevel_B.Location = new System.Drawing.Point(466, 517);
            this.numericUpDown_CouplingLevel_B.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.numericUpDown_CouplingLevel_B.Name = "numericUpDown_CouplingLevel_B";
            this.numericUpDown_CouplingLevel_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CouplingLevel_B.TabIndex = 674;
            this.numericUpDown_CouplingLevel_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CouplingLevel_G
            // 
            this.numericUpDown_CouplingLevel_G.Location = new System.Drawing.Point(305, 517);
            this.numericUpDown_CouplingLevel_G.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.numericUpDown_CouplingLevel_G.Name = "numericUpDown_CouplingLevel_G";
            this.numericUpDown_CouplingLevel_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CouplingLevel_G.TabIndex = 673;
            this.numericUpDown_CouplingLevel_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CouplingLevel_R
            // 
            this.numericUpDown_CouplingLevel_R.Location = new System.Drawing.Point(144, 519);
            this.numericUpDown_CouplingLevel_R.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.numericUpDown_CouplingLevel_R.Name = "numericUpDown_CouplingLevel_R";
            this.numericUpDown_CouplingLevel_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CouplingLevel_R.TabIndex = 672;
            this.numericUpDown_CouplingLevel_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_CouplingGrade
            // 
            this.label_CouplingGrade.AutoEllipsis = true;
            this.label_CouplingGrade.Location = new System.Drawing.Point(8, 515);
            this.label_CouplingGrade.Name = "label_CouplingGrade";
            this.label_CouplingGrade.Size = new System.Drawing.Size(130, 23);
            this.label_CouplingGrade.TabIndex = 671;
            this.label_CouplingGrade.Text = "耦合等级：";
            this.label_CouplingGrade.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_CrossVersionOptim2En_B
            // 
            this.checkBox_CrossVersionOptim2En_B.AutoEllipsis = true;
            this.checkBox_CrossVersionOptim2En_B.Location = new System.Drawing.Point(547, 490);
            this.checkBox_CrossVersionOptim2En_B.Name = "checkBox_CrossVersionOptim2En_B";
            this.checkBox_CrossVersionOptim2En_B.Size = new System.Drawing.Size(43, 21);
            this.checkBox_CrossVersionOptim2En_B.TabIndex = 670;
            this.checkBox_CrossVersionOptim2En_B.UseVisualStyleBackColor = true;
            // 
            // checkBox_CrossVersionOptim2En_G
            // 
            this.checkBox_CrossVersionOptim2En_G.AutoEllipsis = true;
            this.checkBox_CrossVersionOptim2En_G.Location = new System.Drawing.Point(386, 490);
            this.checkBox_CrossVersionOptim2En_G.Name = "checkBox_CrossVersionOptim2En_G";
            this.checkBox_CrossVersionOptim2En_G.Size = new System.Drawing.Size(43, 21);
            this.checkBox_CrossVersionOptim2En_G.TabIndex = 669;
            this.checkBox_CrossVersionOptim2En_G.UseVisualStyleBackColor = true;
            // 
            // checkBox_CrossVersionOptim2En_R
            // 
            this.checkBox_CrossVersionOptim2En_R.AutoEllipsis = true;
            this.checkBox_CrossVersionOptim2En_R.Location = new System.Drawing.Point(225, 490);
            this.checkBox_CrossVersionOptim2En_R.Name = "checkBox_CrossVersionOptim2En_R";
            this.checkBox_CrossVersionOptim2En_R.Size = new System.Drawing.Size(43, 21);
            this.checkBox_CrossVersionOptim2En_R.TabIndex = 668;
            this.checkBox_CrossVersionOptim2En_R.UseVisualStyleBackColor = true;
            // 
            // numericUpDown_CrossVersionOptim2_B
            // 
            this.numericUpDown_CrossVersionOptim2_B.Location = new System.Drawing.Point(466, 489);
            this.numericUpDown_CrossVersionOptim2_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_CrossVersionOptim2_B.Name = "numericUpDown_CrossVersionOptim2_B";
            this.numericUpDown_CrossVersionOptim2_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CrossVersionOptim2_B.TabIndex = 667;
            this.numericUpDown_CrossVersionOptim2_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CrossVersionOptim2_G
            // 
            this.numericUpDown_CrossVersionOptim2_G.Location = new System.Drawing.Point(305, 489);
            this.numericUpDown_CrossVersionOptim2_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_CrossVersionOptim2_G.Name = "numericUpDown_CrossVersionOptim2_G";
            this.numericUpDown_CrossVersionOptim2_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CrossVersionOptim2_G.TabIndex = 666;
            this.numericUpDown_CrossVersionOptim2_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CrossVersionOptim2_R
            // 
            this.numericUpDown_CrossVersionOptim2_R.Location = new System.Drawing.Point(144, 491);
            this.numericUpDown_CrossVersionOptim2_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_CrossVersionOptim2_R.Name = "numericUpDown_CrossVersionOptim2_R";
            this.numericUpDown_CrossVersionOptim2_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CrossVersionOptim2_R.TabIndex = 665;
            this.numericUpDown_CrossVersionOptim2_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_CrossBoardOptimizationTwo
            // 
            this.label_CrossBoardOptimizationTwo.AutoEllipsis = true;
            this.label_CrossBoardOptimizationTwo.Location = new System.Drawing.Point(8, 487);
            this.label_CrossBoardOptimizationTwo.Name = "label_CrossBoardOptimizationTwo";
            this.label_CrossBoardOptimizationTwo.Size = new System.Drawing.Size(130, 23);
            this.label_CrossBoardOptimizationTwo.TabIndex = 664;
            this.label_CrossBoardOptimizationTwo.Text = "跨板优化2：";
            this.label_CrossBoardOptimizationTwo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_LedShortCircuitOptim1En_B
            // 
            this.checkBox_LedShortCircuitOptim1En_B.AutoEllipsis = true;
            this.checkBox_LedShortCircuitOptim1En_B.Location = new System.Drawing.Point(547, 347);
            this.checkBox_LedShortCircuitOptim1En_B.Name = "checkBox_LedShortCircuitOptim1En_B";
            this.checkBox_LedShortCircuitOptim1En_B.Size = new System.Drawing.Size(43, 21);
            this.checkBox_LedShortCircuitOptim1En_B.TabIndex = 663;
            this.checkBox_LedShortCircuitOptim1En_B.UseVisualStyleBackColor = true;
            // 
            // checkBox_LedShortCircuitOptim1En_G
            // 
            this.checkBox_LedShortCircuitOptim1En_G.AutoEllipsis = true;
            this.checkBox_LedShortCircuitOptim1En_G.Location = new System.Drawing.Point(386, 347);
            this.checkBox_LedShortCircuitOptim1En_G.Name = "checkBox_LedShortCircuitOptim1En_G";
            this.checkBox_LedShortCircuitOptim1En_G.Size = new System.Drawing.Size(43, 21);
            this.checkBox_LedShortCircuitOptim1En_G.TabIndex = 662;
            this.checkBox_LedShortCircuitOptim1En_G.UseVisualStyleBackColor = true;
            // 
            // checkBox_LedShortCircuitOptim1En_R
            // 
            this.checkBox_LedShortCircuitOptim1En_R.AutoEllipsis = true;
            this.checkBox_LedShortCircuitOptim1En_R.Location = new System.Drawing.Point(225, 347);
            this.checkBox_LedShortCircuitOptim1En_R.Name = "checkBox_LedShortCircuitOptim1En_R";
            this.checkBox_LedShortCircuitOptim1En_R.Size = new System.Drawing.Size(43, 21);
            this.checkBox_LedShortCircuitOptim1En_R.TabIndex = 661;
            this.checkBox_LedShortCircuitOptim1En_R.UseVisualStyleBackColor = true;
            // 
            // numericUpDown_LedShortCircuitOptim1_B
            // 
            this.numericUpDown_LedShortCircuitOptim1_B.Location = new System.Drawing.Point(466, 348);
            this.numericUpDown_LedShortCircuitOptim1_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim1_B.Name = "numericUpDown_LedShortCircuitOptim1_B";
            this.numericUpDown_LedShortCircuitOptim1_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim1_B.TabIndex = 660;
            this.numericUpDown_LedShortCircuitOptim1_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LedShortCircuitOptim1_G
            // 
            this.numericUpDown_LedShortCircuitOptim1_G.Location = new System.Drawing.Point(305, 348);
            this.numericUpDown_LedShortCircuitOptim1_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim1_G.Name = "numericUpDown_LedShortCircuitOptim1_G";
            this.numericUpDown_LedShortCircuitOptim1_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim1_G.TabIndex = 659;
            this.numericUpDown_LedShortCircuitOptim1_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LedShortCircuitOptim1_R
            // 
            this.numericUpDown_LedShortCircuitOptim1_R.Location = new System.Drawing.Point(144, 351);
            this.numericUpDown_LedShortCircuitOptim1_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim1_R.Name = "numericUpDown_LedShortCircuitOptim1_R";
            this.numericUpDown_LedShortCircuitOptim1_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim1_R.TabIndex = 658;
            this.numericUpDown_LedShortCircuitOptim1_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_GradualTransitionOptimization2
            // 
            this.label_GradualTransitionOptimization2.AutoEllipsis = true;
            this.label_GradualTransitionOptimization2.Location = new System.Drawing.Point(8, 291);
            this.label_GradualTransitionOptimization2.Name = "label_GradualTransitionOptimization2";
            this.label_GradualTransitionOptimization2.Size = new System.Drawing.Size(130, 23);
            this.label_GradualTransitionOptimization2.TabIndex = 654;
            this.label_GradualTransitionOptimization2.Text = "渐变过渡优化2：";
            this.label_GradualTransitionOptimization2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_GradientTransOptim2_R
            // 
            this.numericUpDown_GradientTransOptim2_R.Location = new System.Drawing.Point(144, 295);
            this.numericUpDown_GradientTransOptim2_R.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_GradientTransOptim2_R.Name = "numericUpDown_GradientTransOptim2_R";
            this.numericUpDown_GradientTransOptim2_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GradientTransOptim2_R.TabIndex = 655;
            this.numericUpDown_GradientTransOptim2_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_GradientTransOptim2_G
            // 
            this.numericUpDown_GradientTransOptim2_G.Location = new System.Drawing.Point(305, 292);
            this.numericUpDown_GradientTransOptim2_G.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_GradientTransOptim2_G.Name = "numericUpDown_GradientTransOptim2_G";
            this.numericUpDown_GradientTransOptim2_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GradientTransOptim2_G.TabIndex = 656;
            this.numericUpDown_GradientTransOptim2_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_GradientTransOptim2_B
            // 
            this.numericUpDown_GradientTransOptim2_B.Location = new System.Drawing.Point(466, 292);
            this.numericUpDown_GradientTransOptim2_B.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_GradientTransOptim2_B.Name = "numericUpDown_GradientTransOptim2_B";
            this.numericUpDown_GradientTransOptim2_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GradientTransOptim2_B.TabIndex = 657;
            this.numericUpDown_GradientTransOptim2_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_GradualTransitionOptimization1
            // 
            this.label_GradualTransitionOptimization1.AutoEllipsis = true;
            this.label_GradualTransitionOptimization1.Location = new System.Drawing.Point(8, 263);
            this.label_GradualTransitionOptimization1.Name = "label_GradualTransitionOptimization1";
            this.label_GradualTransitionOptimization1.Size = new System.Drawing.Size(130, 23);
            this.label_GradualTransitionOptimization1.TabIndex = 650;
            this.label_GradualTransitionOptimization1.Text = "渐变过渡优化1：";
            this.label_GradualTransitionOptimization1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_GradientTransOptim1_R
            // 
            this.numericUpDown_GradientTransOptim1_R.Location = new System.Drawing.Point(144, 267);
            this.numericUpDown_GradientTransOptim1_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_GradientTransOptim1_R.Name = "numericUpDown_GradientTransOptim1_R";
            this.numericUpDown_GradientTransOptim1_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GradientTransOptim1_R.TabIndex = 651;
            this.numericUpDown_GradientTransOptim1_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_GradientTransOptim1_G
            // 
            this.numericUpDown_GradientTransOptim1_G.Location = new System.Drawing.Point(305, 264);
            this.numericUpDown_GradientTransOptim1_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_GradientTransOptim1_G.Name = "numericUpDown_GradientTransOptim1_G";
            this.numericUpDown_GradientTransOptim1_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GradientTransOptim1_G.TabIndex = 652;
            this.numericUpDown_GradientTransOptim1_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_GradientTransOptim1_B
            // 
            this.numericUpDown_GradientTransOptim1_B.Location = new System.Drawing.Point(466, 264);
            this.numericUpDown_GradientTransOptim1_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_GradientTransOptim1_B.Name = "numericUpDown_GradientTransOptim1_B";
            this.numericUpDown_GradientTransOptim1_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GradientTransOptim1_B.TabIndex = 653;
            this.numericUpDown_GradientTransOptim1_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // uC_ChipCurrentGain2
            // 
            this.uC_ChipCurrentGain2.FontAdjuster = fontAdjuster1;
            this.uC_ChipCurrentGain2.LanguageFileName = "";
            this.uC_ChipCurrentGain2.LanguageTable = null;
            this.uC_ChipCurrentGain2.Location = new System.Drawing.Point(0, 827);
            this.uC_ChipCurrentGain2.Name = "uC_ChipCurrentGain2";
            this.uC_ChipCurrentGain2.ProxyLangName = "";
            this.uC_ChipCurrentGain2.Size = new System.Drawing.Size(580, 155);
            this.uC_ChipCurrentGain2.TabIndex = 647;
            // 
            // label_LowAshUniformity
            // 
            this.label_LowAshUniformity.AutoEllipsis = true;
            this.label_LowAshUniformity.Location = new System.Drawing.Point(8, 179);
            this.label_LowAshUniformity.Name = "label_LowAshUniformity";
            this.label_LowAshUniformity.Size = new System.Drawing.Size(130, 23);
            this.label_LowAshUniformity.TabIndex = 398;
            this.label_LowAshUniformity.Text = "低灰均匀性：";
            this.label_LowAshUniformity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_LowGrayHomogeneity_B
            // 
            this.numericUpDown_LowGrayHomogeneity_B.Location = new System.Drawing.Point(466, 181);
            this.numericUpDown_LowGrayHomogeneity_B.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDown_LowGrayHomogeneity_B.Name = "numericUpDown_LowGrayHomogeneity_B";
            this.numericUpDown_LowGrayHomogeneity_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayHomogeneity_B.TabIndex = 401;
            this.numericUpDown_LowGrayHomogeneity_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayHomogeneity_G
            // 
            this.numericUpDown_LowGrayHomogeneity_G.Location = new System.Drawing.Point(305, 181);
            this.numericUpDown_LowGrayHomogeneity_G.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDown_LowGrayHomogeneity_G.Name = "numericUpDown_LowGrayHomogeneity_G";
            this.numericUpDown_LowGrayHomogeneity_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayHomogeneity_G.TabIndex = 400;
            this.numericUpDown_LowGrayHomogeneity_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayHomogeneity_R
            // 
            this.numericUpDown_LowGrayHomogeneity_R.Location = new System.Drawing.Point(144, 183);
            this.numericUpDown_LowGrayHomogeneity_R.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDown_LowGrayHomogeneity_R.Name = "numericUpDown_LowGrayHomogeneity_R";
            this.numericUpDown_LowGrayHomogeneity_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayHomogeneity_R.TabIndex = 399;
            this.numericUpDown_LowGrayHomogeneity_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CrossVersionOptim1_B
            // 
            this.numericUpDown_CrossVersionOptim1_B.Location = new System.Drawing.Point(466, 461);
            this.numericUpDown_CrossVersionOptim1_B.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.numericUpDown_CrossVersionOptim1_B.Name = "numericUpDown_CrossVersionOptim1_B";
            this.numericUpDown_CrossVersionOptim1_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CrossVersionOptim1_B.TabIndex = 634;
            this.numericUpDown_CrossVersionOptim1_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CrossVersionOptim1_G
            // 
            this.numericUpDown_CrossVersionOptim1_G.Location = new System.Drawing.Point(305, 461);
            this.numericUpDown_CrossVersionOptim1_G.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.numericUpDown_CrossVersionOptim1_G.Name = "numericUpDown_CrossVersionOptim1_G";
            this.numericUpDown_CrossVersionOptim1_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CrossVersionOptim1_G.TabIndex = 633;
            this.numericUpDown_CrossVersionOptim1_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CrossVersionOptim1_R
            // 
            this.numericUpDown_CrossVersionOptim1_R.Location = new System.Drawing.Point(144, 463);
            this.numericUpDown_CrossVersionOptim1_R.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.numericUpDown_CrossVersionOptim1_R.Name = "numericUpDown_CrossVersionOptim1_R";
            this.numericUpDown_CrossVersionOptim1_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CrossVersionOptim1_R.TabIndex = 632;
            this.numericUpDown_CrossVersionOptim1_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_CrossBoardOptimizationOne
            // 
            this.label_CrossBoardOptimizationOne.AutoEllipsis = true;
            this.label_CrossBoardOptimizationOne.Location = new System.Drawing.Point(8, 459);
            this.label_CrossBoardOptimizationOne.Name = "label_CrossBoardOptimizationOne";
            this.label_CrossBoardOptimizationOne.Size = new System.Drawing.Size(130, 23);
            this.label_CrossBoardOptimizationOne.TabIndex = 630;
            this.label_CrossBoardOptimizationOne.Text = "跨板优化1：";
            this.label_CrossBoardOptimizationOne.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_FirstLineDarkCompensationTime
            // 
            this.label_FirstLineDarkCompensationTime.AutoEllipsis = true;
            this.label_FirstLineDarkCompensationTime.Location = new System.Drawing.Point(8, 151);
            this.label_FirstLineDarkCompensationTime.Name = "label_FirstLineDarkCompensationTime";
            this.label_FirstLineDarkCompensationTime.Size = new System.Drawing.Size(130, 23);
            this.label_FirstLineDarkCompensationTime.TabIndex = 628;
            this.label_FirstLineDarkCompensationTime.Text = "第一扫偏暗补偿时间：";
            this.label_FirstLineDarkCompensationTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uC_ChipCurrentGain1
            // 
            this.uC_ChipCurrentGain1.FontAdjuster = fontAdjuster2;
            this.uC_ChipCurrentGain1.LanguageFileName = "";
            this.uC_ChipCurrentGain1.LanguageTable = null;
            this.uC_ChipCurrentGain1.Location = new System.Drawing.Point(0, 682);
            this.uC_ChipCurrentGain1.Name = "uC_ChipCurrentGain1";
            this.uC_ChipCurrentGain1.ProxyLangName = "";
            this.uC_ChipCurrentGain1.Size = new System.Drawing.Size(580, 153);
            this.uC_ChipCurrentGain1.TabIndex = 360;
            // 
            // numericUpDown_CouplingOptimization_G
            // 
            this.numericUpDown_CouplingOptimization_G.Location = new System.Drawing.Point(305, 434);
            this.numericUpDown_CouplingOptimization_G.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_CouplingOptimization_G.Name = "numericUpDown_CouplingOptimization_G";
            this.numericUpDown_CouplingOptimization_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CouplingOptimization_G.TabIndex = 427;
            this.numericUpDown_CouplingOptimization_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CouplingOptimization_R
            // 
            this.numericUpDown_CouplingOptimization_R.Location = new System.Drawing.Point(144, 435);
            this.numericUpDown_CouplingOptimization_R.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_CouplingOptimization_R.Name = "numericUpDown_CouplingOptimization_R";
            this.numericUpDown_CouplingOptimization_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CouplingOptimization_R.TabIndex = 426;
            this.numericUpDown_CouplingOptimization_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_CouplingOptimization_B
            // 
            this.numericUpDown_CouplingOptimization_B.Location = new System.Drawing.Point(466, 434);
            this.numericUpDown_CouplingOptimization_B.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_CouplingOptimization_B.Name = "numericUpDown_CouplingOptimization_B";
            this.numericUpDown_CouplingOptimization_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_CouplingOptimization_B.TabIndex = 426;
            this.numericUpDown_CouplingOptimization_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LedShortCircuitOptim3_B
            // 
            this.numericUpDown_LedShortCircuitOptim3_B.Location = new System.Drawing.Point(466, 405);
            this.numericUpDown_LedShortCircuitOptim3_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim3_B.Name = "numericUpDown_LedShortCircuitOptim3_B";
            this.numericUpDown_LedShortCircuitOptim3_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim3_B.TabIndex = 425;
            this.numericUpDown_LedShortCircuitOptim3_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LedShortCircuitOptim3_G
            // 
            this.numericUpDown_LedShortCircuitOptim3_G.Location = new System.Drawing.Point(305, 405);
            this.numericUpDown_LedShortCircuitOptim3_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim3_G.Name = "numericUpDown_LedShortCircuitOptim3_G";
            this.numericUpDown_LedShortCircuitOptim3_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim3_G.TabIndex = 424;
            this.numericUpDown_LedShortCircuitOptim3_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LedShortCircuitOptim3_R
            // 
            this.numericUpDown_LedShortCircuitOptim3_R.Location = new System.Drawing.Point(144, 407);
            this.numericUpDown_LedShortCircuitOptim3_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim3_R.Name = "numericUpDown_LedShortCircuitOptim3_R";
            this.numericUpDown_LedShortCircuitOptim3_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim3_R.TabIndex = 423;
            this.numericUpDown_LedShortCircuitOptim3_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_FirstLineCompensation_B
            // 
            this.numericUpDown_FirstLineCompensation_B.Location = new System.Drawing.Point(466, 153);
            this.numericUpDown_FirstLineCompensation_B.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericUpDown_FirstLineCompensation_B.Name = "numericUpDown_FirstLineCompensation_B";
            this.numericUpDown_FirstLineCompensation_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_FirstLineCompensation_B.TabIndex = 422;
            this.numericUpDown_FirstLineCompensation_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_FirstLineCompensation_G
            // 
            this.numericUpDown_FirstLineCompensation_G.Location = new System.Drawing.Point(305, 153);
            this.numericUpDown_FirstLineCompensation_G.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericUpDown_FirstLineCompensation_G.Name = "numericUpDown_FirstLineCompensation_G";
            this.numericUpDown_FirstLineCompensation_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_FirstLineCompensation_G.TabIndex = 421;
            this.numericUpDown_FirstLineCompensation_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_FirstLineCompensation_R
            // 
            this.numericUpDown_FirstLineCompensation_R.Location = new System.Drawing.Point(144, 155);
            this.numericUpDown_FirstLineCompensation_R.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericUpDown_FirstLineCompensation_R.Name = "numericUpDown_FirstLineCompensation_R";
            this.numericUpDown_FirstLineCompensation_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_FirstLineCompensation_R.TabIndex = 420;
            this.numericUpDown_FirstLineCompensation_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_FirstLineDarkCompensationGrade_G
            // 
            this.numericUpDown_FirstLineDarkCompensationGrade_G.Location = new System.Drawing.Point(305, 125);
            this.numericUpDown_FirstLineDarkCompensationGrade_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_FirstLineDarkCompensationGrade_G.Name = "numericUpDown_FirstLineDarkCompensationGrade_G";
            this.numericUpDown_FirstLineDarkCompensationGrade_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_FirstLineDarkCompensationGrade_G.TabIndex = 419;
            this.numericUpDown_FirstLineDarkCompensationGrade_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_FirstLineDarkCompensationGrade_R
            // 
            this.numericUpDown_FirstLineDarkCompensationGrade_R.Location = new System.Drawing.Point(144, 127);
            this.numericUpDown_FirstLineDarkCompensationGrade_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_FirstLineDarkCompensationGrade_R.Name = "numericUpDown_FirstLineDarkCompensationGrade_R";
            this.numericUpDown_FirstLineDarkCompensationGrade_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_FirstLineDarkCompensationGrade_R.TabIndex = 418;
            this.numericUpDown_FirstLineDarkCompensationGrade_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_FirstLineDarkCompensationGrade_B
            // 
            this.numericUpDown_FirstLineDarkCompensationGrade_B.Location = new System.Drawing.Point(466, 125);
            this.numericUpDown_FirstLineDarkCompensationGrade_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_FirstLineDarkCompensationGrade_B.Name = "numericUpDown_FirstLineDarkCompensationGrade_B";
            this.numericUpDown_FirstLineDarkCompensationGrade_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_FirstLineDarkCompensationGrade_B.TabIndex = 417;
            this.numericUpDown_FirstLineDarkCompensationGrade_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_BlankingGrade2_B
            // 
            this.numericUpDown_BlankingGrade2_B.Location = new System.Drawing.Point(466, 97);
            this.numericUpDown_BlankingGrade2_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BlankingGrade2_B.Name = "numericUpDown_BlankingGrade2_B";
            this.numericUpDown_BlankingGrade2_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_BlankingGrade2_B.TabIndex = 414;
            this.numericUpDown_BlankingGrade2_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_BlankingGrade2_G
            // 
            this.numericUpDown_BlankingGrade2_G.Location = new System.Drawing.Point(305, 97);
            this.numericUpDown_BlankingGrade2_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BlankingGrade2_G.Name = "numericUpDown_BlankingGrade2_G";
            this.numericUpDown_BlankingGrade2_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_BlankingGrade2_G.TabIndex = 413;
            this.numericUpDown_BlankingGrade2_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_BlankingGrade2_R
            // 
            this.numericUpDown_BlankingGrade2_R.Location = new System.Drawing.Point(144, 99);
            this.numericUpDown_BlankingGrade2_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BlankingGrade2_R.Name = "numericUpDown_BlankingGrade2_R";
            this.numericUpDown_BlankingGrade2_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_BlankingGrade2_R.TabIndex = 412;
            this.numericUpDown_BlankingGrade2_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_GhostedText_B
            // 
            this.numericUpDown_GhostedText_B.Location = new System.Drawing.Point(466, 70);
            this.numericUpDown_GhostedText_B.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_GhostedText_B.Name = "numericUpDown_GhostedText_B";
            this.numericUpDown_GhostedText_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GhostedText_B.TabIndex = 411;
            this.numericUpDown_GhostedText_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_GhostedText_G
            // 
            this.numericUpDown_GhostedText_G.Location = new System.Drawing.Point(305, 70);
            this.numericUpDown_GhostedText_G.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_GhostedText_G.Name = "numericUpDown_GhostedText_G";
            this.numericUpDown_GhostedText_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GhostedText_G.TabIndex = 410;
            this.numericUpDown_GhostedText_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_GhostedText_R
            // 
            this.numericUpDown_GhostedText_R.Location = new System.Drawing.Point(144, 71);
            this.numericUpDown_GhostedText_R.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_GhostedText_R.Name = "numericUpDown_GhostedText_R";
            this.numericUpDown_GhostedText_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_GhostedText_R.TabIndex = 409;
            this.numericUpDown_GhostedText_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_BlankingGrade1_B
            // 
            this.numericUpDown_BlankingGrade1_B.Location = new System.Drawing.Point(466, 43);
            this.numericUpDown_BlankingGrade1_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BlankingGrade1_B.Name = "numericUpDown_BlankingGrade1_B";
            this.numericUpDown_BlankingGrade1_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_BlankingGrade1_B.TabIndex = 408;
            this.numericUpDown_BlankingGrade1_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_BlankingGrade1_G
            // 
            this.numericUpDown_BlankingGrade1_G.Location = new System.Drawing.Point(305, 43);
            this.numericUpDown_BlankingGrade1_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BlankingGrade1_G.Name = "numericUpDown_BlankingGrade1_G";
            this.numericUpDown_BlankingGrade1_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_BlankingGrade1_G.TabIndex = 407;
            this.numericUpDown_BlankingGrade1_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_BlankingGrade1_R
            // 
            this.numericUpDown_BlankingGrade1_R.Location = new System.Drawing.Point(144, 43);
            this.numericUpDown_BlankingGrade1_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_BlankingGrade1_R.Name = "numericUpDown_BlankingGrade1_R";
            this.numericUpDown_BlankingGrade1_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_BlankingGrade1_R.TabIndex = 406;
            this.numericUpDown_BlankingGrade1_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // crystalButton_SetConfig
            // 
            this.crystalButton_SetConfig.AutoEllipsis = true;
            this.crystalButton_SetConfig.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SetConfig.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SetConfig.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SetConfig.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SetConfig.ButtonCornorRadius = 5;
            this.crystalButton_SetConfig.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SetConfig.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SetConfig.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SetConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SetConfig.IsButtonFoucs = false;
            this.crystalButton_SetConfig.Location = new System.Drawing.Point(168, 651);
            this.crystalButton_SetConfig.Name = "crystalButton_SetConfig";
            this.crystalButton_SetConfig.Size = new System.Drawing.Size(80, 28);
            this.crystalButton_SetConfig.TabIndex = 405;
            this.crystalButton_SetConfig.Text = "去除坏点";
            this.crystalButton_SetConfig.Transparency = 50;
            this.crystalButton_SetConfig.UseVisualStyleBackColor = false;
            this.crystalButton_SetConfig.Click += new System.EventHandler(this.crystalButton_GetRidOfTheBadPoints_Click);
            // 
            // label_EliminateOpenCrossGrade
            // 
            this.label_EliminateOpenCrossGrade.AutoEllipsis = true;
            this.label_EliminateOpenCrossGrade.Location = new System.Drawing.Point(8, 543);
            this.label_EliminateOpenCrossGrade.Name = "label_EliminateOpenCrossGrade";
            this.label_EliminateOpenCrossGrade.Size = new System.Drawing.Size(130, 23);
            this.label_EliminateOpenCrossGrade.TabIndex = 357;
            this.label_EliminateOpenCrossGrade.Text = "消开路十字架等级：";
            this.label_EliminateOpenCrossGrade.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_EliminateOpenCrossGrade_R
            // 
            this.numericUpDown_EliminateOpenCrossGrade_R.Location = new System.Drawing.Point(144, 547);
            this.numericUpDown_EliminateOpenCrossGrade_R.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_EliminateOpenCrossGrade_R.Name = "numericUpDown_EliminateOpenCrossGrade_R";
            this.numericUpDown_EliminateOpenCrossGrade_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_EliminateOpenCrossGrade_R.TabIndex = 358;
            this.numericUpDown_EliminateOpenCrossGrade_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_EliminateOpenCrossGrade_G
            // 
            this.numericUpDown_EliminateOpenCrossGrade_G.Location = new System.Drawing.Point(305, 546);
            this.numericUpDown_EliminateOpenCrossGrade_G.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_EliminateOpenCrossGrade_G.Name = "numericUpDown_EliminateOpenCrossGrade_G";
            this.numericUpDown_EliminateOpenCrossGrade_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_EliminateOpenCrossGrade_G.TabIndex = 359;
            this.numericUpDown_EliminateOpenCrossGrade_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_EliminateOpenCrossGrade_B
            // 
            this.numericUpDown_EliminateOpenCrossGrade_B.Location = new System.Drawing.Point(466, 546);
            this.numericUpDown_EliminateOpenCrossGrade_B.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_EliminateOpenCrossGrade_B.Name = "numericUpDown_EliminateOpenCrossGrade_B";
            this.numericUpDown_EliminateOpenCrossGrade_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_EliminateOpenCrossGrade_B.TabIndex = 360;
            this.numericUpDown_EliminateOpenCrossGrade_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_LEDShortCircuitOptimization2
            // 
            this.label_LEDShortCircuitOptimization2.AutoEllipsis = true;
            this.label_LEDShortCircuitOptimization2.Location = new System.Drawing.Point(8, 375);
            this.label_LEDShortCircuitOptimization2.Name = "label_LEDShortCircuitOptimization2";
            this.label_LEDShortCircuitOptimization2.Size = new System.Drawing.Size(130, 23);
            this.label_LEDShortCircuitOptimization2.TabIndex = 353;
            this.label_LEDShortCircuitOptimization2.Text = "LED短路优化2：";
            this.label_LEDShortCircuitOptimization2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_LedShortCircuitOptim2_R
            // 
            this.numericUpDown_LedShortCircuitOptim2_R.Location = new System.Drawing.Point(144, 379);
            this.numericUpDown_LedShortCircuitOptim2_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim2_R.Name = "numericUpDown_LedShortCircuitOptim2_R";
            this.numericUpDown_LedShortCircuitOptim2_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim2_R.TabIndex = 354;
            this.numericUpDown_LedShortCircuitOptim2_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LedShortCircuitOptim2_G
            // 
            this.numericUpDown_LedShortCircuitOptim2_G.Location = new System.Drawing.Point(305, 377);
            this.numericUpDown_LedShortCircuitOptim2_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim2_G.Name = "numericUpDown_LedShortCircuitOptim2_G";
            this.numericUpDown_LedShortCircuitOptim2_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim2_G.TabIndex = 355;
            this.numericUpDown_LedShortCircuitOptim2_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LedShortCircuitOptim2_B
            // 
            this.numericUpDown_LedShortCircuitOptim2_B.Location = new System.Drawing.Point(466, 377);
            this.numericUpDown_LedShortCircuitOptim2_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LedShortCircuitOptim2_B.Name = "numericUpDown_LedShortCircuitOptim2_B";
            this.numericUpDown_LedShortCircuitOptim2_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LedShortCircuitOptim2_B.TabIndex = 356;
            this.numericUpDown_LedShortCircuitOptim2_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_CouplingOptimization
            // 
            this.label_CouplingOptimization.AutoEllipsis = true;
            this.label_CouplingOptimization.Location = new System.Drawing.Point(8, 431);
            this.label_CouplingOptimization.Name = "label_CouplingOptimization";
            this.label_CouplingOptimization.Size = new System.Drawing.Size(130, 23);
            this.label_CouplingOptimization.TabIndex = 341;
            this.label_CouplingOptimization.Text = "耦合优化方式：";
            this.label_CouplingOptimization.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LEDShortCircuitOptimization3
            // 
            this.label_LEDShortCircuitOptimization3.AutoEllipsis = true;
            this.label_LEDShortCircuitOptimization3.Location = new System.Drawing.Point(8, 403);
            this.label_LEDShortCircuitOptimization3.Name = "label_LEDShortCircuitOptimization3";
            this.label_LEDShortCircuitOptimization3.Size = new System.Drawing.Size(130, 23);
            this.label_LEDShortCircuitOptimization3.TabIndex = 337;
            this.label_LEDShortCircuitOptimization3.Text = "LED短路优化3：";
            this.label_LEDShortCircuitOptimization3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LEDShortCircuitOptimization1
            // 
            this.label_LEDShortCircuitOptimization1.AutoEllipsis = true;
            this.label_LEDShortCircuitOptimization1.Location = new System.Drawing.Point(8, 347);
            this.label_LEDShortCircuitOptimization1.Name = "label_LEDShortCircuitOptimization1";
            this.label_LEDShortCircuitOptimization1.Size = new System.Drawing.Size(130, 23);
            this.label_LEDShortCircuitOptimization1.TabIndex = 336;
            this.label_LEDShortCircuitOptimization1.Text = "LED短路优化1：";
            this.label_LEDShortCircuitOptimization1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LowGrayHorizontalStripesImproved
            // 
            this.label_LowGrayHorizontalStripesImproved.AutoEllipsis = true;
            this.label_LowGrayHorizontalStripesImproved.Location = new System.Drawing.Point(8, 319);
            this.label_LowGrayHorizontalStripesImproved.Name = "label_LowGrayHorizontalStripesImproved";
            this.label_LowGrayHorizontalStripesImproved.Size = new System.Drawing.Size(130, 23);
            this.label_LowGrayHorizontalStripesImproved.TabIndex = 329;
            this.label_LowGrayHorizontalStripesImproved.Text = "低灰横条纹改善：";
            this.label_LowGrayHorizontalStripesImproved.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_LowGrayAcrossStripeOptimize_R
            // 
            this.numericUpDown_LowGrayAcrossStripeOptimize_R.Location = new System.Drawing.Point(144, 323);
            this.numericUpDown_LowGrayAcrossStripeOptimize_R.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDown_LowGrayAcrossStripeOptimize_R.Name = "numericUpDown_LowGrayAcrossStripeOptimize_R";
            this.numericUpDown_LowGrayAcrossStripeOptimize_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayAcrossStripeOptimize_R.TabIndex = 330;
            this.numericUpDown_LowGrayAcrossStripeOptimize_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayAcrossStripeOptimize_G
            // 
            this.numericUpDown_LowGrayAcrossStripeOptimize_G.Location = new System.Drawing.Point(305, 320);
            this.numericUpDown_LowGrayAcrossStripeOptimize_G.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDown_LowGrayAcrossStripeOptimize_G.Name = "numericUpDown_LowGrayAcrossStripeOptimize_G";
            this.numericUpDown_LowGrayAcrossStripeOptimize_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayAcrossStripeOptimize_G.TabIndex = 331;
            this.numericUpDown_LowGrayAcrossStripeOptimize_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayAcrossStripeOptimize_B
            // 
            this.numericUpDown_LowGrayAcrossStripeOptimize_B.Location = new System.Drawing.Point(466, 320);
            this.numericUpDown_LowGrayAcrossStripeOptimize_B.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDown_LowGrayAcrossStripeOptimize_B.Name = "numericUpDown_LowGrayAcrossStripeOptimize_B";
            this.numericUpDown_LowGrayAcrossStripeOptimize_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayAcrossStripeOptimize_B.TabIndex = 332;
            this.numericUpDown_LowGrayAcrossStripeOptimize_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_LowAshCompensationTwo
            // 
            this.label_LowAshCompensationTwo.AutoEllipsis = true;
            this.label_LowAshCompensationTwo.Location = new System.Drawing.Point(8, 235);
            this.label_LowAshCompensationTwo.Name = "label_LowAshCompensationTwo";
            this.label_LowAshCompensationTwo.Size = new System.Drawing.Size(130, 23);
            this.label_LowAshCompensationTwo.TabIndex = 325;
            this.label_LowAshCompensationTwo.Text = "低灰补偿2：";
            this.label_LowAshCompensationTwo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_LowGrayOptimize2_R
            // 
            this.numericUpDown_LowGrayOptimize2_R.Location = new System.Drawing.Point(144, 239);
            this.numericUpDown_LowGrayOptimize2_R.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_LowGrayOptimize2_R.Name = "numericUpDown_LowGrayOptimize2_R";
            this.numericUpDown_LowGrayOptimize2_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayOptimize2_R.TabIndex = 326;
            this.numericUpDown_LowGrayOptimize2_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayOptimize2_G
            // 
            this.numericUpDown_LowGrayOptimize2_G.Location = new System.Drawing.Point(305, 236);
            this.numericUpDown_LowGrayOptimize2_G.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_LowGrayOptimize2_G.Name = "numericUpDown_LowGrayOptimize2_G";
            this.numericUpDown_LowGrayOptimize2_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayOptimize2_G.TabIndex = 327;
            this.numericUpDown_LowGrayOptimize2_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayOptimize2_B
            // 
            this.numericUpDown_LowGrayOptimize2_B.Location = new System.Drawing.Point(466, 236);
            this.numericUpDown_LowGrayOptimize2_B.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.numericUpDown_LowGrayOptimize2_B.Name = "numericUpDown_LowGrayOptimize2_B";
            this.numericUpDown_LowGrayOptimize2_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayOptimize2_B.TabIndex = 328;
            this.numericUpDown_LowGrayOptimize2_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_LowAshCompensationOne
            // 
            this.label_LowAshCompensationOne.AutoEllipsis = true;
            this.label_LowAshCompensationOne.Location = new System.Drawing.Point(8, 207);
            this.label_LowAshCompensationOne.Name = "label_LowAshCompensationOne";
            this.label_LowAshCompensationOne.Size = new System.Drawing.Size(130, 23);
            this.label_LowAshCompensationOne.TabIndex = 321;
            this.label_LowAshCompensationOne.Text = "低灰补偿1：";
            this.label_LowAshCompensationOne.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_LowGrayOptimize1_R
            // 
            this.numericUpDown_LowGrayOptimize1_R.Location = new System.Drawing.Point(144, 211);
            this.numericUpDown_LowGrayOptimize1_R.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LowGrayOptimize1_R.Name = "numericUpDown_LowGrayOptimize1_R";
            this.numericUpDown_LowGrayOptimize1_R.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayOptimize1_R.TabIndex = 322;
            this.numericUpDown_LowGrayOptimize1_R.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayOptimize1_G
            // 
            this.numericUpDown_LowGrayOptimize1_G.Location = new System.Drawing.Point(305, 209);
            this.numericUpDown_LowGrayOptimize1_G.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LowGrayOptimize1_G.Name = "numericUpDown_LowGrayOptimize1_G";
            this.numericUpDown_LowGrayOptimize1_G.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayOptimize1_G.TabIndex = 323;
            this.numericUpDown_LowGrayOptimize1_G.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_LowGrayOptimize1_B
            // 
            this.numericUpDown_LowGrayOptimize1_B.Location = new System.Drawing.Point(466, 209);
            this.numericUpDown_LowGrayOptimize1_B.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.numericUpDown_LowGrayOptimize1_B.Name = "numericUpDown_LowGrayOptimize1_B";
            this.numericUpDown_LowGrayOptimize1_B.Size = new System.Drawing.Size(75, 21);
            this.numericUpDown_LowGrayOptimize1_B.TabIndex = 324;
            this.numericUpDown_LowGrayOptimize1_B.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_ShadowTwo
            // 
            this.label_ShadowTwo.AutoEllipsis = true;
            this.label_ShadowTwo.Location = new System.Drawing.Point(8, 95);
            this.label_ShadowTwo.Name = "label_ShadowTwo";
            this.label_ShadowTwo.Size = new System.Drawing.Size(130, 23);
            this.label_ShadowTwo.TabIndex = 305;
            this.label_ShadowTwo.Text = "消影2：";
            this.label_ShadowTwo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_BlankingOpen2En_B
            // 
            this.checkBox_BlankingOpen2En_B.AutoEllipsis = true;
            this.checkBox_BlankingOpen2En_B.Location = new System.Drawing.Point(547, 98);
            this.checkBox_BlankingOpen2En_B.Name = "checkBox_BlankingOpen2En_B";
            this.checkBox_BlankingOpen2En_B.Size = new System.Drawing.Size(59, 21);
            this.checkBox_BlankingOpen2En_B.TabIndex = 303;
            this.checkBox_BlankingOpen2En_B.UseVisualStyleBackColor = true;
            // 
            // checkBox_BlankingOpen2En_R
            // 
            this.checkBox_BlankingOpen2En_R.AutoEllipsis = true;
            this.checkBox_BlankingOpen2En_R.Location = new System.Drawing.Point(224, 98);
            this.checkBox_BlankingOpen2En_R.Name = "checkBox_BlankingOpen2En_R";
            this.checkBox_BlankingOpen2En_R.Size = new System.Drawing.Size(75, 21);
            this.checkBox_BlankingOpen2En_R.TabIndex = 301;
            this.checkBox_BlankingOpen2En_R.UseVisualStyleBackColor = true;
            // 
            // checkBox_BlankingOpen2En_G
            // 
            this.checkBox_BlankingOpen2En_G.AutoEllipsis = true;
            this.checkBox_BlankingOpen2En_G.Location = new System.Drawing.Point(386, 98);
            this.checkBox_BlankingOpen2En_G.Name = "checkBox_BlankingOpen2En_G";
            this.checkBox_BlankingOpen2En_G.Size = new System.Drawing.Size(75, 21);
            this.checkBox_BlankingOpen2En_G.TabIndex = 302;
            this.checkBox_BlankingOpen2En_G.UseVisualStyleBackColor = true;
            // 
            // label_EliminateGhostedText
            // 
            this.label_EliminateGhostedText.AutoEllipsis = true;
            this.label_EliminateGhostedText.Location = new System.Drawing.Point(8, 67);
            this.label_EliminateGhostedText.Name = "label_EliminateGhostedText";
            this.label_EliminateGhostedText.Size = new System.Drawing.Size(130, 23);
            this.label_EliminateGhostedText.TabIndex = 297;
            this.label_EliminateGhostedText.Text = "消文字鬼影：";
            this.label_EliminateGhostedText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_FirstLineDarkCompensationLevel
            // 
            this.label_FirstLineDarkCompensationLevel.AutoEllipsis = true;
            this.label_FirstLineDarkCompensationLevel.Location = new System.Drawing.Point(8, 123);
            this.label_FirstLineDarkCompensationLevel.Name = "label_FirstLineDarkCompensationLevel";
            this.label_FirstLineDarkCompensationLevel.Size = new System.Drawing.Size(130, 23);
            this.label_FirstLineDarkCompensationLevel.TabIndex = 293;
            this.label_FirstLineDarkCompensationLevel.Text = "第一扫偏暗补偿等级：";
            this.label_FirstLineDarkCompensationLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ShadowEliminationLevel1_1
            // 
            this.label_ShadowEliminationLevel1_1.AutoEllipsis = true;
            this.label_ShadowEliminationLevel1_1.Location = new System.Drawing.Point(8, 39);
            this.label_ShadowEliminationLevel1_1.Name = "label_ShadowEliminationLevel1_1";
            this.label_ShadowEliminationLevel1_1.Size = new System.Drawing.Size(130, 23);
            this.label_ShadowEliminationLevel1_1.TabIndex = 289;
            this.label_ShadowEliminationLevel1_1.Text = "消影等级1：";
            this.label_ShadowEliminationLevel1_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_redChip
            // 
            this.label_redChip.AutoEllipsis = true;
            this.label_redChip.BackColor = System.Drawing.Color.Red;
            this.label_redChip.Location = new System.Drawing.Point(139, 12);
            this.label_redChip.Name = "label_redChip";
            this.label_redChip.Size = new System.Drawing.Size(87, 20);
            this.label_redChip.TabIndex = 41;
            this.label_redChip.Text = "红芯片";
            this.label_redChip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_greenChip
            // 
            this.label_greenChip.AutoEllipsis = true;
            this.label_greenChip.BackColor = System.Drawing.Color.Lime;
            this.label_greenChip.Location = new System.Drawing.Point(302, 12);
            this.label_greenChip.Name = "label_greenChip";
            this.label_greenChip.Size = new System.Drawing.Size(87, 20);
            this.label_greenChip.TabIndex = 42;
            this.label_greenChip.Text = "绿芯片";
            this.label_greenChip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_blueChip
            // 
            this.label_blueChip.AutoEllipsis = true;
            this.label_blueChip.BackColor = System.Drawing.Color.Blue;
            this.label_blueChip.Location = new System.Drawing.Point(461, 12);
            this.label_blueChip.Name = "label_blueChip";
            this.label_blueChip.Size = new System.Drawing.Size(87, 20);
            this.label_blueChip.TabIndex = 43;
            this.label_blueChip.Text = "蓝芯片";
            this.label_blueChip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UC_SM16399Extend
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.panel_Expert);
            this.Controls.Add(this.crystalButton_Advance);
            this.Controls.Add(this.crystalButton_DefalutValue);
            this.Controls.Add(this.crystalButton_Send);
            this.Controls.Add(this.panel_Normal);
            this.Name = "UC_SM16399Extend";
            this.Size = new System.Drawing.Size(1308, 714);
            this.Load += new System.EventHandler(this.UC_SM16399Extend_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RegistorList)).EndInit();
            this.panel_Expert.ResumeLayout(false);
            this.panel_Normal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingLevel_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingLevel_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingLevel_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim2_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim2_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim2_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim1_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim1_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim1_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim2_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim2_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim2_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim1_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim1_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GradientTransOptim1_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayHomogeneity_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayHomogeneity_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayHomogeneity_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim1_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim1_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CrossVersionOptim1_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingOptimization_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingOptimization_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CouplingOptimization_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim3_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim3_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim3_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineCompensation_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineCompensation_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineCompensation_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineDarkCompensationGrade_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineDarkCompensationGrade_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FirstLineDarkCompensationGrade_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade2_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade2_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade2_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GhostedText_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GhostedText_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_GhostedText_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade1_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade1_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlankingGrade1_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateOpenCrossGrade_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateOpenCrossGrade_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateOpenCrossGrade_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim2_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim2_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LedShortCircuitOptim2_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayAcrossStripeOptimize_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayAcrossStripeOptimize_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayAcrossStripeOptimize_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize2_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize2_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize2_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize1_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize1_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LowGrayOptimize1_B)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Nova.Control.CrystalButton crystalButton_Advance;
        private Nova.Control.CrystalButton crystalButton_DefalutValue;
        private Nova.Control.CrystalButton crystalButton_Send;
        private System.Windows.Forms.DataGridView dataGridView_RegistorList;
        private System.Windows.Forms.Panel panel_Expert;
        private System.Windows.Forms.Panel panel_Normal;
        private System.Windows.Forms.NumericUpDown numericUpDown_GhostedText_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_GhostedText_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_GhostedText_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlankingGrade1_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlankingGrade1_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlankingGrade1_R;
        private System.Windows.Forms.CheckBox checkBox_BlankingOpen2En_R;
        private System.Windows.Forms.Label label_EliminateGhostedText;
        private System.Windows.Forms.Label label_ShadowEliminationLevel1_1;
        private System.Windows.Forms.Label label_FirstLineDarkCompensationTime;
        private SyveTra.GigabitSystem.UI.NewChip.UC_ChipCurrentGain uC_ChipCurrentGain1;
        private System.Windows.Forms.NumericUpDown numericUpDown_CouplingOptimization_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_CouplingOptimization_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_CouplingOptimization_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim3_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim3_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim3_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_FirstLineCompensation_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_FirstLineCompensation_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_FirstLineCompensation_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_FirstLineDarkCompensationGrade_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_FirstLineDarkCompensationGrade_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_FirstLineDarkCompensationGrade_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlankingGrade2_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlankingGrade2_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlankingGrade2_R;
        private Nova.Control.CrystalButton crystalButton_SetConfig;
        private System.Windows.Forms.Label label_LowAshUniformity;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayHomogeneity_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayHomogeneity_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayHomogeneity_B;
        private System.Windows.Forms.Label label_EliminateOpenCrossGrade;
        private System.Windows.Forms.NumericUpDown numericUpDown_EliminateOpenCrossGrade_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_EliminateOpenCrossGrade_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_EliminateOpenCrossGrade_B;
        private System.Windows.Forms.Label label_LEDShortCircuitOptimization2;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim2_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim2_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim2_B;
        private System.Windows.Forms.Label label_CouplingOptimization;
        private System.Windows.Forms.Label label_LEDShortCircuitOptimization3;
        private System.Windows.Forms.Label label_LEDShortCircuitOptimization1;
        private System.Windows.Forms.Label label_LowGrayHorizontalStripesImproved;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayAcrossStripeOptimize_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayAcrossStripeOptimize_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayAcrossStripeOptimize_B;
        private System.Windows.Forms.Label label_LowAshCompensationTwo;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayOptimize2_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayOptimize2_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayOptimize2_B;
        private System.Windows.Forms.Label label_LowAshCompensationOne;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayOptimize1_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayOptimize1_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_LowGrayOptimize1_B;
        private System.Windows.Forms.Label label_ShadowTwo;
        private System.Windows.Forms.CheckBox checkBox_BlankingOpen2En_B;
        private System.Windows.Forms.CheckBox checkBox_BlankingOpen2En_G;
        private System.Windows.Forms.Label label_FirstLineDarkCompensationLevel;
        private System.Windows.Forms.Label label_redChip;
        private System.Windows.Forms.Label label_greenChip;
        private System.Windows.Forms.Label label_blueChip;
        private System.Windows.Forms.NumericUpDown numericUpDown_CrossVersionOptim1_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_CrossVersionOptim1_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_CrossVersionOptim1_R;
        private System.Windows.Forms.Label label_CrossBoardOptimizationOne;
        private SyveTra.GigabitSystem.UI.NewChip.UC_ChipCurrentGain uC_ChipCurrentGain2;
        private System.Windows.Forms.Label label_GradualTransitionOptimization2;
        private System.Windows.Forms.NumericUpDown numericUpDown_GradientTransOptim2_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_GradientTransOptim2_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_GradientTransOptim2_B;
        private System.Windows.Forms.Label label_GradualTransitionOptimization1;
        private System.Windows.Forms.NumericUpDown numericUpDown_GradientTransOptim1_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_GradientTransOptim1_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_GradientTransOptim1_B;
        private System.Windows.Forms.CheckBox checkBox_LedShortCircuitOptim1En_B;
        private System.Windows.Forms.CheckBox checkBox_LedShortCircuitOptim1En_G;
        private System.Windows.Forms.CheckBox checkBox_LedShortCircuitOptim1En_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim1_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim1_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_LedShortCircuitOptim1_R;
        private System.Windows.Forms.CheckBox checkBox_CrossVersionOptim2En_B;
        private System.Windows.Forms.CheckBox checkBox_CrossVersionOptim2En_G;
        private System.Windows.Forms.CheckBox checkBox_CrossVersionOptim2En_R;
        private System.Windows.Forms.NumericUpDown numericUpDown_CrossVersionOptim2_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_CrossVersionOptim2_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_CrossVersionOptim2_R;
        private System.Windows.Forms.Label label_CrossBoardOptimizationTwo;
        private System.Windows.Forms.NumericUpDown numericUpDown_CouplingLevel_B;
        private System.Windows.Forms.NumericUpDown numericUpDown_CouplingLevel_G;
        private System.Windows.Forms.NumericUpDown numericUpDown_CouplingLevel_R;
        private System.Windows.Forms.Label label_CouplingGrade;
        private System.Windows.Forms.CheckBox checkBox_SleepMode;
        private System.Windows.Forms.Label SleepMode;
        private System.Windows.Forms.CheckBox checkBox_SmartEnergySaving;
        private System.Windows.Forms.Label checkBox_WisdomEnergyConservation;
        private System.Windows.Forms.CheckBox checkBox_TakePhotoOptim;
        private System.Windows.Forms.Label checkBox_TakePhotosOptimization;
        private System.Windows.Forms.CheckBox checkBox_OpenCircuitCheckEnable;
        private System.Windows.Forms.Label label_OpenShortRoadTest;
        private Nova.Control.CrystalButton CrystalButton_DefaultTwo;
        private Nova.Control.CrystalButton CrystalButton_DefaultOne;
        private Nova.Control.CrystalButton CrystalButton_DefaultFour;
        private Nova.Control.CrystalButton CrystalButton_DefaultThree;
        private System.Windows.Forms.CheckBox checkBox_LedShortCircuitOptim3En_B;
        private System.Windows.Forms.CheckBox checkBox_LedShortCircuitOptim3En_G;
        private System.Windows.Forms.CheckBox checkBox_LedShortCircuitOptim3En_R;
    }
}
