namespace Nova.GigabitController
{
    partial class Form_UserManual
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

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxQrCode = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanelTip = new System.Windows.Forms.FlowLayoutPanel();
            this.label_TipPrefix = new System.Windows.Forms.Label();
            this.linkLabel_LatestDoc = new System.Windows.Forms.LinkLabel();
            this.crystalButton_ok = new Nova.Control.CrystalButton();
            this.toolTip_Tip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQrCode)).BeginInit();
            this.flowLayoutPanelTip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.pictureBoxQrCode, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.flowLayoutPanelTip, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.crystalButton_ok, 0, 2);
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 73.87387F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.207207F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18.91892F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(350, 388);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // pictureBoxQrCode
            // 
            this.pictureBoxQrCode.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxQrCode.Location = new System.Drawing.Point(20, 15);
            this.pictureBoxQrCode.Margin = new System.Windows.Forms.Padding(20, 15, 20, 10);
            this.pictureBoxQrCode.Name = "pictureBoxQrCode";
            this.pictureBoxQrCode.Size = new System.Drawing.Size(310, 261);
            this.pictureBoxQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxQrCode.TabIndex = 0;
            this.pictureBoxQrCode.TabStop = false;
            // 
            // flowLayoutPanelTip
            // 
            this.flowLayoutPanelTip.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.flowLayoutPanelTip.AutoSize = true;
            this.flowLayoutPanelTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelTip.Controls.Add(this.label_TipPrefix);
            this.flowLayoutPanelTip.Controls.Add(this.linkLabel_LatestDoc);
            this.flowLayoutPanelTip.Location = new System.Drawing.Point(57, 290);
            this.flowLayoutPanelTip.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelTip.Name = "flowLayoutPanelTip";
            this.flowLayoutPanelTip.Size = new System.Drawing.Size(235, 18);
            this.flowLayoutPanelTip.TabIndex = 1;
            this.flowLayoutPanelTip.WrapContents = false;
            // 
            // label_TipPrefix
            // 
            this.label_TipPrefix.AutoEllipsis = true;
            this.label_TipPrefix.Location = new System.Drawing.Point(0, 3);
            this.label_TipPrefix.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.label_TipPrefix.Name = "label_TipPrefix";
            this.label_TipPrefix.Size = new System.Drawing.Size(125, 15);
            this.label_TipPrefix.TabIndex = 0;
            this.label_TipPrefix.Text = "扫描二维码或点击链接";
            // 
            // linkLabel_LatestDoc
            // 
            this.linkLabel_LatestDoc.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLabel_LatestDoc.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel_LatestDoc.LinkColor = System.Drawing.Color.DodgerBlue;
            this.linkLabel_LatestDoc.Location = new System.Drawing.Point(125, 3);
            this.linkLabel_LatestDoc.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.linkLabel_LatestDoc.Name = "linkLabel_LatestDoc";
            this.linkLabel_LatestDoc.Size = new System.Drawing.Size(110, 15);
            this.linkLabel_LatestDoc.TabIndex = 1;
            this.linkLabel_LatestDoc.TabStop = true;
            this.linkLabel_LatestDoc.Text = "获取最新资料";
            this.linkLabel_LatestDoc.VisitedLinkColor = System.Drawing.Color.MediumBlue;
            this.linkLabel_LatestDoc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLatestDoc_LinkClicked);
            // 
            // crystalButton_ok
            // 
            this.crystalButton_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.crystalButton_ok.AutoEllipsis = true;
            this.crystalButton_ok.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_ok.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_ok.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_ok.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_ok.ButtonCornorRadius = 3;
            this.crystalButton_ok.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_ok.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.crystalButton_ok.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_ok.IsButtonFoucs = false;
            this.crystalButton_ok.Location = new System.Drawing.Point(261, 348);
            this.crystalButton_ok.Margin = new System.Windows.Forms.Padding(0, 5, 12, 10);
            this.crystalButton_ok.Name = "crystalButton_ok";
            this.crystalButton_ok.Size = new System.Drawing.Size(77, 30);
            this.crystalButton_ok.TabIndex = 2;
            this.crystalButton_ok.Text = "确定";
            this.crystalButton_ok.Transparency = 50;
            this.crystalButton_ok.UseVisualStyleBackColor = false;
            this.crystalButton_ok.Click += new System.EventHandler(this.crystalButton_ok_Click);
            // 
            // toolTip_Tip
            // 
            this.toolTip_Tip.AutoPopDelay = 10000;
            this.toolTip_Tip.InitialDelay = 300;
            this.toolTip_Tip.ReshowDelay = 100;
            this.toolTip_Tip.ShowAlways = true;
            // 
            // Form_UserManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(350, 388);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_UserManual";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户手册";
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQrCode)).EndInit();
            this.flowLayoutPanelTip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.PictureBox pictureBoxQrCode;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTip;
        private System.Windows.Forms.Label label_TipPrefix;
        private System.Windows.Forms.LinkLabel linkLabel_LatestDoc;
        private System.Windows.Forms.ToolTip toolTip_Tip;
        private Control.CrystalButton crystalButton_ok;
    }
}
