/*
 * Event handlers and setup code for a WinForms chip-extension control: each edit in a spin box,
 * check box or combo box is pushed into the `extendProperty` object. For a few R/G/B edits, the
 * values go straight to `SDK.SetError` instead. Most handlers share one guard: they do nothing
 * when `extendProperty` is null or when `_isChangeValue` is set. Code that writes to the controls
 * itself (`SetRange`, `SetStartScanAndStartColor`) raises `_isChangeValue` around those writes, so
 * the resulting change events are not echoed back into the property object. Handlers for
 * red/green/blue groups read all three controls of the group on every event, so one edit always
 * resends the whole triple.
 */
namespace SyveTra.GigabitSystem.ChipDataClass
{
    using SyveTra.GigabitSystem.Common;
    using System;
    using System.Windows.Forms;

    public partial class UC_LS6853Extend : UI.NewChip.UC_ChipExtendBase
    {
        /// <summary>
        /// Reads all three multi-rate spin boxes, so whichever one changed, the full R, G, B triple
        /// goes to `SetCalibrationcorrectionparameters`; the decimal-to-int casts drop any
        /// fractional part.
        /// </summary>
        private void numericUpDown_MultiRate_ValueChanged(object sender, EventArgs e)
        {
            // `_isChangeValue` is true only while code is writing to the controls, so those writes
            // are not sent back. With no `extendProperty` there is nothing to update. Every
            // guarded handler below follows this same pattern.
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.SetCalibrationcorrectionparameters((int)this.numericUpDown_MultiRateR.Value, (int)this.numericUpDown_MultiRateG.Value, (int)this.numericUpDown_MultiRateB.Value);
        }

        /// <summary>
        /// The pass-through check state is passed as a plain bool to `UpdateSet16to16Mode`.
        /// </summary>
        private void checkBox_PassThrough_CheckedChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.UpdateSet16to16Mode(this.checkBox_PassThrough.Checked);
        }

        private void label_ElectricityAmend_CheckedChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            // The check state becomes an op code of 1 (checked) or 0 (unchecked).
            int op = this.label_ElectricityAmend.Checked ? 1 : 0;
            // `HighFrequenceStatus` is assigned whatever `UpdateHighFrequenceStatus` returns, not
            // the raw op code, so the stored status is whatever that method computes from it.
            this.extendProperty.HighFrequenceStatus = this.extendProperty.UpdateHighFrequenceStatus(op);
        }

        /// <summary>
        /// Puts range hint text on the labels and applies limits to the spin boxes. Hint text comes
        /// from the chip-type-specific string table from `SDKRange.GetRangeStrArr(ChipType)`;
        /// limits come from `GetMinMaxValueArr`, which takes no chip type. A label and its spin
        /// boxes normally share one table index, so the text and the limits match.
        /// </summary>
        public void SetRange()
        {
            string[] rangeStrArr = SDKRange.GetRangeStrArr(this.ChipType);
            ValueRange[] minMaxValueArr = SDKRange.GetMinMaxValueArr();
            // Raising the guard first means any `ValueChanged` events raised while limits are
            // applied are ignored by the handlers.
            this._isChangeValue = true;
            this._isChangeValue = true;
            // This label and several below are fixed strings rather than table entries, so they
            // must be kept in step by hand with the limits their spin boxes get, such as index
            // 0x1c here.
            this.label_FirstLineRedL.Text = "(0~3)";
            ExtendFunction.SetRange(this.numericUpDown_FirstLineRed, minMaxValueArr[0x1c]);
            ExtendFunction.SetRange(this.numericUpDown_FirstLineGreen, minMaxValueArr[0x1c]);
            ExtendFunction.SetRange(this.numericUpDown_FirstLineBlue, minMaxValueArr[0x1c]);
            this.label_3DParamRange.Text = "(0-63)";
            // The gamma shift range only gets its label text; no spin box limit is set from index
            // 0x10 here.
            this.label_GammaShiftRange.Text = rangeStrArr[0x10];
            this.label_GammaParaRange.Text = rangeStrArr[0x11];
            ExtendFunction.SetRange(this.numericUpDown_GammaValue, minMaxValueArr[0x11]);
            this.label_OpenTestGradeRange.Text = rangeStrArr[0x22];
            ExtendFunction.SetRange(this.numericUpDown_redOpenTest, minMaxValueArr[0x22]);
            ExtendFunction.SetRange(this.numericUpDown_greenOpenTest, minMaxValueArr[0x22]);
            ExtendFunction.SetRange(this.numericUpDown_blueOpenTest, minMaxValueArr[0x22]);
            // Index 20 is written in decimal (0x14) and falls between 0x11 and 0x15; these three
            // spin boxes get limits but no label. Index 30 further down is 0x1e in the same table.
            ExtendFunction.SetRange(this.numericUpDown_CourrentThresholdVoltageOne, minMaxValueArr[20]);
            ExtendFunction.SetRange(this.numericUpDown_CourrentThresholdVoltageTwo, minMaxValueArr[20]);
            ExtendFunction.SetRange(this.numericUpDown_CourrentThresholdVoltageThree, minMaxValueArr[20]);
            ExtendFunction.SetRange(this.numericUpDown_ModePinControlOne, minMaxValueArr[0x15]);
            ExtendFunction.SetRange(this.numericUpDown_ModePinControlTwo, minMaxValueArr[0x15]);
            ExtendFunction.SetRange(this.numericUpDown_ModePinControlThree, minMaxValueArr[0x15]);
            this.label_StartColorLimit.Text = rangeStrArr[0x16];
            ExtendFunction.SetRange(this.numericUpDown_StartColorFour, minMaxValueArr[0x16]);
            this.label_RowMergeModeLimit.Text = rangeStrArr[0x18];
            ExtendFunction.SetRange(this.numericUpDown_RowMergeMode, minMaxValueArr[0x18]);
            this.label_LineClockPhaseLimit.Text = rangeStrArr[0x19];
            ExtendFunction.SetRange(this.numericUpDown_LineClockPhase, minMaxValueArr[0x19]);
            this.label_LineOutPutDalayLimit.Text = rangeStrArr[0x1a];
            ExtendFunction.SetRange(this.numericUpDown_LineOutPutDalay, minMaxValueArr[0x1a]);
            this.label_FixValueRange.Text = rangeStrArr[0x20];
            ExtendFunction.SetRange(this.numericUpDown_FixValue, minMaxValueArr[0x20]);
            this.label_Frame_range.Text = rangeStrArr[30];
            ExtendFunction.SetRange(this.numericUpDown_Frame, minMaxValueArr[30]);
            // The compensation spin box gets limits from index 0x21 but has no range label set.
            ExtendFunction.SetRange(this.numericUpDown_Conpensate, minMaxValueArr[0x21]);
            this.label_FlikerRange.Text = "(0~8)";
            this.label_TimeDivisionOpenRange.Text = rangeStrArr[0x1d];
            ExtendFunction.SetRange(this.numericUpDown_RTimeDivisionOpen, minMaxValueArr[0x1d]);
            ExtendFunction.SetRange(this.numericUpDown_GTimeDivisionOpen, minMaxValueArr[0x1d]);
            ExtendFunction.SetRange(this.numericUpDown_BTimeDivisionOpen, minMaxValueArr[0x1d]);
            this.label_PictureOptimizationRange.Text = "(1~10)";
            // The chained assignment gives the same "(0~31)" text to four labels. It is set on the
            // caterpillar label, then VC1, held in `text`, copied to blanking level, held in
            // `str2`, and finally set on coupling-optimization-one.
            string text = this.label_VC1Range.Text = (this.label_CaterpillarOptimizationRange.Text = "(0~31)");
            string str2 = this.label_BlankingLevelRange.Text = text;
            this.label_CouplingOptimizationOneRange.Text = str2;
            this.label_BrightnessMaximumUnit.Text = "%";
            this.label_LowGrayColorCompRange.Text = "(0~255)";
            // The guard is cleared only on this line. If any earlier step throws (for example an
            // index past the end of either table), `_isChangeValue` stays true and every guarded
            // handler stays silent afterwards.
            this._isChangeValue = false;
        }

        /// <summary>
        /// Sends the three first-line spin boxes together as the shadow-zone triple.
        /// </summary>
        private void numericUpDown_FirstLineRed_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.UpDateShadowZoneVal((int)this.numericUpDown_FirstLineRed.Value, (int)this.numericUpDown_FirstLineGreen.Value, (int)this.numericUpDown_FirstLineBlue.Value);
        }

        private void comboBox_RGBSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            // `SelectedIndex` is -1 when nothing is selected, and that value is passed through
            // unchanged.
            int seq = this.comboBox_RGBSort.SelectedIndex;
            this.extendProperty.UpdataSetRGBSeq(seq);
            // Reads `StartColorFour` back from the property object after the sequence update, so
            // the spin box shows the property's value after `UpdataSetRGBSeq`.
            this.SetStartScanAndStartColor(this.extendProperty);
        }

        /// <summary>
        /// Writes `StartColorFour` into its spin box under the guard, so the write does not trigger
        /// that box's handler. A value outside the spin box's Minimum/Maximum makes `NumericUpDown`
        /// throw, and the guard would then stay set.
        /// </summary>
        private void SetStartScanAndStartColor(ChipLSExtendProperty lsData)
        {
            this._isChangeValue = true;
            this.numericUpDown_StartColorFour.Value = (decimal)lsData.StartColorFour;
            this._isChangeValue = false;
        }

        /// <summary>
        /// Channel 0 of `SDK.SetError` gets the red high-gray compensation, column-up voltage and
        /// eliminate-up-point values plus a fixed 0.0. `extendProperty` is only consulted for the
        /// guard and is not updated here.
        /// </summary>
        private void numericUpDown_ColUpVoltateOne_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            SDK.SetError(0, 0, (double)this.numericUpDown_RHighGrayCompsention.Value, (double)this.numericUpDown_ColUpVoltateOne.Value, (double)this.numericUpDown_ColEliminateUpPointOne.Value, (double)0.0);
        }

        /// <summary>
        /// Same call as the first column-up handler, but with channel index 1 and the second (G)
        /// set of spin boxes.
        /// </summary>
        private void numericUpDown_ColUpVoltateTwo_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            SDK.SetError(0, 1, (double)this.numericUpDown_GHighGrayCompsention.Value, (double)this.numericUpDown_ColUpVoltateTwo.Value, (double)this.numericUpDown_ColEliminateUpPointTwo.Value, (double)0.0);
        }

        /// <summary>
        /// Same call with channel index 2 and the third (B) set of spin boxes.
        /// </summary>
        private void numericUpDown_ColUpVoltateThree_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            SDK.SetError(0, 2, (double)this.numericUpDown_BHighGrayCompsention.Value, (double)this.numericUpDown_ColUpVoltateThree.Value, (double)this.numericUpDown_ColEliminateUpPointThree.Value, (double)0.0);
        }

        private void numericUpDown_3DParam_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.UpDate3DParam((int)this.numericUpDown_3DParam.Value);
        }

        /// <summary>
        /// Once the picture optimization value is stored, `UpdateGamma` runs, so gamma is refreshed
        /// after every change to this value.
        /// </summary>
        private void numericUpDown_PictureOptimization_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.SetTakePicturesOptimization((int)this.numericUpDown_PictureOptimization.Value);
            this.UpdateGamma();
        }

        /// <summary>
        /// Sends the R, G, B time-division values as one triple, whichever of the three spin boxes
        /// changed.
        /// </summary>
        private void numericUpDown_RTimeDivisionOpen_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RTimeDivisionOpen.Value;
            int g = (int)this.numericUpDown_GTimeDivisionOpen.Value;
            int b = (int)this.numericUpDown_BTimeDivisionOpen.Value;
            this.extendProperty.SetTimeDivisionOpen(r, g, b);
        }

        private void numericUpDown_RLowGrayColorCompensation_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RLowGrayColorCompensation.Value;
            int g = (int)this.numericUpDown_GLowGrayColorCompensation.Value;
            int b = (int)this.numericUpDown_BLowGrayColorCompensation.Value;
            this.extendProperty.SetLowGrayColorCompensation(r, g, b);
        }

        /// <summary>
        /// The guard conditions are in the opposite order here, but the outcome is the same: it
        /// returns if either one holds.
        /// </summary>
        private void numericUpDown_BrightnessMaximum_ValueChanged(object sender, EventArgs e)
        {
            if (this._isChangeValue || this.extendProperty == null)
            {
                return;
            }
            this.extendProperty.UpdateMaxBright((int)this.numericUpDown_BrightnessMaximum.Value);
        }

        /// <summary>
        /// The minimum PWM spin box value is sent to `UpdateMinPlus`.
        /// </summary>
        private void numericUpDown_MinPWM_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int val = (int)this.numericUpDown_MinPWM.Value;
            this.extendProperty.UpdateMinPlus(val);
        }

        private void numericUpDown_CommunicationPWMHigh_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            // The high and low communication PWM levels are sent separately, through
            // `UpdateOEHiLevel` and `UpdateOELoLevel`.
            int val = (int)this.numericUpDown_CommunicationPWMHigh.Value;
            this.extendProperty.UpdateOEHiLevel(val);
        }

        private void numericUpDown_CommunicationPWMLow_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int val = (int)this.numericUpDown_CommunicationPWMLow.Value;
            this.extendProperty.UpdateOELoLevel(val);
        }

        private void checkBox_CorrectionEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.SetCorrectionState(this.checkBox_CorrectionEnable.Checked);
        }

        /// <summary>
        /// The selected index is passed as the low-power mode and is -1 when nothing is selected.
        /// </summary>
        private void comboBoxWithTooltip1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.SetLowPowerMode(this.comboBoxWithTooltip1.SelectedIndex);
        }

        /// <summary>
        /// Sends the flicker spin box value to `SetShowFlicker`; `SetRange` labels this range as
        /// "(0~8)".
        /// </summary>
        private void numericUpDown_Filker_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            this.extendProperty.SetShowFlicker((int)this.numericUpDown_Filker.Value);
        }

        /// <summary>
        /// Rebuilds the combo box with exactly the first two `_eliminateModle` entries and selects
        /// `val`. Only 0 or 1 is a valid index; any other byte makes `ComboBox` throw
        /// `ArgumentOutOfRangeException`.
        /// </summary>
        private void InitCombobox(ComboBox combobox, byte val)
        {
            combobox.Items.Clear();
            combobox.Items.Add(this._eliminateModle[0]);
            combobox.Items.Add(this._eliminateModle[1]);
            // Setting `SelectedIndex` raises `SelectedIndexChanged`. If that event is wired to a
            // handler here, the handler's guard decides whether the property is updated.
            combobox.SelectedIndex = val;
        }

        private void comboBox_RColumnBlankingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler has no guard of its own; the null and `_isChangeValue` checks are
            // inside `SetColumnBlankingMode`.
            this.SetColumnBlankingMode();
        }

        /// <summary>
        /// Reads all three column-blanking combo boxes, so a change in any one of them sends the
        /// full R, G, B mode triple.
        /// </summary>
        private void SetColumnBlankingMode()
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = this.comboBox_RColumnBlankingMode.SelectedIndex;
            int g = this.comboBox_GColumnBlankingMode.SelectedIndex;
            int b = this.comboBox_BColumnBlankingMode.SelectedIndex;
            this.extendProperty.SetColumnBlankingMode(r, g, b);
        }

        /// <summary>
        /// `SetParamByIndex` takes a fixed slot number for each triple: caterpillar 0, coupling-one
        /// 1, blanking level 2, VC1 3, extend param 4 4, gray balance 5, extend param 6 6, coupling
        /// time 7, column blank time 8.
        /// </summary>
        private void numericUpDown_RCaterpillarOptimization_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RCaterpillarOptimization.Value;
            int g = (int)this.numericUpDown_GCaterpillarOptimization.Value;
            int b = (int)this.numericUpDown_BCaterpillarOptimization.Value;
            this.extendProperty.SetParamByIndex(0, r, g, b);
        }

        private void numericUpDown_RCouplingOptimizationOne_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RCouplingOptimizationOne.Value;
            int g = (int)this.numericUpDown_GCouplingOptimizationOne.Value;
            int b = (int)this.numericUpDown_BCouplingOptimizationOne.Value;
            this.extendProperty.SetParamByIndex(1, r, g, b);
        }

        private void numericUpDown_RBlankingLevel_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RBlankingLevel.Value;
            int g = (int)this.numericUpDown_GBlankingLevel.Value;
            int b = (int)this.numericUpDown_BBlankingLevel.Value;
            this.extendProperty.SetParamByIndex(2, r, g, b);
        }

        private void numericUpDown_RVC1_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RVC1.Value;
            int g = (int)this.numericUpDown_GVC1.Value;
            int b = (int)this.numericUpDown_BVC1.Value;
            this.extendProperty.SetParamByIndex(3, r, g, b);
        }

        private void numericUpDown_RExtendParam4_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RExtendParam4.Value;
            int g = (int)this.numericUpDown_GExtendParam4.Value;
            int b = (int)this.numericUpDown_BExtendParam4.Value;
            this.extendProperty.SetParamByIndex(4, r, g, b);
        }

        /// <summary>
        /// Among the triple handlers, only the gray-balance one also copies its values into named
        /// properties before calling `SetParamByIndex`.
        /// </summary>
        private void numericUpDown_RGrayBalanceColorCompsention_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RGrayBalanceColorCompsention.Value;
            int g = (int)this.numericUpDown_GGrayBalanceColorCompsention.Value;
            int b = (int)this.numericUpDown_BGrayBalanceColorCompsention.Value;
            // `SlowOpen2One`, `SlowOpen2Two` and `SlowOpen2Three` are given the same r, g, b that
            // are sent to slot 5, so both hold the latest values.
            this.extendProperty.SlowOpen2One = r;
            this.extendProperty.SlowOpen2Two = g;
            this.extendProperty.SlowOpen2Three = b;
            this.extendProperty.SetParamByIndex(5, r, g, b);
        }

        private void numericUpDown_RExtendParm6_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RExtendParm6.Value;
            int g = (int)this.numericUpDown_GExtendParm6.Value;
            int b = (int)this.numericUpDown_BExtendParm6.Value;
            this.extendProperty.SetParamByIndex(6, r, g, b);
        }

        private void numericUpDown_RCouplingOptTime_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RCouplingOptTime.Value;
            int g = (int)this.numericUpDown_GCouplingOptTime.Value;
            int b = (int)this.numericUpDown_BCouplingOptTime.Value;
            this.extendProperty.SetParamByIndex(7, r, g, b);
        }

        /// <summary>
        /// High-gray compensation and column-up voltage feed the same `SDK.SetError` call, so this
        /// reuses the red column-up handler. The guard and channel index 0 come from that handler.
        /// </summary>
        private void numericUpDown_RHighGrayCompsention_ValueChanged(object sender, EventArgs e)
        {
            this.numericUpDown_ColUpVoltateOne_ValueChanged(sender, e);
        }

        /// <summary>
        /// Routes the green high-gray change through the channel 1 handler.
        /// </summary>
        private void numericUpDown_GHighGrayCompsention_ValueChanged(object sender, EventArgs e)
        {
            this.numericUpDown_ColUpVoltateTwo_ValueChanged(sender, e);
        }

        /// <summary>
        /// Routes the blue high-gray change through the channel 2 handler.
        /// </summary>
        private void numericUpDown_BHighGrayCompsention_ValueChanged(object sender, EventArgs e)
        {
            this.numericUpDown_ColUpVoltateThree_ValueChanged(sender, e);
        }

        /// <summary>
        /// Sends the three first-line compensation spin boxes as one triple to `UpdateFirstLine`.
        /// </summary>
        private void numericUpDown_FirstCompsationR_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_FirstCompsationR.Value;
            int g = (int)this.numericUpDown_FirstCompsationG.Value;
            int b = (int)this.numericUpDown_FirstCompsationB.Value;
            this.extendProperty.UpdateFirstLine(r, g, b);
        }
        /// <summary>
        /// Column blank time goes to slot 8, the highest slot number used by the `SetParamByIndex`
        /// handlers.
        /// </summary>
        private void numericUpDown_RColBlankTime_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || this._isChangeValue)
            {
                return;
            }
            int r = (int)this.numericUpDown_RColBlankTime.Value;
            int g = (int)this.numericUpDown_GColBlankTime.Value;
            int b = (int)this.numericUpDown_BColBlankTime.Value;
            this.extendProperty.SetParamByIndex(8, r, g, b);
        }

        /// <summary>
        /// When `disposing` is true, the `components` container is disposed before the base class.
        /// When `disposing` is false, only the base `Dispose` runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
