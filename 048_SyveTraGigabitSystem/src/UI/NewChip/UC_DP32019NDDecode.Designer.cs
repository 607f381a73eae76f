namespace SyveTra.GigabitSystem.UI.NewChip
{
    partial class UC_DP32019NDDecode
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.crystalButton_SewndData = new Nova.Control.CrystalButton();
            this.radioButton_OpenPlusMoudle = new System.Windows.Forms.RadioButton();
            this.radioButton_CommonMoudle = new System.Windows.Forms.RadioButton();
            this.label_BlankMoudle = new System.Windows.Forms.Label();
            this.label_BlankVoltage = new System.Windows.Forms.Label();
            this.cb_BlankVoltage = new Nova.Control.ComboBoxWithTooltip();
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
            // radioButton_OpenPlusMoudle
            // 
            this.radioButton_OpenPlusMoudle.AutoEllipsis = true;
            this.radioButton_OpenPlusMoudle.Location = new System.Drawing.Point(139, 61);
            this.radioButton_OpenPlusMoudle.Name = "radioButton_OpenPlusMoudle";
            this.radioButton_OpenPlusMoudle.Size = new System.Drawing.Size(197, 18);
            this.radioButton_OpenPlusMoudle.TabIndex = 324;
            this.radioButton_OpenPlusMoudle.TabStop = true;
            this.radioButton_OpenPlusMoudle.Text = "开路显示增强模式";
            this.radioButton_OpenPlusMoudle.UseVisualStyleBackColor = true;
            // 
            // radioButton_CommonMoudle
            // 
            this.radioButton_CommonMoudle.AutoEllipsis = true;
            this.radioButton_CommonMoudle.Location = new System.Drawing.Point(139, 28);
            this.radioButton_CommonMoudle.Name = "radioButton_CommonMoudle";
            this.radioButton_CommonMoudle.Size = new System.Drawing.Size(197, 18);
            this.radioButton_CommonMoudle.TabIndex = 323;
            this.radioButton_CommonMoudle.TabStop = true;
            this.radioButton_CommonMoudle.Text = "正常模式";
            this.radioButton_CommonMoudle.UseVisualStyleBackColor = true;
            // 
            // label_BlankMoudle
            // 
            this.label_BlankMoudle.AutoEllipsis = true;
            this.label_BlankMoudle.Location = new System.Drawing.Point(46, 28);
            this.label_BlankMoudle.Name = "label_BlankMoudle";
            this.label_BlankMoudle.Size = new System.Drawing.Size(65, 18);
            this.label_BlankMoudle.TabIndex = 322;
            this.label_BlankMoudle.Text = "消隐模式：";
            // 
            // label_BlankVoltage
            // 
            this.label_BlankVoltage.AutoEllipsis = true;
            this.label_BlankVoltage.Location = new System.Drawing.Point(42, 113);
            this.label_BlankVoltage.Name = "label_BlankVoltage";
            this.label_BlankVoltage.Size = new System.Drawing.Size(65, 18);
            this.label_BlankVoltage.TabIndex = 321;
            this.label_BlankVoltage.Text = "消隐电压：";
            // 
            // cb_BlankVoltage
            // 
            this.cb_BlankVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BlankVoltage.FormattingEnabled = true;
            this.cb_BlankVoltage.Location = new System.Drawing.Point(139, 109);
            this.cb_BlankVoltage.Name = "cb_BlankVoltage";
            this.cb_BlankVoltage.Size = new System.Drawing.Size(125, 20);
            this.cb_BlankVoltage.TabIndex = 320;
            this.cb_BlankVoltage.SelectedIndexChanged += new System.EventHandler(this.cb_BlankVoltage_SelectedIndexChanged);
            // 
            // UC_DP32019Decode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.radioButton_OpenPlusMoudle);
            this.Controls.Add(this.radioButton_CommonMoudle);
            this.Controls.Add(this.label_BlankMoudle);
            this.Controls.Add(this.label_BlankVoltage);
            this.Controls.Add(this.cb_BlankVoltage);
            this.Controls.Add(this.crystalButton_SewndData);
            this.Name = "UC_DP32019Decode";
            this.Size = new System.Drawing.Size(396, 194);
            this.Load += new System.EventHandler(this.UC_DP32129NDDecode_Load);
            this.ResumeLayout(false);

        }

        #endregion

        //界面组件定义
        private Nova.Control.CrystalButton crystalButton_SewndData;
        private System.Windows.Forms.RadioButton radioButton_OpenPlusMoudle;
        private System.Windows.Forms.RadioButton radioButton_CommonMoudle;
        private System.Windows.Forms.Label label_BlankMoudle;
        private System.Windows.Forms.Label label_BlankVoltage;
        private Nova.Control.ComboBoxWithTooltip cb_BlankVoltage;
    }
}
