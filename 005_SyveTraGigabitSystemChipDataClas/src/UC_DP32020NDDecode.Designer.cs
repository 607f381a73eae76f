namespace SyveTra.GigabitSystem.ChipDataClass
{
    partial class UC_DP32020NDDecode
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
            this.cb_BlankVoltage = new Nova.Control.ComboBoxWithTooltip();
            this.crystalButton_SewndData = new Nova.Control.CrystalButton();
            this.label_BlankVoltage = new System.Windows.Forms.Label();
            this.label_BlankMoudle = new System.Windows.Forms.Label();
            this.radioButton_CommonMoudle = new System.Windows.Forms.RadioButton();
            this.radioButton_OpenPlusMoudle = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // cb_BlankVoltage
            // 
            this.cb_BlankVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BlankVoltage.FormattingEnabled = true;
            this.cb_BlankVoltage.Location = new System.Drawing.Point(170, 124);
            this.cb_BlankVoltage.Name = "cb_BlankVoltage";
            this.cb_BlankVoltage.Size = new System.Drawing.Size(125, 20);
            this.cb_BlankVoltage.TabIndex = 305;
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
            this.crystalButton_SewndData.Location = new System.Drawing.Point(300, 162);
            this.crystalButton_SewndData.Name = "crystalButton_SewndData";
            this.crystalButton_SewndData.Size = new System.Drawing.Size(83, 30);
            this.crystalButton_SewndData.TabIndex = 306;
            this.crystalButton_SewndData.Text = "发送";
            this.crystalButton_SewndData.Transparency = 50;
            this.crystalButton_SewndData.UseVisualStyleBackColor = false;
            this.crystalButton_SewndData.Click += new System.EventHandler(this.Bt_Send_Click);
            // 
            // label_BlankVoltage
            // 
            this.label_BlankVoltage.AutoEllipsis = true;
            this.label_BlankVoltage.Location = new System.Drawing.Point(60, 124);
            this.label_BlankVoltage.Name = "label_BlankVoltage";
            this.label_BlankVoltage.Size = new System.Drawing.Size(104, 18);
            this.label_BlankVoltage.TabIndex = 309;
            this.label_BlankVoltage.Text = "消隐电压：";
            // 
            // label_BlankMoudle
            // 
            this.label_BlankMoudle.AutoEllipsis = true;
            this.label_BlankMoudle.Location = new System.Drawing.Point(60, 45);
            this.label_BlankMoudle.Name = "label_BlankMoudle";
            this.label_BlankMoudle.Size = new System.Drawing.Size(91, 18);
            this.label_BlankMoudle.TabIndex = 310;
            this.label_BlankMoudle.Text = "消隐模式：";
            // 
            // radioButton_CommonMoudle
            // 
            this.radioButton_CommonMoudle.AutoEllipsis = true;
            this.radioButton_CommonMoudle.Location = new System.Drawing.Point(170, 42);
            this.radioButton_CommonMoudle.Name = "radioButton_CommonMoudle";
            this.radioButton_CommonMoudle.Size = new System.Drawing.Size(189, 18);
            this.radioButton_CommonMoudle.TabIndex = 311;
            this.radioButton_CommonMoudle.TabStop = true;
            this.radioButton_CommonMoudle.Text = "正常模式";
            this.radioButton_CommonMoudle.UseVisualStyleBackColor = true;
            // 
            // radioButton_OpenPlusMoudle
            // 
            this.radioButton_OpenPlusMoudle.AutoEllipsis = true;
            this.radioButton_OpenPlusMoudle.Location = new System.Drawing.Point(170, 75);
            this.radioButton_OpenPlusMoudle.Name = "radioButton_OpenPlusMoudle";
            this.radioButton_OpenPlusMoudle.Size = new System.Drawing.Size(189, 21);
            this.radioButton_OpenPlusMoudle.TabIndex = 312;
            this.radioButton_OpenPlusMoudle.TabStop = true;
            this.radioButton_OpenPlusMoudle.Text = "开路显示增强模式";
            this.radioButton_OpenPlusMoudle.UseVisualStyleBackColor = true;
            // 
            // UC_DP32020NDDecode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.radioButton_OpenPlusMoudle);
            this.Controls.Add(this.radioButton_CommonMoudle);
            this.Controls.Add(this.label_BlankMoudle);
            this.Controls.Add(this.label_BlankVoltage);
            this.Controls.Add(this.crystalButton_SewndData);
            this.Controls.Add(this.cb_BlankVoltage);
            this.Name = "UC_DP32020NDDecode";
            this.Size = new System.Drawing.Size(386, 195);
            this.Load += new System.EventHandler(this.UC_DP32020NDDecode_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Nova.Control.ComboBoxWithTooltip cb_BlankVoltage;
        private Nova.Control.CrystalButton crystalButton_SewndData;
        private System.Windows.Forms.Label label_BlankVoltage;
        private System.Windows.Forms.Label label_BlankMoudle;
        private System.Windows.Forms.RadioButton radioButton_CommonMoudle;
        private System.Windows.Forms.RadioButton radioButton_OpenPlusMoudle;
    }
}
