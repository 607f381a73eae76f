/*
 * A modal dialog that lets the user choose a three-color or four-color multi-batch mode and lists
 * each screen with its name and color capability. The constructor builds the controls, defaults to
 * four-color, fills the list and sizes its two columns; OnShown sizes the columns again once real
 * widths are known. UpdateLanguage applies a language file to the control texts, caches a string
 * table that Lang reads, and rebuilds the list so the capability words follow the language.
 * SelectedMode is written only when OK is clicked, so after Cancel it keeps the four-color
 * default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI
{
    /// <summary>
    /// 多批次调节入口模式选择窗。
    /// 让用户在 "三色多批次" / "四色多批次" 之间选择本次进入的调节模式；
    /// 同时在下方 ListView 展示每个显示屏的能力概览（屏名 + 四色/三色）。
    /// </summary>
    public class Frm_MultiBatchModeSelect : Form
    {
        /// <summary>
        /// Row height is forced through a small image list of this height, because a Details
        /// ListView has no row-height property.
        /// </summary>
        private const int ListRowHeight = 26;

        /// <summary>
        /// May be null, in which case the list stays empty.
        /// </summary>
        private IList<ScreenCapabilityInfo> _screens;

        private System.ComponentModel.IContainer components;
        private Label label_Tip;
        private GroupBox groupBox_Mode;
        private RadioButton radio_ThreeColor;
        private RadioButton radio_FourColor;
        private GroupBox groupBox_Screens;
        private ListView listView_Screens;
        private ColumnHeader columnHeader_Name;
        private ColumnHeader columnHeader_Cap;
        private Panel panel_Buttons;
        private Nova.Control.CrystalButton button_Ok;
        private Nova.Control.CrystalButton button_Cancel;
        private ToolTip toolTip_Main;

        /// <summary>用户选定的调节模式。</summary>
        public MultiBatchMode SelectedMode { get; private set; }

        public Frm_MultiBatchModeSelect(IList<ScreenCapabilityInfo> screens)
        {
            InitializeComponent();
            SelectedMode = MultiBatchMode.FourColor;
            _screens = screens;
            ApplyListRowStyle();
            BindScreens();
            radio_FourColor.Checked = true;
            // The first sizing can see a zero client width before layout; OnShown repeats it with
            // the real size.
            ResizeListColumns();
        }

        // ====================================================================
        // 语言初始化
        // ====================================================================

        /// <summary>多语言资源表缓存，供 BindScreens 取 str_Cap* 使用。hashtable 非空则优先用其值。</summary>
        private Hashtable _strTable = new Hashtable();

        /// <summary>
        /// 按当前语言更新窗体与控件文本。
        /// </summary>
        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            if (!string.IsNullOrEmpty(langFile))
            {
                // Control texts are set first, because ApplyControlToolTips copies those texts
                // into the tooltips afterwards.
                MultiLanguageUtils.UpdateLanguage(langFile, this);
                Hashtable st;
                if (MultiLanguageUtils.ReadLanguageResource(langFile, "Frm_MultiBatchModeSelect_String", out st) && st != null)
                {
                    _strTable = st;
                }
                ApplyColumnHeaderLanguage(langFile);
                ApplyControlToolTips();
            }
            // The list is rebuilt even when langFile is empty, using whatever string table is
            // cached.
            BindScreens();
        }

        /// <summary>
        /// 为标签与单选按钮挂 ToolTip；内容与 .Text 完全一致。
        /// </summary>
        private void ApplyControlToolTips()
        {
            if (toolTip_Main == null)
            {
                return;
            }
            if (label_Tip != null)
            {
                toolTip_Main.SetToolTip(label_Tip, label_Tip.Text ?? string.Empty);
            }
            if (radio_ThreeColor != null)
            {
                toolTip_Main.SetToolTip(radio_ThreeColor, radio_ThreeColor.Text ?? string.Empty);
            }
            if (radio_FourColor != null)
            {
                toolTip_Main.SetToolTip(radio_FourColor, radio_FourColor.Text ?? string.Empty);
            }
        }

        /// <summary>从语言包覆盖列表两列表头（直接从 Hashtable 赋值）。</summary>
        private void ApplyColumnHeaderLanguage(string langFile)
        {
            Hashtable ht;
            // Reads the form's own section, which is separate from the string section cached in
            // _strTable.
            if (!MultiLanguageUtils.ReadLanguageResource(langFile, "Frm_MultiBatchModeSelect", out ht) || ht == null)
            {
                return;
            }
            if (columnHeader_Name != null && ht.Contains("columnheader_name") && ht["columnheader_name"] != null)
            {
                columnHeader_Name.Text = ht["columnheader_name"].ToString();
            }
            if (columnHeader_Cap != null && ht.Contains("columnheader_cap") && ht["columnheader_cap"] != null)
            {
                columnHeader_Cap.Text = ht["columnheader_cap"].ToString();
            }
        }

        /// <summary>从语言包取字符串，未命中时回退到兜底值。</summary>
        private string Lang(string key, string fallback)
        {
            if (_strTable != null && key != null)
            {
                // 语言表中的键为小写，统一 ToLowerInvariant 再取。
                string lk = key.ToLowerInvariant();
                if (_strTable.Contains(lk) && _strTable[lk] != null)
                {
                    return _strTable[lk].ToString();
                }
            }
            return fallback;
        }

        /// <summary>ListView 行高：小 ImageList（Details 视图）；模式选择列表为只读，无需 CheckBoxes。</summary>
        private void ApplyListRowStyle()
        {
            listView_Screens.Scrollable = true;
            ImageList imgList = new ImageList();
            // The 1 px wide image reserves no visible icon space but sets the row height to 26.
            imgList.ImageSize = new System.Drawing.Size(1, ListRowHeight);
            listView_Screens.SmallImageList = imgList;
        }

        /// <summary>把每个显示屏的能力信息以多语言能力文案写入 listView_Screens。</summary>
        private void BindScreens()
        {
            listView_Screens.BeginUpdate();
            try
            {
                listView_Screens.Items.Clear();
                // Returning inside try still reaches EndUpdate in finally, so the list is never
                // left in update mode.
                if (_screens == null)
                {
                    return;
                }
                const string sep = "-";
                string fourTxt = Lang("str_CapFour", "四色");
                string threeTxt = Lang("str_CapThree", "三色");
                string screenFmt = Lang("Screen", "屏");
                for (int k = 0; k < _screens.Count; k++)
                {
                    ScreenCapabilityInfo scr = _screens[k];
                    if (scr == null)
                    {
                        continue;
                    }
                    // A combined screen with a physical name uses that name. Otherwise the label
                    // is the port name, "-", the localized Screen word and a one-based index, so
                    // index 0 on port P shows as P-<Screen>1.
                    string screenName = scr.IsCombined && scr.PhysicalDisplay != null
                        && !string.IsNullOrEmpty(scr.PhysicalDisplay.PhysicalScreenName)
                        ? scr.PhysicalDisplay.PhysicalScreenName
                        : scr.PortName + sep + screenFmt + (scr.ScreenIndex + 1);
                    ListViewItem item = new ListViewItem(screenName);
                    item.SubItems.Add(scr.SupportsFourColor ? fourTxt : threeTxt);
                    listView_Screens.Items.Add(item);
                }
            }
            finally
            {
                listView_Screens.EndUpdate();
            }
        }

        /// <summary>按当前 ListView 客户区宽度自适应两列：占满列表，两列列宽之和 = 列表可用宽度。</summary>
        private void ResizeListColumns()
        {
            if (listView_Screens.Columns.Count < 2)
            {
                return;
            }
            int availW = listView_Screens.ClientSize.Width;
            // ClientSize can be zero before the control is laid out; the outer Width is the
            // fallback.
            if (availW <= 0)
            {
                availW = listView_Screens.Width;
            }
            const int padding = 18;   // 预留滚动条 / 边距
            // For a 384 px list, usable = 366 and the name column gets 294 next to the fixed 72.
            // For a 100 px list, usable is raised to 120 and the name column to 80, so the columns
            // are wider than the list.
            int usable = Math.Max(120, availW - padding);
            const int capW = 72;      // CAP 列固定宽度，精确匹配能力短文本
            int nameW = Math.Max(80, usable - capW);  // 屏名列：可用宽度 - CAP 列宽 = 两列合计完全占满
            columnHeader_Name.Width = nameW;
            columnHeader_Cap.Width = capW;
        }

        /// <summary>窗体显示后按实际客户区宽度重新适配列宽。</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ResizeListColumns();
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            // The mode is read from the radio buttons only here; closing any other way leaves
            // SelectedMode unchanged.
            SelectedMode = radio_FourColor.Checked ? MultiBatchMode.FourColor : MultiBatchMode.ThreeColor;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip created in InitializeComponent, so disposing it releases
            // the tooltip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed dialog layout. The texts and tooltips set here are the built-in
        /// defaults, which UpdateLanguage and ApplyControlToolTips overwrite when a language file
        /// is applied.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_Tip = new Label();
            this.groupBox_Mode = new GroupBox();
            this.radio_FourColor = new RadioButton();
            this.radio_ThreeColor = new RadioButton();
            this.groupBox_Screens = new GroupBox();
            this.listView_Screens = new ListView();
            this.columnHeader_Name = new ColumnHeader();
            this.columnHeader_Cap = new ColumnHeader();
            this.panel_Buttons = new Panel();
            this.button_Ok = new Nova.Control.CrystalButton();
            this.button_Cancel = new Nova.Control.CrystalButton();
            this.toolTip_Main = new ToolTip(this.components);
            this.groupBox_Mode.SuspendLayout();
            this.groupBox_Screens.SuspendLayout();
            this.panel_Buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Tip
            // 
            this.label_Tip.AutoEllipsis = true;
            this.label_Tip.AutoSize = false;
            this.label_Tip.Location = new Point(16, 14);
            this.label_Tip.Name = "label_Tip";
            this.label_Tip.Size = new Size(400, 36);
            this.label_Tip.TabIndex = 0;
            this.label_Tip.Text = "当前连接的显示屏中同时存在三色与四色接收卡，请选择本次进入的调节模式：";
            this.toolTip_Main.SetToolTip(this.label_Tip, "当前连接的显示屏中同时存在三色与四色接收卡，请选择本次进入的调节模式：");
            // 
            // groupBox_Mode
            // 
            this.groupBox_Mode.Controls.Add(this.radio_FourColor);
            this.groupBox_Mode.Controls.Add(this.radio_ThreeColor);
            this.groupBox_Mode.Location = new Point(16, 54);
            this.groupBox_Mode.Name = "groupBox_Mode";
            this.groupBox_Mode.Size = new Size(400, 56);
            this.groupBox_Mode.TabIndex = 1;
            this.groupBox_Mode.TabStop = false;
            this.groupBox_Mode.Text = "调节模式";
            // 
            // radio_FourColor
            // 
            this.radio_FourColor.AutoSize = false;
            this.radio_FourColor.Location = new Point(210, 24);
            this.radio_FourColor.Name = "radio_FourColor";
            this.radio_FourColor.Size = new Size(175, 16);
            this.radio_FourColor.TabIndex = 1;
            this.radio_FourColor.TabStop = true;
            this.radio_FourColor.Text = "四色多批次调节";
            this.toolTip_Main.SetToolTip(this.radio_FourColor, "四色多批次调节");
            this.radio_FourColor.UseVisualStyleBackColor = true;
            // 
            // radio_ThreeColor
            // 
            this.radio_ThreeColor.AutoSize = false;
            this.radio_ThreeColor.Location = new Point(16, 24);
            this.radio_ThreeColor.Name = "radio_ThreeColor";
            this.radio_ThreeColor.Size = new Size(175, 16);
            this.radio_ThreeColor.TabIndex = 0;
            this.radio_ThreeColor.Text = "三色多批次调节";
            this.toolTip_Main.SetToolTip(this.radio_ThreeColor, "三色多批次调节");
            this.radio_ThreeColor.UseVisualStyleBackColor = true;
            // 
            // groupBox_Screens
            // 
            this.groupBox_Screens.Controls.Add(this.listView_Screens);
            this.groupBox_Screens.Location = new Point(16, 120);
            this.groupBox_Screens.Name = "groupBox_Screens";
            this.groupBox_Screens.Padding = new Padding(8, 6, 8, 8);
            this.groupBox_Screens.Size = new Size(400, 168);
            this.groupBox_Screens.TabIndex = 2;
            this.groupBox_Screens.TabStop = false;
            this.groupBox_Screens.Text = "屏体调节能力概览";
            // 
            // listView_Screens
            // 
            this.listView_Screens.Columns.AddRange(new ColumnHeader[] { this.columnHeader_Name, this.columnHeader_Cap });
            this.listView_Screens.Dock = DockStyle.Fill;
            this.listView_Screens.FullRowSelect = true;
            this.listView_Screens.GridLines = true;
            this.listView_Screens.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView_Screens.HideSelection = false;
            this.listView_Screens.Location = new Point(8, 20);
            this.listView_Screens.MultiSelect = false;
            this.listView_Screens.Name = "listView_Screens";
            this.listView_Screens.Size = new Size(384, 140);
            this.listView_Screens.TabIndex = 0;
            this.listView_Screens.UseCompatibleStateImageBehavior = false;
            this.listView_Screens.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_Name
            // 
            this.columnHeader_Name.Text = "显示屏";
            this.columnHeader_Name.Width = 280;
            // 
            // columnHeader_Cap
            // 
            this.columnHeader_Cap.Text = "能力";
            this.columnHeader_Cap.TextAlign = HorizontalAlignment.Center;
            this.columnHeader_Cap.Width = 80;
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.Controls.Add(this.button_Cancel);
            this.panel_Buttons.Controls.Add(this.button_Ok);
            this.panel_Buttons.Location = new Point(16, 300);
            this.panel_Buttons.Name = "panel_Buttons";
            this.panel_Buttons.Size = new Size(400, 36);
            this.panel_Buttons.TabIndex = 3;
            // 
            // button_Ok
            // 
            this.button_Ok.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_Ok.AutoEllipsis = true;
            this.button_Ok.AutoSize = false;
            this.button_Ok.BackColor = Color.DodgerBlue;
            this.button_Ok.BottonActivatedColor = Color.DeepSkyBlue;
            this.button_Ok.ButtonBusyBorderColor = Color.LightSlateGray;
            this.button_Ok.ButtonClickColor = Color.FromArgb(0, 192, 192);
            this.button_Ok.ButtonCornorRadius = 3;
            this.button_Ok.ButtonFreeBorderColor = Color.LightSlateGray;
            this.button_Ok.ButtonSelectedColor = Color.FromArgb(0, 192, 0);
            this.button_Ok.ForeColor = Color.MidnightBlue;
            this.button_Ok.IsButtonFoucs = false;
            this.button_Ok.Location = new Point(204, 3);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new Size(90, 30);
            this.button_Ok.TabIndex = 0;
            this.button_Ok.Text = "确定";
            this.button_Ok.Transparency = 50;
            this.button_Ok.UseVisualStyleBackColor = false;
            this.button_Ok.Click += new EventHandler(this.button_Ok_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_Cancel.AutoEllipsis = true;
            this.button_Cancel.AutoSize = false;
            this.button_Cancel.BackColor = Color.DodgerBlue;
            this.button_Cancel.BottonActivatedColor = Color.DeepSkyBlue;
            this.button_Cancel.ButtonBusyBorderColor = Color.LightSlateGray;
            this.button_Cancel.ButtonClickColor = Color.FromArgb(0, 192, 192);
            this.button_Cancel.ButtonCornorRadius = 3;
            this.button_Cancel.ButtonFreeBorderColor = Color.LightSlateGray;
            this.button_Cancel.ButtonSelectedColor = Color.FromArgb(0, 192, 0);
            this.button_Cancel.ForeColor = Color.MidnightBlue;
            this.button_Cancel.IsButtonFoucs = false;
            this.button_Cancel.Location = new Point(310, 3);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(90, 30);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.Transparency = 50;
            this.button_Cancel.UseVisualStyleBackColor = false;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            // 
            // Frm_MultiBatchModeSelect
            // 
            this.AcceptButton = this.button_Ok;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(432, 348);
            this.Controls.Add(this.panel_Buttons);
            this.Controls.Add(this.groupBox_Screens);
            this.Controls.Add(this.groupBox_Mode);
            this.Controls.Add(this.label_Tip);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_MultiBatchModeSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "多批次调节 - 模式选择";
            this.groupBox_Mode.ResumeLayout(false);
            this.groupBox_Mode.PerformLayout();
            this.groupBox_Screens.ResumeLayout(false);
            this.panel_Buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
