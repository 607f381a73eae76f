namespace SyveTra.GigabitSystem.UI
{
    partial class UC_GS6112ExtendNew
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            crystalButton_Send = new Nova.Control.CrystalButton();
            uC_ChipTurningPointGain = new SyveTra.GigabitSystem.UI.NewChip.UC_ChipCurrentGain();
            panel_Advance = new System.Windows.Forms.Panel();
            textBox_BLow = new System.Windows.Forms.TextBox();
            textBox_BHigh = new System.Windows.Forms.TextBox();
            textBox_GLow = new System.Windows.Forms.TextBox();
            textBox_GHigh = new System.Windows.Forms.TextBox();
            textBox_RLow = new System.Windows.Forms.TextBox();
            label_L = new System.Windows.Forms.Label();
            label_H = new System.Windows.Forms.Label();
            label_B = new System.Windows.Forms.Label();
            label_G = new System.Windows.Forms.Label();
            textBox_RHigh = new System.Windows.Forms.TextBox();
            label_R = new System.Windows.Forms.Label();
            crystalButton_Advance = new Nova.Control.CrystalButton();
            panel_Advance.SuspendLayout();
            SuspendLayout();
            // 
            // crystalButton_Send
            // 
            crystalButton_Send.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            crystalButton_Send.AutoEllipsis = true;
            crystalButton_Send.BackColor = System.Drawing.Color.DodgerBlue;
            crystalButton_Send.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            crystalButton_Send.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            crystalButton_Send.ButtonClickColor = System.Drawing.Color.Green;
            crystalButton_Send.ButtonCornorRadius = 3;
            crystalButton_Send.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            crystalButton_Send.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            crystalButton_Send.ForeColor = System.Drawing.Color.Black;
            crystalButton_Send.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            crystalButton_Send.IsButtonFoucs = false;
            crystalButton_Send.Location = new System.Drawing.Point(276, 177);
            crystalButton_Send.Name = "crystalButton_Send";
            crystalButton_Send.Size = new System.Drawing.Size(85, 30);
            crystalButton_Send.TabIndex = 38;
            crystalButton_Send.Text = "发送";
            crystalButton_Send.Transparency = 50;
            crystalButton_Send.UseVisualStyleBackColor = false;
            crystalButton_Send.Click += crystalButton_Send_Click;
            // 
            // uC_ChipTurningPointGain
            // 
            uC_ChipTurningPointGain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            uC_ChipTurningPointGain.Location = new System.Drawing.Point(3, 3);
            uC_ChipTurningPointGain.Name = "uC_ChipTurningPointGain";
            uC_ChipTurningPointGain.Size = new System.Drawing.Size(395, 145);
            uC_ChipTurningPointGain.TabIndex = 186;
            // 
            // panel_Advance
            // 
            panel_Advance.Controls.Add(textBox_BLow);
            panel_Advance.Controls.Add(textBox_BHigh);
            panel_Advance.Controls.Add(textBox_GLow);
            panel_Advance.Controls.Add(textBox_GHigh);
            panel_Advance.Controls.Add(textBox_RLow);
            panel_Advance.Controls.Add(label_L);
            panel_Advance.Controls.Add(label_H);
            panel_Advance.Controls.Add(label_B);
            panel_Advance.Controls.Add(label_G);
            panel_Advance.Controls.Add(textBox_RHigh);
            panel_Advance.Controls.Add(label_R);
            panel_Advance.Location = new System.Drawing.Point(16, 3);
            panel_Advance.Name = "panel_Advance";
            panel_Advance.Size = new System.Drawing.Size(382, 165);
            panel_Advance.TabIndex = 184;
            panel_Advance.Visible = false;
            // 
            // textBox_BLow
            // 
            textBox_BLow.Location = new System.Drawing.Point(220, 133);
            textBox_BLow.MaxLength = 2;
            textBox_BLow.Name = "textBox_BLow";
            textBox_BLow.Size = new System.Drawing.Size(63, 21);
            textBox_BLow.TabIndex = 10;
            // 
            // textBox_BHigh
            // 
            textBox_BHigh.Location = new System.Drawing.Point(108, 130);
            textBox_BHigh.MaxLength = 2;
            textBox_BHigh.Name = "textBox_BHigh";
            textBox_BHigh.Size = new System.Drawing.Size(63, 21);
            textBox_BHigh.TabIndex = 9;
            // 
            // textBox_GLow
            // 
            textBox_GLow.Location = new System.Drawing.Point(221, 93);
            textBox_GLow.MaxLength = 2;
            textBox_GLow.Name = "textBox_GLow";
            textBox_GLow.Size = new System.Drawing.Size(63, 21);
            textBox_GLow.TabIndex = 8;
            // 
            // textBox_GHigh
            // 
            textBox_GHigh.Location = new System.Drawing.Point(108, 90);
            textBox_GHigh.MaxLength = 2;
            textBox_GHigh.Name = "textBox_GHigh";
            textBox_GHigh.Size = new System.Drawing.Size(63, 21);
            textBox_GHigh.TabIndex = 7;
            // 
            // textBox_RLow
            // 
            textBox_RLow.Location = new System.Drawing.Point(220, 52);
            textBox_RLow.MaxLength = 2;
            textBox_RLow.Name = "textBox_RLow";
            textBox_RLow.Size = new System.Drawing.Size(63, 21);
            textBox_RLow.TabIndex = 6;
            // 
            // label_L
            // 
            label_L.AutoSize = true;
            label_L.Location = new System.Drawing.Point(234, 25);
            label_L.Name = "label_L";
            label_L.Size = new System.Drawing.Size(29, 12);
            label_L.TabIndex = 5;
            label_L.Text = "低位";
            // 
            // label_H
            // 
            label_H.AutoSize = true;
            label_H.Location = new System.Drawing.Point(121, 25);
            label_H.Name = "label_H";
            label_H.Size = new System.Drawing.Size(29, 12);
            label_H.TabIndex = 4;
            label_H.Text = "高位";
            // 
            // label_B
            // 
            label_B.AutoSize = true;
            label_B.Location = new System.Drawing.Point(54, 133);
            label_B.Name = "label_B";
            label_B.Size = new System.Drawing.Size(29, 12);
            label_B.TabIndex = 3;
            label_B.Text = "蓝芯片";
            // 
            // label_G
            // 
            label_G.AutoSize = true;
            label_G.Location = new System.Drawing.Point(54, 96);
            label_G.Name = "label_G";
            label_G.Size = new System.Drawing.Size(29, 12);
            label_G.TabIndex = 2;
            label_G.Text = "绿芯片";
            // 
            // textBox_RHigh
            // 
            textBox_RHigh.Location = new System.Drawing.Point(108, 52);
            textBox_RHigh.MaxLength = 2;
            textBox_RHigh.Name = "textBox_RHigh";
            textBox_RHigh.Size = new System.Drawing.Size(63, 21);
            textBox_RHigh.TabIndex = 1;
            // 
            // label_R
            // 
            label_R.AutoSize = true;
            label_R.Location = new System.Drawing.Point(54, 55);
            label_R.Name = "label_R";
            label_R.Size = new System.Drawing.Size(29, 12);
            label_R.TabIndex = 0;
            label_R.Text = "红芯片";
            // 
            // crystalButton_Advance
            // 
            crystalButton_Advance.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            crystalButton_Advance.AutoEllipsis = true;
            crystalButton_Advance.BackColor = System.Drawing.Color.DodgerBlue;
            crystalButton_Advance.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            crystalButton_Advance.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            crystalButton_Advance.ButtonClickColor = System.Drawing.Color.Green;
            crystalButton_Advance.ButtonCornorRadius = 3;
            crystalButton_Advance.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            crystalButton_Advance.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            crystalButton_Advance.ForeColor = System.Drawing.Color.Black;
            crystalButton_Advance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            crystalButton_Advance.IsButtonFoucs = false;
            crystalButton_Advance.Location = new System.Drawing.Point(48, 176);
            crystalButton_Advance.Name = "crystalButton_Advance";
            crystalButton_Advance.Size = new System.Drawing.Size(85, 30);
            crystalButton_Advance.TabIndex = 185;
            crystalButton_Advance.Text = "高级模式";
            crystalButton_Advance.Transparency = 50;
            crystalButton_Advance.UseVisualStyleBackColor = false;
            crystalButton_Advance.Click += crystalButton_Advance_Click;
            // 
            // UC_GS6112ExtendNew
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(crystalButton_Advance);
            Controls.Add(panel_Advance);
            Controls.Add(uC_ChipTurningPointGain);
            Controls.Add(crystalButton_Send);
            Name = "UC_GS6112ExtendNew";
            Size = new System.Drawing.Size(401, 220);
            Load += UC_GS6112ExtendNew_Load;
            panel_Advance.ResumeLayout(false);
            panel_Advance.PerformLayout();
            ResumeLayout(false);
        }
        private Nova.Control.CrystalButton crystalButton_Send;
        private NewChip.UC_ChipCurrentGain uC_ChipTurningPointGain;
        private System.Windows.Forms.Panel panel_Advance;
        private Nova.Control.CrystalButton crystalButton_Advance;
        private System.Windows.Forms.TextBox textBox_RHigh;
        private System.Windows.Forms.Label label_R;
        private System.Windows.Forms.Label label_L;
        private System.Windows.Forms.Label label_H;
        private System.Windows.Forms.Label label_B;
        private System.Windows.Forms.Label label_G;
        private System.Windows.Forms.TextBox textBox_BLow;
        private System.Windows.Forms.TextBox textBox_BHigh;
        private System.Windows.Forms.TextBox textBox_GLow;
        private System.Windows.Forms.TextBox textBox_GHigh;
        private System.Windows.Forms.TextBox textBox_RLow;
        #endregion
    }
}
