using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    partial class UC_KXRSL9838BExtend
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
            Nova.Drawing.FontAdjuster fontAdjuster1 = new Nova.Drawing.FontAdjuster();
            crystalButton_SendData = new Nova.Control.CrystalButton();
            panel_Normal = new Panel();
            label_SignalOutputDirection = new Label();
            comboBox_SignalOutputDirection = new ComboBox();
            crystalButton_SaveScanProToFile = new Nova.Control.CrystalButton();
            crystalButton_LoadScanProFromFile = new Nova.Control.CrystalButton();
            uC_ChipCurrentGain1 = new NewChip.UC_ChipCurrentGain();
            panel_Normal.SuspendLayout();
            SuspendLayout();
            // 
            // crystalButton_SendData
            // 
            crystalButton_SendData.AutoEllipsis = true;
            crystalButton_SendData.BackColor = System.Drawing.Color.DodgerBlue;
            crystalButton_SendData.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            crystalButton_SendData.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            crystalButton_SendData.ButtonClickColor = System.Drawing.Color.Green;
            crystalButton_SendData.ButtonCornorRadius = 5;
            crystalButton_SendData.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            crystalButton_SendData.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            crystalButton_SendData.ForeColor = System.Drawing.Color.Black;
            crystalButton_SendData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            crystalButton_SendData.IsButtonFoucs = false;
            crystalButton_SendData.Location = new System.Drawing.Point(548, 286);
            crystalButton_SendData.Name = "crystalButton_SendData";
            crystalButton_SendData.Size = new System.Drawing.Size(107, 28);
            crystalButton_SendData.TabIndex = 201;
            crystalButton_SendData.Text = "发送";
            crystalButton_SendData.Transparency = 50;
            crystalButton_SendData.UseVisualStyleBackColor = false;
            crystalButton_SendData.Click += crystalButton_SendData_Click;
            // 
            // panel_Normal
            // 
            panel_Normal.AutoScroll = true;
            panel_Normal.Controls.Add(uC_ChipCurrentGain1);
            panel_Normal.Controls.Add(label_SignalOutputDirection);
            panel_Normal.Controls.Add(comboBox_SignalOutputDirection);
            panel_Normal.Location = new System.Drawing.Point(22, 8);
            panel_Normal.Name = "panel_Normal";
            panel_Normal.Size = new System.Drawing.Size(649, 255);
            panel_Normal.TabIndex = 203;
            // 
            // label_SignalOutputDirection
            // 
            label_SignalOutputDirection.AutoEllipsis = true;
            label_SignalOutputDirection.Location = new System.Drawing.Point(16, 205);
            label_SignalOutputDirection.Name = "label_SignalOutputDirection";
            label_SignalOutputDirection.Size = new System.Drawing.Size(110, 23);
            label_SignalOutputDirection.TabIndex = 440;
            label_SignalOutputDirection.Text = "信号传输方向";
            label_SignalOutputDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_SignalOutputDirection
            // 
            comboBox_SignalOutputDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_SignalOutputDirection.FormattingEnabled = true;
            comboBox_SignalOutputDirection.Items.AddRange(new object[] { "DL", "DR" });
            comboBox_SignalOutputDirection.Location = new System.Drawing.Point(132, 206);
            comboBox_SignalOutputDirection.Name = "comboBox_SignalOutputDirection";
            comboBox_SignalOutputDirection.Size = new System.Drawing.Size(80, 20);
            comboBox_SignalOutputDirection.TabIndex = 442;
            comboBox_SignalOutputDirection.SelectedIndexChanged += comboBox_SignalOutputDirection_SelectedIndexChanged;
            // 
            // crystalButton_SaveScanProToFile
            // 
            crystalButton_SaveScanProToFile.AutoEllipsis = true;
            crystalButton_SaveScanProToFile.BackColor = System.Drawing.Color.DodgerBlue;
            crystalButton_SaveScanProToFile.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            crystalButton_SaveScanProToFile.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            crystalButton_SaveScanProToFile.ButtonClickColor = System.Drawing.Color.Green;
            crystalButton_SaveScanProToFile.ButtonCornorRadius = 5;
            crystalButton_SaveScanProToFile.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            crystalButton_SaveScanProToFile.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            crystalButton_SaveScanProToFile.ForeColor = System.Drawing.Color.Black;
            crystalButton_SaveScanProToFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            crystalButton_SaveScanProToFile.IsButtonFoucs = false;
            crystalButton_SaveScanProToFile.Location = new System.Drawing.Point(151, 286);
            crystalButton_SaveScanProToFile.Name = "crystalButton_SaveScanProToFile";
            crystalButton_SaveScanProToFile.Size = new System.Drawing.Size(107, 28);
            crystalButton_SaveScanProToFile.TabIndex = 440;
            crystalButton_SaveScanProToFile.Text = "导出";
            crystalButton_SaveScanProToFile.Transparency = 50;
            crystalButton_SaveScanProToFile.UseVisualStyleBackColor = false;
            crystalButton_SaveScanProToFile.Click += crystalButton_export_Click;
            // 
            // crystalButton_LoadScanProFromFile
            // 
            crystalButton_LoadScanProFromFile.AutoEllipsis = true;
            crystalButton_LoadScanProFromFile.BackColor = System.Drawing.Color.DodgerBlue;
            crystalButton_LoadScanProFromFile.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            crystalButton_LoadScanProFromFile.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            crystalButton_LoadScanProFromFile.ButtonClickColor = System.Drawing.Color.Green;
            crystalButton_LoadScanProFromFile.ButtonCornorRadius = 5;
            crystalButton_LoadScanProFromFile.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            crystalButton_LoadScanProFromFile.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            crystalButton_LoadScanProFromFile.ForeColor = System.Drawing.Color.Black;
            crystalButton_LoadScanProFromFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            crystalButton_LoadScanProFromFile.IsButtonFoucs = false;
            crystalButton_LoadScanProFromFile.Location = new System.Drawing.Point(22, 286);
            crystalButton_LoadScanProFromFile.Name = "crystalButton_LoadScanProFromFile";
            crystalButton_LoadScanProFromFile.Size = new System.Drawing.Size(107, 28);
            crystalButton_LoadScanProFromFile.TabIndex = 290;
            crystalButton_LoadScanProFromFile.Text = "导入";
            crystalButton_LoadScanProFromFile.Transparency = 50;
            crystalButton_LoadScanProFromFile.UseVisualStyleBackColor = false;
            crystalButton_LoadScanProFromFile.Click += crystalButton_import_Click;
            // 
            // uC_ChipCurrentGain1
            // 
            uC_ChipCurrentGain1.FontAdjuster = fontAdjuster1;
            uC_ChipCurrentGain1.LanguageFileName = "";
            uC_ChipCurrentGain1.LanguageTable = null;
            uC_ChipCurrentGain1.Location = new System.Drawing.Point(16, 25);
            uC_ChipCurrentGain1.Name = "uC_ChipCurrentGain1";
            uC_ChipCurrentGain1.ProxyLangName = "";
            uC_ChipCurrentGain1.Size = new System.Drawing.Size(603, 149);
            uC_ChipCurrentGain1.TabIndex = 431;
            // 
            // UC_KXRSL9838BExtend
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.AliceBlue;
            Controls.Add(crystalButton_SaveScanProToFile);
            Controls.Add(crystalButton_LoadScanProFromFile);
            Controls.Add(crystalButton_SendData);
            Controls.Add(panel_Normal);
            Name = "UC_KXRSL9838BExtend";
            Size = new System.Drawing.Size(674, 341);
            Load += UC_KXRSL9838BExtend_Load;
            panel_Normal.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        private Nova.Control.CrystalButton crystalButton_SendData;
        private System.Windows.Forms.Panel panel_Normal;
        private System.Windows.Forms.Label label_SignalOutputDirection;
        private System.Windows.Forms.ComboBox comboBox_SignalOutputDirection;
        private Nova.Control.CrystalButton crystalButton_SaveScanProToFile;
        private Nova.Control.CrystalButton crystalButton_LoadScanProFromFile;
        private NewChip.UC_ChipCurrentGain uC_ChipCurrentGain1;
    }
}
