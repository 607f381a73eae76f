using System.Windows.Forms;
using System.Drawing;
using Nova.GigabitController.Properties;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using Nova.Resource.Language;
using Nova.Windows.Forms;

namespace Nova.GigabitController
{
    public class PingBossTip : Form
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
        /// 绑定入口位置调整的提示窗口
        /// </summary>
        /// <param name="langFile">语言文件</param>
        public PingBossTip(string langFile)
        {
            InitializeComponent();
            MultiLanguageUtils.UpdateLanguage(langFile, this);

            if (ConstValue.LangType == "zh-CN")
            {
                Btn_PingBossTip.BackgroundImage = Resources.PingBossTipCN;
            }
            else if (ConstValue.LangType == "zh-CHT")
            {
                Btn_PingBossTip.BackgroundImage = Resources.PingBossTipCHT;
            }
            else
            {
                Btn_PingBossTip.BackgroundImage = Resources.PingBossTipEN;
            }
        }
        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Tip = new System.Windows.Forms.Label();
            this.label_TipContext = new System.Windows.Forms.Label();
            this.Btn_PingBossTip = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Tip
            // 
            this.label_Tip.AutoEllipsis = true;
            this.label_Tip.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Tip.Location = new System.Drawing.Point(35, 26);
            this.label_Tip.Name = "label_Tip";
            this.label_Tip.Size = new System.Drawing.Size(732, 24);
            this.label_Tip.TabIndex = 6;
            this.label_Tip.Text = "提示：";
            // 
            // label_TipContext
            // 
            this.label_TipContext.AutoEllipsis = true;
            this.label_TipContext.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_TipContext.Location = new System.Drawing.Point(35, 69);
            this.label_TipContext.Name = "label_TipContext";
            this.label_TipContext.Size = new System.Drawing.Size(732, 24);
            this.label_TipContext.TabIndex = 7;
            this.label_TipContext.Text = "屏老板在线绑定功能入口位置调整";
            // 
            // Btn_PingBossTip
            // 
            this.Btn_PingBossTip.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Btn_PingBossTip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Btn_PingBossTip.Enabled = false;
            this.Btn_PingBossTip.FlatAppearance.BorderSize = 0;
            this.Btn_PingBossTip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_PingBossTip.Location = new System.Drawing.Point(39, 128);
            this.Btn_PingBossTip.Margin = new System.Windows.Forms.Padding(0);
            this.Btn_PingBossTip.Name = "Btn_PingBossTip";
            this.Btn_PingBossTip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_PingBossTip.Size = new System.Drawing.Size(728, 313);
            this.Btn_PingBossTip.TabIndex = 65;
            this.Btn_PingBossTip.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Btn_PingBossTip.UseVisualStyleBackColor = true;
            // 
            // PingBossTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.Btn_PingBossTip);
            this.Controls.Add(this.label_TipContext);
            this.Controls.Add(this.label_Tip);
            this.Name = "PingBossTip";
            this.Text = "绑定屏老板";
            this.ResumeLayout(false);

        }
        #endregion

        private Label label_Tip;
        private Label label_TipContext;
        private Button Btn_PingBossTip;
    }
}
