/*
 * A WinForms smart-setup page for one chip type that adds two timing spin boxes, T1H and T0L, to
 * the module-info group of the base page. Values move from the spin boxes into the scan board's
 * chip property as RZ_T1H and RZ_T0L through SpecialDataSet or ExtendParam. Imported values come
 * back through the SetExport methods and SetExtendPropVal. SetExtendPropVal maps key strings onto
 * fields of the extended property and passes any key it does not recognise to the register-list
 * handler. The shared state is ScanBoardProp.ChipPropey cast to ChipTA8028GRGBVExtendProperty, and
 * every change to a spin box only refreshes its nanosecond label.
 */
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// TA8028G智能设置界面
    /// </summary>
    public class UC_TA8028GAutoSetStepHome : UC_AutoSetStepHomeBase
    {
        /// <summary>
        /// Expression-bodied, so each read builds a new ChipType instance rather than returning a
        /// stored one.
        /// </summary>
        public override ChipType SelectChipType => new ChipType(573, false);
        /// <summary>
        /// 8028G芯片信息
        /// </summary>
        private ChipTA8028GInfo _chipInfo = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_TA8028GAutoSetStepHome()
        {
            InitializeComponent();
            _chipInfo = new ChipTA8028GInfo();
            // The PWM flag is copied once at construction, so later changes inside _chipInfo do
            // not reach IsPWMChip.
            this.IsPWMChip = _chipInfo.IsPWMChip;
        }
        /// <summary>
        /// 扩展增加默认参数
        /// </summary>
        public override void SpecialDataSet()
        {
            // Both helpers return without writing when ScanBoardProp is null or its chip property
            // is of another type.
            SaveAutoT1H();
            SaveAutoT0L();
        }

        /// <summary>
        /// 扩展增加的导出参数 H参数控件
        /// </summary>
        /// <param name="T1h">H参数</param>
        public override void SetExportExtendT1HVal(UInt16 T1h)
        {
            // The ?. and as together give null when there is no scan board or the chip property is
            // of another type; in that case only the spin box is updated.
            var ExtendProperty = ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty;
            if (ExtendProperty != null)
                {
                    ExtendProperty.RZ_T1H = T1h;
                }
            // The property is written before the control, so it keeps the value even if this line
            // throws. NumericUpDown rejects values outside its designer range of 0..255 with an
            // exception. A changed value raises ValueChanged, which refreshes the ns label.
            this.numericUpDown_AutoT1H.Value = (int)T1h;
        }

        /// <summary>
        /// 扩展增加的导出参数 L参数控件
        /// </summary>
        /// <param name="T0l">L参数</param>
        public override void SetExportExtendT0LVal(UInt16 T0l)
        {
            var ExtendProperty = ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty;
            if (ExtendProperty != null)
            {
                ExtendProperty.RZ_T0L = T0l;
            }
            // Same ordering and 0..255 range as SetExportExtendT1HVal.
            this.numericUpDown_AutoT0L.Value = (int)T0l;
        }

        /// <summary>
        /// 扩展增加的导出参数
        /// </summary>
        /// <param name="key">属性名</param>
        /// <param name="value">属性值</param>
        public override void SetExtendPropVal(string key, string value)
        {
            // When there is no extended property, no key is applied, and that includes the
            // register-list keys.
            var ExtendProperty = ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty;
            if (ExtendProperty == null) { return; }
            // Keys are control names. Casting a decimal to an integral type drops the fraction and
            // throws OverflowException out of range, so "12.7" sets 12 and "300" fails for a byte.
            switch (key)
            {
                case "comboxBaudRateRZ_T":
                    ExtendProperty.RZ_T = (byte)decimal.Parse(value);
                    break;
                case "isOpenBaudRate":
                    ExtendProperty.Open_BTL = Convert.ToBoolean(value);
                    break;
                case "T0H":
                    ExtendProperty.RZ_T = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_TAll1":
                    ExtendProperty.Tall1 = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_TAll2":
                    ExtendProperty.Tall2 = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_groupLen":
                    ExtendProperty.GroupLength = (ushort)decimal.Parse(value);
                    break;
                case "DataSeqTextBox_one":
                    // Hex text is parsed into an int and then cast to ushort without a range
                    // check. "1A" gives 26, and "1FFFF" keeps only its low 16 bits, giving 65535.
                    ExtendProperty.One = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "DataSeqTextBox_two":
                    ExtendProperty.Two = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "DataSeqTextBox_three":
                    ExtendProperty.Three = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "DataSeqTextBox_four":
                    ExtendProperty.Four = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "DataSeqTextBox_five":
                    ExtendProperty.Five = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "DataSeqTextBox_six":
                    ExtendProperty.Six = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "DataSeqTextBox_seven":
                    ExtendProperty.Seven = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "DataSeqTextBox_eight":
                    ExtendProperty.Eight = (ushort)Convert.ToInt32(value, 16);
                    break;
                case "isOpenCurrentConfig":
                    // Only the integer 1 gives true. Any other integer gives false, and
                    // non-numeric text throws FormatException.
                    ExtendProperty.OpenGainConfig = int.Parse(value) == 1;
                    break;
                case "numericUpDown_RedGainReg":
                    ExtendProperty.RedGainReg = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_GreenGainReg":
                    ExtendProperty.GreenGainReg = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_BlueGainReg":
                    ExtendProperty.BlueGainReg = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_REndBit":
                    ExtendProperty.REndBit = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_GEndBit":
                    ExtendProperty.GEndBit = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_BEndBit":
                    ExtendProperty.BEndBit = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_RStartBit":
                    ExtendProperty.RStartBit = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_GStartBit":
                    ExtendProperty.GStartBit = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_BStartBit":
                    ExtendProperty.BStartBit = (ushort)decimal.Parse(value);
                    break;
                case "checkBox_SignalOutputEnable":
                    ExtendProperty.SignalOutputEnable = int.Parse(value) == 1;
                    break;
                case "comboBox_SignalOutputDirection":
                    // Any value other than 1, such as 2, maps to direction 0.
                    ExtendProperty.SignalOutputDirection = (ushort)(int.Parse(value) == 1 ? 1 : 0);
                    break;
                case "numericUpDown_SignalOutputEnableBit":
                    ExtendProperty.SignalOutputEnableBit = (ushort)decimal.Parse(value);
                    break;
                case "numericUpDown_SignalOutputDirectionBit":
                    ExtendProperty.SignalOutputDirectionBit = (ushort)decimal.Parse(value);
                    break;
                default:
                    // Keys that match no case go here. Keys without the register-list prefix are
                    // then ignored.
                    DealDataGridViewRegistorList(key, value);
                    break;
            }
        }

        /// <summary>
        /// 处理寄存器列表值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void DealDataGridViewRegistorList(string key, string value)
        {
            // The expected key form is dataGridView_RegistorList_<index>_<HighByte|LowByte>.
            // Splitting on '_' puts the index in parts[2] and the byte name in parts[3], e.g.
            // "dataGridView_RegistorList_3_HighByte".
            if (key.StartsWith("dataGridView_RegistorList_"))
            {
                string[] parts = key.Split('_');
                if (parts.Length < 4) { return; }
                int index;
                if (!int.TryParse(parts[2], out index)) { return; }
                string part = parts[3];
                // Only register slots 0 to 5 are updated; other indexes are silently ignored.
                if (index >= 0 && index < 6)
                {
                    int newValue = 0;
                    int oldValue = 0;
                    // The current word is read first so the byte not being edited is kept. When
                    // reached through SetExtendPropVal, the cast result is already known to be
                    // non-null.
                    UInt16 regTemp = (ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty).RegisterArray[index];
                    if (part == "HighByte" && !string.IsNullOrEmpty(value))
                    {
                        // Only the low 8 bits of the input are used. With a register of 0x1234 and
                        // value "AB", the result is 0xAB34; "1FF" is treated as 0xFF.
                        newValue = Convert.ToInt32(value, 16);
                        (ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty).RegisterArray[index] = (UInt16)(((newValue & 0xff) << 8) | (regTemp & 0xff));
                    }
                    else if (part == "LowByte" && !string.IsNullOrEmpty(value))
                    {
                        // With a register of 0x1234 and value "cd", the high byte stays and the
                        // result is 0x12CD. An empty value leaves the register unchanged.
                        oldValue = Convert.ToInt32(value, 16);
                        (ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty).RegisterArray[index] = (UInt16)(((regTemp & 0xff00) | (oldValue & 0xff)));
                    }
                }
            }
        }
        /// <summary>
        /// 智能设置额外增加参数
        /// </summary>
        /// <param name="scanBoard"></param>
        public override void ExtendParam(ScanBoardProperty scanBoard)
        {
            // Reads from the scanBoard argument rather than ScanBoardProp. Spin box values fit in
            // 0..255, so the ushort cast cannot overflow.
            var ExtendProperty = scanBoard?.ChipPropey as ChipTA8028GRGBVExtendProperty;
            if (ExtendProperty != null)
            {
                ExtendProperty.RZ_T1H = (ushort)numericUpDown_AutoT1H.Value;
                ExtendProperty.RZ_T0L = (ushort)this.numericUpDown_AutoT0L.Value;
            }
        }
        /// <summary>
        /// 智能设置里面，8024转8028，对应的智能设置参数应该以默认参数展示
        /// </summary>
        /// <param name="exportFlag"></param>
        /// <param name="scanBoard"></param>
        public override void ExtendUIInitToHG2248(bool exportFlag, ScanBoardProperty scanBoard)
        {
            // The scan board's chip property is replaced by a fresh object holding register
            // defaults, discarding any earlier settings. The spin boxes are not touched here.
            var tempChipProperty = new ChipTA8028GRGBVExtendProperty();
            tempChipProperty.SetChipRegisterDefaultValue();
            scanBoard.ChipPropey = tempChipProperty;
        }
        /// <summary>
        /// 对应界面的数据改变响应函数
        /// </summary>
        private void numericUpDown_AutoT1H_ValueChanged(object sender, EventArgs e)
        {
            // Only the label changes; the chip property receives the value later through
            // SpecialDataSet or ExtendParam.
            UpdateCapability();
        }
        /// <summary>
        /// 响应对应界面的数据改变响应函数
        /// </summary>
        private void numericUpDown_AutoT0L_ValueChanged(object sender, EventArgs e)
        {
            // As with T1H, only the label is refreshed here.
            UpdateCapability();
        }
        /// <summary>
        /// 更新参数显示
        /// </summary>
        private void UpdateCapability()
        {
            // Each unit is 8 ns, so a spin value of 52 shows "* 8 = 416 ns".
            label_AutoT1H.Text = "* 8 = " + (int)numericUpDown_AutoT1H.Value * 8 + " ns";
            label_AutoT0L.Text = "* 8 = " + (int)numericUpDown_AutoT0L.Value * 8 + " ns";
        }

        /// <summary>
        /// 保存RZ_Time参数
        /// </summary>
        private void SaveAutoT1H()
        {
            // Without a scan board there is nothing to write into.
            if (this.ScanBoardProp == null)

            {
                return;
            }
            var SpecialProp = ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty;
            if (SpecialProp != null)
            {
                // The value is limited by the spin box to 0..255, so the ushort cast keeps it
                // intact.
                SpecialProp.RZ_T1H = (ushort)this.numericUpDown_AutoT1H.Value;
            }
        }
        /// <summary>
        /// 保存RZ_Time参数
        /// </summary>
        private void SaveAutoT0L()
        {
            if (this.ScanBoardProp == null)
            {
                return;
            }
            var SpecialProp = ScanBoardProp?.ChipPropey as ChipTA8028GRGBVExtendProperty;
            if (SpecialProp != null)
            {
                // Mirrors SaveAutoT1H for the zero-code period.
                SpecialProp.RZ_T0L = (ushort)this.numericUpDown_AutoT0L.Value;
            }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on managed disposal; the base class releases
            // the rest.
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
            this.label_AutoT0L = new System.Windows.Forms.Label();
            this.label_AutoT1H = new System.Windows.Forms.Label();
            this.label_auto0 = new System.Windows.Forms.Label();
            this.numericUpDown_AutoT0L = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_AutoT1H = new System.Windows.Forms.NumericUpDown();
            this.label_auto1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel_PixelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixRowsInMod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixColsInMod)).BeginInit();
            this.panel_driverNumPerColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_driverNumPerColor)).BeginInit();
            this.groupBox_ModuleInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT0L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT1H)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_PixelInfo
            // 
            this.panel_PixelInfo.Location = new System.Drawing.Point(3, 93);
            // 
            // numericUpDown_pixColsInMod
            // 
            this.numericUpDown_pixColsInMod.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // panel_driverNumPerColor
            // 
            this.panel_driverNumPerColor.Location = new System.Drawing.Point(3, 55);
            // 
            // radioButton_abnormalModule
            // 
            this.radioButton_abnormalModule.TabStop = false;
            // 
            // groupBox_ModuleInfo
            // 
            this.groupBox_ModuleInfo.Controls.Add(this.panel2);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel_driverNumPerColor, 0);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel_PixelInfo, 0);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel_RemoveChannel, 0);
            this.groupBox_ModuleInfo.Controls.SetChildIndex(this.panel2, 0);
            //
            //  panel_RemoveChannel
            // 
            this.panel_RemoveChannel.Location = new System.Drawing.Point(3, 131);
            // 
            // label_AutoT0L
            //
            this.label_AutoT0L.AutoEllipsis = true;
            this.label_AutoT0L.Location = new System.Drawing.Point(386, 9);
            this.label_AutoT0L.Name = "label_AutoT0L";
            this.label_AutoT0L.Size = new System.Drawing.Size(85, 20);
            this.label_AutoT0L.TabIndex = 397;
            this.label_AutoT0L.Text = "* 8 = 416 ns";
            this.label_AutoT0L.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_AutoT1H
            // 
            this.label_AutoT1H.AutoEllipsis = true;
            this.label_AutoT1H.Location = new System.Drawing.Point(139, 9);
            this.label_AutoT1H.Name = "label_AutoT1H";
            this.label_AutoT1H.Size = new System.Drawing.Size(81, 20);
            this.label_AutoT1H.TabIndex = 396;
            this.label_AutoT1H.Text = "* 8 = 832 ns";
            this.label_AutoT1H.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_auto0
            // 
            this.label_auto0.AutoEllipsis = true;
            this.label_auto0.Location = new System.Drawing.Point(231, 9);
            this.label_auto0.Name = "label_auto0";
            this.label_auto0.Size = new System.Drawing.Size(87, 20);
            this.label_auto0.TabIndex = 27;
            this.label_auto0.Text = "零码周期T0L:";
            this.label_auto0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_AutoT0L
            // 
            this.numericUpDown_AutoT0L.Location = new System.Drawing.Point(324, 9);
            this.numericUpDown_AutoT0L.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_AutoT0L.Name = "numericUpDown_AutoT0L";
            this.numericUpDown_AutoT0L.Size = new System.Drawing.Size(56, 21);
            this.numericUpDown_AutoT0L.TabIndex = 26;
            this.numericUpDown_AutoT0L.Value = new decimal(new int[] {
            52,
            0,
            0,
            0});
            this.numericUpDown_AutoT0L.ValueChanged += new System.EventHandler(this.numericUpDown_AutoT0L_ValueChanged);
            // 
            // numericUpDown_AutoT1H
            // 
            this.numericUpDown_AutoT1H.Location = new System.Drawing.Point(84, 9);
            this.numericUpDown_AutoT1H.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_AutoT1H.Name = "numericUpDown_AutoT1H";
            this.numericUpDown_AutoT1H.Size = new System.Drawing.Size(53, 21);
            this.numericUpDown_AutoT1H.TabIndex = 25;
            this.numericUpDown_AutoT1H.Value = new decimal(new int[] {
            52,
            0,
            0,
            0});
            this.numericUpDown_AutoT1H.ValueChanged += new System.EventHandler(this.numericUpDown_AutoT1H_ValueChanged);
            // 
            // label_auto1
            // 
            this.label_auto1.AutoEllipsis = true;
            this.label_auto1.Location = new System.Drawing.Point(4, 9);
            this.label_auto1.Name = "label_auto1";
            this.label_auto1.Size = new System.Drawing.Size(77, 20);
            this.label_auto1.TabIndex = 24;
            this.label_auto1.Text = "一码周期T1H:";
            this.label_auto1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label_auto0);
            this.panel2.Controls.Add(this.numericUpDown_AutoT0L);
            this.panel2.Controls.Add(this.label_auto1);
            this.panel2.Controls.Add(this.label_AutoT0L);
            this.panel2.Controls.Add(this.numericUpDown_AutoT1H);
            this.panel2.Controls.Add(this.label_AutoT1H);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 131);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(491, 73);
            this.panel2.TabIndex = 400;
            // 
            // UC_TA8028GAutoSetStepHome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.ModuleAutoSetParam = new ModuleAutoSetParam
            {
                ChipInfo = null,
                DriverNumPerColor = 1,
                IsNornalModule = true,
                LogicalPixColsInMod = 0,
                LogicalPixRowsInMod = 0,
                NeedDiscernItem = new NeedIntelligentDiscern(),
                SmartSetRunType = SmartSetRunMode.Cancel,
                TempParaData = new TempParameterData(),
            };
            this.Name = "UC_TA8028GAutoSetStepHome";
            this.panel_PixelInfo.ResumeLayout(false);
            this.panel_PixelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixRowsInMod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pixColsInMod)).EndInit();
            this.panel_driverNumPerColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_driverNumPerColor)).EndInit();
            this.groupBox_ModuleInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT0L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoT1H)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label label_auto0;
        /// <summary>
        /// Created in InitializeComponent with range 0..255 and a default of 52; ValueChanged is
        /// wired to the label refresh.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown_AutoT0L;
        private System.Windows.Forms.NumericUpDown numericUpDown_AutoT1H;
        private System.Windows.Forms.Label label_auto1;
        private System.Windows.Forms.Label label_AutoT0L;
        private System.Windows.Forms.Label label_AutoT1H;
        private System.Windows.Forms.Panel panel2;
    }
}
