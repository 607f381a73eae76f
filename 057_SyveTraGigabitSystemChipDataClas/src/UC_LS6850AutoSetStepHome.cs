/*
 * WinForms wizard step for the LS6850 chip that fixes the chip channel count at 16 instead of
 * letting the user choose it. The constructor sets the chip type and info object and loads the
 * hidden, disabled channel combo box with its one entry. ExtendUIInit and ExtendParam write 16
 * into the scan board's LS6850 extension property when it is one.
 */
using Nova.Control;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataClass;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class UC_LS6850AutoSetStepHome : UC_LSAutoSetStepHome
    {
        //默认通道数
        const byte DefaultChannelNum = 16;

        private System.ComponentModel.IContainer components = null;
        private ComboBoxWithTooltip comboBox_Channel;
        private Label label_ChannelNum;

        public UC_LS6850AutoSetStepHome()
        {
            InitializeComponent();

            SelectChipType = new ChipType((ushort)ChipTypeEnum.LS6850, false);
            _chipInfo = new ChipLS6850Info();


            comboBox_Channel.Items.Clear();
            comboBox_Channel.Items.Add(DefaultChannelNum);
            // Index 0 is the only item, the 16 added above; ExtendUIInit reselects it.
            comboBox_Channel.SelectedIndex = 0;
            comboBox_Channel.Enabled = false;
            comboBox_Channel.Visible = false;
            label_ChannelNum.Visible = false;
        }

        public override void ExtendUIInit(ScanBoardProperty scanBoard)
        {
            if (scanBoard.ChipPropey is ChipLS6850ExtendProperty extend)
            {
                // A board already at 16 is left untouched; otherwise the field and SetChannelNum
                // are both updated.
                if (extend.ChannelNum != DefaultChannelNum)
                {
                    extend.ChannelNum = DefaultChannelNum;
                    extend.SetChannelNum(DefaultChannelNum);
                }
            }
            comboBox_Channel.SelectedIndex = 0;
        }

        /// <summary>
        /// 扩展UI参数
        /// </summary>
        public override void ExtendParam(ScanBoardProperty scanBoard)
        {
            // Set even when the board carries no LS6850 extension property.
            _chipInfo.ChannelNumPerChip = DefaultChannelNum;

            if (scanBoard.ChipPropey is ChipLS6850ExtendProperty extend)
            { 
                extend.ChannelNum = DefaultChannelNum;
                extend.SetChannelNum(DefaultChannelNum);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBox_Channel = new ComboBoxWithTooltip();
            this.label_ChannelNum = new Label();
            this.panel_PixelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixRowsInMod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixColsInMod)).BeginInit();
            this.panel_driverNumPerColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_driverNumPerColor)).BeginInit();
            this.groupBox_ModuleInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_scanBdWorkMode
            // 
            this.groupBox_scanBdWorkMode.Location = new System.Drawing.Point(7, 256);
            // 
            // panel_RemoveChannel
            // 
            this.panel_RemoveChannel.Location = new System.Drawing.Point(3, 131);
            // 
            // comboBox_Channel
            // 
            this.comboBox_Channel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Channel.FormattingEnabled = true;
            this.comboBox_Channel.Location = new System.Drawing.Point(192, 252);
            this.comboBox_Channel.MaxDropDownItems = 60;
            this.comboBox_Channel.Name = "comboBox_Channel";
            this.comboBox_Channel.Size = new System.Drawing.Size(107, 20);
            this.comboBox_Channel.TabIndex = 349;
            this.comboBox_Channel.Visible = false;
            // 
            // label_ChannelNum
            // 
            this.label_ChannelNum.AutoEllipsis = true;
            this.label_ChannelNum.Location = new System.Drawing.Point(14, 252);
            this.label_ChannelNum.Name = "label_ChannelNum";
            this.label_ChannelNum.Size = new System.Drawing.Size(84, 20);
            this.label_ChannelNum.TabIndex = 339;
            this.label_ChannelNum.Text = "芯片通道数：";
            this.label_ChannelNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_ChannelNum.Visible = false;
            // 
            // UC_LS6850AutoSetStepHome
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.comboBox_Channel);
            this.Controls.Add(this.label_ChannelNum);
            this.Name = "UC_LS6850AutoSetStepHome";
            this.Size = new System.Drawing.Size(510, 373);
            this.Controls.SetChildIndex(this.label_ChannelNum, 0);
            this.Controls.SetChildIndex(this.comboBox_Channel, 0);
            this.Controls.SetChildIndex(this.groupBox_ModuleInfo, 0);
            this.Controls.SetChildIndex(this.groupBox_scanBdWorkMode, 0);
            this.panel_PixelInfo.ResumeLayout(false);
            this.panel_PixelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixRowsInMod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixColsInMod)).EndInit();
            this.panel_driverNumPerColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_driverNumPerColor)).EndInit();
            this.groupBox_ModuleInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
