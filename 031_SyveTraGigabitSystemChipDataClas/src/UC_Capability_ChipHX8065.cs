/*
 * Provides an editor for HX8065 chip timing settings: data-clock frequency, phase and duty cycle,
 * the gray-clock divider (P, M, N), sub-fields per refresh, low-gray high-brush level and wait
 * time. Setting ScanBdProperty or SenderProperty runs UpdateParameters, which loads the controls
 * from the property while _bInitControl is raised, and then UpdateCapability. Each change handler
 * writes the user's choice back into ScanBdProperty and its ChipHX8065RGBVExtendProperty, then
 * calls UpdateCapability. UpdateCapability recomputes the derived figures (refresh rate, gray
 * scale, brightness efficiency, GCLK MHz) and raises CapValueChanged. The static
 * stc_ShiftClockUnitCycle table links each shown MHz value to its unit-cycle count, and
 * _currentRStatus tells SavePMN which divider table to search.
 */
namespace SyveTra.GigabitSystem.ChipDataClass
{
    using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
    using SyveTra.GigabitSystem.Common;
    using SyveTra.GigabitSystem.UI.NewChip;
    using Nova.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Exported under the UC_Capability_Base contract, so a MEF composition that imports that type
    /// can obtain this control.
    /// </summary>
    [Export(typeof(UC_Capability_Base))]
    public class UC_Capability_ChipHX8065 : UC_Capability_Base, ICapabilityUserControl
    {
        // Fields
        private GroupBox groupBox_PerformanceParameter;
        private Label label_lineMultiple50;
        private Nova.Control.ComboBoxWithTooltip cb_partNumPerRef;
        private TextBox TB_RefreshRate1;
        private Label lb_HZ;
        private Label label_LEDRefreshRate50;
        private Label label_GrayScale50;
        private Label lb_BrightEcyValue;
        private Label label_BrightEfficiency50;
        private Label lb_GCLKMHZ;
        private Label label_gclkFreq50;
        private GroupBox groupBox_GrayClock;
        private Label lb_OccupyPercent;
        private Nova.Control.ComboBoxWithTooltip cb_Occupy;
        private Nova.Control.ComboBoxWithTooltip cb_Phase;
        private Label lb_MHZ;
        private Nova.Control.ComboBoxWithTooltip cb_ShiftClock;
        private Label label_ShiftClock50;
        private Label label_Occupy50;
        private Label label_Phase50;
        private GroupBox groupBox_DataClock;
        private ToolTip toolTip1;
        /// <summary>
        /// Each entry pairs a data-clock unit-cycle count (Value) with the MHz text shown for it
        /// (UIValue, 125 divided by the count, to one decimal). The list is static, so every
        /// instance shares one table, and InitDClockControl clears and refills it.
        /// </summary>
        private static List<ShiftClockMapTable> stc_ShiftClockUnitCycle = new List<ShiftClockMapTable>();
        private TextBox TB_GrayScale;
        private TextBox TB_gclkFreq;
        private Nova.Control.ComboBoxWithTooltip cb_RPMN;
        private Label label_ICLKDIVNum;
        private UC_CapabilityDecode uC_CapabilityDecode1;
        /// <summary>
        /// Its ScanBdCap is recomputed in UpdateCapability and supplies brightness efficiency and
        /// the GCLK units per scan.
        /// </summary>
        private ChipHX8065Info _chipInfo = null;
        /// <summary>
        /// Raised while code sets controls from the property; the Save methods check it so that
        /// programmatic selections are not written back.
        /// </summary>
        private bool _bInitControl = false;
        private Panel panel_SettingRefreshRate;
        /// <summary>
        /// Divider rows for the three shift-clock bands (up to 8 MHz, up to 16 MHz, above).
        /// InitRControl picks one of them and SavePMN searches it.
        /// </summary>
        PMNRStruct[] PMNRStruct8Data = null;
        PMNRStruct[] PMNRStruct16Data = null;
        PMNRStruct[] PMNRStruct24Data = null;
        /// <summary>
        /// Band (8, 16 or 24) last chosen by InitRControl; stays -1 until then, and SavePMN then
        /// falls back to the 16 table.
        /// </summary>
        private int _currentRStatus = -1;

        private Label label_GclkWaitTime;
        private NumericUpDown numericUpDown_WaitTime;
        private Label label_CustomRefreshRateRange;
        private ScanBoardProperty _scanBdProperty = null;
        private SenderProperty _senderProperty = null;
        private Label label_LowGrayHighBrushLevel;
        private Nova.Control.ComboBoxWithTooltip comboBoxWithTooltip_LowGrayHighBrushLevel;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Forwards the interface member to the inherited IsUseDSignal.
        /// </summary>
        bool ICapabilityUserControl.IsUseDSignal { get => IsUseDSignal; set => IsUseDSignal = value; }

        #region Init
        /// <summary>
        /// Called from the constructor and again on every UpdateParameters, which replaces the
        /// arrays each time.
        /// </summary>
        private void initPMNDatas()
        {
            // In every row R equals P/(M*N), for example 10/(1*4) = 2.5 and 9/(1*2) = 4.5.
            // UpdateCapability relies on this when it computes GCLK from P, M and N.
            PMNRStruct8Data = new PMNRStruct[] 
            { 
                new PMNRStruct{R =2.5f, P= 10, M= 1, N= 4}, 
                new PMNRStruct{R =4.5f, P= 9, M= 1, N= 2}, 
                new PMNRStruct{R =5, P= 10, M= 1, N= 2}, 
                new PMNRStruct{R =9, P= 9, M= 1, N= 1}, 
                new PMNRStruct{R =10, P= 10, M= 1, N= 1},  
            };
            PMNRStruct16Data = new PMNRStruct[] 
            { 
                new PMNRStruct{R =1.25f, P= 10, M= 2, N= 4}, 
                new PMNRStruct{R =2.25f, P= 9, M= 2, N= 2},
                new PMNRStruct{R =2.5f, P= 10, M= 2, N= 2}, 
                new PMNRStruct{R =4.5f, P= 9, M= 2, N= 1}, 
                new PMNRStruct{R =5, P= 10, M= 2, N= 1},  
            };
            PMNRStruct24Data = new PMNRStruct[] 
            { 
                new PMNRStruct{R =1.25f, P= 10, M= 4, N= 2}, 
                new PMNRStruct{R =2.5f, P= 10, M= 4, N= 1}
            };
        }
        #endregion
        #region Properties
        /// <summary>
        /// 扫描板能力参数
        /// </summary>
        public IScanBoardNewCapability ScanBdCapability { get { return _chipInfo.ScanBdCap as IScanBoardNewCapability; } }
        /// <summary>
        /// The decode sub-control receives the property first, so it is already current when
        /// UpdateParameters calls its own UpdateParameters.
        /// </summary>
        public ScanBoardProperty ScanBdProperty
        {
            get { return _scanBdProperty; }
            set 
            { 
                _scanBdProperty = value;
                uC_CapabilityDecode1.ScanBdProperty = _scanBdProperty;
                this.UpdateParameters();
                this.UpdateCapability();
            }
        }

        /// <summary>
        /// 扫描板发送属性
        /// </summary>
        public SenderProperty SenderProperty
        {
            // FieldRate from this property feeds the refresh and capability figures;
            // UpdateCapability does nothing until both properties are set.
            get { return _senderProperty; }
            set { _senderProperty = value; this.UpdateParameters(); this.UpdateCapability(); }
        }

        /// <summary>
        /// 时钟频率和相位对应的参数值
        /// </summary>
        public ClockAndPhaseValue ClkAndPhase { get; set; }

        /// <summary>
        /// True only when the base class checks (IsAllParasValid) and the decode sub-control both
        /// pass.
        /// </summary>
        public bool IsParametersValidate
        {
            get
            {
                bool iret = IsAllParasValid();
                iret = iret && uC_CapabilityDecode1.IsParametersValidate;
                return iret;
            }
        }
        #endregion
        /// <summary>
        /// 当芯片能力值更改后触发事件
        /// </summary>
        public event EventHandler CapValueChanged;

        /// <summary>
        /// InitializeComponent must run first because it creates uC_CapabilityDecode1, which the
        /// following lines configure; the decode control gets the inherited language tables and a
        /// callback that recomputes this control's capability.
        /// </summary>
        public UC_Capability_ChipHX8065()
        {
            this.InitializeComponent();
            this.ChipType = new ChipType((ushort)EmNovaChipType.Chip_HX8065, false);
            _chipInfo = new ChipHX8065Info();

            initPMNDatas();
            uC_CapabilityDecode1.UpdateLanguage(_hsTable, _hsProtocalTable);
            uC_CapabilityDecode1.IsPWMChip = _chipInfo.IsPWMChip;
            uC_CapabilityDecode1.DecodeValueChanged = OnDecodeValueChanged;
            this.DoubleBuffered = true;
        }

        private void OnDecodeValueChanged()
        {
            UpdateCapability();
        }

        /// <summary>
        /// 保存参数到扫描板属性
        /// </summary>
        public void SaveParameter()
        {
            // Writes every control back; the shift clock goes first because the phase list and the
            // duty-cycle high count depend on the DclkUnitCycle it stores.
            SaveShiftClock(); //double check when save
            SaveOccupy();
            SavePhase();
            SavePartNumPerRef();
            SaveLowGrayHighBrushLevel();
            SavePMN();
            uC_CapabilityDecode1.SaveParameter();
            SaveDateToReg();
        }

        /// <summary>
        /// Does nothing while ScanBdProperty is null. The order matters: the clock table is filled before
        /// UpdateDClock looks values up in it, and the shift clock is shown before InitRControl
        /// reads it to choose the divider band.
        /// </summary>
        public void UpdateParameters()
        {
            if (_scanBdProperty == null)
            {
                return;
            }
            InitDClockControl();
            InitPhaseControl();
            UpdateDClock();
            InitRControl();
            IntiPartNumPerRef();
            IntiLowGrayHighBrushLevel();
            initPMNDatas();
            UpdatePhase();
            UpdateOccupy();
            UpdatePatrNumPerRef();
            UpdateLowGrayHighBrushLevel();
            // ChipPropey must be a ChipHX8065RGBVExtendProperty; otherwise the as cast yields null
            // and the member access throws. The same holds for every such cast in this class.
            SetNumericUpDownControlValue(numericUpDown_WaitTime, (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).WaitTimes);
            uC_CapabilityDecode1.UpdateParameters();
            UpdateCapability();
        }

        public void UpdateCapability()
        {
            if (_scanBdProperty != null && _senderProperty != null)
            {
                // The capability object is recomputed before its BrightEfficiency and
                // TotalGclkUnitNumPerScan are read below.
                _chipInfo.ScanBdCap.UpdateParameters(_scanBdProperty, _senderProperty.FieldRate);
                // Refresh rate is refreshes per frame times field rate, e.g. 16 * 60 = 960 Hz,
                // shown with no decimals.
                TB_RefreshRate1.Text = (_scanBdProperty.RefNumPerVs * _senderProperty.FieldRate).ToString("f0");
                // Update18BitUI further down may replace this text with the depth plus 2.
                TB_GrayScale.Text = _scanBdProperty.GrayDepth.ToString();

                // A negative efficiency is shown as 0; 0.8734 is shown as 87.34%.
                float fBrightEfficiency = (_chipInfo.ScanBdCap.BrightEfficiency >= 0) ? _chipInfo.ScanBdCap.BrightEfficiency : 0;
                lb_BrightEcyValue.Text = (fBrightEfficiency * 100).ToString("f2") + "%";

                // P is cast to float so the quotient is not truncated. The rows give 2.5 for P=10,
                // M=1, N=4.
                float gclkFreqFloat = ((float)(_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).P) / ((_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).M * (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).N);
                // The clock MHz is rounded to one decimal before the multiply, so the result
                // matches the text in the shift-clock combo. Example: unit cycle 25 gives 5.0, and
                // with P/(M*N) = 5 the result is 25.0 MHz.
                string sDcnt = (125.0f / _scanBdProperty.DclkUnitCycle).ToString("f1");
                TB_gclkFreq.Text = ((float.Parse(sDcnt)) * gclkFreqFloat).ToString("f1");

                // The decode sub-control is marked invalid when a scan holds fewer than one GCLK
                // unit.
                if (_chipInfo.ScanBdCap.TotalGclkUnitNumPerScan < 1)
                {
                    uC_CapabilityDecode1.SetUCValid(false);
                }
                else
                {
                    uC_CapabilityDecode1.SetUCValid(true);
                }
                // Keeps gray depth and sub-field count in the chip property in step with every
                // recompute.
                SaveDateToReg();
                // 点满足条件：(0 < ROW < (1024/SubFileds * refNumPerFiled / reg.reg_LowGrayHighBripttLevel) -1
                int RPF = _scanBdProperty.RefNumPerVs > 255 ? 255 : _scanBdProperty.RefNumPerVs;
                // Integer arithmetic, so SubFields and the brush level must be nonzero. With 16
                // sub-fields, 16 refreshes and level 8: 1024/16 = 64, 64*16/8 - 1 = 127, which is
                // valid. With 4 sub-fields, 255 refreshes and level 1: 256*255 - 1 = 65279, which
                // exceeds 16383.
                int limitMtx = ((1024 / _scanBdProperty.SubFields) * RPF / (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).Reg_LowGrayHighBrushLevel) - 1;
                if (limitMtx > 16383)
                {
                    SetParametesValid(SBCapNameType.PartPortNumPerRef, cb_partNumPerRef, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.PartPortNumPerRef, cb_partNumPerRef, true);
                }
                // 18 bit
                Update18BitUI();
                // Raised last, so listeners read the fully updated displays.
                if (CapValueChanged != null)
                {
                    CapValueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Copies GrayDepth and SubFields into the chip property; it assumes _scanBdProperty is
        /// set, since SaveParameter calls it without a check.
        /// </summary>
        private void SaveDateToReg()
        {
            (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).GrayDepth = _scanBdProperty.GrayDepth;
            (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).SubField = (byte)_scanBdProperty.SubFields;
        }
        /// <summary>
        /// 判断是否为18bit显示，是则灰度级数加2
        /// </summary>
        public override void Update18BitUI()
        {
            // In 18-bit mode two levels are added, capped at 16: 14 gives 16, and 15 also gives
            // 16.
            if (_scanBdProperty == null)
            {

            }
            else
            {
                int gray18 = _scanBdProperty.Enable18BitModel ? 2 : 0;
                TB_GrayScale.Text = (_scanBdProperty.GrayDepth + gray18 > 16 ? 16 : _scanBdProperty.GrayDepth + gray18).ToString();
            }
        }
        #region Events

        /// <summary>
        /// Order matters: store the new unit cycle, redisplay it, rebuild the divider list for the
        /// band of the new clock, recompute, then let the decode control refresh its ranges.
        /// </summary>
        private void cb_ShiftClock_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveShiftClock();
            this.UpdateDClock();
            this.InitRControl();
            this.UpdateCapability();
            uC_CapabilityDecode1.UpdateParamsRange();
        }

        private void cb_Phase_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SavePhase();
            this.UpdateCapability();
        }

        private void cb_Occupy_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveOccupy();
            this.UpdateCapability();
        }

        /// <summary>
        /// Text typed into the editable combo is saved at once, just as a list selection is.
        /// </summary>
        private void cb_Occupy_TextChanged(object sender, EventArgs e)
        {
            cb_Occupy_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Cancelling keeps focus in the combo until the text is an integer from 25 to 75. Each
        /// message comes from the language table, with a built-in fallback.
        /// </summary>
        private void cb_Occupy_Validating(object sender, CancelEventArgs e)
        {
            int value;
            if (!int.TryParse(cb_Occupy.Text, out value))
            {
                e.Cancel = true;
                string strTipOccupy = "";
                if (!CustomTransform.GetLanguageString("OccupyMustBeInt", _hsTable, out strTipOccupy))
                {
                    strTipOccupy = "占空比必须为整数！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm,
                                                      strTipOccupy,
                                                      "",
                                                      System.Windows.Forms.MessageBoxButtons.OK,
                                                      MessageBoxIconType.Information);
            }
            else if (value < 25 || value > 75)
            {
                e.Cancel = true;
                string sOCC = "";
                if (!CustomTransform.GetLanguageString("OccupyMustBe20T75", _hsTable, out sOCC))
                {
                    sOCC = "占空比必须在25-75之间！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm,
                                                      sOCC,
                                                      "",
                                                      System.Windows.Forms.MessageBoxButtons.OK,
                                                      MessageBoxIconType.Information);
            }
        }

        private void cb_RPMN_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePMN();
            UpdateCapability();
        }

        private void cb_partNumPerRef_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePartNumPerRef();
            UpdateCapability();
        }

        #endregion
        #region SaveParameter
        /// <summary>
        /// Returns early during control loading, with no selection, or with no property.
        /// </summary>
        private void SaveShiftClock()
        {
            if (_bInitControl || cb_ShiftClock.SelectedIndex == -1 || _scanBdProperty == null)
            {
                return;
            }
            try 
            {
                // Text and UIValue both come from the same one-decimal string, so exact float
                // equality finds the entry; if none matches, DclkUnitCycle is left unchanged.
                float fClock = float.Parse(cb_ShiftClock.Text);
                for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++)
                {
                    if (stc_ShiftClockUnitCycle[i].UIValue == fClock)
                    {
                        _scanBdProperty.DclkUnitCycle = stc_ShiftClockUnitCycle[i].Value;
                        break;
                    }
                }
                // The phase list is rebuilt for the new cycle count. The old phase is kept if it
                // still fits; otherwise the last phase is chosen, e.g. phase 20 with 12 cycles
                // becomes 11.
                int nPhase = cb_Phase.SelectedIndex;
                InitPhaseControl();
                if (nPhase >= _scanBdProperty.DclkUnitCycle)
                {
                    cb_Phase.SelectedIndex = cb_Phase.Items.Count - 1;
                }
                else
                {
                    cb_Phase.SelectedIndex = nPhase;
                }
                _scanBdProperty.DclkPhase = (byte)cb_Phase.SelectedIndex;
                // The GCLK rate is tied to the data-clock unit cycle.
                _scanBdProperty.GCLKRate = _scanBdProperty.DclkUnitCycle; ;
                this.SetParametesValid(SBCapNameType.ShiftClockFrequency, cb_ShiftClock, true);
            }
            catch (Exception ex)
            {
                // A parse failure marks the shift clock invalid and reports the exception text.
                this.SetParametesValid(SBCapNameType.ShiftClockFrequency, cb_ShiftClock, false);
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, ex.Message);
            }
        }

        /// <summary>
        /// Non-numeric text is ignored here; the Validating handler reports it.
        /// </summary>
        private void SaveOccupy()
        {
            if (!_bInitControl)
            {
                try
                {
                    float fTmp;
                    if (!float.TryParse(cb_Occupy.Text, out fTmp))
                    {
                        return;
                    }
                    // An out-of-range ratio is stored as 75 and the combo is marked invalid.
                    if (fTmp > 75 || fTmp < 25)
                    {
                        fTmp = 75;
                        this.SetParametesValid(SBCapNameType.DRateFrequencyPerLinePixel, cb_Occupy, false);
                    }
                    else
                    {
                        this.SetParametesValid(SBCapNameType.DRateFrequencyPerLinePixel, cb_Occupy, true);
                    }
                    if (_scanBdProperty != null)
                    {
                        _scanBdProperty.DclkHighRatio = (byte)(fTmp);
                        // High time in clock units, rounded by Convert.ToByte (half to even) and
                        // capped at one below the cycle count. 50% of 25 cycles is 12.5, stored as
                        // 12.
                        Byte shift = Convert.ToByte(fTmp * _scanBdProperty.DclkUnitCycle / 100.0f);
                        shift = (byte)Math.Min((int)shift, _scanBdProperty.DclkUnitCycle - 1);
                        _scanBdProperty.DclkHigh = (byte)(shift);
                    }
                }
                catch (Exception ex)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, ex.Message);
                }
            }
        }

        /// <summary>
        /// Phase values are listed from 0 upward, so the selected index is the phase itself.
        /// </summary>
        private void SavePhase()
        {
            if (!_bInitControl && _scanBdProperty != null)
            {
                _scanBdProperty.DclkPhase = (byte)cb_Phase.SelectedIndex;
            }
        }
        #endregion

        #region UpdateParameters
        /// <summary>
        /// Lists counts from 31 down to 6 as 125/count MHz, e.g. 31 gives 4.0, 25 gives 5.0 and 6
        /// gives 20.8. A text already present is not added again, so the larger count keeps it.
        /// </summary>
        private void InitDClockControl()
        {
            if (_scanBdProperty != null)
            {
                Byte byMaxDClkCnt = 31;
                Byte byMinDClkCnt = 6;
                
                cb_ShiftClock.Items.Clear();
                stc_ShiftClockUnitCycle.Clear();
                // The loop stops at 6, so the byte counter never wraps below zero.
                for (Byte i = byMaxDClkCnt; i >= byMinDClkCnt; i--)
                {
                    float clocktest = 125.0f / (i);
                    String sValue = clocktest.ToString("f1");
                    if (cb_ShiftClock.Items.Contains((object)sValue) == false)
                    {
                        cb_ShiftClock.Items.Add((object)sValue);
                        ShiftClockMapTable st = new ShiftClockMapTable();
                        st.Value = i;
                        st.UIValue = float.Parse(sValue);
                        stc_ShiftClockUnitCycle.Add(st);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the MHz text for the stored unit cycle. A count missing from the table is shown as
        /// ClkAndPhase.Clock / count and marked invalid; ClkAndPhase must be set for that branch.
        /// </summary>
        private void UpdateDClock()
        {
            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                bool iFindDcnt = false;
                for (int p = 0; p < stc_ShiftClockUnitCycle.Count; p++)
                {
                    if (stc_ShiftClockUnitCycle[p].Value == _scanBdProperty.DclkUnitCycle)
                    {
                        cb_ShiftClock.Text = stc_ShiftClockUnitCycle[p].UIValue.ToString("f1");
                        iFindDcnt = true;
                        break;
                    }
                }

                if (!iFindDcnt)
                {
                    float f = ((float)this.ClkAndPhase.Clock) / _scanBdProperty.DclkUnitCycle;
                    cb_ShiftClock.Text = f.ToString("f1");
                    this.SetParametesValid(SBCapNameType.ShiftClockFrequency, cb_ShiftClock, false);
                }
                else
                {
                    this.SetParametesValid(SBCapNameType.ShiftClockFrequency, cb_ShiftClock, true);
                }
            }
            _bInitControl = false;
        }
        /// <summary>
        /// Offers phases 0 to DclkUnitCycle - 1.
        /// </summary>
        private void InitPhaseControl()
        {
            if (_scanBdProperty != null)
            {
                cb_Phase.Items.Clear();
                for (Byte i = 0; i < _scanBdProperty.DclkUnitCycle; i++)
                {
                    cb_Phase.Items.Add(i.ToString());
                }
            }
        }
        /// <summary>
        /// A stored phase at or beyond the cycle count is flagged invalid but still shown.
        /// </summary>
        private void UpdatePhase()
        {
            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                cb_Phase.Text = _scanBdProperty.DclkPhase.ToString();
                if (_scanBdProperty.DclkPhase >= _scanBdProperty.DclkUnitCycle)
                {
                    this.SetParametesValid(SBCapNameType.DRatePhasePerLinePixel, cb_Phase, false);
                }
                else
                {
                    this.SetParametesValid(SBCapNameType.DRatePhasePerLinePixel, cb_Phase, true);
                }
            }
            _bInitControl = false;
        }

        /// <summary>
        /// Shows the stored ratio and flags values outside 25 to 75.
        /// </summary>
        private void UpdateOccupy()
        {
            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                int iOcup = _scanBdProperty.DclkHighRatio;
                cb_Occupy.Text = iOcup.ToString();
                if (iOcup > 75 || iOcup < 25)
                {
                    this.SetParametesValid(SBCapNameType.DRateFrequencyPerLinePixel, cb_Occupy, false);
                }
                else
                {
                    this.SetParametesValid(SBCapNameType.DRateFrequencyPerLinePixel, cb_Occupy, true);
                }
            }
            _bInitControl = false;
        }
        /// <summary>
        /// The band follows the selected MHz: 5.0 falls in the 8 table, 12.5 in the 16 table, 20.8
        /// in the 24 table. Item texts match the R values of their table in order, so an item index
        /// is also a row index.
        /// </summary>
        private void InitRControl()
        {
            if (_scanBdProperty == null || cb_ShiftClock.Items == null)
            {
                return;
            }
            // Raised so the selection changes below do not write P, M and N back.
            _bInitControl = true;
            this.cb_RPMN.Items.Clear();
            double clock = Convert.ToDouble(cb_ShiftClock.SelectedItem);
            if (clock <= 8)
            {
                cb_RPMN.Items.Add("2.5");
                cb_RPMN.Items.Add("4.5");
                cb_RPMN.Items.Add("5");
                cb_RPMN.Items.Add("9");
                cb_RPMN.Items.Add("10");
                for (int i = 0; i < PMNRStruct8Data.Length; i++)
                {
                    if ((_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).P == PMNRStruct8Data[i].P
                        && (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).M == PMNRStruct8Data[i].M
                        && (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).N == PMNRStruct8Data[i].N)
                    {
                        cb_RPMN.SelectedIndex = i;
                    }
                }
                // Remembered so SavePMN searches the same table the list was built from.
                _currentRStatus = 8;
            }
            else if (clock > 8 && clock <= 16)
            {
                cb_RPMN.Items.Add("1.25");
                cb_RPMN.Items.Add("2.25");
                cb_RPMN.Items.Add("2.5");
                cb_RPMN.Items.Add("4.5");
                cb_RPMN.Items.Add("5");
                for (int i = 0; i < PMNRStruct16Data.Length; i++)
                {
                    if ((_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).P == PMNRStruct16Data[i].P
                        && (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).M == PMNRStruct16Data[i].M
                        && (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).N == PMNRStruct16Data[i].N)
                    {
                        cb_RPMN.SelectedIndex = i;
                    }
                }
                _currentRStatus = 16;
            }
            else
            {
                cb_RPMN.Items.Add("1.25");
                cb_RPMN.Items.Add("2.5");
                for (int i = 0; i < PMNRStruct24Data.Length; i++)
                {
                    if ((_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).P == PMNRStruct24Data[i].P
                        && (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).M == PMNRStruct24Data[i].M
                        && (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).N == PMNRStruct24Data[i].N)
                    {
                        cb_RPMN.SelectedIndex = i;
                    }
                }
                _currentRStatus = 24;
            }
            // When no row matches the stored P, M and N, the first divider is selected.
            if (-1 == cb_RPMN.SelectedIndex)
            {
                cb_RPMN.SelectedIndex = 0;
            }
            _bInitControl = false;
        }

        /// <summary>
        /// Items are boxed ints, so IndexOf finds only 4, 8 or 16; any other SubFields value leaves
        /// no selection.
        /// </summary>
        private void IntiPartNumPerRef()
        {
            cb_partNumPerRef.Items.Clear();
            cb_partNumPerRef.Items.Add(4);
            cb_partNumPerRef.Items.Add(8);
            cb_partNumPerRef.Items.Add(16);
            cb_partNumPerRef.SelectedIndex = this.cb_partNumPerRef.Items.IndexOf(_scanBdProperty.SubFields);
        }

        private void IntiLowGrayHighBrushLevel()
        {
            comboBoxWithTooltip_LowGrayHighBrushLevel.Items.Clear();
            comboBoxWithTooltip_LowGrayHighBrushLevel.Items.Add(1);
            comboBoxWithTooltip_LowGrayHighBrushLevel.Items.Add(2);
            comboBoxWithTooltip_LowGrayHighBrushLevel.Items.Add(4);
            comboBoxWithTooltip_LowGrayHighBrushLevel.Items.Add(8);
            comboBoxWithTooltip_LowGrayHighBrushLevel.SelectedIndex = this.comboBoxWithTooltip_LowGrayHighBrushLevel.Items.IndexOf((_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).Reg_LowGrayHighBrushLevel);
        }

        /// <summary>
        /// A level not in the list falls back to the first item, 1.
        /// </summary>
        private void UpdateLowGrayHighBrushLevel()
        {
            if (_scanBdProperty == null)
            {

            }
            else
            {
                int i = this.comboBoxWithTooltip_LowGrayHighBrushLevel.Items.IndexOf((int)(_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).Reg_LowGrayHighBrushLevel);
                if (i != -1)
                {
                    comboBoxWithTooltip_LowGrayHighBrushLevel.SelectedIndex = i;
                }
                else
                {
                    comboBoxWithTooltip_LowGrayHighBrushLevel.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Writes 1 when nothing is selected; otherwise the boxed int item.
        /// </summary>
        private void SaveLowGrayHighBrushLevel()
        {
            if (_scanBdProperty == null)
            {

            }
            else
            {
                int i = 1;
                if (comboBoxWithTooltip_LowGrayHighBrushLevel.SelectedIndex != -1)
                {
                    i = (int)comboBoxWithTooltip_LowGrayHighBrushLevel.SelectedItem;
                }
                (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).Reg_LowGrayHighBrushLevel = (byte)i;
            }
        }

        private void comboBoxWithTooltip_LowGrayHighBrushLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveLowGrayHighBrushLevel();
            UpdateCapability();
        }

        /// <summary>
        /// A sub-field count not in the list falls back to the first item, 4.
        /// </summary>
        private void UpdatePatrNumPerRef()
        {
            if (_scanBdProperty == null)
            {

            }
            else
            {
                int i = this.cb_partNumPerRef.Items.IndexOf(_scanBdProperty.SubFields);
                if (i != -1)
                {
                    cb_partNumPerRef.SelectedIndex = i;
                }
                else
                {
                    cb_partNumPerRef.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Defaults to 1 with no selection and writes the count to both the property and the chip
        /// register field.
        /// </summary>
        private void SavePartNumPerRef()
        {
            if (_scanBdProperty == null)
            {

            }
            else
            {
                int i = 1;
                if (cb_partNumPerRef.SelectedIndex != -1)
                {
                    i = (int)cb_partNumPerRef.SelectedItem;
                }
                _scanBdProperty.SubFields = i;
                (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).SubField = (byte)i;
            }
        }

        /// <summary>
        /// Finds the row whose R text equals the selected text, e.g. "2.5" matches R = 2.5f. When
        /// no row matches, nothing is written.
        /// </summary>
        private void SavePMN()
        {
            if (!_bInitControl)
            {
                PMNRStruct pmn;
                switch (_currentRStatus)
                {
                    case 8:
                        pmn = PMNRStruct8Data.FirstOrDefault(x => x.R.ToString() == cb_RPMN.SelectedItem.ToString());
                        break;
                    case 16:
                        pmn = PMNRStruct16Data.FirstOrDefault(x => x.R.ToString() == cb_RPMN.SelectedItem.ToString());
                        break;
                    case 24:
                        pmn = PMNRStruct24Data.FirstOrDefault(x => x.R.ToString() == cb_RPMN.SelectedItem.ToString());
                        break;
                    default:
                        pmn = PMNRStruct16Data.FirstOrDefault(x => x.R.ToString() == cb_RPMN.SelectedItem.ToString());
                        break;
                }
                if (pmn != null)
                {
                    // Each chained assignment sets the chip register field and mirrors it into the
                    // scan-board GCLK fields.
                    _scanBdProperty.GclkFreqP = (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).P = pmn.P;
                    _scanBdProperty.GclkFreqM  = (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).M = pmn.M;
                    _scanBdProperty.GclkFreqN = (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).N = pmn.N;
                }
            }
        }
        #endregion
        #region  Gclk等待时间
        /// <summary>
        /// 设置GCLK等待时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_WaitTime_ValueChanged(object sender, EventArgs e)
        {
            // The spinner allows 0 to 63, so the byte cast keeps the value.
            if (_scanBdProperty != null)
            {
                (_scanBdProperty.ChipPropey as ChipHX8065RGBVExtendProperty).WaitTimes = (byte)numericUpDown_WaitTime.Value;
                UpdateCapability();
            }
        }

        #endregion
        /// <summary>
        /// Disposes the designer container, which owns the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the change handlers. Only cb_Occupy is editable (preset
        /// 25/50/75); the other combos are drop-down lists. Wait time ranges 0 to 63 and starts at
        /// 16.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox_PerformanceParameter = new System.Windows.Forms.GroupBox();
            this.label_LowGrayHighBrushLevel = new System.Windows.Forms.Label();
            this.comboBoxWithTooltip_LowGrayHighBrushLevel = new Nova.Control.ComboBoxWithTooltip();
            this.panel_SettingRefreshRate = new System.Windows.Forms.Panel();
            this.label_GclkWaitTime = new System.Windows.Forms.Label();
            this.numericUpDown_WaitTime = new System.Windows.Forms.NumericUpDown();
            this.label_CustomRefreshRateRange = new System.Windows.Forms.Label();
            this.TB_GrayScale = new System.Windows.Forms.TextBox();
            this.label_lineMultiple50 = new System.Windows.Forms.Label();
            this.cb_partNumPerRef = new Nova.Control.ComboBoxWithTooltip();
            this.TB_RefreshRate1 = new System.Windows.Forms.TextBox();
            this.lb_HZ = new System.Windows.Forms.Label();
            this.label_LEDRefreshRate50 = new System.Windows.Forms.Label();
            this.label_GrayScale50 = new System.Windows.Forms.Label();
            this.lb_BrightEcyValue = new System.Windows.Forms.Label();
            this.label_BrightEfficiency50 = new System.Windows.Forms.Label();
            this.lb_GCLKMHZ = new System.Windows.Forms.Label();
            this.label_gclkFreq50 = new System.Windows.Forms.Label();
            this.groupBox_GrayClock = new System.Windows.Forms.GroupBox();
            this.cb_RPMN = new Nova.Control.ComboBoxWithTooltip();
            this.label_ICLKDIVNum = new System.Windows.Forms.Label();
            this.TB_gclkFreq = new System.Windows.Forms.TextBox();
            this.lb_OccupyPercent = new System.Windows.Forms.Label();
            this.cb_Occupy = new Nova.Control.ComboBoxWithTooltip();
            this.cb_Phase = new Nova.Control.ComboBoxWithTooltip();
            this.lb_MHZ = new System.Windows.Forms.Label();
            this.cb_ShiftClock = new Nova.Control.ComboBoxWithTooltip();
            this.label_ShiftClock50 = new System.Windows.Forms.Label();
            this.label_Occupy50 = new System.Windows.Forms.Label();
            this.label_Phase50 = new System.Windows.Forms.Label();
            this.groupBox_DataClock = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.uC_CapabilityDecode1 = new SyveTra.GigabitSystem.UI.NewChip.UC_CapabilityDecode();
            this.groupBox_PerformanceParameter.SuspendLayout();
            this.panel_SettingRefreshRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WaitTime)).BeginInit();
            this.groupBox_GrayClock.SuspendLayout();
            this.groupBox_DataClock.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_PerformanceParameter
            // 
            this.groupBox_PerformanceParameter.Controls.Add(this.label_LowGrayHighBrushLevel);
            this.groupBox_PerformanceParameter.Controls.Add(this.comboBoxWithTooltip_LowGrayHighBrushLevel);
            this.groupBox_PerformanceParameter.Controls.Add(this.panel_SettingRefreshRate);
            this.groupBox_PerformanceParameter.Controls.Add(this.TB_GrayScale);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_lineMultiple50);
            this.groupBox_PerformanceParameter.Controls.Add(this.cb_partNumPerRef);
            this.groupBox_PerformanceParameter.Controls.Add(this.TB_RefreshRate1);
            this.groupBox_PerformanceParameter.Controls.Add(this.lb_HZ);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_LEDRefreshRate50);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_GrayScale50);
            this.groupBox_PerformanceParameter.Controls.Add(this.lb_BrightEcyValue);
            this.groupBox_PerformanceParameter.Controls.Add(this.label_BrightEfficiency50);
            this.groupBox_PerformanceParameter.Location = new System.Drawing.Point(5, 108);
            this.groupBox_PerformanceParameter.Name = "groupBox_PerformanceParameter";
            this.groupBox_PerformanceParameter.Size = new System.Drawing.Size(301, 175);
            this.groupBox_PerformanceParameter.TabIndex = 66;
            this.groupBox_PerformanceParameter.TabStop = false;
            this.groupBox_PerformanceParameter.Text = "性能参数";
            // 
            // label_LowGrayHighBrushLevel
            // 
            this.label_LowGrayHighBrushLevel.AutoEllipsis = true;
            this.label_LowGrayHighBrushLevel.Location = new System.Drawing.Point(10, 145);
            this.label_LowGrayHighBrushLevel.Name = "label_LowGrayHighBrushLevel";
            this.label_LowGrayHighBrushLevel.Size = new System.Drawing.Size(89, 20);
            this.label_LowGrayHighBrushLevel.TabIndex = 168;
            this.label_LowGrayHighBrushLevel.Text = "低灰高刷等级:";
            this.label_LowGrayHighBrushLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxWithTooltip_LowGrayHighBrushLevel
            // 
            this.comboBoxWithTooltip_LowGrayHighBrushLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWithTooltip_LowGrayHighBrushLevel.FormattingEnabled = true;
            this.comboBoxWithTooltip_LowGrayHighBrushLevel.Location = new System.Drawing.Point(137, 145);
            this.comboBoxWithTooltip_LowGrayHighBrushLevel.Name = "comboBoxWithTooltip_LowGrayHighBrushLevel";
            this.comboBoxWithTooltip_LowGrayHighBrushLevel.Size = new System.Drawing.Size(82, 20);
            this.comboBoxWithTooltip_LowGrayHighBrushLevel.TabIndex = 167;
            this.comboBoxWithTooltip_LowGrayHighBrushLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxWithTooltip_LowGrayHighBrushLevel_SelectedIndexChanged);
            // 
            // panel_SettingRefreshRate
            // 
            this.panel_SettingRefreshRate.Controls.Add(this.label_GclkWaitTime);
            this.panel_SettingRefreshRate.Controls.Add(this.numericUpDown_WaitTime);
            this.panel_SettingRefreshRate.Controls.Add(this.label_CustomRefreshRateRange);
            this.panel_SettingRefreshRate.Location = new System.Drawing.Point(6, 115);
            this.panel_SettingRefreshRate.Name = "panel_SettingRefreshRate";
            this.panel_SettingRefreshRate.Size = new System.Drawing.Size(273, 32);
            this.panel_SettingRefreshRate.TabIndex = 166;
            // 
            // label_GclkWaitTime
            // 
            this.label_GclkWaitTime.AutoEllipsis = true;
            this.label_GclkWaitTime.Location = new System.Drawing.Point(3, 5);
            this.label_GclkWaitTime.Name = "label_GclkWaitTime";
            this.label_GclkWaitTime.Size = new System.Drawing.Size(97, 20);
            this.label_GclkWaitTime.TabIndex = 158;
            this.label_GclkWaitTime.Text = "等待时间:";
            this.label_GclkWaitTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDown_WaitTime
            // 
            this.numericUpDown_WaitTime.Location = new System.Drawing.Point(131, 4);
            this.numericUpDown_WaitTime.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.numericUpDown_WaitTime.Name = "numericUpDown_WaitTime";
            this.numericUpDown_WaitTime.Size = new System.Drawing.Size(81, 21);
            this.numericUpDown_WaitTime.TabIndex = 270;
            this.numericUpDown_WaitTime.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.numericUpDown_WaitTime.ValueChanged += new System.EventHandler(this.numericUpDown_WaitTime_ValueChanged);
            // 
            // label_CustomRefreshRateRange
            // 
            this.label_CustomRefreshRateRange.AutoEllipsis = true;
            this.label_CustomRefreshRateRange.Location = new System.Drawing.Point(216, 6);
            this.label_CustomRefreshRateRange.Name = "label_CustomRefreshRateRange";
            this.label_CustomRefreshRateRange.Size = new System.Drawing.Size(54, 20);
            this.label_CustomRefreshRateRange.TabIndex = 99;
            this.label_CustomRefreshRateRange.Text = "(0~63) ";
            this.label_CustomRefreshRateRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TB_GrayScale
            // 
            this.TB_GrayScale.Enabled = false;
            this.TB_GrayScale.Location = new System.Drawing.Point(137, 73);
            this.TB_GrayScale.Name = "TB_GrayScale";
            this.TB_GrayScale.Size = new System.Drawing.Size(83, 21);
            this.TB_GrayScale.TabIndex = 155;
            // 
            // label_lineMultiple50
            // 
            this.label_lineMultiple50.AutoEllipsis = true;
            this.label_lineMultiple50.Location = new System.Drawing.Point(10, 44);
            this.label_lineMultiple50.Name = "label_lineMultiple50";
            this.label_lineMultiple50.Size = new System.Drawing.Size(89, 20);
            this.label_lineMultiple50.TabIndex = 154;
            this.label_lineMultiple50.Text = "刷新倍率:";
            this.label_lineMultiple50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cb_partNumPerRef
            // 
            this.cb_partNumPerRef.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_partNumPerRef.FormattingEnabled = true;
            this.cb_partNumPerRef.Location = new System.Drawing.Point(137, 44);
            this.cb_partNumPerRef.Name = "cb_partNumPerRef";
            this.cb_partNumPerRef.Size = new System.Drawing.Size(82, 20);
            this.cb_partNumPerRef.TabIndex = 153;
            this.cb_partNumPerRef.SelectedIndexChanged += new System.EventHandler(this.cb_partNumPerRef_SelectedIndexChanged);
            // 
            // TB_RefreshRate1
            // 
            this.TB_RefreshRate1.Enabled = false;
            this.TB_RefreshRate1.Location = new System.Drawing.Point(137, 17);
            this.TB_RefreshRate1.Name = "TB_RefreshRate1";
            this.TB_RefreshRate1.Size = new System.Drawing.Size(82, 21);
            this.TB_RefreshRate1.TabIndex = 146;
            // 
            // lb_HZ
            // 
            this.lb_HZ.AutoEllipsis = true;
            this.lb_HZ.Location = new System.Drawing.Point(228, 17);
            this.lb_HZ.Name = "lb_HZ";
            this.lb_HZ.Size = new System.Drawing.Size(51, 20);
            this.lb_HZ.TabIndex = 149;
            this.lb_HZ.Text = "Hz";
            this.lb_HZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_LEDRefreshRate50
            // 
            this.label_LEDRefreshRate50.AutoEllipsis = true;
            this.label_LEDRefreshRate50.Location = new System.Drawing.Point(8, 17);
            this.label_LEDRefreshRate50.Name = "label_LEDRefreshRate50";
            this.label_LEDRefreshRate50.Size = new System.Drawing.Size(89, 20);
            this.label_LEDRefreshRate50.TabIndex = 148;
            this.label_LEDRefreshRate50.Text = "视觉刷新频率:";
            this.label_LEDRefreshRate50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_GrayScale50
            // 
            this.label_GrayScale50.AutoEllipsis = true;
            this.label_GrayScale50.Location = new System.Drawing.Point(10, 70);
            this.label_GrayScale50.Name = "label_GrayScale50";
            this.label_GrayScale50.Size = new System.Drawing.Size(77, 20);
            this.label_GrayScale50.TabIndex = 145;
            this.label_GrayScale50.Text = "灰度级数:";
            this.label_GrayScale50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_BrightEcyValue
            // 
            this.lb_BrightEcyValue.AutoSize = true;
            this.lb_BrightEcyValue.Location = new System.Drawing.Point(138, 100);
            this.lb_BrightEcyValue.Name = "lb_BrightEcyValue";
            this.lb_BrightEcyValue.Size = new System.Drawing.Size(11, 12);
            this.lb_BrightEcyValue.TabIndex = 111;
            this.lb_BrightEcyValue.Text = "5";
            this.lb_BrightEcyValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_BrightEfficiency50
            // 
            this.label_BrightEfficiency50.AutoEllipsis = true;
            this.label_BrightEfficiency50.Location = new System.Drawing.Point(10, 96);
            this.label_BrightEfficiency50.Name = "label_BrightEfficiency50";
            this.label_BrightEfficiency50.Size = new System.Drawing.Size(87, 20);
            this.label_BrightEfficiency50.TabIndex = 110;
            this.label_BrightEfficiency50.Text = "亮度有效率:";
            this.label_BrightEfficiency50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_GCLKMHZ
            // 
            this.lb_GCLKMHZ.AutoEllipsis = true;
            this.lb_GCLKMHZ.Location = new System.Drawing.Point(245, 19);
            this.lb_GCLKMHZ.Name = "lb_GCLKMHZ";
            this.lb_GCLKMHZ.Size = new System.Drawing.Size(44, 18);
            this.lb_GCLKMHZ.TabIndex = 134;
            this.lb_GCLKMHZ.Text = "MHz";
            // 
            // label_gclkFreq50
            // 
            this.label_gclkFreq50.AutoEllipsis = true;
            this.label_gclkFreq50.Location = new System.Drawing.Point(9, 18);
            this.label_gclkFreq50.Name = "label_gclkFreq50";
            this.label_gclkFreq50.Size = new System.Drawing.Size(80, 20);
            this.label_gclkFreq50.TabIndex = 133;
            this.label_gclkFreq50.Text = "GCLK频率:";
            this.label_gclkFreq50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox_GrayClock
            // 
            this.groupBox_GrayClock.Controls.Add(this.cb_RPMN);
            this.groupBox_GrayClock.Controls.Add(this.label_ICLKDIVNum);
            this.groupBox_GrayClock.Controls.Add(this.TB_gclkFreq);
            this.groupBox_GrayClock.Controls.Add(this.lb_GCLKMHZ);
            this.groupBox_GrayClock.Controls.Add(this.label_gclkFreq50);
            this.groupBox_GrayClock.Location = new System.Drawing.Point(326, 5);
            this.groupBox_GrayClock.Name = "groupBox_GrayClock";
            this.groupBox_GrayClock.Size = new System.Drawing.Size(312, 76);
            this.groupBox_GrayClock.TabIndex = 64;
            this.groupBox_GrayClock.TabStop = false;
            this.groupBox_GrayClock.Text = "灰度时钟";
            // 
            // cb_RPMN
            // 
            this.cb_RPMN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_RPMN.FormattingEnabled = true;
            this.cb_RPMN.Location = new System.Drawing.Point(151, 45);
            this.cb_RPMN.Name = "cb_RPMN";
            this.cb_RPMN.Size = new System.Drawing.Size(82, 20);
            this.cb_RPMN.TabIndex = 151;
            this.cb_RPMN.SelectedIndexChanged += new System.EventHandler(this.cb_RPMN_SelectedIndexChanged);
            // 
            // label_ICLKDIVNum
            // 
            this.label_ICLKDIVNum.AutoEllipsis = true;
            this.label_ICLKDIVNum.Location = new System.Drawing.Point(9, 44);
            this.label_ICLKDIVNum.Name = "label_ICLKDIVNum";
            this.label_ICLKDIVNum.Size = new System.Drawing.Size(84, 20);
            this.label_ICLKDIVNum.TabIndex = 150;
            this.label_ICLKDIVNum.Text = "分频系数:";
            this.label_ICLKDIVNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TB_gclkFreq
            // 
            this.TB_gclkFreq.Enabled = false;
            this.TB_gclkFreq.Location = new System.Drawing.Point(151, 15);
            this.TB_gclkFreq.Name = "TB_gclkFreq";
            this.TB_gclkFreq.Size = new System.Drawing.Size(82, 21);
            this.TB_gclkFreq.TabIndex = 149;
            // 
            // lb_OccupyPercent
            // 
            this.lb_OccupyPercent.AutoEllipsis = true;
            this.lb_OccupyPercent.Location = new System.Drawing.Point(231, 71);
            this.lb_OccupyPercent.Name = "lb_OccupyPercent";
            this.lb_OccupyPercent.Size = new System.Drawing.Size(70, 20);
            this.lb_OccupyPercent.TabIndex = 98;
            this.lb_OccupyPercent.Text = "(25~75) %";
            this.lb_OccupyPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cb_Occupy
            // 
            this.cb_Occupy.FormattingEnabled = true;
            this.cb_Occupy.Items.AddRange(new object[] {
            "25",
            "50",
            "75"});
            this.cb_Occupy.Location = new System.Drawing.Point(141, 71);
            this.cb_Occupy.Name = "cb_Occupy";
            this.cb_Occupy.Size = new System.Drawing.Size(83, 20);
            this.cb_Occupy.TabIndex = 97;
            this.cb_Occupy.SelectedIndexChanged += new System.EventHandler(this.cb_Occupy_SelectedIndexChanged);
            this.cb_Occupy.TextChanged += new System.EventHandler(this.cb_Occupy_TextChanged);
            this.cb_Occupy.Validating += new System.ComponentModel.CancelEventHandler(this.cb_Occupy_Validating);
            // 
            // cb_Phase
            // 
            this.cb_Phase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Phase.FormattingEnabled = true;
            this.cb_Phase.Location = new System.Drawing.Point(141, 44);
            this.cb_Phase.Name = "cb_Phase";
            this.cb_Phase.Size = new System.Drawing.Size(82, 20);
            this.cb_Phase.TabIndex = 96;
            this.cb_Phase.SelectedIndexChanged += new System.EventHandler(this.cb_Phase_SelectedIndexChanged);
            // 
            // lb_MHZ
            // 
            this.lb_MHZ.AutoEllipsis = true;
            this.lb_MHZ.Location = new System.Drawing.Point(233, 20);
            this.lb_MHZ.Name = "lb_MHZ";
            this.lb_MHZ.Size = new System.Drawing.Size(56, 20);
            this.lb_MHZ.TabIndex = 95;
            this.lb_MHZ.Text = "MHz";
            // 
            // cb_ShiftClock
            // 
            this.cb_ShiftClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ShiftClock.FormattingEnabled = true;
            this.cb_ShiftClock.Location = new System.Drawing.Point(141, 18);
            this.cb_ShiftClock.Name = "cb_ShiftClock";
            this.cb_ShiftClock.Size = new System.Drawing.Size(82, 20);
            this.cb_ShiftClock.TabIndex = 94;
            this.cb_ShiftClock.SelectedIndexChanged += new System.EventHandler(this.cb_ShiftClock_SelectedIndexChanged);
            // 
            // label_ShiftClock50
            // 
            this.label_ShiftClock50.AutoEllipsis = true;
            this.label_ShiftClock50.Location = new System.Drawing.Point(10, 20);
            this.label_ShiftClock50.Name = "label_ShiftClock50";
            this.label_ShiftClock50.Size = new System.Drawing.Size(84, 20);
            this.label_ShiftClock50.TabIndex = 90;
            this.label_ShiftClock50.Text = "DCLK频率:";
            this.label_ShiftClock50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Occupy50
            // 
            this.label_Occupy50.AutoEllipsis = true;
            this.label_Occupy50.Location = new System.Drawing.Point(10, 72);
            this.label_Occupy50.Name = "label_Occupy50";
            this.label_Occupy50.Size = new System.Drawing.Size(81, 20);
            this.label_Occupy50.TabIndex = 91;
            this.label_Occupy50.Text = "DCLK占空比:";
            this.label_Occupy50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Phase50
            // 
            this.label_Phase50.AutoEllipsis = true;
            this.label_Phase50.Location = new System.Drawing.Point(10, 46);
            this.label_Phase50.Name = "label_Phase50";
            this.label_Phase50.Size = new System.Drawing.Size(84, 20);
            this.label_Phase50.TabIndex = 92;
            this.label_Phase50.Text = "DCLK相位:";
            this.label_Phase50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox_DataClock
            // 
            this.groupBox_DataClock.Controls.Add(this.lb_OccupyPercent);
            this.groupBox_DataClock.Controls.Add(this.cb_Occupy);
            this.groupBox_DataClock.Controls.Add(this.cb_Phase);
            this.groupBox_DataClock.Controls.Add(this.lb_MHZ);
            this.groupBox_DataClock.Controls.Add(this.cb_ShiftClock);
            this.groupBox_DataClock.Controls.Add(this.label_ShiftClock50);
            this.groupBox_DataClock.Controls.Add(this.label_Occupy50);
            this.groupBox_DataClock.Controls.Add(this.label_Phase50);
            this.groupBox_DataClock.Location = new System.Drawing.Point(5, 5);
            this.groupBox_DataClock.Name = "groupBox_DataClock";
            this.groupBox_DataClock.Size = new System.Drawing.Size(301, 100);
            this.groupBox_DataClock.TabIndex = 63;
            this.groupBox_DataClock.TabStop = false;
            this.groupBox_DataClock.Text = "数据时钟";
            // 
            // uC_CapabilityDecode1
            // 
            this.uC_CapabilityDecode1.AutoSize = true;
            this.uC_CapabilityDecode1.DecodeChipType = null;
            this.uC_CapabilityDecode1.IsDclkOrGclk = false;
            this.uC_CapabilityDecode1.IsPWMChip = false;
            this.uC_CapabilityDecode1.Location = new System.Drawing.Point(312, 92);
            this.uC_CapabilityDecode1.Name = "uC_CapabilityDecode1";
            this.uC_CapabilityDecode1.ScanBdProperty = null;
            this.uC_CapabilityDecode1.Size = new System.Drawing.Size(346, 141);
            this.uC_CapabilityDecode1.TabIndex = 399;
            // 
            // UC_Capability_ChipHX8065
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.uC_CapabilityDecode1);
            this.Controls.Add(this.groupBox_PerformanceParameter);
            this.Controls.Add(this.groupBox_GrayClock);
            this.Controls.Add(this.groupBox_DataClock);
            this.Name = "UC_Capability_ChipHX8065";
            this.Size = new System.Drawing.Size(662, 286);
            this.groupBox_PerformanceParameter.ResumeLayout(false);
            this.groupBox_PerformanceParameter.PerformLayout();
            this.panel_SettingRefreshRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_WaitTime)).EndInit();
            this.groupBox_GrayClock.ResumeLayout(false);
            this.groupBox_GrayClock.PerformLayout();
            this.groupBox_DataClock.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
