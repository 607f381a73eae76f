namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
    partial class UC_FourColorTopologySelect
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_FourColorTopologySelect));
            this.dataGridView_scanBdInfo = new System.Windows.Forms.DataGridView();
            this.panel_scale = new System.Windows.Forms.Panel();
            this.label_zoonScale = new System.Windows.Forms.Label();
            this.label_scaleInfo = new System.Windows.Forms.Label();
            this.vScrollBar_zoonScale = new System.Windows.Forms.VScrollBar();
            this.uC_Module_pixelSelect = new UC_ModulePixelSelect();
            this.rectangularGridLayout_scanBdLayout = new scanBDInfoArea();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_scanBdInfo)).BeginInit();
            this.panel_scale.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView_scanBdInfo
            // 
            this.dataGridView_scanBdInfo.AllowUserToAddRows = false;
            this.dataGridView_scanBdInfo.AllowUserToDeleteRows = false;
            this.dataGridView_scanBdInfo.AllowUserToOrderColumns = true;
            this.dataGridView_scanBdInfo.Location = new System.Drawing.Point(205, 8);
            this.dataGridView_scanBdInfo.Name = "dataGridView_scanBdInfo";
            this.dataGridView_scanBdInfo.ReadOnly = true;
            this.dataGridView_scanBdInfo.RowTemplate.Height = 23;
            this.dataGridView_scanBdInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_scanBdInfo.Size = new System.Drawing.Size(102, 44);
            this.dataGridView_scanBdInfo.TabIndex = 7;
            this.dataGridView_scanBdInfo.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_scanBdInfo_CellDoubleClick);
            this.dataGridView_scanBdInfo.SelectionChanged += new System.EventHandler(this.dataGridView_scanBdInfo_SelectionChanged);
            // 
            // panel_scale
            // 
            this.panel_scale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_scale.Controls.Add(this.label_zoonScale);
            this.panel_scale.Controls.Add(this.label_scaleInfo);
            this.panel_scale.Controls.Add(this.vScrollBar_zoonScale);
            this.panel_scale.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel_scale.Location = new System.Drawing.Point(335, 0);
            this.panel_scale.Name = "panel_scale";
            this.panel_scale.Size = new System.Drawing.Size(84, 325);
            this.panel_scale.TabIndex = 10;
            // 
            // label_zoonScale
            // 
            this.label_zoonScale.AutoSize = true;
            this.label_zoonScale.Location = new System.Drawing.Point(14, 163);
            this.label_zoonScale.Name = "label_zoonScale";
            this.label_zoonScale.Size = new System.Drawing.Size(23, 12);
            this.label_zoonScale.TabIndex = 12;
            this.label_zoonScale.Text = "0.6";
            // 
            // label_scaleInfo
            // 
            this.label_scaleInfo.AutoEllipsis = true;
            this.label_scaleInfo.Location = new System.Drawing.Point(2, 4);
            this.label_scaleInfo.Name = "label_scaleInfo";
            this.label_scaleInfo.Size = new System.Drawing.Size(76, 20);
            this.label_scaleInfo.TabIndex = 11;
            this.label_scaleInfo.Text = "缩放率";
            // 
            // vScrollBar_zoonScale
            // 
            this.vScrollBar_zoonScale.LargeChange = 1;
            this.vScrollBar_zoonScale.Location = new System.Drawing.Point(17, 29);
            this.vScrollBar_zoonScale.Maximum = 15;
            this.vScrollBar_zoonScale.Minimum = 1;
            this.vScrollBar_zoonScale.Name = "vScrollBar_zoonScale";
            this.vScrollBar_zoonScale.Size = new System.Drawing.Size(17, 121);
            this.vScrollBar_zoonScale.TabIndex = 10;
            this.vScrollBar_zoonScale.Value = 6;
            this.vScrollBar_zoonScale.ValueChanged += new System.EventHandler(this.ScrollBar_zoonScale_ValueChanged);
            // 
            // uC_Module_pixelSelect
            // 
            this.uC_Module_pixelSelect.BackColor = System.Drawing.Color.AliceBlue;
            this.uC_Module_pixelSelect.Location = new System.Drawing.Point(28, 165);
            this.uC_Module_pixelSelect.ModuleSize = new System.Drawing.Size(16, 16);
            this.uC_Module_pixelSelect.Name = "uC_Module_pixelSelect";
            this.uC_Module_pixelSelect.ScanBoardInfo = null;
            this.uC_Module_pixelSelect.ScreenOperationMode = (SyveTra.CorrectionProtocol.ScreenOperationMode)255;
            this.uC_Module_pixelSelect.Size = new System.Drawing.Size(243, 110);
            this.uC_Module_pixelSelect.TabIndex = 11;
            this.uC_Module_pixelSelect.SelectedRegionsChangedEvent += new SelectedRegionsChangedEventHandler(this.uC_Module_pixelSelect_SelectedRegionsChangedEvent);
            this.uC_Module_pixelSelect.ExitEvent += new System.EventHandler(this.uC_Module_pixelSelect_ExitEvent);
            this.uC_Module_pixelSelect.DisplayModeChangedEvent += new DisplayModeChangedEventHandler(this.uC_Module_pixelSelect_DisplayModeChangedEvent);
            this.uC_Module_pixelSelect.ModGroupSizeChanged += new ModGroupSizeChangedEventHandler(this.uC_Module_pixelSelect_ModGroupSizeChanged);
            // 
            // rectangularGridLayout_scanBdLayout
            // 
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).BackColor = System.Drawing.Color.AliceBlue;
            this.rectangularGridLayout_scanBdLayout.IsCanSelect = true;
            this.rectangularGridLayout_scanBdLayout.IsCanSelectMoreGrid = true;
            this.rectangularGridLayout_scanBdLayout.IsCtrlUse = true;
            this.rectangularGridLayout_scanBdLayout.IsDrawFocusBackColor = true;
            this.rectangularGridLayout_scanBdLayout.IsDrawFocusBoardLine = true;
            this.rectangularGridLayout_scanBdLayout.IsDrawGridNum = true;
            this.rectangularGridLayout_scanBdLayout.IsDrawSelectedBackColor = true;
            this.rectangularGridLayout_scanBdLayout.IsDrawSelectedBoardLine = true;
            this.rectangularGridLayout_scanBdLayout.IsRightMouseClickToSelected = false;
            this.rectangularGridLayout_scanBdLayout.LengthForOnePixel = 0.6F;
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Location = new System.Drawing.Point(28, 8);
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Margin = new System.Windows.Forms.Padding(4);
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Name = "rectangularGridLayout_scanBdLayout";
            this.rectangularGridLayout_scanBdLayout.SelectedZoneBorderWidthByMove = 3F;
            this.rectangularGridLayout_scanBdLayout.SelectedZoneColorByMove = System.Drawing.Color.Red;
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).Size = new System.Drawing.Size(165, 143);
            ((System.Windows.Forms.Control)this.rectangularGridLayout_scanBdLayout).TabIndex = 2;
            this.rectangularGridLayout_scanBdLayout.GridMouseDoubleClick += new Nova.Control.RectangularGridMouseEventHandler(this.rectangularGridLayout_scanBdLayout_GridMouseDoubleClick);
            this.rectangularGridLayout_scanBdLayout.GridSelectionChanged += new System.EventHandler(this.rectangularGridLayout_scanBdLayout_GridSelectionChanged);
            // 
            // UC_FourColorTopologySelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.uC_Module_pixelSelect);
            this.Controls.Add(this.panel_scale);
            this.Controls.Add(this.dataGridView_scanBdInfo);
            this.Controls.Add(this.rectangularGridLayout_scanBdLayout);
            this.Name = "UC_FourColorTopologySelect";
            this.Size = new System.Drawing.Size(419, 325);
            this.Load += new System.EventHandler(this.UC_FourColorTopologySelect_Load);
            this.VisibleChanged += new System.EventHandler(this.UC_FourColorTopologySelect_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_scanBdInfo)).EndInit();
            this.panel_scale.ResumeLayout(false);
            this.panel_scale.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private scanBDInfoArea rectangularGridLayout_scanBdLayout;
        private System.Windows.Forms.DataGridView dataGridView_scanBdInfo;
        private System.Windows.Forms.Panel panel_scale;
        private System.Windows.Forms.Label label_zoonScale;
        private System.Windows.Forms.Label label_scaleInfo;
        private System.Windows.Forms.VScrollBar vScrollBar_zoonScale;
        private UC_ModulePixelSelect uC_Module_pixelSelect;
    }
}
