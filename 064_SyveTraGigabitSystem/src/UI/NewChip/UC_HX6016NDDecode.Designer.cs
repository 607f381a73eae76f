namespace SyveTra.GigabitSystem.UI.NewChip
{
    partial class UC_HX6016NDDecode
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

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.numericUpDown_EliminateShadowLevel = new System.Windows.Forms.NumericUpDown();
            this.label_ShadowEliminationPotentialLevel = new System.Windows.Forms.Label();
            this.crystalButton_SewndData = new Nova.Control.CrystalButton();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateShadowLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDown_EliminateShadowLevel
            // 
            this.numericUpDown_EliminateShadowLevel.Location = new System.Drawing.Point(176, 64);
            this.numericUpDown_EliminateShadowLevel.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.numericUpDown_EliminateShadowLevel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_EliminateShadowLevel.Name = "numericUpDown_EliminateShadowLevel";
            this.numericUpDown_EliminateShadowLevel.Size = new System.Drawing.Size(90, 21);
            this.numericUpDown_EliminateShadowLevel.TabIndex = 310;
            this.numericUpDown_EliminateShadowLevel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label_ShadowEliminationPotentialLevel
            // 
            this.label_ShadowEliminationPotentialLevel.Location = new System.Drawing.Point(50, 66);
            this.label_ShadowEliminationPotentialLevel.Name = "label_ShadowEliminationPotentialLevel";
            this.label_ShadowEliminationPotentialLevel.Size = new System.Drawing.Size(120, 18);
            this.label_ShadowEliminationPotentialLevel.TabIndex = 309;
            this.label_ShadowEliminationPotentialLevel.Text = "消影电位等级：";
            this.label_ShadowEliminationPotentialLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.crystalButton_SewndData.Location = new System.Drawing.Point(354, 227);
            this.crystalButton_SewndData.Name = "crystalButton_SewndData";
            this.crystalButton_SewndData.Size = new System.Drawing.Size(83, 30);
            this.crystalButton_SewndData.TabIndex = 311;
            this.crystalButton_SewndData.Text = "发送";
            this.crystalButton_SewndData.Transparency = 50;
            this.crystalButton_SewndData.UseVisualStyleBackColor = false;
            this.crystalButton_SewndData.Click += new System.EventHandler(this.Bt_Send_Click);
            // 
            // UC_HX6016NDDecode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.crystalButton_SewndData);
            this.Controls.Add(this.numericUpDown_EliminateShadowLevel);
            this.Controls.Add(this.label_ShadowEliminationPotentialLevel);
            this.Name = "UC_HX6016NDDecode";
            this.Size = new System.Drawing.Size(459, 281);
            this.Load += new System.EventHandler(this.UC_HX6016NDDecode_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_EliminateShadowLevel)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NumericUpDown numericUpDown_EliminateShadowLevel;
        private System.Windows.Forms.Label label_ShadowEliminationPotentialLevel;
        private Nova.Control.CrystalButton crystalButton_SewndData;
    }
}
