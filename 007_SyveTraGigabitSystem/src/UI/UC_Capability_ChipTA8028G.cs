/*
 * Lets the user edit TA8028G timing on a scan board property: the baud rate and the high and low
 * widths of the one-code and zero-code pulses. Every width is counted in units of one clock cycle,
 * and that cycle is derived as 125000 / baud. A cycle above 255 is stored as DclkUnitCycle = cycle
 * - 255 with GCLKRate 128. Setting ScanBdProperty or SenderProperty reloads all controls through
 * UpdateParameters and then raises CapValueChanged through UpdateCapability. User edits go through
 * the Save methods into the chip property, and _bInitControl keeps those Save methods from writing
 * while controls are being filled from code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;

namespace SyveTra.GigabitSystem.UI
{
    public partial class UC_Capability_ChipTA8028G : UC_Capability_Base, ICapabilityUserControl
    {
        #region 属性 public 
        /// <summary>
        /// Comes from the chip info object created in the constructor; UpdateCapability refreshes
        /// its contents.
        /// </summary>
        public IScanBoardNewCapability ScanBdCapability
        {
            get { return _chipInfo.ScanBdCap; }
        }

        public ScanBoardProperty ScanBdProperty
        {
            get { return _scanBdProperty; }
            // Assigning reloads every control from the new property before the capability is
            // recalculated, so listeners see values that match the UI.
            set
            {
                _scanBdProperty = value;
                UpdateParameters();
                UpdateCapability();
            }
        }

        public SenderProperty SenderProperty
        {
            get { return _senderProperty; }
            set
            {
                _senderProperty = value;
                UpdateParameters();
                UpdateCapability();
            }
        }

        public ClockAndPhaseValue ClkAndPhase { get; set; }

        /// <summary>
        /// Evaluated on each read; nothing is cached.
        /// </summary>
        public bool IsParametersValidate
        {
            get
            {
                return IsAllParasValid();
            } 

        }

        /// <summary>
        /// Explicit interface member that forwards to the base control's flag.
        /// </summary>
        bool ICapabilityUserControl.IsUseDSignal
        {
            get { return base.IsUseDSignal; }
            set { base.IsUseDSignal = value; }
        }
        #endregion

        #region 事件 public
        public event EventHandler CapValueChanged = null;
        #endregion

        #region 成员对象 private

        /// <summary>
        /// Owns the capability object that UpdateCapability refreshes and ScanBdCapability exposes.
        /// </summary>
        private ChipDataClass.ChipTA8028GInfo _chipInfo = null;
        private ScanBoardProperty _scanBdProperty = null;
        private SenderProperty _senderProperty = null;
        /// <summary>
        /// True while controls are filled from code, so their change events do not write back into
        /// the chip property.
        /// </summary>
        private bool _bInitControl = false;
        /// <summary>
        /// Static, so every instance of this control shares one preset table. InitClockControl
        /// clears and rebuilds it; entry i maps index i to baud 400 + 200 * i.
        /// </summary>
        private static List<ShiftClockMapTable> stc_ShiftClockUnitCycle = new List<ShiftClockMapTable>();
        /// <summary>
        /// Clock units per bit. 78 is 125000 / 1600 with integer division, the same value the check
        /// box handler resets to.
        /// </summary>
        private int _myclkUnitCycle = 78;
        protected Hashtable _hsTable = null;
        const string FORMAT_MULTIPLY_8 = "* 8 = ";
        #endregion

        #region 构造

        /// <summary>
        /// InitializeComponent has to run first, because the members set after it and the event
        /// handlers all use the designer controls.
        /// </summary>
        public UC_Capability_ChipTA8028G()
        {
            InitializeComponent();
            this.ChipType = new ChipType(0x23D, false);
            _chipInfo = new SyveTra.GigabitSystem.ChipDataClass.ChipTA8028GInfo();
        }

        #region public

        /// <summary>
        /// Order matters. The preset table and the check box must exist before UpdateShiftClock
        /// looks up the cycle, and the ranges must be clamped before UpdateSignalValue assigns
        /// Value directly.
        /// </summary>
        public virtual void UpdateParameters()
        {
            //初始化mchipPRopey列表
            InitRegisterArray();
            if (_scanBdProperty != null)
            {
                // The text set here can be replaced by Update18BitUI when UpdateCapability runs
                // with both properties present.
                TextBox_GrayLevel.Text = (GrayScaleToString(_scanBdProperty.GrayDepth) == "8") ? "---" : GrayScaleToString(_scanBdProperty.GrayDepth);
            }

            //自定义波特率的勾
            this.MyCheckboxVisible(checkBox_myBTL.Checked);
            InitClockControl();
            UpdateShiftClock();
            UpdateSignalPeriod();
            UpdateSignalValueRange();
            UpdateSignalValue();
            UpdateSignalValueCompany();
        }

        /// <summary>
        /// Writes the baud first because the T0L save derives RZ_T0L from the cycle that the baud
        /// save has just computed.
        /// </summary>
        public void SaveParameter()
        {
            SaveShiftClock();
            SavenumUD_T1H(); 
            SavenumUD_T0H();
        }

        public override void Update18BitUI()
        {
            if (null == _scanBdProperty)
            {
                return;
            }
            // In 18-bit mode the displayed depth is two higher, capped at 16: depth 15 shows 16,
            // and depth 14 shows 16.
            int Add = _scanBdProperty.Enable18BitModel ? 2 : 0;
            int grayDepth = _scanBdProperty.GrayDepth + Add > 16 ? 16 : _scanBdProperty.GrayDepth + Add;
            TextBox_GrayLevel.Text =  grayDepth == 8 ? "---" : grayDepth.ToString();
        }

        /// <summary>
        /// Adds 2 in 18-bit mode and appends "Bit", so depth 12 in 18-bit mode gives "14Bit".
        /// </summary>
        private string GrayScaleToString(int grayScale)
        {
            string suffix = "Bit";
            string showString = string.Empty;
            if (_scanBdProperty.Enable18BitModel)
            {
                grayScale += 2;
            }
            showString = grayScale.ToString(); 
            showString += suffix;
            return showString;
        }

        /// <summary>
        /// 通知父控件更新
        /// </summary>
        public virtual void UpdateCapability()
        {
            // Does nothing until both the scan board and the sender are set, because the
            // capability needs the sender's field rate.
            if ((null != _scanBdProperty)&&(null != _senderProperty))
            {
                _chipInfo.ScanBdCap.UpdateParameters(_scanBdProperty,_senderProperty.FieldRate);

                if (null != CapValueChanged)
                {
                    this.CapValueChanged(this, new EventArgs());
                }

                this.Update18BitUI();
            }
        }
        #endregion

        #region 更新数据

        private void UpdateSignalPeriod()
        {
            // A full bit period is the unit count times 8 ns; the default of 78 shows 624 ns.
            label_T1T.Text = (_myclkUnitCycle * 8).ToString() + " ns";
            label_T0T.Text = (_myclkUnitCycle * 8).ToString() + " ns";
        }

        /// <summary>
        /// 更新一码零码范围
        /// </summary>
        private void UpdateSignalValueRange()
        {
            // Lowering Maximum below the current Value moves the Value and raises ValueChanged,
            // and this flag stops that event from saving.
            _bInitControl = true;
            // Keeps at least one unit for the opposite half of the bit: with a cycle of 78 both
            // controls accept 1..77.
            numUD_T0L.Maximum = this._myclkUnitCycle - 1;
            numUD_T0L.Minimum = 1;
            numUD_T1H.Maximum = this._myclkUnitCycle - 1;
            numUD_T1H.Minimum = 1;
            ChipDataClass.ChipTA8028GRGBVExtendProperty type = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (type == null)
            {
                return;
            }
            int realT1H = type.RZ_T1H;
            // RZ_T0L holds the high part of the zero code, so the low part shown is the cycle
            // minus it. With a cycle of 78 and RZ_T0L at 20, the control shows 58.
            int realT0L = this._myclkUnitCycle - type.RZ_T0L;
            //边界处理，防止超出控件范围中的数字
            if (realT1H > numUD_T1H.Maximum)
            {
                realT1H = (int)numUD_T1H.Maximum;
            }
            if (realT1H < numUD_T1H.Minimum)
            {
                realT1H = (int)numUD_T1H.Minimum;
            }

            if (realT0L > numUD_T0L.Maximum)
            {
                realT0L = (int)numUD_T0L.Maximum;
            }
            if (realT0L < numUD_T0L.Minimum)
            {
                realT0L = (int)numUD_T0L.Minimum;
            }
            //边界处理--end
            type.RZ_T1H = (ushort)realT1H;
            // Stores the clamped values back so the chip property stays inside the new range after
            // the baud changes.
            type.RZ_T0L = (ushort)(this._myclkUnitCycle - realT0L);
            _bInitControl = false;
        }

        /// <summary>
        /// 更新一码零码三列数字控件
        /// </summary>
        private void UpdateSignalValueCompany()
        {
            ChipDataClass.ChipTA8028GRGBVExtendProperty type = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (type == null)
            {
                return;
            }
            // Uses the clamping setter, so a stored value outside the current range shows the
            // nearest bound rather than throwing.
            SetNumericUpDownControlValue(this.numUD_T0L, this._myclkUnitCycle - type.RZ_T0L);
            SetNumericUpDownControlValue(this.numUD_T1H, type.RZ_T1H);
            
            // With a cycle of 78 and T1H at 30, T1H shows "* 8 = 240 ns" and T1L shows "* 8 = 384
            // ns".
            label_T1HUnit.Text = FORMAT_MULTIPLY_8 + (((int)numUD_T1H.Value) * 8).ToString() + " ns";
            label_T1LUnit.Text = FORMAT_MULTIPLY_8 + ((this._myclkUnitCycle - (int)numUD_T1H.Value) * 8).ToString() + " ns";
            label_T0HUnit.Text = FORMAT_MULTIPLY_8 + ((this._myclkUnitCycle - (int)numUD_T0L.Value) * 8).ToString() + " ns";
            label_T0LUnit.Text = FORMAT_MULTIPLY_8 + (((int)numUD_T0L.Value) * 8).ToString() + " ns";

        }


        #region 更新一码零码的内容之前，先检查芯片寄存器数据数组的长度是否符合要求；

        /// <summary>
        /// Pads the register array to eight entries and keeps the existing values. A null array or
        /// one that already has eight or more entries is left as it is.
        /// </summary>
        private void InitRegisterArray()
        {
            if ((null == _scanBdProperty) || (null == _scanBdProperty.ChipPropey))
            {
                return;
            }
            ChipDataClass.ChipTA8028GRGBVExtendProperty wantedType = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (wantedType == null)
            {
                return;
            }
            // With a null array, ?. gives null, the comparison is false, and Array.Copy is never
            // reached.
            if (wantedType.RegisterArray?.Length < 8)
            {
                ushort[] registerData = new ushort[8];
                Array.Copy(wantedType.RegisterArray, registerData, wantedType.RegisterArray.Length);
                wantedType.RegisterArray = registerData;
            }
        }
        #endregion

        #region ForNumberic相关函数

        /// <summary>
        /// SetNumericUpDownControlValue
        /// </summary>
        /// <param name="ctrl">需要设置数值的控件，只处理NumericUpDown，超出最大最小值范围时取边界值。</param>
        /// <param name="realValue">数值</param>
        public void SetNumericUpDownControlValue(System.Windows.Forms.Control ctrl, int realValue)
        {
            // Controls of any other type are ignored without an error.
            if (!(ctrl is NumericUpDown))
            {
                return;
            }
            NumericUpDown numericUpDown = (NumericUpDown)ctrl;
            int minimum = (int)numericUpDown.Minimum;
            int maximum = (int)numericUpDown.Maximum;
            
            // Clamps rather than throwing. With a range of 1..77, a value of 90 becomes 77 and a
            // value of 0 becomes 1.
            if (realValue < minimum)
            {
                numericUpDown.Value = minimum;
            }
            else if (realValue > maximum)
            {
                numericUpDown.Value = maximum;
            }
            else
            {
                numericUpDown.Value = realValue;
            }
            // Makes the shown text match the stored Value straight away.
            numericUpDown.Text = numericUpDown.Value.ToString();
        }
        #endregion
        #endregion
        /// <summary>
        /// 更新ui界面的数值，使用chipProperty赋值
        /// </summary>
        private void UpdateSignalValue()
        {
            ChipDataClass.ChipTA8028GRGBVExtendProperty type = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (type == null)
            {
                return;
            }
            _bInitControl = true;
            // Direct assignment throws if the value is outside Minimum..Maximum, so
            // UpdateSignalValueRange must clamp first.
            this.numUD_T1H.Value = type.RZ_T1H;
            this.numUD_T0L.Value = (this._myclkUnitCycle - type.RZ_T0L);

            // The two read-only boxes show the complements: T1L is the cycle minus T1H, and T0H is
            // the cycle minus T0L.
            this.textBox_T1L.Text = (this._myclkUnitCycle - (int)numUD_T1H.Value).ToString();
            this.textBox_T0H.Text = (this._myclkUnitCycle - (int)numUD_T0L.Value).ToString();
            _bInitControl = false;
        }

        private void InitClockControl()
        {
            //通过波特率映射表初始化
            if (_scanBdProperty == null)
            {
                return;
            }

            // Rebuilt on every call, because the table is static and shared across instances.
            comboBox_ShiftClock.Items.Clear();
            stc_ShiftClockUnitCycle.Clear();

            ChipDataClass.ChipTA8028GRGBVExtendProperty wantedType = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (wantedType == null)
            {
                return;
            }
            // Loads the mode from the chip property. The control used to edit the baud depends on
            // it.
            checkBox_myBTL.Checked = wantedType.Open_BTL; //使用芯片参数值类型的给定参数来初始化

            int myoption, BTL;
            if (!checkBox_myBTL.Checked)
            {
                for (int i = 0; i < 8; i++)
                {
                    // Preset bauds run from 400 to 1800 in steps of 200, eight entries, with each
                    // list index equal to the map's Value.
                    myoption = 400 + 200 * i;
                    String bLTOption = myoption.ToString("f0");
                    ShiftClockMapTable map = new ShiftClockMapTable();
                    comboBox_ShiftClock.Items.Add(bLTOption);
                    map.Value = (byte)i;
                    map.UIValue = float.Parse(bLTOption);
                    stc_ShiftClockUnitCycle.Add (map);
                }
            }
            else//如果使用自定义拔特率
            {
                // Rebuilds the full cycle from the stored prescaled form: DclkUnitCycle 57 with
                // GCLKRate 128 gives 312, so the baud is 125000 / 312 = 400.
                if (this._scanBdProperty.GCLKRate == 128) //预分频打开时
                {
                    BTL = this._scanBdProperty.DclkUnitCycle + 255;
                }
                else
                {
                    BTL = this._scanBdProperty.DclkUnitCycle;
                }
                int programmaBTL = 125000 / BTL;
                // Capped at 1800 here, and the setter raises anything below 400 to the control's
                // minimum.
                this.SetNumericUpDownControlValue(numericUpDown_myShiftClock, programmaBTL > 1800 ? 1800 : programmaBTL);
            }
        }


        private void UpdateShiftClock()
        {
            _bInitControl = true;
            if (this._scanBdProperty == null)
            {
                return;
            }

            // Same rebuild of the cycle as in InitClockControl; the result becomes the unit used
            // by every width control.
            this._myclkUnitCycle = this._scanBdProperty.DclkUnitCycle;
            if (this._scanBdProperty.GCLKRate == 128)//预分频打开时
            {
                this._myclkUnitCycle = this._scanBdProperty.DclkUnitCycle + 255;
            }

            if (!checkBox_myBTL.Checked)
            {
                bool search = false;
                for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++)
                {
                    // Matches on the integer-divided cycle. A cycle of 78 matches index 6 (1600),
                    // and a cycle of 312 matches index 0 (400).
                    if ((125000 / (stc_ShiftClockUnitCycle[i].Value * 200 + 400)) == this._myclkUnitCycle)
                    {
                        this.comboBox_ShiftClock.Text = stc_ShiftClockUnitCycle[i].UIValue.ToString("f0");
                        // Setting SelectedIndex raises SelectedIndexChanged. _bInitControl is true
                        // at this point, so SaveShiftClock returns at once.
                        this.comboBox_ShiftClock.SelectedIndex = stc_ShiftClockUnitCycle[i].Value;
                        search = true;
                        break;
                    }
                }

                //把不在范围中的，用如下方式更新。
                if (!search)
                {
                    // A cycle that matches no preset is turned back into a baud. If the combo box
                    // text stays empty, index 2 (800) is chosen.
                    int b = 125000 / this._myclkUnitCycle;
                    this.comboBox_ShiftClock.Text = b.ToString("f0");
                    //文本为空时默认选择arrayIndex为2
                    if (this.comboBox_ShiftClock.Text.Equals("")) { this.comboBox_ShiftClock.SelectedIndex = 2; }
                }
            }
            else
            {
                //通过 this._myclkUnitCycle 换算成波特率
                int shiftClock = 125000 / this._myclkUnitCycle;
                // In custom mode the numeric control shows the baud rebuilt from the cycle, capped
                // at 1800.
                this.SetNumericUpDownControlValue(numericUpDown_myShiftClock, shiftClock > 1800 ? 1800 : shiftClock);
            }

            _bInitControl = false;
        }

        /// <summary>
        /// 保存波特率
        /// </summary>
        private void SaveShiftClock()
        {
            // Skips saving while controls are being filled from code.
            if (_bInitControl)
            {
                return;
            }

            // With the preset list in use and no preset selected, nothing is written, RZ_T included.
            if (!checkBox_myBTL.Checked && this.comboBox_ShiftClock.SelectedIndex == -1)
            {
                return;
            }

            ChipDataClass.ChipTA8028GRGBVExtendProperty wantedType = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (_scanBdProperty != null)
            {
                // Preset index i gives 125000 / (400 + 200 * i): index 6 gives 78, and index 1
                // (600) gives 208.
                this._myclkUnitCycle = !checkBox_myBTL.Checked ? (125000 / (400 + comboBox_ShiftClock.SelectedIndex * 200)) : (125000 / (int)numericUpDown_myShiftClock.Value);

                // Only one byte is stored, so larger cycles go through the prescaler. Baud 400
                // gives 312, which is stored as 57 with GCLKRate 128.
                if (this._myclkUnitCycle > 255)//开启预分频功能
                {
                    this._scanBdProperty.DclkUnitCycle = (byte)(this._myclkUnitCycle - 255);
                    this._scanBdProperty.GCLKRate = 128;//开启預分频功能
                }
                else
                {
                    this._scanBdProperty.DclkUnitCycle = (byte)this._myclkUnitCycle;
                    this._scanBdProperty.GCLKRate = 0;//关闭預分频功能
                }
            }

            if (wantedType == null)
            {
                return;
            }

            // RZ_T holds the full cycle, not the reduced byte.
            wantedType.RZ_T = (ushort)this._myclkUnitCycle;
        }

        private void SavenumUD_T1H()
        {
            if (_bInitControl)
            {
                return;
            }
            if (this._scanBdProperty == null)
            {
                return;
            }
            ChipDataClass.ChipTA8028GRGBVExtendProperty wantedType = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (wantedType == null)
            {
                return;
            }
            // RZ_T1H is the displayed count itself; no complement is needed.
            int stateValue = (int)this.numUD_T1H.Value;//用int进行转换，避免小，大
            wantedType.RZ_T1H = (ushort)stateValue;

            this.textBox_T1L.Text = (this._myclkUnitCycle - (int)numUD_T1H.Value).ToString();
            // Refreshes the nanosecond labels. This can set numUD_T1H again, which raises
            // ValueChanged only if the value actually changes.
            this.UpdateSignalValueCompany();
        }

        /// <summary>
        /// T Low 更改的事件
        /// </summary>
        private void SavenumUD_T0H()
        {
            if (_bInitControl)
            {
                return;
            }
            if (this._scanBdProperty == null)
            {
                return;
            }
            ChipDataClass.ChipTA8028GRGBVExtendProperty wantedType = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (wantedType == null)
            {
                return;
            }
            int stateValue = (int)this.numUD_T0L.Value;//用int进行转换，避免小，大
            // Stores the complement. With a cycle of 78 and 58 shown, RZ_T0L becomes 20.
            wantedType.RZ_T0L = (ushort)(this._myclkUnitCycle - stateValue);

            this.textBox_T0H.Text = (this._myclkUnitCycle - (int)numUD_T0L.Value).ToString();
            this.UpdateSignalValueCompany();
        }


        #endregion

        #region ui事件
        #region 修改波特率
        /// <summary>
        /// 波特率下拉框更改的事件
        /// </summary>
        private void comboBox_ShiftClock_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves the new cycle first, then rebuilds the period, the ranges and the widths from
            // it, and last informs listeners.
            SaveShiftClock();
            UpdateSignalPeriod();
            UpdateSignalValueRange();
            UpdateSignalValue();
            UpdateSignalValueCompany();
            UpdateCapability();
        }
        #endregion
        #region 自定义波特率

        /// <summary>
        /// 切换波特率控件的显示
        /// </summary>
        /// <param name="myVisible"></param>
        private void MyCheckboxVisible(bool myVisible)
        {
            // Only one baud editor is shown at a time: the preset list or the free numeric value.
            comboBox_ShiftClock.Visible = !myVisible;
            numericUpDown_myShiftClock.Visible = myVisible;
        }

        private void checkBox_myBTL_Click(object sender, EventArgs e)
        {
            ChipDataClass.ChipTA8028GRGBVExtendProperty wantedType = _scanBdProperty?.ChipPropey as ChipDataClass.ChipTA8028GRGBVExtendProperty;
            if (wantedType == null)
            {
                return;
            }
            wantedType.Open_BTL = checkBox_myBTL.Checked;
            this.MyCheckboxVisible(checkBox_myBTL.Checked);
            // Both modes restart at cycle 78 without the prescaler, which is baud 1600. The
            // numeric value 1600 and preset index 6 match it.
            this._scanBdProperty.DclkUnitCycle = 78;
            this._scanBdProperty.GCLKRate = 0;//关闭預分频功能
            if (checkBox_myBTL.Checked)
            {
                SetNumericUpDownControlValue(numericUpDown_myShiftClock, 1600);
            }
            else
            {
                // The preset list is empty if the control was loaded in custom mode, so it is
                // built before an index is selected.
                if (comboBox_ShiftClock?.Items.Count == 0)
                    this.InitClockControl();
                // Selecting index 6 raises SelectedIndexChanged, which saves and refreshes
                // everything, but only if the index actually changes.
                comboBox_ShiftClock.SelectedIndex = 6;
            }
        }

        private void numericUpDown_myShiftClock_ValueChanged(object sender, EventArgs e)
        {
            // Integer division: 1800 gives 69, and 400 gives 312, which is then stored with the
            // prescaler on.
            this._myclkUnitCycle = 125000 / (int)numericUpDown_myShiftClock.Value;
            if (this._myclkUnitCycle > 255)//开启预分频功能
            {
                this._scanBdProperty.DclkUnitCycle = (byte)(this._myclkUnitCycle - 255);
                this._scanBdProperty.GCLKRate = 128;//开启預分频功能
            }
            else
            {
                this._scanBdProperty.DclkUnitCycle = (byte)this._myclkUnitCycle;
                this._scanBdProperty.GCLKRate = 0;//关闭預分频功能
            }

            UpdateSignalPeriod();
            UpdateSignalValueRange();
            UpdateSignalValue();
            UpdateSignalValueCompany();
            // SaveShiftClock works out the same cycle again and also writes RZ_T, unless a fill
            // from code is in progress.
            this.SaveShiftClock();
            this.UpdateCapability();
        }

        #endregion
        #region 一码零码值变化

        /// <summary>
        /// Wired to numUD_T0L's ValueChanged event in the designer.
        /// </summary>
        private void numUD_T0H_ValueChanged(object sender, EventArgs e)
        {
            this.SavenumUD_T0H();
        }

        private void numUD_T1H_ValueChanged(object sender, EventArgs e)
        {
            this.SavenumUD_T1H();
        }
        #endregion
        #endregion
    }
}
