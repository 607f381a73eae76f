/*
 * Shows and edits performance parameters for one chip type: shift clock, maximum refresh rate, IC
 * count and a brightness efficiency readout. Data arrives through the ScanBdProperty and
 * SenderProperty setters. Each setter calls UpdateParameters, which reloads the extend property
 * from the scan board property, refills the controls, recomputes capability and raises
 * CapValueChanged. User edits in the combo boxes and numeric controls are written back into the
 * extend property, while _isChange keeps the combo handlers from doing this during programmatic
 * refills. SaveParameter pushes the extend property back into the scan board property and writes a
 * gamma text file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.UI.NewChip;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_Capability_ChipLS9025 : UC_Capability_Base,ICapabilityUserControl
    {

        #region 字段
        /// <summary>
        /// Set only inside UpdateParameters and the Load handler; UpdateCapability syncs field rate
        /// and 3D state into the extend property only while it is true.
        /// </summary>
        private Boolean _isIntialUI = false;

        /// <summary>
        /// True while UpdateParamtersUI fills the combo boxes, so their SelectedIndexChanged
        /// handlers do not write those programmatic selections back.
        /// </summary>
        private Boolean _isChange= false;

        private ChipLS9025Info chipInfo;

        /// <summary>
        /// Null until a scan board property whose ChipPropey is a ChipLS9025ExtendProperty is
        /// assigned; most methods return early while it is null.
        /// </summary>
        private ChipLS9025ExtendProperty extendProperty;

        private ScanBoardProperty scanBoardProperty;

        private SenderProperty senderProperty;
        #endregion

        #region - Constructor -
        public UC_Capability_ChipLS9025()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it hooks events on the designer-created
            // controls.
            Initialization();
        }

        #endregion


        #region - Exposed Method and property -
        /// <summary>
        /// 芯片的一些性能参数
        /// </summary>
        public IScanBoardNewCapability ScanBdCapability
        {
            get
            {
                return this.chipInfo.ScanBdCap;
            }
        }

        public ScanBoardProperty ScanBdProperty
        {
            get
            {
                return this.scanBoardProperty;
            }
            set
            {
                this.scanBoardProperty = value;
                // If ChipPropey is some other type, the previously held extend property is kept
                // rather than cleared.
                if (this.scanBoardProperty.ChipPropey is ChipLS9025ExtendProperty)
                {
                    this.extendProperty = this.scanBoardProperty.ChipPropey as ChipLS9025ExtendProperty;
                }
                this.UpdateParameters();
            }
        }

        public SenderProperty SenderProperty
        {
            get
            {
                return this.senderProperty;
            }
            set
            {
                this.senderProperty = value;
                // Assigning the sender also refreshes, because its FieldRate and Is3DEnable feed
                // UpdateCapability.
                this.UpdateParameters();
            }
        }

        public ClockAndPhaseValue ClkAndPhase
        {
            get;
            set;
        }

        public Boolean IsParametersValidate
        {
            get
            {
                return IsAllParasValid();
            }
        }
        /// <summary>
        /// 保存参数。
        /// </summary>
        public void SaveParameter()
        {
            if (this.extendProperty == null)
            {
                // With no extend property nothing is saved, not even the gamma file.
                return;
            }
            // The module's scan type is copied in before UpdateParamaters(false) runs, so that
            // call sees the current scan type.
            this.extendProperty.ScanType = (int)this.scanBoardProperty.StandardLedModuleProp.ScanType;
            (this.extendProperty as ChipLS9025ExtendProperty).UpdateParamaters(false);
            this.extendProperty.CopyTo(this.scanBoardProperty.ChipPropey as ChipLS9025ExtendProperty);
            // GammaValue 254 and 255 leave the red, green and blue tables untouched; any other
            // value overwrites each from index 0 with the chip's gamma table, so the colour tables
            // must be at least that long.
            if (this.scanBoardProperty.GammaValue != 255 && this.scanBoardProperty.GammaValue != 254)
            {
                Array.Copy((this.extendProperty as ChipLS9025ExtendProperty).GammaTable, 0, this.scanBoardProperty.RedGammaTable, 0, (this.extendProperty as ChipLS9025ExtendProperty).GammaTable.Length);
                Array.Copy((this.extendProperty as ChipLS9025ExtendProperty).GammaTable, 0, this.scanBoardProperty.GreenGammaTable, 0, (this.extendProperty as ChipLS9025ExtendProperty).GammaTable.Length);
                Array.Copy((this.extendProperty as ChipLS9025ExtendProperty).GammaTable, 0, this.scanBoardProperty.BlueGammaTable, 0, (this.extendProperty as ChipLS9025ExtendProperty).GammaTable.Length);
            }
            this.SaveGammaTable();
        }

        public void UpdateCapability()
        {
            // Nothing happens until both properties are set, so the first of the two setters only
            // refreshes the UI.
            if (this.scanBoardProperty != null && this.senderProperty != null)
            {
                this.chipInfo.ScanBdCap.UpdateParameters(this.scanBoardProperty, this.senderProperty.FieldRate);
                if (this.extendProperty != null && this._isIntialUI)
                {
                    // A changed field rate is pushed into the extend property, and the refresh
                    // combo is rebuilt from its refresh list.
                    if (this.extendProperty.FriedFreuquance != (int)this.senderProperty.FieldRate)
                    {
                        this.extendProperty.UpdateFieldFrequency((int)this.senderProperty.FieldRate);
                        this.UpdateMaxRefresh(this.extendProperty);
                    }
                    // == binds tighter than !=, so this tests whether "Value3D is -1" disagrees
                    // with Is3DEnable; e.g. Value3D 0 with 3D enabled gives false != true, and
                    // UpDate3DParam(-1) is called.
                    if (this.extendProperty.Value3D == -1 != this.senderProperty.Is3DEnable)
                    {
                        this.extendProperty.UpDate3DParam(this.senderProperty.Is3DEnable ? -1 : 0);
                    }
                }
                // Raised on every call where both properties are set, even if no value changed.
                if (null != CapValueChanged)
                {
                    CapValueChanged(this, new EventArgs());
                }
            }
        }

        public void UpdateParameters()
        {
            // UI is refilled before UpdateCapability so the capability is computed from the
            // freshly read extend property; the flag lets that call sync field rate and 3D.
            this._isIntialUI = true;
            this.InitializationFromData();
            this.UpdateCapability();
            this._isIntialUI = false;
        }

        #endregion

        #region - Public Event -

        public event EventHandler CapValueChanged;
        #endregion

        #region - Private Method -

        private void Initialization()
        {
            this.ChipType = ChipType.en_ChipLS9025;
            // Created here so ScanBdCapability and UpdateCapability never see a null chipInfo.
            this.chipInfo = new ChipLS9025Info();
            this.DoubleBuffered = true;
            this.AddEventHandlers();
        }

        /// <summary>
        /// 监听控件事件
        /// </summary>
        private void AddEventHandlers()
        {
            this.Load += (s, e) => this.OpCapValueChanged();
            comboBox_ShiftClock.SelectedIndexChanged += (s, e) => this.WhenCBShiftClockSelectedIndexChanged();
            comboBox_MaxRefresh.SelectedIndexChanged += (s, e) => this.WhenCBMaxRefershSelectedIndexChanged();
            // Both numeric controls are limited to 1 to 1024 by the designer, so the int cast
            // cannot overflow.
            numericUpDown_ICNumTotal.ValueChanged += (s, e) => this.WhenICNumChanged("Total", (int)this.numericUpDown_ICNumTotal.Value);
            numericUpDown_ICNumPerLine.ValueChanged += (s, e) => this.WhenICNumChanged("PerLine", (int)this.numericUpDown_ICNumPerLine.Value);
        }

        private void UpdateGammaParam()
        {
            int startGamma, rowShift;
            // Gamma start and row shift are reset to the defaults the extend property reports;
            // each value is both stored and applied through its Update method.
            this.extendProperty.GetGammaDefaultClock(out startGamma, out rowShift);
            this.extendProperty.GammaStartValue = startGamma;
            this.extendProperty.UpdateGammaStartValue(startGamma);
            this.extendProperty.GammaShift = rowShift;
            this.extendProperty.UpdateGammaLengthValue(rowShift);
        }

        private void GetDataToScanBP()
        {
            // Copies timing values from the extend property into the scan board property: one
            // subfield with a first part of 16, and FrequenceDivsion truncated to a byte, then
            // recomputes capability.
            this.scanBoardProperty.RefNumPerVs = this.extendProperty.Factor;
            this.scanBoardProperty.SubFields = 1;
            this.scanBoardProperty.DclkUnitCycle = (Byte)this.extendProperty.FrequenceDivsion;
            this.scanBoardProperty.SubFieldPart[0] = 16;
            this.scanBoardProperty.ShiftUnitNum = this.extendProperty.ShiftLenth;
            this.UpdateCapability();
        }

        private void UpdateMaxRefresh(ChipLS9025ExtendProperty lsData)
        {
            try
            {
                if (lsData == null)
                {
                    return;
                }
                // The selected entry is found by string comparison of the list against
                // MaxRefreshRate. If it is not found, index equals the count and the last entry is
                // chosen; e.g. list 60, 120, 240 with rate 300 gives index 3 and selects 240.
                // Because _isChange is false here, the selection handler writes that choice back
                // into the extend property.
                int index = 0;
                this.comboBox_MaxRefresh.Items.Clear();
                foreach (Int32 item in lsData.MaxRefreshRateList)
                {
                    this.comboBox_MaxRefresh.Items.Add(item.ToString());
                }
                foreach (Int32 item in lsData.MaxRefreshRateList)
                {
                    if (item.ToString() == lsData.MaxRefreshRate.ToString())
                    {
                        break;
                    }
                    index++;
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
                // Any exception is discarded and the combo keeps whatever state it reached.
                ex.ToString();
            }
        }

        private void InitializationFromData()
        {
            if (this.extendProperty == null || this.scanBoardProperty == null)
            {
                return;
            }
            // The property is re-read from ChipPropey on each refresh, falling back to the current
            // one if ChipPropey is not this type.
            this.extendProperty = this.scanBoardProperty.ChipPropey as ChipLS9025ExtendProperty ?? this.extendProperty;
            this.extendProperty.ReadParamaters(false, this.scanBoardProperty.StandardLedModuleProp.DecType);
            this.UpdateParamtersUI(this.extendProperty);
            // The scan board gamma is stored in tenths, so 22 becomes 2.2; this is set after the
            // UI refill.
            this.extendProperty.GammaValue = (int)this.scanBoardProperty.GammaValue / 10.0f;
        }

        private Boolean IsVaildProperties
        {
            get
            {
                return (this.scanBoardProperty != null && this.extendProperty != null);
            }
        }
        /// <summary>
        /// 保存rgb的GAMMA表格式文本
        /// </summary>
        private void SaveGammaTable()
        {
            // The file is deleted and rewritten each save. Its format is gamma value, "*", then
            // "0#255#start#max#", then the table comma-separated; e.g. gamma 22, start 5, max
            // 1000, table 0, 3, 9 gives "22*0#255#5#1000#0,3,9".
            string filePath = ConstValue.CONFIG_FOLDER + "Sc6618.gamdat";
            System.IO.File.Delete(filePath);
            TextWriterTraceListener gammaFile = new TextWriterTraceListener(filePath, "GammaValueFile");
            gammaFile.Flush();
            try
            {
                // The gamma passed to the table generator is the scan board value divided by 10,
                // the same scale used in InitializationFromData.
                int[] gammaTable = this.extendProperty.GetNewGammaTable(
                     this.scanBoardProperty.GammaValue / 10.0f,
                     this.extendProperty.GammaStartValue,
                     this.extendProperty.GammaShift,
                     this.extendProperty.GammaMaxValue
                     , 0);
                gammaFile.Write(this.scanBoardProperty.GammaValue.ToString() + "*");
                gammaFile.Write(0.ToString() + "#");
                gammaFile.Write(255.ToString() + "#");
                gammaFile.Write(this.extendProperty.GammaStartValue.ToString() + "#");
                gammaFile.Write(this.extendProperty.GammaMaxValue.ToString() + "#");
                // A null table leaves only the header; an empty table throws on the last-element
                // write, and the catch then closes the file with just the header.
                if (gammaTable != null)
                {
                    for (Int32 index = 0; index < gammaTable.Length - 1; index++)
                    {
                        gammaFile.Write(gammaTable[index].ToString() + ",");
                    }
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

        #endregion

        #region - UI handler function -

        private void UpdateParamtersUI(ChipLS9025ExtendProperty extendProperty)
        {
            try
            {
                this._isChange = true;
                if (IsVaildProperties)
                {
                    this.comboBox_ShiftClock.Items.Clear();
                    Int32 index = 0;                   
                    // Items and the current value both use the "f4" format so IndexOf can match
                    // them; e.g. 12.5 becomes "12.5000". An unmatched value falls back to the
                    // first entry.
                    foreach (double item in extendProperty.ShiftClockList)
                    {
                        this.comboBox_ShiftClock.Items.Add(item.ToString("f4"));
                    }
                    string value = extendProperty.ShiftClock.ToString("f4");
                    index = this.comboBox_ShiftClock.Items.IndexOf(value);
                    this.comboBox_ShiftClock.SelectedIndex = index >= 0 ? index : 0;

                    this.comboBox_MaxRefresh.Items.Clear();
                    foreach (Int32 item in extendProperty.MaxRefreshRateList)
                    {
                        this.comboBox_MaxRefresh.Items.Add(item.ToString());
                    }
                    value = extendProperty.MaxRefreshRate.ToString();
                    index = this.comboBox_MaxRefresh.Items.IndexOf(value);
                    this.comboBox_MaxRefresh.SelectedIndex = index >= 0 ? index : 0;
                }
                // Efficiency above 100 is marked invalid on the label; 100 or below is marked
                // valid.
                lb_BrightEcyValue.Text = extendProperty.BrightnessEfficiency.ToString() + "%";
                this.SetNumericUpDownControlValue(this.numericUpDown_ICNumPerLine, extendProperty.ICNumPerLine);
                this.SetNumericUpDownControlValue(this.numericUpDown_ICNumTotal, extendProperty.ICNumber);
                this._isChange = false;
                if(extendProperty.BrightnessEfficiency > 100)
                {
                    SetParametesValid(SBCapNameType.en_LS5168S_CapName_BrightnessEfficiency, lb_BrightEcyValue, false);
                }
                else
                {
                    SetParametesValid(SBCapNameType.en_LS5168S_CapName_BrightnessEfficiency, lb_BrightEcyValue, true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        #endregion

        #region - Control Event handler -

        private void OpCapValueChanged()
        {
            // Raised on Load with _isIntialUI set, matching the state listeners see during
            // UpdateParameters.
            this._isIntialUI = true;
            if (null != this.CapValueChanged)
            {
                this.CapValueChanged(this, new EventArgs());
            }
            this._isIntialUI = false;
        }



        /// <summary>
        /// 时钟频率发生变化
        /// </summary>
        private void WhenCBShiftClockSelectedIndexChanged()
        {
            try
            {
                // During a programmatic refill, or with no extend property, the selection is not
                // written back; instead the current extend values are pushed into the scan board
                // property if both properties and the sender are present.
                if (this._isChange || this.extendProperty == null)
                {
                    if (IsVaildProperties && this.senderProperty != null)
                    {
                        this.GetDataToScanBP();
                    }
                    return;
                }
                // The selected text is parsed back to a double, and gamma start and shift are then
                // reset to the new clock's defaults.
                this.extendProperty.ShiftClock = Convert.ToDouble((String)this.comboBox_ShiftClock.SelectedItem);
                this.extendProperty.UpdateShiftClock(extendProperty.ShiftClock);
                this.UpdateGammaParam();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 最大刷新率
        /// </summary>
        private void WhenCBMaxRefershSelectedIndexChanged()
        {
            // Programmatic selections made during a refill are ignored here.
            if (this._isChange || this.extendProperty == null)
            {
                return;
            }
            Int32 tempMaxRefresh = Convert.ToInt32((String)this.comboBox_MaxRefresh.SelectedItem);
            this.extendProperty.MaxRefreshRate = tempMaxRefresh;
            this.extendProperty.UpdateMaxRefresh(tempMaxRefresh);
        }

        /// <summary>
        /// IC数量变化
        /// </summary>
        private void WhenICNumChanged(String srcName, Int32 value)
        {
            if (!IsVaildProperties)
            {
                return;
            }
            // The strings match those passed in AddEventHandlers. Only a change to the total
            // refreshes the whole UI; a per-line change just updates the extend property.
            if (srcName == "PerLine")
            {
                this.extendProperty.ICNumPerLine = value;
                this.extendProperty.SetPerLineICNumber(value);
            }
            else if (srcName == "Total")
            {
                this.extendProperty.ICNumber = value;
                this.extendProperty.SetICNumber(value);
                this.UpdateParamtersUI(this.extendProperty);
            }


        }


        #endregion

        #region - ICapabilityUserControl Members -

        Boolean ICapabilityUserControl.IsUseDSignal
        {
            get
            {
                return base.IsUseDSignal;
            }
            set
            {
                // Explicit interface member that forwards straight to the base class property.
                base.IsUseDSignal = value;
            }
        }



        #endregion

    }
}
