namespace SyveTra.GigabitSystem.UI
{
    partial class UC_KXRSL9838BAutoSetStepHome
    {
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            SyveTra.GigabitSystem.UI.NewChip.ModuleAutoSetParam moduleAutoSetParam1 = new SyveTra.GigabitSystem.UI.NewChip.ModuleAutoSetParam();
            SyveTra.GigabitSystem.UI.NewChip.NeedIntelligentDiscern needIntelligentDiscern1 = new SyveTra.GigabitSystem.UI.NewChip.NeedIntelligentDiscern();
            SyveTra.GigabitSystem.UI.NewChip.TempParameterData tempParameterData1 = new SyveTra.GigabitSystem.UI.NewChip.TempParameterData();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label_auto0 = new System.Windows.Forms.Label();
            this.label_auto1 = new System.Windows.Forms.Label();
            this.label_AutoT0L = new System.Windows.Forms.Label();
            this.label_AutoT1H = new System.Windows.Forms.Label();
            this.numericUpDown_AutoT0L = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_AutoT1H = new System.Windows.Forms.NumericUpDown();
            this.panel_PixelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixRowsInMod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixColsInMod)).BeginInit();
            this.panel_driverNumPerColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_driverNumPerColor)).BeginInit();
            this.groupBox_ModuleInfo.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT0L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT1H)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_PixelInfo
            // 
            this.panel_PixelInfo.Location = new System.Drawing.Point(3, 93);
            // 
            // numericUpDown_pixColsInMod
            // 
            this.numericUpDown_pixColsInMod.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // panel_driverNumPerColor
            // 
            this.panel_driverNumPerColor.Location = new System.Drawing.Point(3, 55);
            // 
            // radioButton_abnormalModule
            // 
            this.radioButton_abnormalModule.TabStop = false;
            // 
            // groupBox_ModuleInfo
            // 
            this.groupBox_ModuleInfo.Controls.Add(this.panel2);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel_driverNumPerColor, 0);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel_PixelInfo, 0);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel_RemoveChannel, 0);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel2, 0);
            // 
            // panel_RemoveChannel
            // 
            this.panel_RemoveChannel.Location = new System.Drawing.Point(3, 131);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label_auto0);
            this.panel2.Controls.Add(this.numericUpDown_AutoT0L);
            this.panel2.Controls.Add(this.label_AutoT0L);
            this.panel2.Controls.Add(this.numericUpDown_AutoT1H);
            this.panel2.Controls.Add(this.label_AutoT1H);
            this.panel2.Controls.Add(this.label_auto1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 131);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(491, 35);
            this.panel2.TabIndex = 398;
            // 
            // label_auto0
            // 
            this.label_auto0.AutoEllipsis = true;
            this.label_auto0.Location = new System.Drawing.Point(226, 9);
            this.label_auto0.Name = "label_auto0";
            this.label_auto0.Size = new System.Drawing.Size(92, 20);
            this.label_auto0.TabIndex = 28;
            this.label_auto0.Text = "零码周期T0L:";
            this.label_auto0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_auto1
            // 
            this.label_auto1.AutoEllipsis = true;
            this.label_auto1.Location = new System.Drawing.Point(3, 9);
            this.label_auto1.Name = "label_auto1";
            this.label_auto1.Size = new System.Drawing.Size(92, 20);
            this.label_auto1.TabIndex = 27;
            this.label_auto1.Text = "一码周期T1H:";
            this.label_auto1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_AutoT0L
            // 
            this.label_AutoT0L.AutoEllipsis = true;
            this.label_AutoT0L.Location = new System.Drawing.Point(386, 9);
            this.label_AutoT0L.Name = "label_AutoT0L";
            this.label_AutoT0L.Size = new System.Drawing.Size(85, 20);
            this.label_AutoT0L.TabIndex = 397;
            this.label_AutoT0L.Text = "* 8 = 296 ns";
            this.label_AutoT0L.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_AutoT1H
            // 
            this.label_AutoT1H.AutoEllipsis = true;
            this.label_AutoT1H.Location = new System.Drawing.Point(139, 9);
            this.label_AutoT1H.Name = "label_AutoT1H";
            this.label_AutoT1H.Size = new System.Drawing.Size(81, 20);
            this.label_AutoT1H.TabIndex = 396;
            this.label_AutoT1H.Text = "* 8 = 536 ns";
            this.label_AutoT1H.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_AutoT0L
            // 
            this.numericUpDown_AutoT0L.Location = new System.Drawing.Point(324, 9);
            this.numericUpDown_AutoT0L.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_AutoT0L.Name = "numericUpDown_AutoT0L";
            this.numericUpDown_AutoT0L.Size = new System.Drawing.Size(56, 21);
            this.numericUpDown_AutoT0L.TabIndex = 26;
            this.numericUpDown_AutoT0L.Value = new decimal(new int[] {
            37,
            0,
            0,
            0});
            this.numericUpDown_AutoT0L.ValueChanged += new System.EventHandler(this.numericUpDown_AutoT0L_ValueChanged);
            // 
            // numericUpDown_AutoT1H
            // 
            this.numericUpDown_AutoT1H.Location = new System.Drawing.Point(84, 9);
            this.numericUpDown_AutoT1H.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_AutoT1H.Name = "numericUpDown_AutoT1H";
            this.numericUpDown_AutoT1H.Size = new System.Drawing.Size(53, 21);
            this.numericUpDown_AutoT1H.TabIndex = 25;
            this.numericUpDown_AutoT1H.Value = new decimal(new int[] {
            67,
            0,
            0,
            0});
            this.numericUpDown_AutoT1H.ValueChanged += new System.EventHandler(this.numericUpDown_AutoT1H_ValueChanged);
            // 
            // UC_KXRSL9838BAutoSetStepHome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Margin = new System.Windows.Forms.Padding(0);
            moduleAutoSetParam1.ChipInfo = null;
            moduleAutoSetParam1.DriverNumPerColor = ((byte)(1));
            moduleAutoSetParam1.IsNornalModule = true;
            moduleAutoSetParam1.LogicalPixColsInMod = ((byte)(0));
            moduleAutoSetParam1.LogicalPixRowsInMod = ((byte)(0));
            moduleAutoSetParam1.NeedDiscernItem = needIntelligentDiscern1;
            moduleAutoSetParam1.SmartSetRunType = default(SyveTra.GigabitSystem.Common.SmartSetRunMode);
            moduleAutoSetParam1.TempParaData = tempParameterData1;
            this.ModuleAutoSetParam = moduleAutoSetParam1;
            this.Name = "UC_KXRSL9838BAutoSetStepHome";
            this.panel_PixelInfo.ResumeLayout(false);
            this.panel_PixelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixRowsInMod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixColsInMod)).EndInit();
            this.panel_driverNumPerColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_driverNumPerColor)).EndInit();
            this.groupBox_ModuleInfo.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT0L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT1H)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.NumericUpDown numericUpDown_AutoT0L;
        private System.Windows.Forms.NumericUpDown numericUpDown_AutoT1H;
        private System.Windows.Forms.Label label_auto1;
        private System.Windows.Forms.Label label_AutoT0L;
        private System.Windows.Forms.Label label_AutoT1H;
        private System.Windows.Forms.Label label_auto0;
    }
}
