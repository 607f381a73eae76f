/*
 * A Windows Forms panel edits one chip's clock settings on a scan board property and shows the
 * figures that follow from them. UpdateParameters fills the DCLK, phase, R divider and sub-field
 * lists from ScanBdProperty and selects its current values. Each control handler saves its edit
 * back through a Save method and then calls UpdateCapability. UpdateCapability runs only once both
 * ScanBdProperty and SenderProperty are set: it refreshes the capability object, shows refresh
 * rate, gray scale, brightness efficiency and GCLK frequency, copies values into the chip property
 * and raises CapValueChanged. A _bInitControl flag marks updates made by code so the Save methods
 * skip them, and a static table maps DCLK text to divider values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using Nova.Windows.Forms;
using Nova.Control;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Exported through MEF under the UC_Capability_Base contract, so a composition container can
    /// find this panel by that base type.
    /// </summary>
    [System.ComponentModel.Composition.ExportAttribute(typeof(SyveTra.GigabitSystem.UI.NewChip.UC_Capability_Base))]
    public class UC_Capability_ChipHX8016H : SyveTra.GigabitSystem.UI.NewChip.UC_Capability_Base, SyveTra.GigabitSystem.UI.NewChip.ICapabilityUserControl
    {
        #region Construct Method

        /// <summary>
        /// InitializeComponent must run first so the controls exist. The R tables are built before
        /// anything reads them, and the decode control gets the callback that re-runs
        /// UpdateCapability whenever its own values change.
        /// </summary>
        public UC_Capability_ChipHX8016H()
        {
            InitializeComponent();
            base.ChipType = new ChipType(456, false);
            _chipInfo = new ChipHX8016HInfo();
            initPMNDatas();
            this.uC_CapabilityDecode1.UpdateLanguage(_hsTable, _hsProtocalTable);
            uC_CapabilityDecode1.IsPWMChip = _chipInfo.IsPWMChip;
            uC_CapabilityDecode1.DecodeValueChanged = OnDecodeValueChanged;

            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Callback given to uC_CapabilityDecode1, so edits in the row-decode part also recalculate
        /// this panel's figures.
        /// </summary>
        void OnDecodeValueChanged()
        {
            UpdateCapability();
        }

        #endregion


        #region ICapabilityUserControl Interface


        //芯片信息
        private ChipHX8016HInfo _chipInfo = null;

        /// <summary>
        /// Builds the three R tables that InitRControl chooses between by DCLK band (8, 16, 24). In
        /// every row R equals P/(M*N), for example 10/(1*8)=1.25, 9/(2*2)=2.25 and 11/(2*2)=2.75,
        /// and UpdateCapability multiplies DCLK by that same ratio to get GCLK. UpdateParameters
        /// rebuilds the tables on each call.
        /// </summary>
        private void initPMNDatas()
        {
            //内部P和M等
            PMNRStruct8Data = new PMNRStruct[7]
            {
                new PMNRStruct(){R = 1.25f, P = 10, M = 1, N = 8, },
                new PMNRStruct(){R = 2.50f, P = 10, M = 1, N = 4, },
                new PMNRStruct(){R = 3.50f, P = 14, M = 1, N = 4, },
                new PMNRStruct(){R = 4.50f, P = 9, M = 1, N = 2, },
                new PMNRStruct(){R = 5.00f, P = 10, M = 1, N = 2, },
                new PMNRStruct(){R = 5.50f, P = 11, M = 1, N = 2, },
                new PMNRStruct(){R = 6.00f, P = 12, M = 1, N = 2, },
            };
            PMNRStruct16Data = new PMNRStruct[6]
            {
                new PMNRStruct(){R = 1.25f, P = 10, M = 2, N = 4, },
                new PMNRStruct(){R = 2.25f, P = 9, M = 2, N = 2, },
                new PMNRStruct(){R = 2.50f, P = 10, M = 2, N = 2, },
                new PMNRStruct(){R = 3.00f, P = 12, M = 2, N = 2, },
                new PMNRStruct(){R = 3.50f, P = 14, M = 2, N = 2, },
                new PMNRStruct(){R = 4.00f, P = 16, M = 2, N = 2, },
            };
            PMNRStruct24Data = new PMNRStruct[2]
            {
                new PMNRStruct(){R = 1.50f, P = 12, M = 2, N = 4, },
                new PMNRStruct(){R = 2.75f, P = 11, M = 2, N = 2, },
            };
        }

        /// <summary>
        /// 芯片给新模块提供的能力
        /// </summary>
        public IScanBoardNewCapability ScanBdCapability
        {
            // Returns the chip info's capability object, which UpdateCapability refreshes from the
            // current scan board and sender settings.
            get
            {
                return _chipInfo.ScanBdCap;
            }
        }

        /// <summary>
        /// 扫描板配置参数
        /// </summary>
        public ScanBoardProperty ScanBdProperty
        {
            get
            {
                return _scanBdProperty;
            }
            // The decode control gets the new property before UpdateParameters runs, because
            // UpdateParameters ends by calling the decode control's own UpdateParameters, which
            // works on that property.
            set
            {
                _scanBdProperty = value;
                this.uC_CapabilityDecode1.ScanBdProperty = _scanBdProperty;
                this.UpdateParameters();
                this.UpdateCapability();
            }
        }
        

        /// <summary>
        /// Which R table is active: -1 until InitRControl picks a band, then 8, 16 or 24. SavePMN
        /// uses it to choose a table and falls back to the 16 table for any other value.
        /// </summary>
        private int _currentRStatus = -1;

        /// <summary>
        /// 发送卡配置参数
        /// </summary>
        public SenderProperty SenderProperty
        {
            get
            {
                return _senderProperty;
            }
            // FieldRate from this property feeds the refresh rate. UpdateCapability does nothing
            // until this and ScanBdProperty are both non-null.
            set
            {
                _senderProperty = value;
                this.UpdateParameters();
                this.UpdateCapability();
            }
        }

        /// <summary>
        /// Explicit interface member that only forwards to the base class property.
        /// </summary>
        bool ICapabilityUserControl.IsUseDSignal
        {
            get
            {
                return base.IsUseDSignal;
            }
            set
            {
                base.IsUseDSignal = value;
            }
        }

        #endregion

        #region Property/Event

        /// <summary>
        /// Read only by UpdateDClock, when the stored divider has no entry in the DCLK table and
        /// the shown frequency must be computed from Clock instead.
        /// </summary>
        public ClockAndPhaseValue ClkAndPhase { get; set; }

        /// <summary>
        /// Raised at the end of each UpdateCapability call that gets past its null check.
        /// </summary>
        public event EventHandler CapValueChanged = null;

        private ScanBoardProperty _scanBdProperty = null;

        private SenderProperty _senderProperty = null;
        /// <summary>
        /// 参数设置是否有效
        /// </summary>
        public bool IsParametersValidate
        {
            // Valid only when this panel's own fields and the decode control's fields are all
            // valid.
            get
            {
                return this.IsAllParasValid() && this.uC_CapabilityDecode1.IsParametersValidate;
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Set to true while code writes into the controls. SaveShiftClock, SaveOccupy, SavePhase
        /// and SavePMN return early while it is set, so change events raised by those writes are
        /// not saved back.
        /// </summary>
        private bool _bInitControl = false;
        //存了R的驱动值,这个能找出P,M,N
        private PMNRStruct[] PMNRStruct8Data = null; 
        private PMNRStruct[] PMNRStruct16Data = null;
        private PMNRStruct[] PMNRStruct24Data = null;

        #endregion

        #region Save Method

        /// <summary>
        /// 保存当前UI值到扫描板配置信息中
        /// </summary>
        public void SaveParameter()
        {           
            // The shift clock is saved first because it sets DclkUnitCycle, which SaveOccupy uses
            // to compute DclkHigh and which also limits the phase index.
            this.SaveShiftClock();
            this.SaveOccupy();
            this.SavePhase();           
            this.SavePartNumPerRef();
            this.SavePMN();
            this.uC_CapabilityDecode1.SaveParameter();
            // Runs last so the chip property gets the gray depth and sub-field count after all the
            // values above are saved.
            SaveDateToReg();       
        }
              
        #endregion
     
        #region Update Method

        /// <summary>
        /// Does nothing while _scanBdProperty is null; its ChipPropey is taken to be a
        /// ChipHX8016HRGBVExtendProperty. Each list is filled before its value is shown, and the
        /// divider list is built after the DCLK is displayed because it reads the selected DCLK.
        /// </summary>
        public void UpdateParameters()
        {
            if (_scanBdProperty == null)
            {
                return;
            }
            //更新UI值
            this.InitDClockControl();
            this.InitPhaseControl();
            this.UpdateDClock();
            this.InitRControl();
            // Reads _scanBdProperty.SubFields without its own null check and relies on the early
            // return above.
            this.IntiPartNumPerRef();
            this.initPMNDatas();
            this.UpdatePhase();
            this.UpdateOccupy();
            this.UpdatePatrNumPerRef();
            this.SetNumericUpDownControlValue(this.numericUpDown_WaitTime, (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).WaitTimes);

            this.uC_CapabilityDecode1.UpdateParameters();
            this.UpdateCapability();
        }

        /// <summary>
        /// Static, so every instance of this panel shares one table. InitDClockControl clears and
        /// refills it, and each entry pairs a divider with the one-decimal value shown in
        /// cb_ShiftClock.
        /// </summary>
        private static List<ShiftClockMapTable> stc_ShiftClockUnitCycle = new List<ShiftClockMapTable>();

        public void UpdateCapability()
        {
            // Both properties are needed: the scan board gives the clock settings and the sender
            // gives FieldRate.
            if (this._scanBdProperty != null && this._senderProperty != null)
            {
                //基本参数
                _chipInfo.ScanBdCap.UpdateParameters(_scanBdProperty, _senderProperty.FieldRate);

                //刷新帧率
                this.TB_RefreshRate1.Text = (_scanBdProperty.RefNumPerVs*this._senderProperty.FieldRate).ToString("f0");

                this.TB_GrayScale.Text = _scanBdProperty.GrayDepth.ToString();
                // A negative efficiency is shown as 0. Otherwise it is shown as a percentage with
                // two decimals, so 0.85 becomes "85.00%".
                float brightValue = _chipInfo.ScanBdCap.BrightEfficiency >= 0 ? _chipInfo.ScanBdCap.BrightEfficiency : 0;
                this.lb_BrightEcyValue.Text = (brightValue * 100).ToString("f2") + "%";
                //GCLK
                float fPNofPMN = ((float)(_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).P/((_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).M*(_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).N));
                // The DCLK value is rounded to one decimal through a string round-trip, so GCLK is
                // based on the shown DCLK. Example: divider 10 gives "12.5", and times 3 that is
                // "37.5".
                string clktime = ((125f / _scanBdProperty.DclkUnitCycle)).ToString("f1");
                this.TB_gclkFreq.Text = ((float.Parse(clktime))*fPNofPMN).ToString("f1");

                // 如果芯片支持的最大行数为0则行译码部分置灰色
                if (_chipInfo.ScanBdCap.TotalGclkUnitNumPerScan < 1)
                {
                    this.uC_CapabilityDecode1.SetUCValid(false);
                }
                else
                {
                    this.uC_CapabilityDecode1.SetUCValid(true);
                }
                // Update18BitUI runs after the gray scale text was set above and replaces it with
                // the value adjusted for 18-bit mode.
                SaveDateToReg();
                Update18BitUI();

                if (this.CapValueChanged != null)
                {
                    this.CapValueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Copies gray depth and sub-field count into the chip-specific property. The cast to byte
        /// keeps only the low 8 bits of SubFields.
        /// </summary>
        private void SaveDateToReg()
        {
            (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).GrayDepth = _scanBdProperty.GrayDepth;
            (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).SubField = (byte)_scanBdProperty.SubFields;
        }

        /// <summary>
        /// 更新灰度级数
        /// </summary>
        public override void Update18BitUI()
        {
            if (this._scanBdProperty == null)
            {
                return;
            }            
            // 18-bit mode adds 2 to the gray depth and the result is capped at 16. Depth 14 shows
            // 16, and depth 15 also shows 16 instead of 17.
            int i = this._scanBdProperty.Enable18BitModel ? 2 : 0;
            this.TB_GrayScale.Text = (_scanBdProperty.GrayDepth + i > 16 ? 16 : _scanBdProperty.GrayDepth + i).ToString();
        }

        #endregion

        #region DClock

        /// <summary>
        /// The order matters. The divider is saved first, which also rebuilds the phase list. Then
        /// the DCLK is shown again, the R list is rebuilt for the new DCLK band, the figures are
        /// recalculated, and finally the decode control refreshes its ranges.
        /// </summary>
        private void cb_ShiftClock_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveShiftClock();
            this.UpdateDClock();
            InitRControl();
            this.UpdateCapability();
            this.uC_CapabilityDecode1.UpdateParamsRange();
        }

        /// <summary>
        /// 保存预期DCLOCK参数
        /// </summary>
        private void SaveShiftClock()
        {
            // Skipped during programmatic updates, when nothing is selected, or when there is no
            // property to write to.
            if (this._bInitControl || this.cb_ShiftClock.SelectedIndex == -1 || this._scanBdProperty == null)
            {
                return;
            }
            
            try
            {                              
                // Both this value and the table's UIValue come from parsing the same one-decimal
                // strings, so the exact float comparison below finds the entry. A parse failure
                // goes to the catch, which marks DCLK invalid.
                float UIValue = float.Parse(cb_ShiftClock.Text);

                //遍历寻找真正的驱动值
                for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++)
                {
                    if (stc_ShiftClockUnitCycle[i].UIValue == UIValue)
                    {
                        _scanBdProperty.DclkUnitCycle = stc_ShiftClockUnitCycle[i].Value;
                        break;
                    }
                }

                //影响到相位
                int iIndex = cb_Phase.SelectedIndex;
                InitPhaseControl();

                if (iIndex >= _scanBdProperty.DclkUnitCycle)
                {
                    cb_Phase.SelectedIndex = this.cb_Phase.Items.Count - 1;
                }
                else
                {
                    cb_Phase.SelectedIndex = iIndex;
                }
                _scanBdProperty.DclkPhase = (byte)this.cb_Phase.SelectedIndex;
                // GCLKRate is set to the same divider as the data clock.
                _scanBdProperty.GCLKRate = _scanBdProperty.DclkUnitCycle;
                this.SetParametesValid(SBCapNameType.enumDclock, this.cb_ShiftClock, true);
            }
            catch (Exception ex)
            {
                this.SetParametesValid(SBCapNameType.enumDclock, this.cb_ShiftClock, false);
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, ex.Message);
            }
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
        /// Typing in the editable occupy box saves on every text change. SaveOccupy simply returns
        /// while the text is not a number.
        /// </summary>
        private void cb_Occupy_TextChanged(object sender, EventArgs e)
        {
            this.cb_Occupy_SelectedIndexChanged(null,null);
        }

        /// <summary>
        /// Cancelling keeps focus in the box until the text is an integer from 25 to 75 inclusive.
        /// Each message is looked up in the language table, and the built-in text is used when the
        /// key is missing.
        /// </summary>
        private void cb_Occupy_Validating(object sender, CancelEventArgs e)
        {
            int iValue;
            if (!int.TryParse(this.cb_Occupy.Text, out iValue))
            {
                e.Cancel = true;
                string stringValue = "";
                if (!CustomTransform.GetLanguageString("OccupyMustBeInt", _hsTable, out stringValue))
                {
                    stringValue = "占空比必须为整数！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, stringValue, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }
            else if (iValue < 25 || iValue > 75)
            {
                e.Cancel = true;
                string stringValue = "";
                if (!CustomTransform.GetLanguageString("OccupyMustBe20T75", _hsTable, out stringValue))
                {
                    stringValue = "占空比必须在25-75之间！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, stringValue, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }
        }

        /// <summary>
        /// This handler does not check _bInitControl, so the assignment made in InitRControl also
        /// writes back and recalculates.
        /// </summary>
        private void cb_AdvanceMode_CheckedChanged(object sender, EventArgs e)
        {
            (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).IsAdvancedsMode = this.checkBox_LowGrayHighRefs.Checked ;
            UpdateCapability();
        }

        private void cb_RPMN_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SavePMN();
            this.UpdateCapability();
        }

        private void cb_partNumPerRef_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePartNumPerRef();
            UpdateCapability();
        }

        #endregion

        #region Occupy

        /// <summary>
        /// 保存预期占空比参数
        /// </summary>
        private void SaveOccupy()
        {
            // A value outside 25..75 is replaced by 75 and the field is marked invalid.
            // DclkHighRatio keeps the truncated integer, so 50.7 is stored as 50.
            if (this._bInitControl)
            {
                return;
            }
            
            try
            {
                float value;
                if (!float.TryParse(this.cb_Occupy.Text, out value))
                {
                    return;
                }
                if (value > 75 || value < 25)
                {
                    value = 75;
                    this.SetParametesValid(SBCapNameType.enumOccupy, this.cb_Occupy, false);
                }
                else
                {
                    this.SetParametesValid(SBCapNameType.enumOccupy, this.cb_Occupy, true);
                }

                if (_scanBdProperty != null)
                {
                    _scanBdProperty.DclkHighRatio = (byte)value;
                    // High time in divider units, rounded by Convert.ToByte to the nearest value
                    // with ties to even, then capped at one unit less than the period. Example:
                    // 50% of 10 gives 5, and 75% of 6 is 4.5, which becomes 4.
                    byte dclkHigh = Convert.ToByte((value * _scanBdProperty.DclkUnitCycle) / 100f);
                    dclkHigh = (byte)Math.Min(dclkHigh, _scanBdProperty.DclkUnitCycle - 1);

                    _scanBdProperty.DclkHigh = dclkHigh;
                }

            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, ex.Message);
            }
        }

        /// <summary>
        /// 保存预期相位参数
        /// </summary>
        private void SavePhase()
        {
            // Stores the selected index directly as the phase. The phase list always runs
            // 0..divider-1.
            if (!this._bInitControl)
            {
                if (this._scanBdProperty != null)
                {
                    _scanBdProperty.DclkPhase = (byte)this.cb_Phase.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// 初始化DClock
        /// </summary>
        private void InitDClockControl()
        {
            // Fills the list with 125f divided by each divider from 31 down to 6, shown with one
            // decimal, so it runs upward from "4.0" (divider 31) to "20.8" (divider 6). A text
            // that is already present is not added twice.
            if (this._scanBdProperty != null)
            {
                byte DclkMin = 6;//最小分频系数
                byte DclkMax = 31;//最大分频系数
                this.cb_ShiftClock.Items.Clear();
                stc_ShiftClockUnitCycle.Clear();

                float value;
                string strValue;
                for (int i = DclkMax; i >= DclkMin; i--)
                {
                    value =125f / i ;
                    strValue = value.ToString("f1");
                    if (!cb_ShiftClock.Items.Contains(strValue))
                    {
                        cb_ShiftClock.Items.Add(strValue);
                        ShiftClockMapTable sc = new ShiftClockMapTable();
                        sc.Value = (byte)i;
                        sc.UIValue = float.Parse(strValue);
                        stc_ShiftClockUnitCycle.Add(sc);
                    }
                }
            }
        }

        /// <summary>
        /// 更新DCLK
        /// </summary>
        private void UpdateDClock()
        {
            // The flag keeps the selection change below from being saved back. If the divider has
            // no table entry, the frequency is computed from ClkAndPhase.Clock instead and DCLK is
            // marked invalid.
            this._bInitControl = true;
            if (this._scanBdProperty != null)
            {
                bool breturn = false;
                for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++ )
                {
                    if (stc_ShiftClockUnitCycle[i].Value == _scanBdProperty.DclkUnitCycle)
                    {
                        cb_ShiftClock.Text = stc_ShiftClockUnitCycle[i].UIValue.ToString("f1");
                        breturn = true;
                        break;
                    }
                }
                if (!breturn)
                {
                    float value ;
                    value =(float)ClkAndPhase.Clock / _scanBdProperty.DclkUnitCycle ;
                    cb_ShiftClock.Text = value.ToString("f1");
                    SetParametesValid(SBCapNameType.enumDclock, this.cb_ShiftClock, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.enumDclock, this.cb_ShiftClock, true);
                }
            }
            this._bInitControl = false;
        }

        #region Phase

        /// <summary>
        /// 初始化相位
        /// </summary>
        private void InitPhaseControl()
        {
            // One entry for each phase from 0 to DclkUnitCycle-1. A divider of 0 leaves the list
            // empty.
            if (this._scanBdProperty != null)
            {
                this.cb_Phase.Items.Clear();
                for (byte i = 0; i < _scanBdProperty.DclkUnitCycle; i++)
                {
                    this.cb_Phase.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// 更新相位
        /// </summary>
        private void UpdatePhase()
        {
            this._bInitControl = true;
            if (this._scanBdProperty != null)
            {
                this.cb_Phase.Text = _scanBdProperty.DclkPhase.ToString();
                // A phase at or beyond the divider cannot be selected from the list, so it is
                // flagged invalid.
                if (_scanBdProperty.DclkPhase >= _scanBdProperty.DclkUnitCycle)
                {
                    this.SetParametesValid(SBCapNameType.enumPhase,
                        this.cb_Phase, false);
                }
                else
                {
                    this.SetParametesValid(SBCapNameType.enumPhase,
                        this.cb_Phase, true);
                }
            }
            this._bInitControl = false;
        }

        #endregion

        #region Oocupy

        /// <summary>
        /// 更新占空比
        /// </summary>
        private void UpdateOccupy()
        {
            this._bInitControl = true;
            if (this._scanBdProperty != null)
            {
                int temp = this._scanBdProperty.DclkHighRatio;
                this.cb_Occupy.Text = temp.ToString();
                // The same 25..75 range that SaveOccupy and the Validating handler enforce.
                if (temp > 75 || temp < 25)
                {
                    this.SetParametesValid(SBCapNameType.enumOccupy,
                        this.cb_Occupy, false);
                }
                else
                {
                    this.SetParametesValid(SBCapNameType.enumOccupy,
                        this.cb_Occupy, true);
                }
            }
            this._bInitControl = false;
        }

        #endregion

        #endregion

        #region RStatus

        /// <summary>
        /// Chooses the R table by the selected DCLK value: 4.0 to 8.0 uses the 8 table, above 8.0
        /// up to 12.5 the 16 table, and above 12.5 the 24 table. Example: divider 10 gives 12.5,
        /// which is the 16 band, and divider 9 gives 13.9, which is the 24 band.
        /// </summary>
        private void InitRControl()
        {
            if (this._scanBdProperty == null || this.cb_ShiftClock.Items == null)
            {
                return;
            }
            checkBox_LowGrayHighRefs.Checked = (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).IsAdvancedsMode;
            this._bInitControl = true;
            this.cb_RPMN.Items.Clear();
            double dclk = Convert.ToDouble(this.cb_ShiftClock.SelectedItem);
            if (dclk >= 4.0 && dclk <= 8.0)
            {
                this.cb_RPMN.Items.Add("1.25");
                this.cb_RPMN.Items.Add("2.5");
                this.cb_RPMN.Items.Add("3.5");
                this.cb_RPMN.Items.Add("4.5");
                this.cb_RPMN.Items.Add("5");
                this.cb_RPMN.Items.Add("5.5");
                this.cb_RPMN.Items.Add("6");

                for (int i = 0; i < this.PMNRStruct8Data.Length; i++)
                {
                    // Selects the row whose P, M and N equal the chip property's current values.
                    // The item texts are in the same order as the table rows.
                    if ((_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).P == PMNRStruct8Data[i].P
                            && (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).M == PMNRStruct8Data[i].M
                            && (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).N == PMNRStruct8Data[i].N)
                    {
                        this.cb_RPMN.SelectedIndex = i;
                    }
                }
                this._currentRStatus = 8;
            }
            else if (dclk > 8.0 && dclk <= 12.5)
            {
                this.cb_RPMN.Items.Add("1.25");
                this.cb_RPMN.Items.Add("2.25");
                this.cb_RPMN.Items.Add("2.5");
                this.cb_RPMN.Items.Add("3");
                this.cb_RPMN.Items.Add("3.5");
                this.cb_RPMN.Items.Add("4");

                for (int i = 0; i < this.PMNRStruct16Data.Length; i++)
                {
                    if ((_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).P == PMNRStruct16Data[i].P
                            && (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).M == PMNRStruct16Data[i].M
                            && (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).N == PMNRStruct16Data[i].N)
                    {
                        this.cb_RPMN.SelectedIndex = i;
                    }
                }
                this._currentRStatus = 16;
            }
            else if (dclk > 12.5)
            {
                this.cb_RPMN.Items.Add("1.5");
                this.cb_RPMN.Items.Add("2.75");
                for (int i = 0; i < this.PMNRStruct24Data.Length; i++)
                {
                    if ((_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).P == PMNRStruct24Data[i].P
                            && (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).M == PMNRStruct24Data[i].M
                            && (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).N == PMNRStruct24Data[i].N)
                    {
                        this.cb_RPMN.SelectedIndex = i;
                    }
                }
                this._currentRStatus = 24;
            }
            // If no row matches, the first R is selected. Because _bInitControl is set, SavePMN
            // skips it, so P, M and N in the chip property change only when the user picks an R or
            // SaveParameter runs.
            if (-1 == this.cb_RPMN.SelectedIndex && this.cb_RPMN.Items.Count > 0)
            {
                this.cb_RPMN.SelectedIndex = 0;
            }
            this._bInitControl = false;
        }

        #endregion
                #region PartNumPerRef

        /// <summary>
        /// Offers 1, 2, 4 and 8 as boxed ints. IndexOf gives -1 when SubFields is not one of them,
        /// which leaves nothing selected.
        /// </summary>
        private void IntiPartNumPerRef()
        {
            this.cb_partNumPerRef.Items.Clear();
            for (int i = 0; i < 4; i++ )
            {
                int fieldsNum = (int)Math.Pow(2, i);
                this.cb_partNumPerRef.Items.Add(fieldsNum);
            }
            this.cb_partNumPerRef.SelectedIndex = this.cb_partNumPerRef.Items.IndexOf(this._scanBdProperty.SubFields);
        }

        /// <summary>
        /// 更新PartNumPerRef
        /// </summary>
        private void UpdatePatrNumPerRef()
        {
            if (this._scanBdProperty == null)
            {
                return;
            }
            // Same lookup as above, but an unmatched SubFields selects the first entry, 1.
            int iIndex = this.cb_partNumPerRef.Items.IndexOf(_scanBdProperty.SubFields);
            if (iIndex != -1)
            {
                this.cb_partNumPerRef.SelectedIndex = iIndex;
            }
            else
            {
                this.cb_partNumPerRef.SelectedIndex = 0;
            }
        }

        private void SavePartNumPerRef()
        {
           if (this._scanBdProperty == null)
            {
                return;
            }
            // Defaults to 1 when nothing is selected. This method has no _bInitControl check, so
            // selections made by code are also written back.
            int iNum = 1;
            if (this.cb_partNumPerRef.SelectedIndex != -1)
            { 
                iNum=(int)this.cb_partNumPerRef.SelectedItem;
            }
            this._scanBdProperty.SubFields=iNum;
            (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).SubField = (byte)iNum;
        }


        #endregion

        #region PMNR

        private void SavePMN()
        {
            if (this._bInitControl)
            {
                return;
            }
            PMNRStruct data;
            switch (this._currentRStatus)
            {
                case 8:
                    // Matches by string form: 2.50f formats as "2.5", which equals the list item
                    // "2.5".
                    data = PMNRStruct8Data.FirstOrDefault(x => x.R.ToString() == this.cb_RPMN.SelectedItem.ToString());
                    break;
                case 16:
                    data = PMNRStruct16Data.FirstOrDefault(x => x.R.ToString() == this.cb_RPMN.SelectedItem.ToString());
                    break;
                case 24:
                    data = PMNRStruct24Data.FirstOrDefault(x => x.R.ToString() == this.cb_RPMN.SelectedItem.ToString());
                    break;
                default:
                    data = PMNRStruct16Data.FirstOrDefault(x => x.R.ToString() == this.cb_RPMN.SelectedItem.ToString());
                    break;
            }
            if (data != null)
            {
                // The chained assignments write the same P, M and N into both the chip property
                // and the scan board's GCLK fields.
                _scanBdProperty.GclkFreqP = (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).P = data.P;
                _scanBdProperty.GclkFreqM = (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).M = data.M;
                _scanBdProperty.GclkFreqN = (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).N = data.N;
            }
                           
        }

        #endregion

        private void numericUpDown_WaitTime_ValueChanged(object sender, EventArgs e)
        {
            if (this._scanBdProperty == null)
            {
                return;
            }
            (_scanBdProperty.ChipPropey as ChipHX8016HRGBVExtendProperty).WaitTimes = (byte)this.numericUpDown_WaitTime.Value;
            UpdateCapability();          
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox_PerformanceParameter = new System.Windows.Forms.GroupBox();
            this.panel_SettingRefreshRate = new System.Windows.Forms.Panel();
            this.label_GclkWaitTime = new System.Windows.Forms.Label();
            this.numericUpDown_WaitTime = new System.Windows.Forms.NumericUpDown();
            this.label_CustomRefreshRateRange = new System.Windows.Forms.Label();
            this.checkBox_LowGrayHighRefs = new System.Windows.Forms.CheckBox();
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
            this.groupBox_PerformanceParameter.Controls.Add(this.panel_SettingRefreshRate);
            this.groupBox_PerformanceParameter.Controls.Add(this.checkBox_LowGrayHighRefs);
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
            this.groupBox_PerformanceParameter.Size = new System.Drawing.Size(301, 165);
            this.groupBox_PerformanceParameter.TabIndex = 66;
            this.groupBox_PerformanceParameter.TabStop = false;
            this.groupBox_PerformanceParameter.Text = "性能参数";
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
            // checkBox_LowGrayHighRefs
            // 
            this.checkBox_LowGrayHighRefs.AutoEllipsis = true;
            this.checkBox_LowGrayHighRefs.Location = new System.Drawing.Point(10, 149);
            this.checkBox_LowGrayHighRefs.Name = "checkBox_LowGrayHighRefs";
            this.checkBox_LowGrayHighRefs.Size = new System.Drawing.Size(190, 16);
            this.checkBox_LowGrayHighRefs.TabIndex = 156;
            this.checkBox_LowGrayHighRefs.Text = "低灰高刷";
            this.checkBox_LowGrayHighRefs.UseVisualStyleBackColor = true;
            this.checkBox_LowGrayHighRefs.CheckedChanged += new System.EventHandler(this.cb_AdvanceMode_CheckedChanged);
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
            // UC_Capability_ChipHX8016H
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.uC_CapabilityDecode1);
            this.Controls.Add(this.groupBox_PerformanceParameter);
            this.Controls.Add(this.groupBox_GrayClock);
            this.Controls.Add(this.groupBox_DataClock);
            this.Name = "UC_Capability_ChipHX8016H";
            this.Size = new System.Drawing.Size(662, 276);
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

        /// <summary>
        /// Controls created by InitializeComponent. cb_ShiftClock, cb_Phase, cb_RPMN and
        /// cb_partNumPerRef are drop-down lists, while cb_Occupy also accepts typed text, which is
        /// why only it has TextChanged and Validating handlers.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_PerformanceParameter;
        private System.Windows.Forms.Label label_lineMultiple50;
        private Nova.Control.ComboBoxWithTooltip cb_partNumPerRef;
        private System.Windows.Forms.TextBox TB_RefreshRate1;
        private System.Windows.Forms.Label lb_HZ;
        private System.Windows.Forms.Label label_LEDRefreshRate50;
        private System.Windows.Forms.Label label_GrayScale50;
        private System.Windows.Forms.Label lb_BrightEcyValue;
        private System.Windows.Forms.Label label_BrightEfficiency50;
        private System.Windows.Forms.Label lb_GCLKMHZ;
        private System.Windows.Forms.Label label_gclkFreq50;
        private System.Windows.Forms.GroupBox groupBox_GrayClock;
        private System.Windows.Forms.Label lb_OccupyPercent;
        private Nova.Control.ComboBoxWithTooltip cb_Occupy;
        private Nova.Control.ComboBoxWithTooltip cb_Phase;
        private System.Windows.Forms.Label lb_MHZ;
        private Nova.Control.ComboBoxWithTooltip cb_ShiftClock;
        private System.Windows.Forms.Label label_ShiftClock50;
        private System.Windows.Forms.Label label_Occupy50;
        private System.Windows.Forms.Label label_Phase50;
        private System.Windows.Forms.GroupBox groupBox_DataClock;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox TB_GrayScale;
        private System.Windows.Forms.TextBox TB_gclkFreq;
        private Nova.Control.ComboBoxWithTooltip cb_RPMN;
        private System.Windows.Forms.Label label_ICLKDIVNum;
        private SyveTra.GigabitSystem.UI.NewChip.UC_CapabilityDecode uC_CapabilityDecode1;
        private System.Windows.Forms.CheckBox checkBox_LowGrayHighRefs;
        private System.Windows.Forms.Panel panel_SettingRefreshRate;
        private System.Windows.Forms.Label label_GclkWaitTime;
        /// <summary>
        /// Range 0..63 with a starting value of 16, matching the "(0~63)" label next to it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown_WaitTime;
        private System.Windows.Forms.Label label_CustomRefreshRateRange;

        #endregion
    }
}
