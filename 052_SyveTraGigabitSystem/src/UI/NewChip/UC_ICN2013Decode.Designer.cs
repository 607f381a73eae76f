namespace SyveTra.GigabitSystem.UI.NewChip
{
    partial class UC_ICN2013Decode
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
            this.crystalButton_SewndData = new Nova.Control.CrystalButton();
            this.numUD_EliminatePotential = new System.Windows.Forms.NumericUpDown();
            this.label_EliminatePotential = new System.Windows.Forms.Label();
            this.numUD_EliminateMode = new System.Windows.Forms.NumericUpDown();
            this.label_EliminateMode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_EliminatePotential)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_EliminateMode)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalButton_SewndData
            // 
            this.crystalButton_SewndData.AutoEllipsis = true;
            this.crystalButton_SewndData.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SewndData.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SewndData.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SewndData.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SewndData.ButtonCornorRadius = 5;
            this.crystalButton_SewndData.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SewndData.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SewndData.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SewndData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SewndData.IsButtonFoucs = false;
            this.crystalButton_SewndData.Location = new System.Drawing.Point(283, 141);
            this.crystalButton_SewndData.Name = "crystalButton_SewndData";
            this.crystalButton_SewndData.Size = new System.Drawing.Size(83, 30);
            this.crystalButton_SewndData.TabIndex = 319;
            this.crystalButton_SewndData.Text = "发送";
            this.crystalButton_SewndData.Transparency = 50;
            this.crystalButton_SewndData.UseVisualStyleBackColor = false;
            this.crystalButton_SewndData.Click += new System.EventHandler(this.crystalButton_SewndData_Click);
            // 
            // numUD_EliminatePotential
            // 
            this.numUD_EliminatePotential.Location = new System.Drawing.Point(193, 92);
            this.numUD_EliminatePotential.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numUD_EliminatePotential.Name = "numUD_EliminatePotential";
            this.numUD_EliminatePotential.Size = new System.Drawing.Size(81, 21);
            this.numUD_EliminatePotential.TabIndex = 323;
            this.numUD_EliminatePotential.ValueChanged += new System.EventHandler(this.numUD_EliminatePotential_ValueChanged);
            // 
            // label_EliminatePotential
            // 
            this.label_EliminatePotential.Location = new System.Drawing.Point(47, 92);
            this.label_EliminatePotential.Name = "label_EliminatePotential";
            this.label_EliminatePotential.Size = new System.Drawing.Size(133, 20);
            this.label_EliminatePotential.TabIndex = 322;
            this.label_EliminatePotential.Text = "消影电位";
            this.label_EliminatePotential.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUD_EliminateMode
            // 
            this.numUD_EliminateMode.Location = new System.Drawing.Point(193, 38);
            this.numUD_EliminateMode.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numUD_EliminateMode.Name = "numUD_EliminateMode";
            this.numUD_EliminateMode.Size = new System.Drawing.Size(82, 21);
            this.numUD_EliminateMode.TabIndex = 321;
            this.numUD_EliminateMode.ValueChanged += new System.EventHandler(this.numUD_EliminateMode_ValueChanged);
            // 
            // label_EliminateMode
            // 
            this.label_EliminateMode.Location = new System.Drawing.Point(47, 38);
            this.label_EliminateMode.Name = "label_EliminateMode";
            this.label_EliminateMode.Size = new System.Drawing.Size(131, 20);
            this.label_EliminateMode.TabIndex = 320;
            this.label_EliminateMode.Text = "消影模式";
            this.label_EliminateMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_ICN2013Decode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.numUD_EliminatePotential);
            this.Controls.Add(this.label_EliminatePotential);
            this.Controls.Add(this.numUD_EliminateMode);
            this.Controls.Add(this.label_EliminateMode);
            this.Controls.Add(this.crystalButton_SewndData);
            this.Name = "UC_ICN2013Decode";
            this.Size = new System.Drawing.Size(396, 194);
            this.Load += new System.EventHandler(this.UC_ICN2013Decode_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numUD_EliminatePotential)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_EliminateMode)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Nova.Control.CrystalButton crystalButton_SewndData;
        private System.Windows.Forms.NumericUpDown numUD_EliminatePotential;
        private System.Windows.Forms.Label label_EliminatePotential;
        private System.Windows.Forms.NumericUpDown numUD_EliminateMode;
        private System.Windows.Forms.Label label_EliminateMode;
    }
}
