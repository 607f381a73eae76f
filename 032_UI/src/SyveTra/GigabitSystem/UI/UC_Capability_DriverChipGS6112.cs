/*
 * Shows and edits the scan-board timing parameters for one driver chip: refresh rate, DCLK
 * frequency, phase and duty, GCLK frequency, subfield count, line blanking, control end point and
 * row change point. Assigning ScanBdProperty or SenderProperty runs UpdateParameters once both are
 * set. It rebuilds the drop-down lists, loads the current values into the controls with
 * _bInitControl raised, then recomputes the capability. Each control's change handler calls a Save
 * method that writes into the shared ScanBoardProperty and then calls UpdateCapability. That
 * recomputes the chip capability, raises CapValueChanged and refreshes the derived labels.
 * ClkAndPhase must be assigned before UpdateParameters runs, because UpdateShiftClock reads its
 * Clock.
 */
namespace SyveTra.GigabitSystem.UI
{
    using System;
    using System.Collections.Generic;


    using System.Windows.Forms;

    using SyveTra.GigabitSystem.ChipDataClass;
    using SyveTra.GigabitSystem.Common;
    using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
    using Nova.Windows.Forms;
    using SyveTra.GigabitSystem.UI.NewChip;
    using SyveTra.GigabitSystem.Log;
    using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Drawing;

    [Export(typeof(UC_Capability_Base))]
    public partial class UC_Capability_DriverChipGS6112 : UC_Capability_Base, ICapabilityUserControl
    {
        #region .Private Fields.

        /// <summary>
        /// Holds ScanBdCap, the capability recomputed in UpdateCapability, and CommonCaculator,
        /// which turns GCLK counts into gray scale and GCLK info.
        /// </summary>
        private ChipGS6112Info _chipInfo;
        /// <summary>
        /// Raised by the Update methods while they push property values into controls.
        /// SaveRefreshRate, SaveShiftClock, SaveGclkClock, SaveOccupy and SavePhase then skip, so
        /// the change events this raises do not write the values back. The other Save methods do
        /// not check it.
        /// </summary>
        private bool _bInitControl;
        /// <summary>
        /// Edited in place: every Save method writes straight into this object, so the caller sees
        /// changes without a separate commit.
        /// </summary>
        private ScanBoardProperty _scanBdProperty;
        /// <summary>
        /// Only its Clock is read, in UpdateShiftClock, to show a frequency when the unit cycle has
        /// no entry in the list.
        /// </summary>
        private ClockAndPhaseValue _clkAndPhase;
        /// <summary>
        /// Supplies FieldRate, which converts between RefNumPerVs and the refresh rate shown in Hz.
        /// </summary>
        private SenderProperty _senderProperty;

        /// <summary>
        /// Subfield count last applied by SavePatrNumPerRef; UpdateParameters passes it to
        /// InitRefreshRateControl.
        /// </summary>
        private int REFRESH_MULTIPLY = 1;
        #endregion

        #region .Public Properties.

        public bool IsLoadingFromFile { get; set; }

        /// <summary>
        /// 模组属性
        /// </summary>
        public ScanBoardProperty ScanBdProperty
        {
            // Write-only. Both this and SenderProperty must be non-null before UpdateParameters or
            // UpdateCapability do anything, so the first of the two assignments only stores the
            // value.
            set
            {
                _scanBdProperty = value;
                UpdateParameters();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 方案属性
        /// </summary>
        public ClockAndPhaseValue ClkAndPhase
        {
            // Only stores the value and starts no refresh; it is read the next time
            // UpdateParameters runs.
            set { _clkAndPhase = value; }
        }

        /// <summary>
        /// 屏参属性
        /// </summary>
        public SenderProperty SenderProperty
        {
            // Like ScanBdProperty, assigning triggers a full reload followed by one more
            // capability recompute.
            set
            {
                _senderProperty = value;
                UpdateParameters();
                UpdateCapability();
            }
        }


        #endregion
        #region .Public Events.

        /// <summary>
        /// Raised on every UpdateCapability pass with both properties set, whether or not any value
        /// changed.
        /// </summary>
        public event EventHandler CapValueChanged;

        #endregion


        #region ICapabilityUserControl 成员

        /// <summary>
        /// 参数是否均有效。
        /// </summary>
        public bool IsParametersValidate
        {
            // Evaluated on each read rather than cached, so it reflects the latest
            // SetParametesValid calls made by the Update and Save methods.
            get { return IsAllParasValid(); }
        }

        #endregion

        /// <summary>
        /// 是否初始化2053扩展窗口 
        /// </summary>
        private bool IsInit2053ExtendWindows = true;


        /// <summary>
        /// Maps each DCLK entry's parsed text value (UIValue) to its unit cycle (Value).
        /// InitClockControl fills it; UpdateShiftClock and SaveShiftClock search it.
        /// </summary>
        List<ShiftClockMapTable> stc_ShiftClockUnitCycle = new List<ShiftClockMapTable>();
        /// <summary>
        /// Same mapping for the GCLK list, filled by InitGclkClockControl and searched by
        /// SaveGclkClock.
        /// </summary>
        List<ShiftClockMapTable> stc_GCLKlockUnitCycle = new List<ShiftClockMapTable>();
        /// <summary>
        /// Reset to GS_Mode on every UpdateParameters by GetGrayBitsAndModeFromSubFiled.
        /// </summary>
        private GrayModeType _grayMode = GrayModeType.GS_Mode;

        /// <summary>
        /// Reset to 8 on every UpdateParameters by GetGrayBitsAndModeFromSubFiled.
        /// </summary>
        private Byte _grayBits = 8;

        #region .Construction and Destruction.

        /// <summary>
        /// default constructor
        /// </summary>
        public UC_Capability_DriverChipGS6112()
        {
            InitializeComponent();

            // The chip type is set on the base before the chip info object is created, and nothing
            // is loaded until the property setters run.
            this.ChipType = ChipType.Chip_GS6112;
            _chipInfo = new ChipGS6112Info();
        }

        #endregion

        #region .Private methods.


        #region ICapabilityUserControl 成员

        /// <summary>
        /// Reflects the last ScanBdCap.UpdateParameters call made in UpdateCapability, so read it
        /// after a recompute.
        /// </summary>
        public ChipDataClass.ChipInterface.IScanBoardNewCapability ScanBdCapability
        {
            get { return _chipInfo.ScanBdCap; }
        }

        #endregion
        #region .Private Methodds.

        /// <summary>
        /// 初始化界面的繁忙控制状况
        /// </summary>
        public virtual void UpdateParameters()
        {
            // Init methods run first because the Update methods select from the lists they build.
            // For example, UpdateShiftClock searches stc_ShiftClockUnitCycle, which
            // InitClockControl fills.
            if (_scanBdProperty != null && _senderProperty != null)
            {
                InitRefreshRateControl(REFRESH_MULTIPLY);
                InitGrayControl();
                InitClockControl();
                InitGclkClockControl();
                InitPhaseControl();
                InitLinkBlankControl();
                InitLightTime();
                InitPartNumPerRef();

                // Runs before the Update calls so gray bits and mode are reset before the gray
                // scale is shown.
                GetGrayBitsAndModeFromSubFiled();

                UpdatePatrNumPerRef();
                // Line blank, control end point and row change point go in this order because each
                // one's upper limit comes from the previous value: control end point tops out at
                // BlankUnitNumPerScan - 1, and row change point at CtrlEndPoint - 1.
                UpdateLineBlank();
                UpdateCtrlEndPoint();
                UpdateRowChangePoint();
                UpdateRefreshRate();   //刷新频率                
                UpdateShiftClock();    //dclk频率
                UpdatePhaseControl();  //dclk相位
                UpdateDutyControl();   //占空比
                UpdateGrayConrol();    //灰度级数
                UpdateLightTime();

                // Recomputes the capability once all controls hold the loaded values.
                UpdateCapability();


            }
        }

        /// <summary>
        ///  更新界面
        /// </summary>
        public virtual void UpdateCapability()
        {
            // Does nothing until both properties are set; all Save handlers call it after writing,
            // so derived labels always follow the latest edit.
            if (_scanBdProperty != null && _senderProperty != null)
            {
                float fieldRate = _senderProperty.FieldRate;
                int refNumPerVs = _scanBdProperty.RefNumPerVs;
                int whGrayThreshold = 0;
                int loadDataCycle = 0;
                int usedGclkNumPerRef = 0;
                String szTemp = string.Empty;
                String szTemp1 = string.Empty;
                float rgTemp = 0.0f;
                float byBrightEfficiency = _chipInfo.ScanBdCap.BrightEfficiency;
                byte byGCLKRate = _scanBdProperty.GCLKRate;
                int blankUnitNum = _scanBdProperty.BlankUnitNumPerScan;

                // The capability has to be recomputed from the current properties before the gray
                // scale text below is built from its GclkNumPerRef.
                this._chipInfo.ScanBdCap.UpdateParameters(_scanBdProperty, fieldRate);

                if (CapValueChanged != null)
                {
                    CapValueChanged(this, new EventArgs());
                }

                szTemp = GrayScaleToString();
                numTextBox_GrayScale.Text = szTemp;
                numTextBox_GrayScale.Visible = true;
                textBox_5051BGray.Visible = false;

                //亮度有效率
                rgTemp = (byBrightEfficiency >= 0) ? byBrightEfficiency : 0;
                // A negative efficiency shows as 0; for example 0.8534 is shown as "85.34%".
                label_BrightEcyValue.Text = (rgTemp * 100).ToString("f2") + "%";

                _chipInfo.CommonCaculator.GetGclkInfoByPartNumPerRef(_scanBdProperty, out whGrayThreshold, out usedGclkNumPerRef, out loadDataCycle);

                // Truncates RefNumPerVs × FieldRate, for example 8 × 60 = 480. If the text
                // changes, its TextChanged handler calls this method once more; that second pass
                // writes the same text, which raises no further event.
                szTemp1 = ((int)(refNumPerVs * fieldRate)).ToString();
                numTextBox_RefreshRate.Text = szTemp1;
                // Blank time is GCLKRate × BlankUnitNumPerScan × 8 / 1000, multiplied as integers
                // before the float division; for example 10 × 5 × 8 / 1000 gives "(=0.40us)".
                label_blankTimeUnit.Text = "(=" + (byGCLKRate * blankUnitNum * 8 / 1000.0f).ToString("f2") + "us)";

            }
        }


        /// <summary>
        /// 初始化视觉刷新频率
        /// </summary>
        private void InitRefreshRateControl(int partNum)
        {
            // In both branches the combo box is hidden and the numeric text box shows the rate.
            // Non-COMMON scan types use RefNumPerVs × FieldRate. COMMON computes it from the GCLK
            // settings instead.
            int whGrayThreshold = 0;
            int usedGclkNumPerRef = 0;
            int loadDataCycle = 0;
            int refNumPerVs = _scanBdProperty.RefNumPerVs;
            float fieldRate = _senderProperty.FieldRate;
            String szTemp = string.Empty;

            byte byGCLKRate = _scanBdProperty.GCLKRate;
            if (_scanBdProperty.StandardLedModuleProp.ScanType != ScanType.COMMON)
            {
                comboBox_RefreshRate.Visible = false;
                numTextBox_RefreshRate.Visible = true;

                if (_senderProperty == null)
                    return;
                szTemp = ((int)(refNumPerVs * fieldRate)).ToString();
                numTextBox_RefreshRate.Text = szTemp;
            }
            else  //全彩显示模式
            {
                comboBox_RefreshRate.Visible = false;
                numTextBox_RefreshRate.Visible = true;

                _chipInfo.CommonCaculator.GetGclkInfoByPartNumPerRef(_scanBdProperty,
                    out whGrayThreshold, out usedGclkNumPerRef, out loadDataCycle);
                // Rounded by Convert.ToInt32: for example GCLKRate 10 and usedGclkNumPerRef 25000
                // give 12.5 × 1000000 / 25000 = 500. A zero in either value makes the float result
                // infinite, and the conversion throws OverflowException.
                numTextBox_RefreshRate.Text = Convert.ToInt32(125.0f / byGCLKRate * 1000000.0f / usedGclkNumPerRef).ToString();
            }
        }

        /// <summary>
        /// 初始化灰度级数
        /// </summary>
        private void InitGrayControl()
        {
            // Placeholder value; UpdateGrayConrol and UpdateCapability replace it with the
            // computed gray scale text.
            numTextBox_GrayScale.Text = "65535";
            numTextBox_GrayScale.Visible = true;
            textBox_5051BGray.Visible = false;
        }

        /// <summary>
        /// 初始化时钟
        /// </summary>
        private void InitClockControl()
        {
            // Lists 125 / i to one decimal for i from 64 down to 4, or down to 6 when IsUseDSignal
            // is set. An entry is skipped if its text is already present, so a shared text maps to
            // the largest i. For example, i = 64 gives 1.953, shown as "2.0", and i = 63 gives
            // 1.984, also "2.0", so it is skipped. Frequencies therefore appear in ascending
            // order.
            if (_scanBdProperty != null)
            {
                byte byMinUnitCycle = 4;
                float hzTemp;
                String szText;
                int unitCycle = 64;
                if (IsUseDSignal)
                {
                    byMinUnitCycle = 6;
                }
                comboBox_ShiftClock.Items.Clear();
                stc_ShiftClockUnitCycle.Clear();
                for (int i = unitCycle; i >= byMinUnitCycle; i--)
                {
                    hzTemp = 125.0f / i;
                    szText = hzTemp.ToString("f1");

                    if (false == comboBox_ShiftClock.Items.Contains(szText))
                    {
                        comboBox_ShiftClock.Items.Add(szText);
                        ShiftClockMapTable temp = new ShiftClockMapTable();
                        temp.Value = (byte)(i);
                        // UIValue is parsed back from the displayed text, not taken from hzTemp.
                        // SaveShiftClock then parses the same text, so its exact float comparison
                        // matches.
                        temp.UIValue = float.Parse(szText);
                        stc_ShiftClockUnitCycle.Add(temp);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化时钟
        /// </summary>
        private void InitGclkClockControl()
        {
            if (_scanBdProperty != null)
            {
                
                // Index 10 is the fallback when GCLKRate is not found; at that position i = 22 and
                // the entry shows "5.7".
                int iSelectedIndex = 10;
                int count = 0;
                byte byMinUnitCycle = 4;
                float hzTemp;
                String szText;
                const int MAX_UNIT_CYCLE = 32;

                comboBox_gclkFreq.Items.Clear();
                stc_GCLKlockUnitCycle.Clear();
                // Lists 125 / i for i from 32 down to 4; these 29 texts are all distinct, so the
                // loop position count equals the item index. For example, GCLKRate 25 selects
                // index 7, which shows "5.0".
                for (int i = MAX_UNIT_CYCLE; i >= byMinUnitCycle; i--)
                {
                    hzTemp = 125.0f / i;
                    szText = hzTemp.ToString("f1");

                    if (false == comboBox_gclkFreq.Items.Contains(szText))
                    {
                        comboBox_gclkFreq.Items.Add(szText);
                        ShiftClockMapTable temp = new ShiftClockMapTable();
                        temp.Value = (byte)(i);
                        temp.UIValue = float.Parse(szText);
                        stc_GCLKlockUnitCycle.Add(temp);

                        if (_scanBdProperty.GCLKRate == i)
                            iSelectedIndex = count;
                    }
                    count++;
                }
                // After Items.Clear the index is -1, so this assignment raises the change handler.
                // While _bInitControl is false, that handler saves the selection as GCLKRate. A
                // GCLKRate outside 4..32 is therefore replaced by 22.
                if (comboBox_gclkFreq.Items.Count > iSelectedIndex)
                    comboBox_gclkFreq.SelectedIndex = iSelectedIndex;
            }
        }


        /// <summary>
        /// 初始化相位
        /// </summary>
        private void InitPhaseControl()
        {
            // Items are "0" to DclkUnitCycle - 1, so the selected index equals the phase value; a
            // unit cycle of 0 leaves the list empty.
            if (_scanBdProperty != null)
            {
                comboBox_Phase.Items.Clear();
                for (byte i = 0; i < _scanBdProperty.DclkUnitCycle; i++)
                {
                    comboBox_Phase.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// 初始化行消隐控制器
        /// </summary>
        private void InitLinkBlankControl()
        {
            if (_scanBdProperty == null)
                return;
           
            // COMMON scan fixes blank units to 5, control end point to 4 and row change point to
            // 3, and disables the three spin boxes. Each SetValidateControl assigns Value, which
            // can raise that control's ValueChanged handler and save the value back.
            if (_scanBdProperty.StandardLedModuleProp.ScanType == ScanType.COMMON)
            {
                bool isValid = true;

                _scanBdProperty.BlankUnitNumPerScan = 5;
                _scanBdProperty.CtrlEndPoint = 4;
                _scanBdProperty.RowChangePoint = 3;

                SetValidateBlinkTime(_scanBdProperty, 5, ref isValid);
                SetValidateControl(numericUpDown_ctrlEndPoint, 1, 4, 4,
                    ref isValid);
                SetValidateControl(numericUpDown_lineOccation, 0, 3, 3,
                    ref isValid);

                _scanBdProperty.BlankUnitNumPerScan = 5;

                numericUpDown_lineBlank.Enabled = false;
                numericUpDown_lineOccation.Enabled = false;
                numericUpDown_ctrlEndPoint.Enabled = false;
            }
            else
            {
                numericUpDown_lineBlank.Enabled = true;
                numericUpDown_lineOccation.Enabled = true;
                numericUpDown_ctrlEndPoint.Enabled = true;

           
                // Otherwise the controls stay editable and the range labels follow the stored
                // values; for example, BlankUnitNumPerScan 10 gives "(1~9)" and CtrlEndPoint 7
                // gives "(0~6)".
                if ( _scanBdProperty != null )
                {
                    bool isValid = false;
                    SetValidateBlinkTime(_scanBdProperty, _scanBdProperty.BlankUnitNumPerScan, ref isValid);
                    SetParametesValid(SBCapNameType.LineBlanking, numericUpDown_lineBlank, isValid);
                    label_ctrlEndPointMax.Text = "(1~" + (_scanBdProperty.BlankUnitNumPerScan - 1).ToString() + ")";
                    label_lineCPCount50.Text = "(0~" + (_scanBdProperty.CtrlEndPoint - 1).ToString() + ")";
                }
                
            }
        }

        /// <summary>
        /// 初始化点亮时间
        /// </summary>
        private void InitLightTime()
        {

        }

        /// <summary>
        /// 初始化消组隐时间
        /// </summary>
        private void InitPartNumPerRef()
        {
            // Items are boxed ints; SavePatrNumPerRef casts SelectedItem back to int, so entries
            // must stay int.
            comboBox_partNumPerRef.Items.Clear();
            comboBox_partNumPerRef.Items.Add(1);
            comboBox_partNumPerRef.Items.Add(2);
            comboBox_partNumPerRef.Items.Add(3);
            comboBox_partNumPerRef.Items.Add(4);

            //设置分组数
            if (_scanBdProperty != null)
            {
                int iIndex = comboBox_partNumPerRef.Items.IndexOf(_scanBdProperty.SubFields);
                if (iIndex != -1)
                {
                    try
                    {
                        // Items were just cleared, so this assignment raises the change handler,
                        // which runs SavePatrNumPerRef and UpdateCapability; an exception from
                        // that chain is logged here instead of propagating.
                        comboBox_partNumPerRef.SelectedIndex = iIndex;
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Error(ex.ToString());
                    }
                }
                else
                {
                    comboBox_partNumPerRef.SelectedIndex = 0;
                    return;
                }
            }
            else
            {
                comboBox_partNumPerRef.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 更新视觉刷新率 
        /// </summary>
        private void UpdateRefreshRate()
        {
            // Writes RefNumPerVs × FieldRate, unrounded (for example 8 × 60 gives "480"), into the
            // refresh-rate combo box, with the flag raised so SaveRefreshRate ignores the change.
            _bInitControl = true;
            if ((_scanBdProperty != null) && (_senderProperty != null))
            {
                ScanType scanType = _scanBdProperty.StandardLedModuleProp.ScanType;
                int iRefreshRate   = _scanBdProperty.RefNumPerVs;
                float fFieldRate    = _senderProperty.FieldRate;
                comboBox_RefreshRate.Text = (iRefreshRate * fFieldRate).ToString();
            }
            _bInitControl = false;
        }

        /// <summary>
        /// 更新视时钟
        /// </summary>
        private void UpdateShiftClock()
        {
            // Searches the DCLK table for the stored unit cycle. A match shows its text and marks
            // the value valid. With no match, the frequency is shown as Clock / unit cycle and
            // marked invalid; for example, Clock 100 and unit cycle 3 show "33.3".
            byte unitCueryc = _scanBdProperty.DclkUnitCycle;
            int clock = _clkAndPhase.Clock;

            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                bool bFind = false;
                for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++)
                {
                    if (stc_ShiftClockUnitCycle[i].Value == unitCueryc)
                    {
                        comboBox_ShiftClock.Text = stc_ShiftClockUnitCycle[i].UIValue.ToString("f1");
                        bFind = true;
                        break;
                    }
                }
                if (false == bFind)
                {
                    float fTemp =(float)clock / (float)unitCueryc ;                    
                    comboBox_ShiftClock.Text = fTemp.ToString("f1");
                    SetParametesValid(SBCapNameType.DclkFrequency, comboBox_ShiftClock, false);
                } 
                else
                {
                    SetParametesValid(SBCapNameType.DclkFrequency, comboBox_ShiftClock, true);
                }
            }
            _bInitControl = false;
        }


        /// <summary>
        /// 更新视相位
        /// </summary>
        private void UpdatePhaseControl()
        {
            // A phase at or above the unit cycle has no entry in the list InitPhaseControl builds,
            // so it is flagged; for example, unit cycle 6 with phase 6 is invalid.
            byte phase = _scanBdProperty.DclkPhase;
            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                comboBox_Phase.Text = phase.ToString();

                if (_scanBdProperty.DclkPhase >= _scanBdProperty.DclkUnitCycle)
                {
                    SetParametesValid(SBCapNameType.DclkPhase, comboBox_Phase, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.DclkPhase, comboBox_Phase, true);
                }
            }
            _bInitControl = false;
        }

        /// <summary>
        /// 占空比
        /// </summary>
        private void UpdateDutyControl()
        {
            // The valid range 25..75 inclusive matches comboBox_Occupy_Validating. Setting Text
            // raises TextChanged, which runs SaveOccupy (skipped because of the flag) and
            // UpdateCapability.
            byte byDutyVal = _scanBdProperty.DclkHighRatio;
            _bInitControl = true;
            if (_scanBdProperty != null)
            {
                int iDutyVal = byDutyVal;
                comboBox_Occupy.Text = iDutyVal.ToString();


                if (iDutyVal > 75 || iDutyVal < 25)
                {
                    SetParametesValid(SBCapNameType.DclkDutyRatio, this.comboBox_Occupy, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.DclkDutyRatio, this.comboBox_Occupy, true);
                }
                

            }
            _bInitControl = false;
        }

        /// <summary>
        /// 灰度级数
        /// </summary>
        private void UpdateGrayConrol()
        {
            if (_scanBdProperty == null)
                return;

            _bInitControl = true;
            String szTemp = GrayScaleToString();
            numTextBox_GrayScale.Text = szTemp;
            numTextBox_GrayScale.Visible = true;
            textBox_5051BGray.Visible = false;
            _bInitControl = false;
        }

        /// <summary>
        /// Returns null when no capability exists. Otherwise it converts ScanBdCap.GclkNumPerRef
        /// into a gray scale through CommonCaculator and appends the localized suffix, falling back
        /// to the built-in Chinese text.
        /// </summary>
        private String GrayScaleToString()
        {
            String szContent = string.Empty;
            String szReturn = string.Empty;
            int iGrayScale = 0;
            if (_chipInfo.ScanBdCap == null)
            {
                return null;
            }

            int nGrayLv = _chipInfo.ScanBdCap.GclkNumPerRef;

            if (!CustomTransform.GetLanguageString("BitsOfGray", _hsTable, out szContent))
            {
                szContent = "位灰度";
            }
            iGrayScale = _chipInfo.CommonCaculator.GetGrayScaleByGclkNumPerRef(_scanBdProperty, nGrayLv);
            szReturn = iGrayScale.ToString() + szContent;
            return szReturn;
        }

        /// <summary>
        /// 分组数
        /// </summary>
        private void UpdatePatrNumPerRef()
        {
            // For TLC5958 and TLC59581 driver chips the subfield combo is disabled. For other
            // chips it shows the stored SubFields, or the first entry when that value is not in
            // the list.
            if (_scanBdProperty == null)
                return;

            if (_scanBdProperty.StandardLedModuleProp.DriverChipType != ChipType.Chip_TLC5958 &&
                _scanBdProperty.StandardLedModuleProp.DriverChipType != ChipType.Chip_TLC59581)
            {
                comboBox_partNumPerRef.Visible = true;
                int iIndex = comboBox_partNumPerRef.Items.IndexOf(_scanBdProperty.SubFields);
                if (iIndex != -1)
                {
                    comboBox_partNumPerRef.SelectedIndex = iIndex;
                }
                else
                {
                    comboBox_partNumPerRef.SelectedIndex = 0;
                }
            }
            else
            {
                comboBox_partNumPerRef.Enabled = false;
            }
        }

        /// <summary>
        /// 插入行消隐
        /// </summary>
        private void UpdateLineBlank()
        {
            if (_scanBdProperty == null)
                return;
            // COMMON scan always uses 5 blank units. The minimum is checked by
            // SetValidateBlinkTime and the maximum is 300.
            if (_scanBdProperty.StandardLedModuleProp.ScanType == ScanType.COMMON)
            {
                _scanBdProperty.BlankUnitNumPerScan = 5;
            }
            bool isValides = true;
            SetValidateBlinkTime(_scanBdProperty, _scanBdProperty.BlankUnitNumPerScan, ref isValides);
            SetParametesValid(SBCapNameType.LineBlanking, numericUpDown_lineBlank, isValides);

        }
        private void UpdateRowChangePoint()
        {
            if (_scanBdProperty == null)
                return;

            // COMMON scan returns here because InitLinkBlankControl has already fixed this value.
            if (_scanBdProperty.StandardLedModuleProp.ScanType == ScanType.COMMON)
            {
                return;
            }
            bool isValides = true;
            SetValidateControl(numericUpDown_lineOccation,
                0, _scanBdProperty.CtrlEndPoint - 1,
                _scanBdProperty.RowChangePoint, ref isValides);
            SetParametesValid(SBCapNameType.LineChageTime, numericUpDown_lineOccation, isValides);
        }
        private void UpdateCtrlEndPoint()
        {
            if (_scanBdProperty == null)
                return;

            // COMMON scan returns here because InitLinkBlankControl has already fixed this value.
            if (_scanBdProperty.StandardLedModuleProp.ScanType == ScanType.COMMON)
            {
                return;
            }
            bool isValides = true;
            SetValidateControl(numericUpDown_ctrlEndPoint,
                1, _scanBdProperty.BlankUnitNumPerScan - 1,
                _scanBdProperty.CtrlEndPoint, 
                ref isValides);
            SetParametesValid(SBCapNameType.CtrlEndpoint, numericUpDown_ctrlEndPoint, isValides);
        }

        /// <summary>
        /// 点亮时间
        /// </summary>
        private void UpdateLightTime()
        {

        }

        /// <summary>
        /// 保存参数
        /// </summary>
        public void SaveParameter()
        {
            // SavePatrNumPerRef runs before SaveGclkClock because it rebuilds the GCLK list that
            // SaveGclkClock reads. The control end point is saved only from its own ValueChanged
            // handler.
            SaveRefreshRate();
            SaveGrayScale();
            SaveShiftClock();
            SaveOccupy();
            SavePhase();
            SavePatrNumPerRef();
            SaveLineBlank();
            SaveRowChangePoint();
            SaveLightTime();
            SaveGclkClock();
        }


        /// <summary>
        /// 保存视觉刷新频率
        /// </summary>
        private void SaveRefreshRate() 
        {
            // The text is parsed as an int and divided by FieldRate, and Convert.ToByte rounds the
            // result; for example 470 / 60 = 7.83 becomes 8. The result is then raised to at least
            // 1. Non-integer text or a quotient above 255 throws, and the exception is logged.
            if (comboBox_RefreshRate.Text == "")
                return;
            if (!_bInitControl)
            {
                int temp = 0;
                try
                {
                    temp = int.Parse(comboBox_RefreshRate.Text);

                    if (_senderProperty != null && _scanBdProperty != null)
                    {
                        if (_scanBdProperty.StandardLedModuleProp.ScanType == ScanType.COMMON)
                        {
                            _scanBdProperty.RefNumPerVs = Convert.ToByte(temp / _senderProperty.FieldRate);
                        }
                        else
                        {
                            _scanBdProperty.RefNumPerVs = Convert.ToByte(temp / _senderProperty.FieldRate);
                        };
                        _scanBdProperty.RefNumPerVs = Math.Max((byte)1, _scanBdProperty.RefNumPerVs);
                    }

                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// 保存灰度级数
        /// </summary>
        private void SaveGrayScale()
        {
        }

        /// <summary>
        /// 保存DCLK频率
        /// </summary>
        private void SaveShiftClock()
        {
            // Maps the selected text back to a unit cycle, then rebuilds the phase list for the
            // new cycle, keeping the old phase index when it still fits and otherwise clamping to
            // the last entry. For example, changing from unit cycle 8 to 5 with phase 6 leaves
            // phase 4. A parse failure marks the frequency invalid and shows the message.
            if (!_bInitControl)
            {
                try
                {
                    if (comboBox_ShiftClock.SelectedIndex == -1)
                        return;
                    if (_scanBdProperty != null)
                    {
                        float hzTemp = float.Parse(comboBox_ShiftClock.Text);
                        float uiValue;
                        for (int i = 0; i < stc_ShiftClockUnitCycle.Count; i++)
                        {
                            uiValue = stc_ShiftClockUnitCycle[i].UIValue;
                            if (uiValue == hzTemp)
                            {
                                _scanBdProperty.DclkUnitCycle = stc_ShiftClockUnitCycle[i].Value;
                                break;
                            }
                        }
                        int iSelectedIndex = comboBox_Phase.SelectedIndex;
                        InitPhaseControl();
                        if (iSelectedIndex >= _scanBdProperty.DclkUnitCycle)
                        {
                            comboBox_Phase.SelectedIndex = comboBox_Phase.Items.Count - 1;
                        }
                        else
                        {
                            comboBox_Phase.SelectedIndex = iSelectedIndex;
                        }

                        // Setting SelectedIndex above already saved the phase through the phase
                        // handler; this writes it again so DclkPhase matches the rebuilt list.
                        _scanBdProperty.DclkPhase = (byte)comboBox_Phase.SelectedIndex;
                        SetParametesValid(SBCapNameType.DclkFrequency, comboBox_ShiftClock, true);

                    }
                }
                catch (Exception ex)
                {
                    SetParametesValid(SBCapNameType.DclkFrequency, comboBox_ShiftClock, false);
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, ex.Message);
                }
            }

        }

        /// <summary>
        /// 保存GCLK频率
        /// </summary>
        private void SaveGclkClock()
        {
            // The selected text is matched exactly against the UIValue stored by
            // InitGclkClockControl. The field is marked valid whenever no exception occurs,
            // including when _scanBdProperty is null.
            if (!_bInitControl)
            {
                try
                {
                    if (comboBox_gclkFreq.SelectedIndex == -1)
                        return;
                    if (_scanBdProperty != null)
                    {
                        float hzTemp = float.Parse(comboBox_gclkFreq.Text);
                        float uiValue;
                        for (int i = 0; i < stc_GCLKlockUnitCycle.Count; i++)
                        {
                            uiValue = stc_GCLKlockUnitCycle[i].UIValue;
                            if (uiValue == hzTemp)
                            {
                                _scanBdProperty.GCLKRate = stc_GCLKlockUnitCycle[i].Value;
                                break;
                            }
                        }

                    }
                    SetParametesValid(SBCapNameType.GclkFrequency, comboBox_gclkFreq, true);
                }
                catch (Exception ex)
                {
                    SetParametesValid(SBCapNameType.GclkFrequency, comboBox_gclkFreq, false);
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, ex.Message);
                }
            }
        }

        /// <summary>
        /// 保存占空比
        /// </summary>
        private void SaveOccupy()
        {
            // Unparsable text (TryParse leaves 0) and values outside 25..75 are stored as 75 and
            // flagged, while the combo keeps showing the typed text. DclkHigh = round(duty × unit
            // cycle / 100), capped at unit cycle - 1; for example, 50% of 8 gives 4, and 75% of 4
            // gives 3.
            if (!_bInitControl)
            {
                try
                {
                    float fOccupy = 0.0f;
                    float.TryParse(comboBox_Occupy.Text, out fOccupy);
                    if (fOccupy > 75 || fOccupy < 25)
                    {
                        fOccupy = 75;
                        SetParametesValid(SBCapNameType.DclkDutyRatio, comboBox_Occupy, false);
                    }
                    else
                    {
                        SetParametesValid(SBCapNameType.DclkDutyRatio, comboBox_Occupy, true);
                    }

                    if (_scanBdProperty != null)
                    {
                        _scanBdProperty.DclkHighRatio = (byte)fOccupy;
                        byte byDutyCycle = Convert.ToByte((fOccupy * _scanBdProperty.DclkUnitCycle) / 100);
                        byDutyCycle = (byte)Math.Min(byDutyCycle, _scanBdProperty.DclkUnitCycle - 1);
                        _scanBdProperty.DclkHigh = byDutyCycle;
                    }
                }
                catch (Exception ex)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, ex.Message);
                }
            }
        }

        /// <summary>
        /// 保存DCLK相位
        /// </summary>
        private void SavePhase()
        {
            // Valid only because phase list entries run 0..n-1, so the index equals the phase.
            if (!_bInitControl)
            {
                if (_scanBdProperty != null)
                {
                    _scanBdProperty.DclkPhase = (byte)(comboBox_Phase.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// 保存分组数
        /// </summary>
        private void SavePatrNumPerRef()
        {
            // Not guarded by _bInitControl, so it also runs when InitPartNumPerRef selects an
            // entry. The subfield count (1..4, default 1) is stored, the refresh display is
            // rebuilt, SubFieldPart becomes 16 followed by zeros, and the GCLK list is rebuilt,
            // which raises that list's handler.
            if (_scanBdProperty == null)
                return;
            int iPartNum = 1;
            if (comboBox_partNumPerRef.SelectedIndex != -1)
            {
                iPartNum = (int)comboBox_partNumPerRef.SelectedItem;
            }

            int refreshRefreshRateIndex =  comboBox_RefreshRate.SelectedIndex;
            REFRESH_MULTIPLY = iPartNum;
            InitRefreshRateControl(iPartNum);
            comboBox_RefreshRate.SelectedIndex = refreshRefreshRateIndex;
            _scanBdProperty.SubFields = (byte)iPartNum;
            for (int i = 0; i < _scanBdProperty.SubFieldPart.Length; i++)
            {
                if (i == 0)
                {
                    _scanBdProperty.SubFieldPart[i] = (byte)16;
                }
                else
                {
                    _scanBdProperty.SubFieldPart[i] = (byte)0;
                }
            }
            InitGclkClockControl();
        }
        /// <summary>
        /// 保存行消隐
        /// </summary>
        private void SaveLineBlank()
        {
            // Stores the new blank unit count and revalidates the control end point against its
            // new upper limit; for example, 10 blank units allow 1..9. Assigning the spin box
            // value can raise its handler and run SaveCtrlEndPoint.
            if (_scanBdProperty == null)
            {
                return;
            }
            _scanBdProperty.BlankUnitNumPerScan = (int)numericUpDown_lineBlank.Value;

            label_ctrlEndPointMax.Text = "(1~" + (_scanBdProperty.BlankUnitNumPerScan - 1).ToString() + ")";
            bool isValides = false;

            SetValidateControl(numericUpDown_ctrlEndPoint,
                1, _scanBdProperty.BlankUnitNumPerScan - 1,
                _scanBdProperty.CtrlEndPoint, ref isValides);
            SetParametesValid(SBCapNameType.CtrlEndpoint, numericUpDown_ctrlEndPoint, isValides);

        }

        /// <summary>
        /// 保存换行时刻
        /// </summary>
        private void SaveRowChangePoint()
        {
            // Does nothing for MY9348 driver chips. A negative value, possible once
            // SetValidateControl has lowered Minimum, is reset to 0 before checking the
            // 0..CtrlEndPoint - 1 range.
            if (_scanBdProperty == null || _scanBdProperty.StandardLedModuleProp.DriverChipType == ChipType.Chip_MY9348)
            {
                return;
            }
            _scanBdProperty.RowChangePoint = (int)numericUpDown_lineOccation.Value;
            if (_scanBdProperty != null)
            {
                if (_scanBdProperty.RowChangePoint < 0)
                {
                    numericUpDown_lineOccation.Value = 0;
                    _scanBdProperty.RowChangePoint = 0;
                }
            }

            bool isValides = false;
            SetValidateControl(numericUpDown_lineOccation,
                0, _scanBdProperty.CtrlEndPoint - 1,
                _scanBdProperty.RowChangePoint, ref isValides);
            SetParametesValid(SBCapNameType.LineChageTime, numericUpDown_lineOccation, isValides);
        }

        /// <summary>
        /// 保存点亮时间
        /// </summary>
        private void SaveLightTime()
        {

        }

        /// <summary>
        /// 保存余辉控制结束时刻
        /// </summary>
        private void SaveCtrlEndPoint()
        {
            // Does nothing for MY9348. Stores the value, updates the row-change range label,
            // checks the end point against 1..BlankUnitNumPerScan - 1, and then rechecks the row
            // change point against its new limit.
            if (_scanBdProperty == null || _scanBdProperty.StandardLedModuleProp.DriverChipType == ChipType.Chip_MY9348)
            {
                return;
            }

            _scanBdProperty.CtrlEndPoint = (int)numericUpDown_ctrlEndPoint.Value;

            label_lineCPCount50.Text = "(0~" + (_scanBdProperty.CtrlEndPoint - 1).ToString() + ")";

            bool isValides = false;

            SetValidateControl(numericUpDown_ctrlEndPoint,
                1, _scanBdProperty.BlankUnitNumPerScan - 1,
                _scanBdProperty.CtrlEndPoint, ref isValides);
            SetParametesValid(SBCapNameType.CtrlEndpoint, numericUpDown_ctrlEndPoint, isValides);

            SetValidateControl(numericUpDown_lineOccation,
                0, _scanBdProperty.CtrlEndPoint - 1,
                _scanBdProperty.RowChangePoint, ref isValides);
            SetParametesValid(SBCapNameType.LineChageTime, numericUpDown_lineOccation, isValides);
        }

        /// <summary>
        /// 验证控件
        /// </summary>
        /// <param name="ctrl">控件</param>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        /// <param name="realValue">真实值</param>
        private void SetValidateControl(Control ctrl, int minValue, int maxValue,
            int realValue, ref bool isValidate)
        {
            // Acts only on NumericUpDown. An out-of-range value widens Maximum or Minimum to
            // include it, so assigning Value does not throw ArgumentOutOfRangeException. The value
            // is then shown in red and reported invalid, except for MY9348, where it stays black
            // and valid. For example, range 1..9 with value 12 sets Maximum to 12 and turns red.
            // In range, both bounds are reset.
            isValidate = true;

            if (ctrl is NumericUpDown)
            {
                bool isSelectText = false;
                NumericUpDown numContrl = ctrl as NumericUpDown;
                if (realValue > maxValue)
                {
                    numContrl.Maximum = realValue;
                    if (_scanBdProperty.StandardLedModuleProp.DriverChipType != ChipType.Chip_MY9348)
                    {
                        isSelectText = true;
                    }
                }
                else if (realValue < minValue)
                {
                    numContrl.Minimum = realValue;
                    if (_scanBdProperty.StandardLedModuleProp.DriverChipType != ChipType.Chip_MY9348)
                    {
                        isSelectText = true;
                    }
                }
                else
                {
                    numContrl.Maximum = maxValue;
                    numContrl.Minimum = minValue;
                }

                //是否无效,同时变为红色
                if (isSelectText)
                {
                    numContrl.ForeColor = Color.Red;
                    isValidate = false;
                }
                else//有效的，则变为正常的
                {
                    numContrl.ForeColor = Color.Black;

                }
                // A changed Value raises the control's ValueChanged handler, which saves it back
                // into the property.
                numContrl.Value = realValue;
            }
        }

        /// <summary>
        /// 获取灰度位数和灰度模式
        /// </summary>
        private void GetGrayBitsAndModeFromSubFiled()
        {
            _grayBits = 8;
            _grayMode = GrayModeType.GS_Mode;

         
        }
        #endregion

        /// <summary>
        /// The minimum is 5 blank units. Serial decode types other than the two HC595FWBarely
        /// variants take their minimum from GetSerialDecodeDefalutBlankTime, based on scan type and
        /// repeat count. The result is always applied to numericUpDown_lineBlank, with a maximum of
        /// 300.
        /// </summary>
        private void SetValidateBlinkTime(ScanBoardProperty scanBdProp,int blankTime,ref bool isValid)
        {
            int blankMinTime=5;
            if ((CustomTransform.IsSerialDecode(scanBdProp.StandardLedModuleProp.DecType) &&
                 scanBdProp.StandardLedModuleProp.DecType != DecodeType.DecodeHC595FWBarely8x4 &&
                  scanBdProp.StandardLedModuleProp.DecType != DecodeType.DecodeHC595FWBarely4x4))
            {
                blankMinTime = CustomTransform.GetSerialDecodeDefalutBlankTime(scanBdProp.StandardLedModuleProp.ScanType,
                    scanBdProp.SerialDecodeRepeatTimes);                
            }

            SetValidateControl(numericUpDown_lineBlank, blankMinTime, 300, blankTime,
                ref isValid);
        }

        /// <summary>
        /// Wired to Load in the designer; empty, so all loading happens through the property
        /// setters.
        /// </summary>
        private void UC_Capability_Sum2030_Load(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Reloads every control; the check state itself is not read here.
        /// </summary>
        private void checkBox_EnDoubleRefresh_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParameters();
            
        }

        private void checkBox_GclkMutiplier_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParameters();
        }

        private void checkBox_OpenExchange_CheckedChanged(object sender, EventArgs e)
        {
            // Needs ScanBdProperty assigned first, since _scanBdProperty is dereferenced without a
            // check.
            _scanBdProperty.IsOpen5958Exchange = checkBox_OpenExchange.Checked;
        }

        #region .Event handlers.
        #region ICapabilityUserControl 成员

        /// <summary>
        /// Each handler below follows the same pattern: write the control's value into the
        /// property, then recompute the capability.
        /// </summary>
        private void comboBox_partNumPerRef_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePatrNumPerRef();
            UpdateCapability();
        }

        private void numericUpDown_ctrlEndPoint_ValueChanged(object sender, EventArgs e)
        {
            SaveCtrlEndPoint();
            UpdateCapability();
        }

        /// <summary>
        /// 刷新率大小改变事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numTextBox_RefreshRate_TextChanged(object sender, EventArgs e)
        {
            //"频率改变"
            UpdateCapability();
        }

        private void comboBox_gclkFreq_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGclkClock();
            UpdateCapability();
        }
        private void numericUpDown_lightTime_ValueChanged(object sender, EventArgs e)
        {
            SaveLightTime();
            UpdateCapability();
        }

        private void numericUpDown_lineOccation_ValueChanged(object sender, EventArgs e)
        {
            SaveRowChangePoint();
            UpdateCapability();
        }

        private void numericUpDown_lineBlank_ValueChanged(object sender, EventArgs e)
        {
            SaveLineBlank();
            UpdateCapability();
        }

        /// <summary>
        /// Despite its name, the designer wires this to comboBox_RefreshRate.SelectedIndexChanged.
        /// </summary>
        private void numTextBox_RefreshRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveRefreshRate();
            UpdateCapability();

        }

        private void comboBox_ShiftClock_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveShiftClock();
            UpdateCapability();

        }

        private void comboBox_Phase_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePhase();
            UpdateCapability();
        }

        /// <summary>
        /// Cancelling keeps focus in the combo; the text must be an integer from 25 to 75. The
        /// localized message falls back to built-in Chinese text.
        /// </summary>
        private void comboBox_Occupy_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int value = 0;
            if (!Int32.TryParse(comboBox_Occupy.Text, out value))
            {
                e.Cancel = true;
                String szTips = "";


                if (!CustomTransform.GetLanguageString("OccupyMustBeInt", _hsTable, out szTips))
                {
                    szTips = "占空比必须为整数！";                    
                }
                CustomMessageBox.ShowCustomMessageBox(ParentForm, szTips, "", MessageBoxButtons.OK, MessageBoxIconType.Alert);
                return;
            }

            if (value < 25 || value > 75)
            {
                e.Cancel = true;
                String szTips = "";

                if (!CustomTransform.GetLanguageString("OccupyMustBe20T75", _hsTable, out szTips))
                {
                    szTips = "占空比必须在25-75之间！";                    
                }
                CustomMessageBox.ShowCustomMessageBox(ParentForm, szTips, "", MessageBoxButtons.OK, MessageBoxIconType.Alert);
                return;
            }
        }

        /// <summary>
        /// Typed text is saved immediately, before Validating runs; SaveOccupy stores 75 and flags
        /// values outside the range.
        /// </summary>
        private void comboBox_Occupy_TextChanged(object sender, EventArgs e)
        {
            comboBox_Occupy_SelectedIndexChanged(null, null);
        }

        private void comboBox_Occupy_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveOccupy();
            UpdateCapability();
        }
        #endregion
        #endregion

        #region ICapabilityUserControl 成员

        /// <summary>
        /// Forwards to the base value; InitClockControl reads it to raise the minimum DCLK unit
        /// cycle from 4 to 6.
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
    }
}
