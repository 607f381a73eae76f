using System;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// First page of a chip's smart-setting wizard: the module's pixel rows and columns, drivers a
    /// colour and whether it is a normal module, kept in ModuleAutoSetParam. A chip's page adds its
    /// own controls to these (its designer lays out the base's panels) and writes its chip values
    /// through the virtual members.
    /// </summary>
    public class UC_AutoSetStepHomeBase : UserControl
    {
        protected GroupBox groupBox_ModuleInfo;
        protected GroupBox groupBox_scanBdWorkMode;
        protected Panel panel_driverNumPerColor;
        protected NumericUpDown numericUpDown_driverNumPerColor;
        protected Panel panel_PixelInfo;
        protected NumericUpDown numericUpDown_pixRowsInMod;
        protected NumericUpDown numericUpDown_pixColsInMod;
        protected Panel panel_RemoveChannel;
        protected RadioButton radioButton_normalModule;
        protected RadioButton radioButton_abnormalModule;

        private ModuleAutoSetParam _moduleAutoSetParam = new ModuleAutoSetParam();

        public UC_AutoSetStepHomeBase()
        {
            InitializeComponent();
        }

        /// <summary>The module as the page shows it; setting it shows its values.</summary>
        public ModuleAutoSetParam ModuleAutoSetParam
        {
            get { return _moduleAutoSetParam; }
            set
            {
                _moduleAutoSetParam = value ?? new ModuleAutoSetParam();
                ShowModuleParam();
            }
        }

        /// <summary>The card's parameters the wizard fills.</summary>
        public ScanBoardProperty ScanBoardProp { get; set; }

        /// <summary>Whether the page's chip is a PWM chip.</summary>
        public bool IsPWMChip { get; set; }

        /// <summary>The driver chip the page serves.</summary>
        public virtual ChipType SelectChipType { get; set; }

        /// <summary>Writes the chip's own values of the page into ScanBoardProp; the base page has none.</summary>
        public virtual void SpecialDataSet()
        {
        }

        /// <summary>Takes an exported RZ one-code high time; the base page has no RZ timing.</summary>
        public virtual void SetExportExtendT1HVal(ushort T1h)
        {
        }

        /// <summary>Takes an exported RZ zero-code low time; the base page has no RZ timing.</summary>
        public virtual void SetExportExtendT0LVal(ushort T0l)
        {
        }

        /// <summary>Takes one exported chip value by its control name; the base page has none.</summary>
        public virtual void SetExtendPropVal(string key, string value)
        {
        }

        /// <summary>Writes the page's chip values into the card's chip part; the base page has none.</summary>
        public virtual void ExtendParam(ScanBoardProperty scanBoard)
        {
        }

        /// <summary>Shows the card's chip part on the page; the base page has none.</summary>
        public virtual void ExtendUIInit(ScanBoardProperty scanBoard)
        {
        }

        /// <summary>Sets the card's chip part for a module converted to this chip; the base page leaves it.</summary>
        public virtual void ExtendUIInitToHG2248(bool exportFlag, ScanBoardProperty scanBoard)
        {
        }

        /// <summary>Takes channels off the module; the base page leaves the channels to its chip's page.</summary>
        public virtual void RemoveChannel()
        {
        }

        /// <summary>Bases the module's smart setting on the chip's facts (ModuleAutoSetParam.ChipInfo).</summary>
        protected void GetMinimumLaw(ChipInfoBase chipInfo)
        {
            _moduleAutoSetParam.ChipInfo = chipInfo;
        }

        private void ShowModuleParam()
        {
            numericUpDown_driverNumPerColor.Value = Clamp(numericUpDown_driverNumPerColor, _moduleAutoSetParam.DriverNumPerColor);
            numericUpDown_pixRowsInMod.Value = Clamp(numericUpDown_pixRowsInMod, _moduleAutoSetParam.LogicalPixRowsInMod);
            numericUpDown_pixColsInMod.Value = Clamp(numericUpDown_pixColsInMod, _moduleAutoSetParam.LogicalPixColsInMod);
            radioButton_normalModule.Checked = _moduleAutoSetParam.IsNornalModule;
            radioButton_abnormalModule.Checked = !_moduleAutoSetParam.IsNornalModule;
        }

        private static decimal Clamp(NumericUpDown control, decimal value)
        {
            return Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }

        private void ModuleValueChanged(object sender, EventArgs e)
        {
            _moduleAutoSetParam.DriverNumPerColor = (byte)numericUpDown_driverNumPerColor.Value;
            _moduleAutoSetParam.LogicalPixRowsInMod = (byte)numericUpDown_pixRowsInMod.Value;
            _moduleAutoSetParam.LogicalPixColsInMod = (byte)numericUpDown_pixColsInMod.Value;
            _moduleAutoSetParam.IsNornalModule = !radioButton_abnormalModule.Checked;
        }

        private void InitializeComponent()
        {
            groupBox_ModuleInfo = new GroupBox();
            groupBox_scanBdWorkMode = new GroupBox();
            panel_driverNumPerColor = new Panel();
            numericUpDown_driverNumPerColor = new NumericUpDown();
            panel_PixelInfo = new Panel();
            numericUpDown_pixRowsInMod = new NumericUpDown();
            numericUpDown_pixColsInMod = new NumericUpDown();
            panel_RemoveChannel = new Panel();
            radioButton_normalModule = new RadioButton();
            radioButton_abnormalModule = new RadioButton();
            SuspendLayout();

            numericUpDown_driverNumPerColor.Minimum = 1;
            numericUpDown_driverNumPerColor.Maximum = 255;
            numericUpDown_driverNumPerColor.Location = new System.Drawing.Point(120, 6);
            numericUpDown_driverNumPerColor.Name = "numericUpDown_driverNumPerColor";
            panel_driverNumPerColor.Controls.Add(new Label { Name = "label_driverNumPerColor", Text = "Drivers per colour:", Location = new System.Drawing.Point(3, 8), AutoSize = true });
            panel_driverNumPerColor.Controls.Add(numericUpDown_driverNumPerColor);
            panel_driverNumPerColor.Dock = DockStyle.Top;
            panel_driverNumPerColor.Height = 35;
            panel_driverNumPerColor.Name = "panel_driverNumPerColor";

            numericUpDown_pixRowsInMod.Maximum = 255;
            numericUpDown_pixRowsInMod.Location = new System.Drawing.Point(120, 6);
            numericUpDown_pixRowsInMod.Name = "numericUpDown_pixRowsInMod";
            numericUpDown_pixColsInMod.Maximum = 255;
            numericUpDown_pixColsInMod.Location = new System.Drawing.Point(340, 6);
            numericUpDown_pixColsInMod.Name = "numericUpDown_pixColsInMod";
            panel_PixelInfo.Controls.Add(new Label { Name = "label_pixRowsInMod", Text = "Pixel rows:", Location = new System.Drawing.Point(3, 8), AutoSize = true });
            panel_PixelInfo.Controls.Add(numericUpDown_pixRowsInMod);
            panel_PixelInfo.Controls.Add(new Label { Name = "label_pixColsInMod", Text = "Pixel columns:", Location = new System.Drawing.Point(230, 8), AutoSize = true });
            panel_PixelInfo.Controls.Add(numericUpDown_pixColsInMod);
            panel_PixelInfo.Dock = DockStyle.Top;
            panel_PixelInfo.Height = 35;
            panel_PixelInfo.Name = "panel_PixelInfo";

            radioButton_normalModule.Checked = true;
            radioButton_normalModule.Location = new System.Drawing.Point(3, 6);
            radioButton_normalModule.Name = "radioButton_normalModule";
            radioButton_normalModule.Text = "Normal module";
            radioButton_normalModule.AutoSize = true;
            radioButton_abnormalModule.Location = new System.Drawing.Point(230, 6);
            radioButton_abnormalModule.Name = "radioButton_abnormalModule";
            radioButton_abnormalModule.Text = "Abnormal module";
            radioButton_abnormalModule.AutoSize = true;
            panel_RemoveChannel.Controls.Add(radioButton_normalModule);
            panel_RemoveChannel.Controls.Add(radioButton_abnormalModule);
            panel_RemoveChannel.Dock = DockStyle.Top;
            panel_RemoveChannel.Height = 35;
            panel_RemoveChannel.Name = "panel_RemoveChannel";

            groupBox_ModuleInfo.Controls.Add(panel_RemoveChannel);
            groupBox_ModuleInfo.Controls.Add(panel_PixelInfo);
            groupBox_ModuleInfo.Controls.Add(panel_driverNumPerColor);
            groupBox_ModuleInfo.Location = new System.Drawing.Point(7, 7);
            groupBox_ModuleInfo.Size = new System.Drawing.Size(497, 240);
            groupBox_ModuleInfo.Name = "groupBox_ModuleInfo";
            groupBox_ModuleInfo.Text = "Module";
            groupBox_scanBdWorkMode.Location = new System.Drawing.Point(7, 256);
            groupBox_scanBdWorkMode.Size = new System.Drawing.Size(497, 60);
            groupBox_scanBdWorkMode.Name = "groupBox_scanBdWorkMode";
            groupBox_scanBdWorkMode.Text = "Receiving card work mode";

            numericUpDown_driverNumPerColor.ValueChanged += ModuleValueChanged;
            numericUpDown_pixRowsInMod.ValueChanged += ModuleValueChanged;
            numericUpDown_pixColsInMod.ValueChanged += ModuleValueChanged;
            radioButton_abnormalModule.CheckedChanged += ModuleValueChanged;

            Controls.Add(groupBox_ModuleInfo);
            Controls.Add(groupBox_scanBdWorkMode);
            Name = "UC_AutoSetStepHomeBase";
            Size = new System.Drawing.Size(510, 373);
            ResumeLayout(false);
        }
    }
}
