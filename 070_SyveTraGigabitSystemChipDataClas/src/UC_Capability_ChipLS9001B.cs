/*
 * Hosts the panel that edits this chip's shift clock, maximum refresh rate and IC count, linking a
 * chip-specific extend property with the scan-board and sender properties it is given. Setting
 * ScanBdProperty or SenderProperty runs UpdateParameters. That reloads the extend property from
 * the scan board, fills the controls, recomputes the capability and raises CapValueChanged. The
 * _isIntialUI flag marks these programmatic refreshes, while _isChange makes the control handlers
 * skip write-back while the UI rewrites its own lists. SaveParameter pushes edits back into the
 * scan-board property, copies a shared gamma table into all three colour tables when needed, and
 * writes a gamma file.
 */
namespace SyveTra.GigabitSystem.ChipDataClass
{
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

    public partial class UC_Capability_ChipLS9001B : UC_Capability_Base, ICapabilityUserControl
    {
        /// <summary>
        /// True only around UpdateParameters and the Load-time event raise; UpdateCapability
        /// resyncs field frequency and 3D settings only while it is set, so ordinary user edits
        /// never trigger that resync.
        /// </summary>
        private bool _isIntialUI;

        /// <summary>
        /// True while UpdateParamtersUI refills the controls, so the combo-box handlers do not
        /// write the refilled selections back into extendProperty and overwrite the loaded values.
        /// </summary>
        private bool _isChange;

        /// <summary>
        /// Created once in Initialization; its ScanBdCap is the capability object that
        /// ScanBdCapability exposes and UpdateCapability recomputes.
        /// </summary>
        private ChipLS9001BInfo chipInfo;

        /// <summary>
        /// Chip-specific settings being edited, taken from scanBoardProperty.ChipPropey; while it
        /// is null, saving, IC changes and combo-box write-backs do nothing.
        /// </summary>
        private ChipLS9001BExtendProperty extendProperty;

        private ScanBoardProperty scanBoardProperty;

        private SenderProperty senderProperty;

        #region ICapabilityUserControl 成员

        /// <summary>
        /// 扫描板能力获取接口
        /// </summary>
        public IScanBoardNewCapability ScanBdCapability
        {
            get { return chipInfo.ScanBdCap; }
        }

        /// <summary>
        /// 扫描板属性
        /// </summary>
        public ScanBoardProperty ScanBdProperty
        {
            get
            {
                return scanBoardProperty;
            }
            set
            {
                scanBoardProperty = value;

                // The previous extendProperty is kept when the chip property is of another type,
                // though InitializationFromData then re-reads it from the same source.
                if (scanBoardProperty.ChipPropey is ChipLS9001BExtendProperty)
                {
                    extendProperty = scanBoardProperty.ChipPropey as ChipLS9001BExtendProperty;
                }

                // Refreshes the controls at once, but capability is recalculated only after
                // SenderProperty has also been assigned.
                UpdateParameters();
            }
        }

        /// <summary>
        /// 发送卡属性
        /// </summary>
        public SenderProperty SenderProperty
        {
            get { return senderProperty; }
            set
            {
                senderProperty = value;
                // Follows the same refresh path as ScanBdProperty, so the two properties can be
                // assigned in either order.
                UpdateParameters();
            }
        }
        /// <summary>
        /// 时钟相位初始化值
        /// </summary>
        public ClockAndPhaseValue ClkAndPhase { get; set; }

        /// <summary>
        /// 参数是否有效
        /// </summary>
        public bool IsParametersValidate
        {
            get
            {
                return IsAllParasValid();
            }
        }

        /// <summary>
        /// 数据改变事件
        /// </summary>
        public event EventHandler CapValueChanged;

        /// <summary>
        /// 保存设置
        /// </summary>
        public void SaveParameter()
        {
            // Without a matching chip property there is nothing to save, so the scan board and the
            // gamma file are left untouched.
            if (extendProperty == null)
            {
                return;
            }

            // Scan type is copied in before UpdateParamaters(false) so the recalculated values
            // reflect it; the result is then copied into the scan board's own chip property
            // object.
            extendProperty.ScanType = (int)this.scanBoardProperty.StandardLedModuleProp.ScanType;
            this.extendProperty.UpdateParamaters(false);
            extendProperty.CopyTo(this.scanBoardProperty.ChipPropey as ChipLS9001BExtendProperty);

            //共用时则拷贝三个Gamma
            if (this.scanBoardProperty.GammaValue != 0xFF && this.scanBoardProperty.GammaValue != 0xFE)
            {
                // Runs only when GammaValue is neither 0xFF nor 0xFE; the single table then fills
                // the red, green and blue tables, each of which must be at least as long.
                Array.Copy(extendProperty.GammaTable, 0, scanBoardProperty.RedGammaTable, 0, extendProperty.GammaTable.Length);
                Array.Copy(extendProperty.GammaTable, 0, scanBoardProperty.GreenGammaTable, 0, extendProperty.GammaTable.Length);
                Array.Copy(extendProperty.GammaTable, 0, scanBoardProperty.BlueGammaTable, 0, extendProperty.GammaTable.Length);
            }
            // The gamma file is written even when the colour tables were not overwritten.
            SaveGammaTable();
        }

        /// <summary>
        /// 根据配置更新能力接口能力参数
        /// </summary>
        public void UpdateCapability()
        {
            // Until both properties are set, no capability update happens and no event fires.
            if ((scanBoardProperty != null) && (senderProperty != null))
            {
                chipInfo.ScanBdCap.UpdateParameters(scanBoardProperty, senderProperty.FieldRate);

                if ((extendProperty != null) && _isIntialUI)
                {
                    // During a UI refresh, a sender field rate that differs from the stored one
                    // rebuilds both lists: a stored 60 with a sender rate of 120 calls
                    // UpdateFieldFrequency(120) and then repopulates both combo boxes.
                    if (extendProperty.FriedFreuquance != (int)senderProperty.FieldRate)
                    {
                        extendProperty.UpdateFieldFrequency((int)senderProperty.FieldRate);
                        UpdateMaxRefresh(extendProperty);
                        UpdateShiftClock(extendProperty);
                    }

                    //刷新率切换，修改3D参数
                    if ((extendProperty.Value3D == -1) != senderProperty.Is3DEnable)
                    {
                        // A Value3D of -1 means 3D is on and 0 means off; the update runs only
                        // when that disagrees with the sender's Is3DEnable.
                        extendProperty.UpDate3DParam(senderProperty.Is3DEnable ? -1 : 0);
                    }
                }

                // Raised on every completed update, including the ones started by UpdateParameters
                // and GetDataToScanBP.
                if (CapValueChanged != null)
                {
                    CapValueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 更新参数
        /// </summary>
        public void UpdateParameters()
        {
            // The flag stays set across both calls, so the field-rate and 3D resync in
            // UpdateCapability is active for this refresh only.
            _isIntialUI = true;

            InitializationFromData();
            UpdateCapability();

            _isIntialUI = false;
        }

        #endregion

        public UC_Capability_ChipLS9001B()
        {
            InitializeComponent();
            // Initialization has to follow InitializeComponent because it attaches handlers to the
            // controls created there.
            Initialization();
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        private void AddEventHandlers()
        {
            this.Load += delegate
            {
                // On Load the event is raised once with _isIntialUI set, so listeners can read the
                // initial values.
                OpCapValueChanged();
            };

            comboBox_ShiftClock.SelectedIndexChanged += delegate
            {
                WhenCBShiftClockSelectedIndexChanged();
            };

            comboBox_MaxRefresh.SelectedIndexChanged += delegate
            {
                WhenCBMaxRefershSelectedIndexChanged();
            };
            numericUpDown_ICNumTotal.ValueChanged += delegate
            {
                // The string tag tells WhenICNumChanged which IC count to update.
                WhenICNumChanged("Total", (int)numericUpDown_ICNumTotal.Value);
            };
            numericUpDown_ICNumPerLine.ValueChanged += delegate
            {
                WhenICNumChanged("PerLine", (int)numericUpDown_ICNumPerLine.Value);
            };
        }

        /// <summary>
        /// 加载初始化
        /// </summary>
        private void Initialization()
        {
            // Sets the chip type as the numeric value 508, the same number the auto-set home step
            // uses.
            this.ChipType = (ChipType)508;
            chipInfo = new ChipLS9001BInfo();
            this.DoubleBuffered = true;
            AddEventHandlers();
        }

        /// <summary>
        /// 更新Gamma起始值与长度值
        /// </summary>
        private void UpdateGammaParam()
        {
            int startValue = 0, shiftValue = 0;
            // Asks the extend property for the default gamma start and length for the current
            // clock, then stores each one both as a property and through its update method.
            extendProperty.GetGammaDefaultClock(out startValue, out shiftValue);
            extendProperty.GammaStartValue = startValue;
            extendProperty.UpdateGammaStartValue(startValue);
            extendProperty.GammaShift = shiftValue;
            extendProperty.UpdateGammaLengthValue(shiftValue);
        }

        /// <summary>
        /// 将信息保存到扫描板属性
        /// </summary>
        private void GetDataToScanBP()
        {
            // Copies the timing results into the scan board: one subfield with 16 parts, plus the
            // refresh factor, clock division and shift length. It then recalculates the
            // capability.
            scanBoardProperty.RefNumPerVs = extendProperty.Factor;
            scanBoardProperty.SubFields = 1;
            scanBoardProperty.DclkUnitCycle = (byte)extendProperty.FrequenceDivsion;
            scanBoardProperty.SubFieldPart[0] = 16;
            scanBoardProperty.ShiftUnitNum = extendProperty.ShiftLenth;
            UpdateCapability();
        }

        /// <summary>
        /// 刷新最大刷新率
        /// </summary>
        private void UpdateMaxRefresh(ChipLS9001BExtendProperty lsData)
        {
            try
            {
                if (lsData == null)
                {
                    return;
                }
                // iIndex counts the entries before the one whose text matches MaxRefreshRate; when
                // none matches it equals the count, so the last item is chosen. For example, a
                // list of 60, 120, 240 with a rate of 100 gives 3 and selects index 2 (240).
                int iIndex = 0;
                //时钟频率切换后，更新控件值
                comboBox_MaxRefresh.Items.Clear();
                foreach (int shiftClock in lsData.MaxRefreshRateList)
                {
                    comboBox_MaxRefresh.Items.Add(shiftClock.ToString());
                }

                foreach (int refresh in lsData.MaxRefreshRateList)
                {
                    //找到属性中的刷新率在集合中的位置
                    if (refresh.ToString() == lsData.MaxRefreshRate.ToString())
                    {
                        break;
                    }
                    else
                    {
                        iIndex = iIndex + 1;
                    }
                }

                if (iIndex == lsData.MaxRefreshRateList.Count)
                {
                    comboBox_MaxRefresh.SelectedIndex = (iIndex - 1);
                }
                else
                {
                    comboBox_MaxRefresh.SelectedIndex = (iIndex);
                }

            }
            catch (Exception ee)
            {
                ee.ToString();
            }
        }
        /// <summary>
        /// 刷新时钟频率
        /// </summary>
        private void UpdateShiftClock(ChipLS9001BExtendProperty lsData)
        {
            if (lsData == null)
            {
                return;
            }
            //（每次更新能力对象的值之后，会调用控件的刷新方法）时钟频率切换后，更新控件值
            comboBox_ShiftClock.Items.Clear();
            foreach (double shiftClock in lsData.ShiftClockList)
            {
                comboBox_ShiftClock.Items.Add(shiftClock.ToString("f4"));
            }

            // The current clock is formatted the same way so IndexOf can match the text, e.g. 12.5
            // is looked up as "12.5000"; a clock that is not in the list selects index 0.
            string currentClock = lsData.ShiftClock.ToString("f4");
            int index = comboBox_ShiftClock.Items.IndexOf(currentClock);
            comboBox_ShiftClock.SelectedIndex = index >= 0 ? index : 0;
        }

        /// <summary>
        /// 更新扫描板属性
        /// </summary>
        private void InitializationFromData()
        {
            // Needs an extend property already taken by the ScanBdProperty setter, then re-reads
            // the chip property in case the scan board's object has changed.
            if (extendProperty == null || scanBoardProperty == null)
            {
                return;
            }

            extendProperty = scanBoardProperty.ChipPropey as ChipLS9001BExtendProperty;
            if (extendProperty == null)
            {
                return;
            }
            // Values are loaded using the module's DecType before the controls are filled from
            // them.
            extendProperty.ReadParamaters(false, scanBoardProperty.StandardLedModuleProp.DecType);
            UpdateParamtersUI(extendProperty);

            // The scan board stores gamma in tenths, so 22 becomes 2.2 here.
            extendProperty.GammaValue = scanBoardProperty.GammaValue / 10F;
        }

        /// <summary>
        /// 验证控件
        /// </summary>
        private bool IsVaildProperties
        {
            get
            {
                return ((scanBoardProperty != null) && (extendProperty != null));
            }
        }

        /// <summary>
        /// 保存Gamma表
        /// </summary>
        private void SaveGammaTable()
        {
            int[] gammaTable;
            // This fixed-name file in the config folder is deleted and rewritten on every save.
            const string gammaFileName = "Sc6618.gamdat";
            string strPath = ConstValue.CONFIG_FOLDER + gammaFileName;
            File.Delete(strPath);
            TextWriterTraceListener gammaFile = new TextWriterTraceListener(strPath, "GammaValueFile");
            gammaFile.Flush();
            try
            {
                // The table is built from the gamma in tenths with the current start, length and
                // maximum. The header that follows holds the raw gamma then "*", then 0, 255, the
                // start and the maximum, each followed by "#".
                gammaTable = extendProperty.GetNewGammaTable(scanBoardProperty.GammaValue / 10F, extendProperty.GammaStartValue, extendProperty.GammaShift, extendProperty.GammaMaxValue, 0);
                //写文件头
                gammaFile.Write(scanBoardProperty.GammaValue.ToString() + "*");
                gammaFile.Write(0.ToString() + "#");
                gammaFile.Write(255.ToString() + "#");
                gammaFile.Write(extendProperty.GammaStartValue.ToString() + "#");
                gammaFile.Write(extendProperty.GammaMaxValue.ToString() + "#");

                //Gamma数据必须用都好分割
                if (gammaTable != null)
                {
                    // Every entry except the last is followed by a comma, so the data list has no
                    // trailing separator.
                    for (int i = 0; i < gammaTable.Length - 1; i++)
                    {
                        gammaFile.Write(gammaTable[i].ToString() + ",");
                    }
                    //保存最后一项
                    gammaFile.Write(gammaTable[gammaTable.Length - 1].ToString());
                }
                gammaFile.Flush();
                gammaFile.Close();
            }
            catch
            {
                gammaFile.Flush();
                gammaFile.Close();
            }
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        /// <param name="extendProperty"></param>
        private void UpdateParamtersUI(ChipLS9001BExtendProperty extendProperty)
        {
            try
            {
                // While this flag is set, the shift-clock handler copies timing data to the scan
                // board instead of writing the selection back, and the refresh-rate handler does
                // nothing.
                _isChange = true;
                if (IsVaildProperties)
                {
                    UpdateShiftClock(extendProperty);
                    UpdateMaxRefresh(extendProperty);
                }
                SetNumericUpDownControlValue(numericUpDown_ICNumPerLine, extendProperty.ICNumPerLine);
                SetNumericUpDownControlValue(numericUpDown_ICNumTotal, extendProperty.ICNumber);
                lb_BrightEcyValue.Text = extendProperty.BrightnessEfficiency.ToString() + "%";
                // An efficiency above 100 percent marks the label invalid through the base class;
                // 100 or less marks it valid.
                if (extendProperty.BrightnessEfficiency > 100)
                {
                    SetParametesValid(SBCapNameType.scBrightnessEfficiency, lb_BrightEcyValue, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.scBrightnessEfficiency, lb_BrightEcyValue, true);
                }
                _isChange = false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// 数据改变事件
        /// </summary>
        private void OpCapValueChanged()
        {
            _isIntialUI = true;
            if (CapValueChanged != null)
            {
                CapValueChanged(this, new EventArgs());
            }
            _isIntialUI = false;
        }

        /// <summary>
        /// 当时钟频率下拉选择框发生改变时
        /// </summary>
        private void WhenCBShiftClockSelectedIndexChanged()
        {
            try
            {
                // A user selection updates the clock and resets gamma start and length to that
                // clock's defaults. During a UI refresh this handler instead copies timing values
                // to the scan board, if the sender property is set.
                if (!_isChange && (extendProperty != null))
                {
                    extendProperty.ShiftClock = Convert.ToDouble(comboBox_ShiftClock.SelectedItem);
                    extendProperty.UpdateShiftClock(extendProperty.ShiftClock);
                    //更新Gamma起始点和长度的默认值
                    UpdateGammaParam();
                }
                else
                {
                    if (IsVaildProperties)
                    {
                        if (senderProperty != null)
                        {
                            GetDataToScanBP();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// 当刷新率下拉框选择改变
        /// </summary>
        private void WhenCBMaxRefershSelectedIndexChanged()
        {
            if (!_isChange && (extendProperty != null))
            {
                // The selected item is the text added by UpdateMaxRefresh, parsed back into an
                // integer.
                int iMaxRefresh = Convert.ToInt32(comboBox_MaxRefresh.SelectedItem);
                extendProperty.MaxRefreshRate = iMaxRefresh;
                extendProperty.UpdateMaxRefresh(iMaxRefresh);
            }
        }

        /// <summary>
        /// IC数的设置
        /// </summary>
        /// <param name="srcName"></param>
        /// <param name="value"></param>
        private void WhenICNumChanged(string srcName, int value)
        {
            if (!IsVaildProperties)
            {
                return;
            }

            // PerLine only updates the per-line count. Total also, when SetICNumber returns 0,
            // resets the clock to the first list entry and refreshes the controls.
            if (srcName == "PerLine")
            {
                extendProperty.ICNumPerLine = value;
                extendProperty.SetPerLineICNumber(value);
            }
            else if (srcName == "Total")
            {
                extendProperty.ICNumber = value;
                if (extendProperty.SetICNumber(value) == 0)
                {
                    // The null-conditional count check skips the reset when the clock list is null
                    // or empty.
                    if (extendProperty.ShiftClockList?.Count > 0)
                    {
                        extendProperty.UpdateShiftClock(extendProperty.ShiftClockList[0]);
                        UpdateParamtersUI(extendProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Explicit interface implementation that reads and writes the base class's IsUseDSignal.
        /// </summary>
        bool ICapabilityUserControl.IsUseDSignal
        {
            get { return base.IsUseDSignal; }
            set { base.IsUseDSignal = value; }
        }
    }
}
