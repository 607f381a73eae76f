/*
 * Edits LS6853 chip parameters for a scan board in a WinForms user control, keeping a
 * ChipLS6853ExtendProperty, the ScanBoardProperty and the sender's field rate consistent.
 * Assigning ScanBdProperty or SenderProperty runs UpdateParameters: the extend property is read
 * into the controls, then UpdateCapability recomputes the capability and gray depth and raises
 * CapValueChanged. User edits flow the other way, with each control handler pushing its value into
 * the extend property through an Update call. SaveParameter then copies the result back onto the
 * scan board property and writes a gamma file. _isChange silences the handlers while code fills
 * the controls, and _isIntialUI lets UpdateCapability resync field frequency and 3D only during a
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.UI.NewChip;
using Nova.Windows.Forms;



namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_Capability_ChipLS6853 : UC_Capability_Base, ICapabilityUserControl
    {
        #region fields values

        /// <summary>
        /// Receives every exception the handlers catch, always at Info level with the full
        /// exception text.
        /// </summary>
        private log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set around UpdateParameters and OpCapValueChanged, and also set by the shift clock
        /// handler; UpdateCapability syncs field frequency and 3D state only while it is true.
        /// </summary>
        private bool _isIntialUI = false;
        /// <summary>
        /// Held true while UpdateParamtersUI fills controls, so each ValueChanged or
        /// SelectedIndexChanged handler returns before writing a programmatic value back into
        /// _extendProperty.
        /// </summary>
        private bool _isChange = false;

        /// <summary>
        /// Created once in Initialization; its ScanBdCap is recomputed by UpdateCapability and
        /// exposed as ScanBdCapability.
        /// </summary>
        private ChipLS6853Info _chipInfo;

        /// <summary>
        /// Stays null until a ScanBdProperty whose ChipPropey is a ChipLS6853ExtendProperty is
        /// assigned; while it is null, nearly every method here returns early.
        /// </summary>
        private ChipLS6853ExtendProperty _extendProperty;
        private ScanBoardProperty _scanBoardProperty;
        private SenderProperty _senderProperty;

        /// <summary>
        /// Mode labels whose positions are the indices stored in RowEliminateModeOne;
        /// UpdateUCDataByDecodeType replaces this array for the decode type before
        /// UpdateParamtersUI fills the combo from it.
        /// </summary>
        private string[] _rowEliminateMode = new string[] { "关闭", "默认", "增强", "最强" };

        #endregion

        public UC_Capability_ChipLS6853()
        {
            // InitializeComponent has to come first, because AddEventHandlers subscribes to combo
            // boxes that it creates.
            InitializeComponent();
            Initialization();
        }

        private void AddEventHandlers()
        {
            // Load raises CapValueChanged and applies the SDK ranges once the control is shown.
            // The two combo handlers are wired here rather than in InitializeComponent and route
            // through the parameterless When... methods.
            this.Load += (s, e) => { OpCapValueChanged(); };
            this.comboBox_ShiftClock.SelectedIndexChanged += (s, e) => { WhenCBShiftClockSelectedIndexChanged(); };
            this.comboBox_MaxRefresh.SelectedIndexChanged += (s, e) => { WhenCBMaxRefershSelectedIndexChanged(); };
        }

        #region 属性

        public IScanBoardNewCapability ScanBdCapability
        {
            // Usable right after construction, since Initialization always creates _chipInfo.
            get { return _chipInfo.ScanBdCap; }
        }

        public ScanBoardProperty ScanBdProperty
        {
            get { return _scanBoardProperty; }
            // The value must be non-null, because its ChipPropey is read right away. A ChipPropey
            // of another type leaves the previous _extendProperty in place, and the full refresh
            // still runs against the new board.
            set
            {
                _scanBoardProperty = value;

                ChipLS6853ExtendProperty newProperty = _scanBoardProperty.ChipPropey as ChipLS6853ExtendProperty;

                if (newProperty != null)
                {
                    _extendProperty = newProperty;
                }

                UpdateParameters();
            }
        }

        public SenderProperty SenderProperty
        {
            get
            {
                return _senderProperty;
            }
            set
            {
                // UpdateCapability does nothing until both this and the scan board property are
                // set, so assigning the sender is often what lets the refresh take effect.
                _senderProperty = value;
                UpdateParameters();
            }
        }

        public ClockAndPhaseValue ClkAndPhase { get; set; }

        public bool IsParametersValidate
        {
            get
            {
                // Delegates to the base class check.
                return IsAllParasValid();
            }
        }

        bool ICapabilityUserControl.IsUseDSignal
        {
            get
            {
                // Explicit interface member that forwards to the base class IsUseDSignal, so the
                // value is held in one place.
                return base.IsUseDSignal;
            }
            set
            {
                base.IsUseDSignal = value;
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// Raised at the end of UpdateCapability when both properties are set, and on Load by
        /// OpCapValueChanged.
        /// </summary>
        public event EventHandler CapValueChanged;

        #endregion

        #region 方法函数

        public void SaveParameter()
        {
            // Does nothing until an extend property is known. Shift length and ShiftUnitNum both
            // take PointNumberPerDriver before UpdateParamaters(true) recomputes, and CopyTo then
            // writes into the object ChipPropey currently holds.
            if (_extendProperty == null)
            {
                return;
            }
            #region
            _extendProperty.ScanType = (int)_scanBoardProperty.StandardLedModuleProp.ScanType;
            _scanBoardProperty.ShiftUnitNum = (ushort)(_scanBoardProperty.PointNumberPerDriver);
            _extendProperty.ShiftLenth = _scanBoardProperty.PointNumberPerDriver;
            _extendProperty.UpdateParamaters(true);
            _extendProperty.CopyTo(_scanBoardProperty.ChipPropey as ChipLS6853ExtendProperty);

            //Gamma
            if (_scanBoardProperty.GammaValue != 255 && _scanBoardProperty.GammaValue != 254)
            {
                // Gamma values 255 and 254 leave the three colour tables untouched. Any other
                // value copies the single chip table into red, green and blue alike, so each
                // destination must be at least as long as GammaTable.
                Array.Copy(_extendProperty.GammaTable, 0, _scanBoardProperty.RedGammaTable, 0, _extendProperty.GammaTable.Length);
                Array.Copy(_extendProperty.GammaTable, 0, _scanBoardProperty.GreenGammaTable, 0, _extendProperty.GammaTable.Length);
                Array.Copy(_extendProperty.GammaTable, 0, _scanBoardProperty.BlueGammaTable, 0, _extendProperty.GammaTable.Length);
            }

            // The gamma file is written on every save, whichever way the 255/254 test went.
            SaveGammaTable();
            #endregion
        }

        public void UpdateCapability()
        {
              // The capability is always recomputed from the board and field rate first. During a
              // refresh, a stored field frequency or 3D flag that disagrees with the sender is
              // then rewritten. Gray depth is ceil(log2(GammaMaxValue / GammaShift)), so
              // GammaShift must be nonzero for a finite quotient.
              if ((_scanBoardProperty != null) && (_senderProperty != null))
              {
                  _chipInfo.ScanBdCap.UpdateParameters(_scanBoardProperty, _senderProperty.FieldRate);
                  if ((_extendProperty != null) && (_isIntialUI))
                  {
                      // If FieldRate carries a fraction, the int cast drops it, so 59.94 compares
                      // as 59.
                      if (_extendProperty.FriedFreuquance != (int)(_senderProperty.FieldRate))
                      {
                          // When the stored frequency differs from the sender's field rate, the
                          // property is recalculated with the sender's field rate, and the max
                          // refresh list is rebuilt from the result.
                          _extendProperty.UpdateFieldFrequency((int)(_senderProperty.FieldRate));
                          this.UpdateMaxRefresh(_extendProperty);
                      }
                      // A Value3D of -1 marks 3D as on in the extend property; when that disagrees
                      // with the sender's Is3DEnable, it is rewritten to -1 or 0 to match.
                      if ((_extendProperty.Value3D == -1) != _senderProperty.Is3DEnable)
                          _extendProperty.UpDate3DParam(_senderProperty.Is3DEnable ? -1 : 0);
                  }
                  if (_extendProperty != null)
                  {
                      _scanBoardProperty.MaxGammaValue = _extendProperty.GammaMaxValue;
                      double gammaMinV = _extendProperty.GammaMaxValue * 1.0 / _extendProperty.GammaShift;
                      // Example: GammaMaxValue 65535 over GammaShift 1 gives log2 of about
                      // 15.99998, rounded up to 16; 4096 over 1 gives exactly 12.
                      _scanBoardProperty.GrayDepth = (byte)(Math.Ceiling(Math.Log(gammaMinV, 2)));
                  }

                  if (CapValueChanged != null)
                  {
                      CapValueChanged(this, new EventArgs());
                  }
              }
          }

        public void UpdateParameters()
        {
            // The flag is set around the two calls so that UpdateCapability applies the field
            // frequency and 3D sync, and cleared afterwards so calls from other paths skip it.
            this._isIntialUI = true;
            InitializationFromData();
            UpdateCapability();
            this._isIntialUI = false;
        }

        private void Initialization()
        {
            // ChipType must be set before SetRange can run, since the SDK range lookup is keyed on
            // it.
            this.ChipType = ChipType.ChipType_LS6853;

            this._chipInfo = new ChipLS6853Info();
            this.DoubleBuffered = true;
            AddEventHandlers();
        }

        public void SetRange()
        {
            // Each label and numeric takes the same index from the two SDK arrays, so the range
            // text matches the range it enforces. Entries 1 through 6 are used and entry 0 is not
            // read. Called on Load, after a max refresh change, and by UpdateUCDataByDecodeType.
            string[] rangeStrArr = SDKRange.GetRangeStrArr(this.ChipType);
            ValueRange[] valueRangeArr = SDKRange.GetMinMaxValueArr();

            this.label_ClockPhase1.Text = rangeStrArr[1];
            numericUpDown_Conpensate.SetRange(valueRangeArr[1]);

            this.label_LineShadowLimit.Text = rangeStrArr[2];
            numericUpDown_LineShadow.SetRange(valueRangeArr[2]);

            this.label_shadowArange.Text = rangeStrArr[3];
            numericUpDown_shadow.SetRange(valueRangeArr[3]);

            this.label_ShadowThreeArange.Text = rangeStrArr[4];
            numericUpDown_ShadowThree.SetRange(valueRangeArr[4]);

            //行译码部分
            this.label_RowEliminateVoltage1Range.Text = rangeStrArr[5];
            numericUpDown_RowEliminateVoltage1.SetRange(valueRangeArr[5]);

            this.label_RowDownClampLimit.Text = rangeStrArr[6];
            numericUpDown_RowDownClampOne.SetRange(valueRangeArr[6]);
        }

        private void GetDataToScanBP()
        {
            // Both properties must be non-null, which the only caller checks first. The byte casts
            // keep the low eight bits, so a value of 300 would become 44; UpdateCapability runs at
            // the end on the new values.
            _scanBoardProperty.RefNumPerVs = (ushort)(_extendProperty.Factor);
            _scanBoardProperty.DclkUnitCycle = (byte)_extendProperty.FrequenceDivsion;
            _scanBoardProperty.DclkUnitCycle = (byte)_extendProperty.FrequenceDivsion;

            byte bitDepth = (byte)(_extendProperty.BitsNum);
            // All eight sub-field entries get the same depth; for example, BitsNum 14 gives eight
            // 14s.
            byte[] bitDepthArray = new byte[8]{bitDepth, bitDepth, bitDepth, bitDepth,
                                             bitDepth, bitDepth, bitDepth, bitDepth,};
            _scanBoardProperty.SubFieldPart = bitDepthArray;
            _scanBoardProperty.ShiftUnitNum = (ushort)(_extendProperty.ShiftLenth);

            //6100 Scan CLK Start
            _scanBoardProperty.GCLKPhase = (byte)(_extendProperty.PositiveScan);
            _scanBoardProperty.GCLKDuty = (byte)(_extendProperty.NegetiveScan);
            //6100 Scan CLK End
            UpdateCapability();
        }

        private void UpdateMaxRefresh(ChipLS6853ExtendProperty lsData)
        {
            // Entries are matched to MaxRefreshRate as strings. With a list of 60, 120, 240 and a
            // rate of 120 the index is 1. A rate of 100 runs off the end, the index becomes 3, and
            // the last entry, 240, is selected. An empty list sets -1, meaning no selection.
            // Exceptions are logged and swallowed.
            try
            {
                if (lsData == null)
                {
                    return;
                }

                int index = 0;

                comboBox_MaxRefresh.Items.Clear();
                foreach (int refreshValue in lsData.MaxRefreshRateList)
                {
                    comboBox_MaxRefresh.Items.Add(refreshValue.ToString());
                }

                foreach (int refreshValue in lsData.MaxRefreshRateList)
                {
                    if (refreshValue.ToString() == lsData.MaxRefreshRate.ToString())
                    {
                        break;
                    }
                    index = index + 1;
                }

                if (index == lsData.MaxRefreshRateList.Count)
                {
                    this.comboBox_MaxRefresh.SelectedIndex = index - 1;
                }
                else
                {
                    this.comboBox_MaxRefresh.SelectedIndex = index;
                }
            }
            catch (Exception ex)
            {
                _logger.InfoFormat(ex.ToString());
            }
        }

        private void InitializationFromData()
        {
            // Returns early until both properties exist. The board's own ChipPropey wins when it
            // is an LS6853 property, otherwise the current one is kept. ReadParamaters loads
            // values for the board's decode type before the controls are filled from them.
            if ((_extendProperty == null) || (_scanBoardProperty == null))
            {
                return;
            }
            _extendProperty = (_scanBoardProperty.ChipPropey as ChipLS6853ExtendProperty) ?? _extendProperty;

            _extendProperty.ReadParamaters(false, _scanBoardProperty.StandardLedModuleProp.DecType);
            UpdateParamtersUI(_extendProperty);

            // The scan board stores gamma in tenths, so a GammaValue of 28 becomes 2.8 here.
            _extendProperty.GammaValue = ((ScanBoardProperty)_scanBoardProperty).GammaValue * 1f / 10;
        }

        private bool IsVaildProperties
        {
            get
            {
                // Checks the fields, so it is true only when both the scan board property and the
                // _extendProperty field are set.
                return (_scanBoardProperty != null) && (this._extendProperty != null);
            }
        }

        private void SaveGammaTable()
        {
            // The file is rebuilt from scratch as gamma*0#255#start#max#v0,...,vn, where gamma is
            // the raw tenths value and the table is regenerated from it. For gamma 28, start 0 and
            // max 65535 the text begins 28*0#255#0#65535#. The listener is closed on both the
            // normal and the catch path.
            String strFile1 = ConstValue.CONFIG_FOLDER + "Sc6618.gamdat";
            File.Delete(strFile1);

            TextWriterTraceListener Mytwtl = new TextWriterTraceListener(strFile1, "GammaValueFile");
            Mytwtl.Flush();
            try
            {
                int[] GammaValueTable = _extendProperty.GetNewGammaTable(((ScanBoardProperty)_scanBoardProperty).GammaValue * 1f / 10,
                                         _extendProperty.GammaStartValue, _extendProperty.GammaShift, _extendProperty.GammaMaxValue,0);

                Mytwtl.Write(((ScanBoardProperty)_scanBoardProperty).GammaValue.ToString() + "*");
                Mytwtl.Write(((ushort)0).ToString() + "#");
                Mytwtl.Write(((ushort)255).ToString() + "#");
                Mytwtl.Write(_extendProperty.GammaStartValue.ToString() + "#");
                Mytwtl.Write(_extendProperty.GammaMaxValue.ToString() + "#");

                if (null != GammaValueTable)
                {
                    // Every value except the last is followed by a comma, and the last is written
                    // bare, so the list has no trailing comma.
                    for (int i = 0; i < GammaValueTable.Length - 1; i++)
                    {
                        Mytwtl.Write(GammaValueTable[i].ToString() + ",");
                    }
                    Mytwtl.Write(GammaValueTable[GammaValueTable.Length - 1].ToString());
                }
                Mytwtl.Flush();
                Mytwtl.Close();
            }
            catch (Exception ex)
            {
                _logger.InfoFormat(ex.ToString()); 
                Mytwtl.Flush();
                Mytwtl.Close();
            }
        }

        /// <summary>
        /// 更新编解码UC的值
        /// </summary>
        /// <param name="_extendProperty"></param>
        private void UpdateParamtersUI(ChipLS6853ExtendProperty _extendProperty)
        {
            try
            {
                // The parameter hides the field of the same name: IsVaildProperties still tests
                // the fields, while the body reads the argument. _isChange stays true for the
                // whole fill and is cleared on both the normal and the exception path.
                this._isChange = true;
                if (IsVaildProperties)
                {
                    // 移位时钟
                    comboBox_ShiftClock.Items.Clear();
                    int index = 0;

                    foreach (double shileClock in _extendProperty.ShiftClockList)
                    {
                        comboBox_ShiftClock.Items.Add(shileClock.ToString("f4"));
                    }

                    string itemSel = _extendProperty.ShiftClock.ToString("f4");
                    index = comboBox_ShiftClock.Items.IndexOf(itemSel);
                    // Items and the lookup key both use four decimals, so the match is by string;
                    // for example, 12.5 becomes 12.5000. An unknown clock falls back to the first
                    // entry. Selecting raises WhenCBShiftClockSelectedIndexChanged while _isChange
                    // is set, so it takes its GetDataToScanBP branch.
                    comboBox_ShiftClock.SelectedIndex = index >= 0 ? index : 0;

                    // 最大刷新率
                    this.comboBox_MaxRefresh.Items.Clear();

                    foreach (int refreshRate in _extendProperty.MaxRefreshRateList)
                    {
                        this.comboBox_MaxRefresh.Items.Add(refreshRate.ToString());
                    }

                    string itemRefreshSel = _extendProperty.MaxRefreshRate.ToString();
                    index = comboBox_MaxRefresh.Items.IndexOf(itemRefreshSel);
                    // The refresh list uses the same lookup with fallback; its selection handler
                    // returns at once because _isChange is set.
                    comboBox_MaxRefresh.SelectedIndex = index >= 0 ? index : 0;

                    //亮度有效率
                    UpdateUIShowByDecodeType(_scanBoardProperty.StandardLedModuleProp.DecType);

                    // Must run before the mode combo is refilled below, because it replaces
                    // _rowEliminateMode for this decode type; it also reapplies the SDK ranges.
                    UpdateUCDataByDecodeType(_scanBoardProperty.StandardLedModuleProp.DecType);

                    this.lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";

                    this.SetNumericUpDownControlValue(numericUpDown_Conpensate, _extendProperty.ClockPhase);
                    //行消影模式
                    this.comboBox_RowEliminateModeOne.Items.Clear();

                    for (int i = 0; i < _rowEliminateMode.Length; i++)
                    {
                        this.comboBox_RowEliminateModeOne.Items.Add(_rowEliminateMode[i]);
                    }


                    if (this.comboBox_RowEliminateModeOne.Items.Count > 0)
                    {
                        // RowEliminateModeOne must fall inside the list just built. An
                        // out-of-range index throws, and the catch logs it, leaving the numerics
                        // after this point unfilled.
                        this.comboBox_RowEliminateModeOne.SelectedIndex = _extendProperty.RowEliminateModeOne;
                    }


                    //影区三
                    this.SetNumericUpDownControlValue(numericUpDown_ShadowThree, _extendProperty.ShadowThree);
                    //影区
                    this.SetNumericUpDownControlValue(numericUpDown_shadow, _extendProperty.ShadowZone);
                    //极性0行影区
                    this.SetNumericUpDownControlValue(numericUpDown_LineShadow, _extendProperty.RowShadow);

                    //行消影电位
                    this.SetNumericUpDownControlValue(numericUpDown_RowEliminateVoltage1, _extendProperty.RowDownVoltagePointOne);

                    //行消影钳位
                    this.SetNumericUpDownControlValue(numericUpDown_RowDownClampOne,_extendProperty.RowDownVoltageClampPointOne);
                }

                this._isChange = false;
            }
            catch (Exception ex)
            {
                _logger.InfoFormat(ex.ToString());
                this._isChange = false;
            }
        }

        #endregion

        #region CodingArea

        private void OpCapValueChanged()
        {
            // Raises CapValueChanged with _isIntialUI set, then applies the SDK ranges.
            this._isIntialUI = true;
            if (CapValueChanged != null)
            {
                CapValueChanged(this, new EventArgs());
            }
            this.SetRange();
            this._isIntialUI = false;
        }


        /// <summary>
        /// 移位时钟
        /// </summary>
        private void WhenCBShiftClockSelectedIndexChanged()
        {
            try
            {
                // While code is filling the controls, or with no extend property, this only
                // mirrors chip data to the scan board through GetDataToScanBP, with both flags
                // cleared for the call and then both set to true. Only a user choice reaches
                // UpdateShiftClock below.
                if (this._isChange || (_extendProperty == null))
                {
                    if ((_extendProperty != null) && (_scanBoardProperty != null) && (_senderProperty != null))
                    {
                        _isChange = false;
                        _isIntialUI = false;//保证其他数据也能再次构造，也能更新gamma表
                        GetDataToScanBP();
                        _isChange = true;
                        _isIntialUI = true;
                    }
                    return;
                }

                double orgShiftClock = this._extendProperty.ShiftClock;

                // A result of 0 means the clock was accepted; the controls are then refilled from
                // the recomputed property.
                int result = _extendProperty.UpdateShiftClock(Convert.ToDouble(this.comboBox_ShiftClock.SelectedItem));

                if (result == 0)
                {
                    UpdateParamtersUI(_extendProperty);
                }
                else
                {
                    string Msg = CustomTransform.GetLanguageStringDefault("DclkClockError", _hsTable, "移位时钟太小！");
                        CustomMessageBox.ShowCustomMessageBox(ParentForm, Msg, "",
                                                             MessageBoxButtons.OK, MessageBoxIconType.Warning);
                       // Restoring the old selection raises this handler again with the original
                       // clock, which therefore passes through UpdateShiftClock once more.
                       int index = this.comboBox_ShiftClock.Items.IndexOf(orgShiftClock.ToString("f4"));
                       comboBox_ShiftClock.SelectedIndex = index >= 0 ? index : 0;
                        
                }
            }
            catch (Exception ex)
            {
                _logger.InfoFormat(ex.ToString());
            }
        }

        private void numericUpDown_Conpensate_ValueChanged(object sender, EventArgs e)
        {
            // Only user edits are written; values set by code while _isChange is true are skipped.
            if (this._isChange || (_extendProperty == null))
            {
                return;
            }

            int clockphase = (int)(this.numericUpDown_Conpensate.Value);
            _extendProperty.UpdateClockPhase(clockphase);
        }        

        private void WhenCBMaxRefershSelectedIndexChanged()
        {
            if (this._isChange || (_extendProperty == null))
            {
                return;
            }

            int maxRefresh = Convert.ToInt32(this.comboBox_MaxRefresh.SelectedItem);

            // Only a real change of rate does work. The property recomputes for the new rate and
            // reapplies its current OEHiLevel. The efficiency label and the three shadow numerics
            // are then refreshed from the result before ranges are reapplied.
            if (maxRefresh != _extendProperty.MaxRefreshRate)
            {
                this._extendProperty.UpdateMaxRefresh(maxRefresh);
                this._extendProperty.UpdateOEHiLevel(_extendProperty.OEHiLevel);
                this.lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";

                numericUpDown_ShadowThree.SetNumericUpDownControlValueEx(_extendProperty.ShadowThree);
                numericUpDown_shadow.SetNumericUpDownControlValueEx(_extendProperty.ShadowZone);
                numericUpDown_LineShadow.SetNumericUpDownControlValueEx(_extendProperty.RowShadow);

               SetRange();
            }
        }

        private void crystalButton_Default_Click(object sender, EventArgs e)
        {
            if (this._isChange || (_extendProperty == null))
            {
                return;
            }

            // Puts the default phase into the phase numeric only; the property is updated by
            // numericUpDown_Conpensate_ValueChanged, not here.
            int phase = _extendProperty.GetDefaultPhase9929Self();

            SetNumericUpDownControlValue(numericUpDown_Conpensate, phase);
        }

        private void numericUpDown_LineShadow_ValueChanged(object sender, System.EventArgs e)
        {
            if (_extendProperty == null || this._isChange)
            {
                return;
            }

            // Each shadow handler follows one pattern: skip fills done by code, push the value,
            // then show the recomputed brightness efficiency as a percentage.
            int rowEleShadowValue = (int)this.numericUpDown_LineShadow.Value;
            _extendProperty.UpdateRowShadow(rowEleShadowValue);
            this.lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";
        }

        private void numericUpDown_ShadowThree_ValueChanged(object sender, EventArgs e)
        {
            if (_extendProperty == null || this._isChange)
            {
                return;
            }

            int shadowThreeValue = (int)this.numericUpDown_ShadowThree.Value;
            _extendProperty.UpdateShadowThree(shadowThreeValue);
            this.lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";
        }

        private void numericUpDown_shadow_ValueChanged(object sender, EventArgs e)
        {
            if (_extendProperty == null || this._isChange)
            {
                return;
            }

            int shdowValue = (int)this.numericUpDown_shadow.Value;
            _extendProperty.UpdateShadowZone(shdowValue);
            this.lb_BrightEcyValue.Text = _extendProperty.BrightnessEfficiency + "%";
        }

        private void comboBox_RowEliminateModeOne_SelectedIndexChanged(object sender, EventArgs e)
        {
            //行消模式
            this.SetRowEliminateMode();
        }

        private void numericUpDown_RowDownClampOne_ValueChanged(object sender, EventArgs e)
        {
            //行消影钳位
            this.SetRowDownClamp();
        }

        public void UpdateUCDataByDecodeType(DecodeType decodeType)
        {
            // Each label falls back to the given Chinese text when _hsTable lacks the key. Order
            // matters because the stored mode is an index: for DecodeType_STD_CLC_5911, index 0
            // means Enhanced and 1 means Default, while the default branch lists Close, Default,
            // Enhanced, Most enhanced.
            string strClose = CustomTransform.GetLanguageStringDefault("Close", _hsTable, "关闭");
            string strDefault = CustomTransform.GetLanguageStringDefault("Default", _hsTable, "默认");
            string strEhanced = CustomTransform.GetLanguageStringDefault("Ehanced", _hsTable, "增强");
            string strMostEhanced = CustomTransform.GetLanguageStringDefault("MostEhanced", _hsTable, "最强");
            string strMostDecrease = CustomTransform.GetLanguageStringDefault("MostDecrease", _hsTable, "最弱");
            switch (decodeType)
            {
                case DecodeType.DecodeType_RUN_5026:
                    _rowEliminateMode = new string[] { strDefault, strEhanced };
                    break;
                case DecodeType.DecodeType_STD_RUN_9951:
                    _rowEliminateMode = new string[] { strMostDecrease, strEhanced, strMostEhanced, strDefault };
                    break;
                case DecodeType.DecodeType_LGX_5828:
                case DecodeType.DecodeType_LGX_9990:
                case DecodeType.DecodeType_STD_LGX_9929:
                    _rowEliminateMode = new string[] { strDefault, strEhanced };
                    break;
                case DecodeType.DecodeType_STD_CLC_5911:
                    _rowEliminateMode = new string[] { strEhanced, strDefault };
                    break;
                case DecodeType.DecodeType_STD_RUN5950:
                    _rowEliminateMode = new string[] { strMostDecrease, strDefault, strEhanced, strMostEhanced };
                    break;
                case DecodeType.DecodeType_MBI5026:
                case DecodeType.DecodeType_MBI5053:
                    _rowEliminateMode = new string[] { strMostDecrease, strDefault, strEhanced, strMostEhanced };
                    break;
                case DecodeType.DecodeType_STD_5828:
                case DecodeType.DecodeType_STD_59292:
                case DecodeType.DecodeType_RUN_9951:
                case DecodeType.DecodeType_ICN2053:
                    _rowEliminateMode = new string[] { strMostDecrease, strDefault, strEhanced, strMostEhanced };
                    break;
                case DecodeType.DecodeType_STD_LGX_9929Q:
                case DecodeType.DecodeType_STD_LGX_99299:
                    _rowEliminateMode = new string[] { strClose, strDefault, strEhanced, strMostEhanced };
                    break;
                case DecodeType.DecodeType_STD_MBI5025:
                case DecodeType.DecodeType_STD_MBI5123:
                case DecodeType.DecodeType_STD_MBI5153:
                case DecodeType.DecodeType_STD_MBI5153_4:
                case DecodeType.DecodeType_MBI5252:
                case DecodeType.DecodeType_STD_MBI5038:
                case DecodeType.DecodeType_STD_MBI5036:
                case DecodeType.DecodeType_STD_MBI5255:
                case DecodeType.DecodeType_v5_12_RUN_5950G:
                case DecodeType.DecodeType_v5_12_RUN_99512:
                case DecodeType.DecodeType_MBI5333:
                case DecodeType.DecodeType_MBI5253J:
                case DecodeType.DecodeType_RUN_5950:
                case DecodeType.DecodeType_5828H_5958:
                case DecodeType.DecodeType_5958G_2020A:
                    _rowEliminateMode = new string[] { strClose, strDefault, strEhanced, strMostEhanced };
                    break;
                default:
                    _rowEliminateMode = new string[] { strClose, strDefault, strEhanced, strMostEhanced };
                    break;
            }

            SetRange();
        }

        private void SetRowEliminateMode()
        {
            if ((_extendProperty == null) || (this._isChange))
            {
                return;
            }

            int rowModeOne = this.comboBox_RowEliminateModeOne.SelectedIndex;
            // The second and third combos are hidden for most decode types and get no selection
            // from this code, so they pass -1 unless picked while visible.
            int rowModeTwo = this.comboBox_RowEliminateModeTwo.SelectedIndex;
            int rowModeThree = this.comboBox_RowEliminateModeThree.SelectedIndex;
            this._extendProperty.UpdateRowEliminateMode(rowModeOne, rowModeTwo, rowModeThree);
        }

        private void SetRowDownClamp()
        {
            if ((_extendProperty == null) || (this._isChange))
            {
                return;
            }
            int rowVoltagePointOne = (int)this.numericUpDown_RowDownClampOne.Value;
            // Only the first clamp point can be edited here; the other two are always sent as 0.
            _extendProperty.UpdateRowDownVoltageClampPoint(rowVoltagePointOne, 0, 0);
        }

        public virtual void UpdateUIShowByDecodeType(DecodeType decodeType)
        {
            // Voltage controls are shown first and hidden again only for the two LGX types. In the
            // fallback branch the clamp range label moves to the right edge of its numeric: with
            // the layout values 132 + 51 it lands at X 183 with Y unchanged. The other branches
            // leave it where it is.
            this.label_RowEliminateVoltage1.Visible = this.label_RowEliminateVoltage1Range.Visible = this.numericUpDown_RowEliminateVoltage1.Visible = true;

            if ((decodeType == DecodeType.DecodeType_RUN_5126) || (decodeType == DecodeType.DecodeType_MBI5026) || (decodeType == DecodeType.DecodeType_5958G_2020A))
            {
                comboBox_RowEliminateModeTwo.Visible = (true);
                comboBox_RowEliminateModeThree.Visible = (true);
            }
            else if ((decodeType == DecodeType.DecodeType_LGX_5828) || (decodeType == DecodeType.DecodeType_LGX_99299))
            {
                comboBox_RowEliminateModeTwo.Visible = (false);
                comboBox_RowEliminateModeThree.Visible = (false);

                this.label_RowEliminateVoltage1.Visible = this.label_RowEliminateVoltage1Range.Visible = this.numericUpDown_RowEliminateVoltage1.Visible = false;
            }
            else
            {
                comboBox_RowEliminateModeTwo.Visible = (false);
                comboBox_RowEliminateModeThree.Visible = (false);
                this.label_RowDownClampLimit.Location = new Point(this.numericUpDown_RowDownClampOne.Location.X + this.numericUpDown_RowDownClampOne.Size.Width,
                                                                  this.label_RowDownClampLimit.Location.Y);
            }
        }

        private void numericUpDown_RowEliminateVoltage1_ValueChanged(object sender, EventArgs e)
        {
            if (_extendProperty == null || this._isChange)
            {
                return;
            }
            int rowVoltagePointOne = (int)this.numericUpDown_RowEliminateVoltage1.Value;
            // Only point one comes from the UI; points two and three are resent with their current
            // property values.
            this._extendProperty.UpdateRowDownVoltagePoint(rowVoltagePointOne, _extendProperty.RowDownVoltagePointTwo, _extendProperty.RowDownVoltagePointThree);
        }

        #endregion
    }
}
