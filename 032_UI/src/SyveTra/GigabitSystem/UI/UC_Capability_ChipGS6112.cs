/*
 * A WinForms capability panel for the GS6112 chip, exported through MEF as a UC_Capability_Base,
 * that shows and edits DCLK clock, duty ratio and phase plus three Render9739 decode values held
 * in a ScanBoardProperty. Assigning ScanBdProperty or SenderProperty refreshes the panel, but the
 * combo boxes are only rebuilt once both are non-null; ClkAndPhase only stores its value for the
 * next refresh. User edits flow back through the Save methods into the same ScanBoardProperty
 * object, after which UpdateCapability recomputes brightness efficiency and refresh rate through
 * the chip's ScanBdCap. The _bInitControl flag is the shared state that keeps programmatic combo
 * updates from being written back as user edits.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.Log;
using Nova.Windows.Forms;
using System;
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.UI
{
    [Export(typeof(UC_Capability_Base))]
    public partial class UC_Capability_ChipGS6112 : UC_Capability_Base, ICapabilityUserControl
    {
        /// <summary>
        /// Maps each DCLK unit cycle to the one-decimal value shown in comboBox_ShiftClock; it is
        /// static, so every instance clears and rebuilds it with identical contents in
        /// InitClockControl.
        /// </summary>
        private static List<ShiftClockMapTable> stc_ShiftClockUnitCycle = new List<ShiftClockMapTable>();
        private const string GrayScaleLogTag = "[GS6112-GrayScale]";
        private ChipGS6112Info _chipInfo;
        /// <summary>
        /// True while code sets combo text itself, so the change events it raises reach the Save
        /// methods but are ignored there instead of overwriting the scan board values.
        /// </summary>
        private bool _bInitControl;
        private ScanBoardProperty _scanBdProperty;
        private ClockAndPhaseValue _clkAndPhase;
        private SenderProperty _senderProperty;

        public UC_Capability_ChipGS6112()
        {
            InitializeComponent();

            ChipType = ChipType.GS6112;

            _chipInfo = new ChipGS6112Info();
        }

        #region 属性

        public bool IsLoadingFromFile { get; set; }

        public ScanBoardProperty ScanBdProperty
        {
            set
            {
                _scanBdProperty = value;
                // Logs which inputs are present, which helps explain why a later refresh was
                // skipped.
                LogGrayScale("ScanBdProperty.set", string.Format(
                    "GrayDepth={0}, Enable18Bit={1}, SenderReady={2}",
                    value != null ? value.GrayDepth.ToString() : "null",
                    value != null ? value.Enable18BitModel.ToString() : "null",
                    _senderProperty != null));
                // When the sender is already set, UpdateCapability runs twice, once inside
                // UpdateParameters and once here; the direct call still refreshes the gray-scale
                // text when the sender is missing.
                UpdateParameters();
                UpdateCapability();
            }
        }

        public ClockAndPhaseValue ClkAndPhase
        {
            set
            {
                // No refresh happens here; the new clock is only read by the next UpdateShiftClock
                // or UpdateCapability fallback.
                _clkAndPhase = value;
            }
        }

        public SenderProperty SenderProperty
        {
            set
            {
                _senderProperty = value;
                LogGrayScale("SenderProperty.set", string.Format(
                    "FieldRate={0}, ScanBdReady={1}",
                    value != null ? value.FieldRate.ToString() : "null",
                    _scanBdProperty != null));
                UpdateParameters();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 参数发生变化事件（配置前）
        /// </summary>
        public event EventHandler CapValueChanged;

        #endregion

        #region ICapabilityUserControl成员

        public bool IsParametersValidate
        {
            get
            {
                return IsAllParasValid();
            }
        }

        public SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IScanBoardNewCapability ScanBdCapability
        {
            get { return _chipInfo.ScanBdCap; }
        }

        public byte ChipLibVersion
        {
            get { return 0; }
        }

        bool ICapabilityUserControl.IsUseDSignal
        {
            // Forwards the explicit interface property to the base class value so both views share
            // one setting.
            get { return base.IsUseDSignal; }
            set { base.IsUseDSignal = value; }
        }

        /// <summary>
        /// 设置显示参数（配置前）
        /// </summary>
        public virtual void UpdateParameters()
        {
            // InitClockControl must run before UpdateShiftClock, which looks up the table it
            // fills, and InitPhaseControl before UpdatePhaseControl, which selects from the items
            // it adds.
            if (_scanBdProperty != null && _senderProperty != null)
            {
                InitClockControl();
                InitPhaseControl();
                UpdateShiftClock();
                UpdateDutyControl();
                UpdateCapability();
                UpdatePhaseControl();
                Update9739DecodeUIShow();
            }
        }

        public void UpdateCapability()
        {
            UpdateNumberUpDownText();

            if (_scanBdProperty != null)
            {
                Update18BitUI();
            }
            else
            {
                LogGrayScale("UpdateCapability", "skip grayscale: ScanBdProperty is null");
            }

            if (_scanBdProperty != null && _senderProperty != null)
            {
                float fFrameUpdatefreq = _senderProperty.FieldRate;
                int Intf_GCLKINDIV = 0;
                int Intf_GCLKWIDTH = 0;
                int Intf_FIXEDCKPERIOD = 0;
                float actualBrighteffvalue = 0.0f;

                // Recomputes the chip capability from the scan board settings and the sender's
                // field rate before any value below is read from ScanBdCap.
                _chipInfo.ScanBdCap.UpdateParameters(_scanBdProperty, fFrameUpdatefreq);

                // Raised after every full recalculation, including ones caused by programmatic
                // refreshes, not only user edits.
                if (CapValueChanged != null)
                {
                    CapValueChanged.Invoke(this, new EventArgs());
                }

                //获、显示亮度有效率
                actualBrighteffvalue = _chipInfo.ScanBdCap.BrightEfficiency >= 0 ? _chipInfo.ScanBdCap.BrightEfficiency : 0;
                // Negative efficiency is shown as zero; for example 0.4567 becomes "45.67%" and
                // -0.1 becomes "0.00%".
                label_BrightEcyValue.Text = ((actualBrighteffvalue) * 100).ToString("f2") + "%";

                _chipInfo.CommonCaculator.GetGclkInfoByPartNumPerRef(_scanBdProperty, out Intf_FIXEDCKPERIOD, out Intf_GCLKWIDTH, out Intf_GCLKINDIV);
                _chipInfo.CommonCaculator.GetGclkInfoByPartNumPerRef(_scanBdProperty, out Intf_FIXEDCKPERIOD, out Intf_GCLKWIDTH, out Intf_GCLKINDIV);
                //显示LED刷新率

                float fShiftclock = 2.0f;
                // If the combo text is not a number, the clock is derived instead: Clock 125 with
                // DclkUnitCycle 5 gives 25; a zero unit cycle falls back to 2.0 rather than
                // dividing by zero.
                if (!float.TryParse(comboBox_ShiftClock.Text, out fShiftclock))
                {
                    if (_scanBdProperty.DclkUnitCycle > 0)
                    {
                        fShiftclock = ((float)_clkAndPhase.Clock) / _scanBdProperty.DclkUnitCycle;
                    }
                    else
                    {
                        fShiftclock = 2.0f;
                    }
                }

                // Worked example: a shift clock of 25 gives 25 * 512 / 65536 = 0.1953125,
                // displayed after scaling by one million and truncating as "195312".
                double actualLEDRefreshRate = fShiftclock * 512.0f / (1024 * 64);
                numTextBox_RefreshRate.Text = ((int)(actualLEDRefreshRate * 1000000)).ToString();
            }
            else
            {
                LogGrayScale("UpdateCapability", string.Format(
                    "skip capability calc: ScanBd={0}, Sender={1}",
                    _scanBdProperty != null,
                    _senderProperty != null));
            }
        }

        /// <summary>
        /// Shows the gray depth as text; in 18-bit mode two bits are added and the result capped at
        /// 16, so depth 12 shows "14Bit" while 14 and 15 both show "16Bit".
        /// </summary>
        public override void Update18BitUI()
        {
            if (_scanBdProperty == null)
            {
                LogGrayScale("Update18BitUI", "skip: ScanBdProperty is null");
                return;
            }
            if (numTextBox_GrayScale == null)
            {
                LogGrayScale("Update18BitUI", "skip: numTextBox_GrayScale is null");
                return;
            }
            string expectedText;
            if (_scanBdProperty.Enable18BitModel)
            {
                expectedText = (_scanBdProperty.GrayDepth + 2 > 16 ? 16 : _scanBdProperty.GrayDepth + 2) + "Bit";
            }
            else
            {
                expectedText = _scanBdProperty.GrayDepth + "Bit";
            }

            string oldText = numTextBox_GrayScale.Text;
            numTextBox_GrayScale.Text = expectedText;
            LogGrayScale("Update18BitUI", string.Format(
                "GrayDepth={0}, Enable18Bit={1}, OldText=[{2}], NewText=[{3}], Visible={4}, InvokeRequired={5}",
                _scanBdProperty.GrayDepth,
                _scanBdProperty.Enable18BitModel,
                oldText,
                expectedText,
                numTextBox_GrayScale.Visible,
                InvokeRequired));
            // A depth of 0 still produces "0Bit" or "2Bit"; it is only logged, not blocked.
            if (_scanBdProperty.GrayDepth == 0)
            {
                LogGrayScale("Update18BitUI", "warn: GrayDepth is 0, grayscale display may be invalid");
            }
        }

        private void LogGrayScale(string method, string message)
        {
            // Every gray-scale message shares one tag so the log lines can be filtered together.
            SystemLogCtrl.Info(string.Format("{0} {1}: {2}", GrayScaleLogTag, method, message));
        }

        /// <summary>
        /// 更新控件上NumbericUpdown类型控件的Text值
        /// </summary>
        private void UpdateNumberUpDownText()
        {
            // Only direct children of this control are visited; controls nested in panels are not
            // reached by this loop.
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is NumericUpDown)
                {
                    NumericUpDown num = Controls[i] as NumericUpDown;
                    num.Text = num.Value.ToString();
                }
            }
        }

        /// <summary>
        /// SaveShiftClock runs first because it rebuilds the phase items and may move the phase
        /// selection that SavePhase then stores.
        /// </summary>
        public void SaveParameter()
        {
            SaveShiftClock();
            SaveOccupy();
            SavePhase();
        }

        private void Update9739DecodeUIShow()
        {
            // The decode panel is shown only for the Render9739 decode type; otherwise its
            // controls are hidden and left untouched.
            if (_scanBdProperty != null && _scanBdProperty.StandardLedModuleProp.DecType == DecodeType.Render9739)
            {
                panel_9739Decode.Visible = true;
                // Stored values outside the spinner range, 0 to 7 here and 0 to 31 for the scan
                // starts, are shown as the minimum; setting Value raises ValueChanged, which
                // writes that minimum back into the scan board property.
                if (_scanBdProperty.LineBlankVoltage >= numericUpDown_LineBlankVoltage.Minimum
                    && _scanBdProperty.LineBlankVoltage <= numericUpDown_LineBlankVoltage.Maximum)
                {
                    numericUpDown_LineBlankVoltage.Value = _scanBdProperty.LineBlankVoltage;
                }
                else
                {
                    numericUpDown_LineBlankVoltage.Value = numericUpDown_LineBlankVoltage.Minimum;
                }

                if (_scanBdProperty.StartScan1 >= numericUpDown_StartScan1.Minimum
                    && _scanBdProperty.StartScan1 <= numericUpDown_StartScan1.Maximum)
                {
                    numericUpDown_StartScan1.Value = _scanBdProperty.StartScan1;
                }
                else
                {
                    numericUpDown_StartScan1.Value = numericUpDown_StartScan1.Minimum;
                }

                if (_scanBdProperty.StartScan2 >= numericUpDown_StartScan2.Minimum
                    && _scanBdProperty.StartScan2 <= numericUpDown_StartScan2.Maximum)
                {
                    numericUpDown_StartScan2.Value = _scanBdProperty.StartScan2;
                }
                else
                {
                    numericUpDown_StartScan2.Value = numericUpDown_StartScan2.Minimum;
                }
            }
            else
            {
                panel_9739Decode.Visible = false;
            }
        }
        #endregion

        #region 私有方法

        private void UpdatePhaseControl()
        {
            // Sets the text while _bInitControl is true, so the resulting SelectedIndexChanged
            // does not save the phase back.
            byte Phase = _scanBdProperty.DclkPhase;
            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                comboBox_Phase.Text = Phase.ToString();
                // The phase list holds 0 to DclkUnitCycle - 1, so with a unit cycle of 5 a stored
                // phase of 5 or more is flagged invalid.
                if (_scanBdProperty.DclkPhase >= _scanBdProperty.DclkUnitCycle)
                {
                    SetParametesValid(SBCapNameType.PhaseI, comboBox_Phase, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.PhaseI, comboBox_Phase, true);
                }
            }
            _bInitControl = false;
        }

        private void InitPhaseControl()
        {
            if (_scanBdProperty != null)
            {
                comboBox_Phase.Items.Clear();
                // One item per possible phase; a unit cycle of 0 leaves the list empty.
                for (byte i = 0; i < _scanBdProperty.DclkUnitCycle; i++)
                {
                    comboBox_Phase.Items.Add(i.ToString());
                }
            }
        }

        private void InitClockControl()
        {
            if (_scanBdProperty != null)
            {

                byte minUnitCycle = 4;
                // Integer division gives (1024 + 4) / 16 = 64, so unit cycles 64 down to 4 are
                // tried, producing values in ascending order.
                int maxUnitCycle = (1024 + minUnitCycle) / 16;
                comboBox_ShiftClock.Items.Clear();
                stc_ShiftClockUnitCycle.Clear();
                for (int i = maxUnitCycle; i >= minUnitCycle; i--)
                {
                    // Several unit cycles round to the same text, for example 64 and 63 both give
                    // "2.0"; only the first, the larger cycle, is kept, so 63 has no entry.
                    float f = 125f / i;
                    string str = f.ToString("f1");
                    if (comboBox_ShiftClock.Items.Contains(str))
                    {
                        continue;
                    }

                    comboBox_ShiftClock.Items.Add(str);
                    ShiftClockMapTable st = new ShiftClockMapTable();

                    st.Value = (byte)i;
                    // Parsing the same formatted string keeps UIValue exactly equal to what
                    // SaveShiftClock later parses from the combo text.
                    st.UIValue = float.Parse(str);
                    stc_ShiftClockUnitCycle.Add(st);
                }
            }
        }

        private void UpdateDutyControl()
        {
            byte HighRatio = _scanBdProperty.DclkHighRatio;
            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                // The ratio is shown as stored and flagged invalid outside 25 to 75, but it is not
                // corrected here.
                int realOccupy = HighRatio;
                comboBox_Occupy.Text = realOccupy.ToString();
                if (realOccupy > 75 || realOccupy < 25)
                {
                    SetParametesValid(SBCapNameType.OccupyI, comboBox_Occupy, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.OccupyI, comboBox_Occupy, true);
                }
            }
            _bInitControl = false;
        }

        private void UpdateShiftClock()
        {
            byte UnitCycle = _scanBdProperty.DclkUnitCycle;
            int Clock = _clkAndPhase.Clock;

            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                bool exist = false;
                for (int index = 0; index < stc_ShiftClockUnitCycle.Count; index++)
                {
                    // Finds the displayed value for the stored unit cycle, for example 5 shows
                    // "25.0".
                    if (stc_ShiftClockUnitCycle[index].Value == UnitCycle)
                    {
                        comboBox_ShiftClock.Text = stc_ShiftClockUnitCycle[index].UIValue.ToString("f1");
                        exist = true;
                        break;
                    }
                }

                // A unit cycle with no table entry, such as 63 or anything below 4, is shown as
                // Clock / UnitCycle and flagged invalid so the user must pick a listed value.
                if (!exist)
                {
                    float realvalue = (float)(Clock) / UnitCycle;
                    comboBox_ShiftClock.Text = realvalue.ToString("f1");

                    SetParametesValid(SBCapNameType.ShiftClock, comboBox_ShiftClock, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.ShiftClock, comboBox_ShiftClock, true);
                }
            }
            _bInitControl = false;
        }

        private void SaveShiftClock()
        {
            if (!_bInitControl)
            {
                try
                {
                    // Nothing is saved while no listed item is selected.
                    if (comboBox_ShiftClock.SelectedIndex == -1)
                    {
                        return;
                    }

                    if (_scanBdProperty != null)
                    {
                        float fShiftClock = float.Parse(comboBox_ShiftClock.Text);

                        for (int index = 0; index < stc_ShiftClockUnitCycle.Count; index++)
                        {
                            // Exact float comparison works because both sides come from parsing
                            // the same one-decimal text.
                            if (stc_ShiftClockUnitCycle[index].UIValue == fShiftClock)
                            {
                                _scanBdProperty.DclkUnitCycle = stc_ShiftClockUnitCycle[index].Value;
                                break;
                            }
                        }

                        // The phase selection is kept if it still fits the new unit cycle; for
                        // example index 6 with a new cycle of 5 clamps to the last item, 4.
                        int Index = comboBox_Phase.SelectedIndex;

                        InitPhaseControl();
                        if (Index >= _scanBdProperty.DclkUnitCycle)
                        {
                            // Setting SelectedIndex raises the phase combo's change event, which
                            // with _bInitControl false also saves the phase and recalculates.
                            comboBox_Phase.SelectedIndex = comboBox_Phase.Items.Count - 1;
                        }
                        else
                        {
                            comboBox_Phase.SelectedIndex = Index;
                        }

                        _scanBdProperty.DclkPhase = (byte)comboBox_Phase.SelectedIndex;

                        SetParametesValid(SBCapNameType.ShiftClock, comboBox_ShiftClock, true);
                    }
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error(string.Format("UC_Capability_ChipGS6112 >> SaveShiftClock >> {0}", ex.ToString()));
                    SetParametesValid(SBCapNameType.ShiftClock, comboBox_ShiftClock, false);
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, ex.Message);
                }
            }
        }

        private void SaveOccupy()
        {
            if (!_bInitControl)
            {
                try
                {
                    float tempOccupy = 0;
                    // Unparsable text leaves 0, which falls into the out-of-range branch below.
                    float.TryParse(comboBox_Occupy.Text, out tempOccupy);
                    if (tempOccupy > 75 || tempOccupy < 25)
                    {
                        // Out-of-range input is stored as 75 while the combo is marked invalid, so
                        // the hardware value stays within range.
                        tempOccupy = 75;
                        SetParametesValid(SBCapNameType.OccupyI, comboBox_Occupy, false);
                    }
                    else
                    {
                        SetParametesValid(SBCapNameType.OccupyI, comboBox_Occupy, true);
                    }

                    if (_scanBdProperty != null)
                    {
                        _scanBdProperty.DclkHighRatio = (byte)tempOccupy;
                        // DclkHigh is the ratio's share of the unit cycle, capped at one below the
                        // cycle: 50 percent of 5 is 2.5, which Convert.ToByte rounds to even as 2;
                        // 75 percent of 4 is 3 and stays 3.
                        byte dclkHigh = Convert.ToByte(tempOccupy * _scanBdProperty.DclkUnitCycle / 100);
                        dclkHigh = (byte)Math.Min(dclkHigh, _scanBdProperty.DclkUnitCycle - 1);
                        _scanBdProperty.DclkHigh = dclkHigh;
                    }
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error(string.Format("UC_Capability_ChipGS6112 >> SaveOccupy >> {0}", ex.ToString()));
                    CustomMessageBox.ShowCustomMessageBox(ParentForm, ex.Message);
                }
            }
        }

        private void SavePhase()
        {
            if (!_bInitControl)
            {
                if (_scanBdProperty != null)
                {
                    // The item index equals the phase value because InitPhaseControl adds phases
                    // 0, 1, 2 and so on in order.
                    _scanBdProperty.DclkPhase = (byte)comboBox_Phase.SelectedIndex;
                }
            }
        }
        #endregion

        #region 设置控件触发方法

        /// <summary>
        /// Saves first so UpdateCapability recalculates with the new duty ratio.
        /// </summary>
        private void comboBox_Occupy_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveOccupy();
            UpdateCapability();
        }

        private void comboBox_Occupy_TextChanged(object sender, EventArgs e)
        {
            // Typing saves on every keystroke; a partial entry such as "5" is out of range, so 75
            // is stored and the box marked invalid until the full number is typed.
            comboBox_Occupy_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Cancelling keeps focus in the box until the text is an integer from 25 to 75; each
        /// failure shows a localized warning, or built-in text when no translation is found.
        /// </summary>
        private void comboBox_Occupy_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int Occupy = 0;
            if (!int.TryParse(comboBox_Occupy.Text, out Occupy))
            {
                e.Cancel = true;
                string strTip = "";
                if (!CustomTransform.GetLanguageString("OccupyMustBeInt", _hsTable, out strTip))
                {
                    strTip = "占空比必须为整数！";
                }
                CustomMessageBox.ShowCustomMessageBox(ParentForm, strTip, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                return;
            }

            if (Occupy < 25 || Occupy > 75)
            {
                e.Cancel = true;
                string strTip = "";
                if (!CustomTransform.GetLanguageString("OccupyMustBe20T75", _hsTable, out strTip))
                {
                    strTip = "占空比必须在25-75之间！";
                }
                CustomMessageBox.ShowCustomMessageBox(ParentForm, strTip, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                return;
            }
        }

        private void comboBox_ShiftClock_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saving may also rebuild and reselect the phase list before the recalculation.
            SaveShiftClock();
            UpdateCapability();
        }

        private void comboBox_Phase_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePhase();
            UpdateCapability();
        }

        private void numericUpDown_LineBlankVoltage_ValueChanged(object sender, EventArgs e)
        {
            // These spinners write straight into the scan board without checking _bInitControl, so
            // values set by Update9739DecodeUIShow are written back too; the byte cast fits
            // because the maxima are 7 and 31.
            if (_scanBdProperty == null)
            {
                return;
            }

            _scanBdProperty.LineBlankVoltage = (byte)numericUpDown_LineBlankVoltage.Value;
        }

        private void numericUpDown_StartScan1_ValueChanged(object sender, EventArgs e)
        {
            if (_scanBdProperty == null)
            {
                return;
            }

            _scanBdProperty.StartScan1 = (byte)numericUpDown_StartScan1.Value;
        }

        private void numericUpDown_StartScan2_ValueChanged(object sender, EventArgs e)
        {
            if (_scanBdProperty == null)
            {
                return;
            }

            _scanBdProperty.StartScan2 = (byte)numericUpDown_StartScan2.Value;
        }
        #endregion
    }
}
