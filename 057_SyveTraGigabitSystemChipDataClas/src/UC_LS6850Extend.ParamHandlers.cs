/*
 * Event handlers and layout code for the LS6850 chip's extended-parameter panel. Most numeric,
 * check-box and combo handlers first return when extendProperty is null or _isChangeValue is set.
 * They then push the control's value, often all three R/G/B controls together, into extendProperty
 * through one of its Update or Set methods, and some read derived values back into other controls.
 * Code that writes control values itself raises _isChangeValue around the write, so those handlers
 * do not send the value straight back. SetRange loads limits and range labels, and
 * Ensure6850ParamControls builds the extra controls once, moving existing controls first to make
 * room for them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Control;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataClass;
using SyveTra.GigabitSystem.UI.NewChip;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// 芯片扩展参数界面
    /// </summary>
    public partial class UC_LS6850Extend : UC_ChipExtendBase
    {
        /// <summary>
        /// Copies the red, green and blue open-detection levels from extendProperty into their
        /// three controls; it does nothing when no property object is loaded.
        /// </summary>
        private void RefreshOpenDetectionUI()
        {
            if (extendProperty == null)
                return;

            // The flag makes the open-test ValueChanged handlers treat the three writes below as
            // display-only, so they are not pushed back into extendProperty while the controls are
            // being filled.
            _isChangeValue = true;

            SetNumericUpDownControlValue(numericUpDown_redOpenTest, extendProperty.RedOpenDetection);
            SetNumericUpDownControlValue(numericUpDown_greenOpenTest, extendProperty.GreenOpenDetection);
            SetNumericUpDownControlValue(numericUpDown_blueOpenTest, extendProperty.BlueOpenDetection);

            _isChangeValue = false;
        }

        private void numericUpDown_redOpenTest_ValueChanged(object sender, EventArgs e)
        {
            // Unlike the other handlers in this file, it makes no extendProperty or _isChangeValue
            // check of its own before handing off to SetOpenTestInfo.
            SetOpenTestInfo(false);
        }

        private void numericUpDown_GammaStep_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // The order matters: the new gamma length is stored first, then the gamma bits are
            // re-read from the SDK side, and only then is the bits UI redrawn from the updated
            // values.
            extendProperty.UpdateGammaLengthValue(Convert.ToInt32(numericUpDown_GammaStep.Value));
            extendProperty.SyncGammaBitsFromSdk();
            RefreshGammaBitsUI();
        }

        private void numericUpDown_GammaValue_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            extendProperty.UpdateGammaPara(Convert.ToSingle(numericUpDown_GammaValue.Value));
            // Scales the gamma value by ten and adds 0.5 before the byte cast, which truncates;
            // this rounds non-negative values to the nearest tenth step. For example, 2.8 gives
            // 28.5 and stores 28, and 2.25 gives 23.
            _scanBdProp.GammaValue = (byte)( extendProperty.GammaValue* 10 + 0.5);
        }

        /// <summary>
        /// 起始扫描列
        /// </summary>
        private void numericUpDown_StartColorFour_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || _isChangeValue)
                return;
            // Only the fourth start-color value comes from the control; the first three are passed
            // back unchanged from extendProperty so that UpdateStartColor receives a full set.
            int startscanrow = (int)numericUpDown_StartColorFour.Value;
            extendProperty.UpdateStartColor(extendProperty.StartColorOne, extendProperty.StartColorTwo, extendProperty.StartColorThree, startscanrow);
        }

        /// <summary>
        /// 行合并模式
        /// </summary>
        private void numericUpDown_RowMergeMode_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || _isChangeValue)
                return;
            int num = (int)numericUpDown_RowMergeMode.Value;
            extendProperty.UpdateRowMergeMode(num);
        }

        /// <summary>
        /// 行时钟相移
        /// </summary>
        private void numericUpDown_LineClockPhase_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
                return;
            int num = (int)numericUpDown_LineClockPhase.Value;
            extendProperty.UpdateLineClockPhase(num);
        }

        /// <summary>
        /// 行相位默认Click事件
        /// </summary>
        private void crystalButton_LineClockPhaseDefual_Click(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
                return;

            // The default comes from extendProperty rather than from a constant in this control.
            int defaultValue = extendProperty.GetDefaultRowPhase9929Self();
            // With the flag raised, numericUpDown_LineClockPhase_ValueChanged returns early for
            // this programmatic change, so the default is written to the control without passing
            // through that handler.
            _isChangeValue = true;
            ExtendFunction.SetNumericUpDownControlValueEx(numericUpDown_LineClockPhase, defaultValue);
            _isChangeValue = false;
        }

        /// <summary>
        /// 行输出延迟
        /// </summary>
        private void numericUpDown_LineOutPutDalay_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || _isChangeValue)
                return;
            int num = (int)numericUpDown_LineOutPutDalay.Value;
            extendProperty.UpdateRowOEDelay(num);
        }

        /// <summary>
        /// 数值改变事件
        /// </summary>
        private void numericUpDown_Frame_ValueChanged(object sender, EventArgs e)
        {
            int num = (int)numericUpDown_Frame.Value;

            if (this.extendProperty == null || _isChangeValue)
                return;
            // Work is done only when the frame value really differs from the stored field
            // frequency, so setting the same value again does not rebuild the whole panel.
            if (num != extendProperty.FriedFreuquance)
            {
                // The steps run in order: store the field frequency, rebuild every control from
                // the updated property via InitilizeUI, sync the maximum refresh rate into the
                // chip property, and only then notify listeners that the extended maximum refresh
                // changed.
                extendProperty.UpdateFieldFrequency(num);
                this.InitilizeUI(extendProperty);
                SyncMaxRefreshRateToChipPropeyAfterFieldFrequencyChange();
                NotifyExtendMaxRefreshChanged();
            }
        }

        /// <summary>
        /// 修正值改变事件
        /// </summary>
        private void numericUpDown_FixValue_ValueChanged(object sender, EventArgs e)
        {
            if (this.extendProperty == null || _isChangeValue)
                return;
            int num = (int)numericUpDown_FixValue.Value;
            // The fix value is stored together with the current picture-optimization value, and
            // the compensate value it derives is then shown in numericUpDown_Conpensate under the
            // flag, so that control's own handler does not run.
            extendProperty.UpdateFixvalueAndROScale(num, extendProperty.PictureOptimizationValue);
            _isChangeValue = true;
            ExtendFunction.SetNumericUpDownControlValueEx(numericUpDown_Conpensate, extendProperty.CompensateValue);
            _isChangeValue = false;
        }

        /// <summary>
        /// 倍频值改变事件
        /// </summary>
        private void numericUpDown_MultiRate_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
                return;

            // All three channel controls are read on every call, so a change in any one channel
            // sends the full R/G/B triple.
            extendProperty.SetCalibrationcorrectionparameters((int)numericUpDown_MultiRateR.Value,
                (int)numericUpDown_MultiRateG.Value,
                (int)numericUpDown_MultiRateB.Value);
        }

        private void checkBox_PassThrough_CheckedChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            extendProperty.UpdateSet16to16Mode(checkBox_PassThrough.Checked);
        }

        private void label_ElectricityAmend_CheckedChanged(object sender, System.EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            int HighFre = label_ElectricityAmend.Checked ? 1 : 0;
            // The value returned by UpdateHighFrequenceStatus, not the 0 or 1 passed in, is what
            // ends up in HighFrequenceStatus.
            extendProperty.HighFrequenceStatus = extendProperty.UpdateHighFrequenceStatus(HighFre);
        }

        /// <summary>
        /// Applies value limits and range-label texts to the panel's controls. temp holds display
        /// strings and temp1 holds ValueRange limits, and both are indexed by the same position, so
        /// a label and its control share one index. Some ranges, such as time-division open, VC1,
        /// low-gray compensation and multi-rate, are set directly here instead of coming from the
        /// SDK tables.
        /// </summary>
        public void SetRange()
        {
            string[] temp = SDKRange.GetRangeStrArr(ChipType);
            ValueRange[] temp1 = SDKRange.GetMinMaxValueArr();

            // Changing Minimum or Maximum on a NumericUpDown can clamp its current Value and raise
            // ValueChanged. The flag stays raised for the whole method, so such clamps are not
            // pushed into extendProperty.
            _isChangeValue = true;

            // These three label texts are fixed strings, while the limits of the controls next to
            // them come from temp1[28].
            label_FirstLineRedL.Text = "(0~3)";
            ExtendFunction.SetRange(numericUpDown_FirstLineRed, temp1[28]);
            ExtendFunction.SetRange(numericUpDown_FirstLineGreen, temp1[28]);
            ExtendFunction.SetRange(numericUpDown_FirstLineBlue, temp1[28]);

            label__ColUpVoltateLimit.Text = "(0~3)";
            ExtendFunction.SetRange(numericUpDown_ColUpVoltateOne, temp1[28]);
            ExtendFunction.SetRange(numericUpDown_ColUpVoltateTwo, temp1[28]);
            ExtendFunction.SetRange(numericUpDown_ColUpVoltateThree, temp1[28]);

            label_ColEliminateUpPointLimit.Text = "(0~3)";
            ExtendFunction.SetRange(numericUpDown_ColEliminateUpPointOne, temp1[28]);
            ExtendFunction.SetRange(numericUpDown_ColEliminateUpPointTwo, temp1[28]);
            ExtendFunction.SetRange(numericUpDown_ColEliminateUpPointThree, temp1[28]);

            label_3DParamRange.Text = "(0-5000)";

            // From here, each range label and its control's limits come from the same index in
            // temp and temp1.
            label_GammaShiftRange.Text = temp[16];
            ExtendFunction.SetRange(numericUpDown_GammaStep, temp1[16]);

            label_GammaParaRange.Text = temp[17];
            ExtendFunction.SetRange(numericUpDown_GammaValue, temp1[17]);

            label_OpenTestGradeRange.Text = temp[34];
            ExtendFunction.SetRange(numericUpDown_redOpenTest, temp1[34]);
            ExtendFunction.SetRange(numericUpDown_greenOpenTest, temp1[34]);
            ExtendFunction.SetRange(numericUpDown_blueOpenTest, temp1[34]);

            label_LineCharge9929.Text = temp[18];
            ExtendFunction.SetRange(numericUpDown_LineCharge, temp1[18]);

            // The current-threshold and mode-pin controls get limits from the table but no range
            // label.
            ExtendFunction.SetRange(numericUpDown_CourrentThresholdVoltageOne, temp1[20]);
            ExtendFunction.SetRange(numericUpDown_CourrentThresholdVoltageTwo, temp1[20]);
            ExtendFunction.SetRange(numericUpDown_CourrentThresholdVoltageThree, temp1[20]);

            ExtendFunction.SetRange(numericUpDown_ModePinControlOne, temp1[21]);
            ExtendFunction.SetRange(numericUpDown_ModePinControlTwo, temp1[21]);
            ExtendFunction.SetRange(numericUpDown_ModePinControlTwo, temp1[21]);

            label_StartColorLimit.Text = temp[22];
            ExtendFunction.SetRange(numericUpDown_StartColorFour, temp1[22]);
            label_RowMergeModeLimit.Text = temp[24];
            ExtendFunction.SetRange(numericUpDown_RowMergeMode, temp1[24]);

            label_LineClockPhaseLimit.Text = temp[25];
            ExtendFunction.SetRange(numericUpDown_LineClockPhase, temp1[25]);

            label_LineOutPutDalayLimit.Text = temp[26];
            ExtendFunction.SetRange(numericUpDown_LineOutPutDalay, temp1[26]);

            label_FixValueRange.Text = temp[32];
            ExtendFunction.SetRange(numericUpDown_FixValue, temp1[32]);

            label_Frame_range.Text = temp[30];
            ExtendFunction.SetRange(numericUpDown_Frame, temp1[30]);
            ExtendFunction.SetRange(numericUpDown_Conpensate, temp1[33]);
            this.label_FlikerRange.Text = "(0-8)";
            label_TimeDivisionOpenRange.Text = "(0~2)";
            numericUpDown_RTimeDivisionOpen.Minimum = 0;
            numericUpDown_RTimeDivisionOpen.Maximum = 2;
            numericUpDown_GTimeDivisionOpen.Minimum = 0;
            numericUpDown_GTimeDivisionOpen.Maximum = 2;
            numericUpDown_BTimeDivisionOpen.Minimum = 0;
            numericUpDown_BTimeDivisionOpen.Maximum = 2;
            // Picture optimization uses one decimal place and 0.1 steps between 1.0 and 6.0,
            // matching the label text set below.
            this.numericUpDown_PictureOptimization.DecimalPlaces = 1;
            this.numericUpDown_PictureOptimization.Increment = (decimal)0.1;
            this.numericUpDown_PictureOptimization.Minimum = (decimal)1;
            this.numericUpDown_PictureOptimization.Maximum = (decimal)6;
            this.label_PictureOptimizationRange.Text = "(1.0~6.0)";
            // A chained assignment gives all three range labels the same "(0~31)" text.
            this.label_CouplingOptimizationOneRange.Text = 
                this.label_BlankingLevelRange.Text =
                this.label_CaterpillarOptimizationRange.Text = "(0~31)";
            this.label_VC1Range.Text = "(0~1)";
            numericUpDown_RVC1.Minimum = 0;
            numericUpDown_RVC1.Maximum = 1;
            numericUpDown_GVC1.Minimum = 0;
            numericUpDown_GVC1.Maximum = 1;
            numericUpDown_BVC1.Minimum = 0;
            numericUpDown_BVC1.Maximum = 1;
            this.label_BrightnessMaximumUnit.Text = "%";
            this.label_LowGrayColorCompensationUnit.Text = "(0~255)";
            numericUpDown_RLowGrayColorCompensation.Minimum = 0;
            numericUpDown_RLowGrayColorCompensation.Maximum = 255;
            numericUpDown_GLowGrayColorCompensation.Minimum = 0;
            numericUpDown_GLowGrayColorCompensation.Maximum = 255;
            numericUpDown_BLowGrayColorCompensation.Minimum = 0;
            numericUpDown_BLowGrayColorCompensation.Maximum = 255;

            // Only the Maximum of the current-gain scroll bars is set here; their Minimum is left
            // as it is.
            hScrollBar_RCurrentGain.Maximum = 255;
            hScrollBar_GCurrentGain.Maximum = 255;
            hScrollBar_BCurrentGain.Maximum = 255;
            label_MultiRateRange.Text = "(0~255)";
            numericUpDown_MultiRateR.Minimum = 0;
            numericUpDown_MultiRateR.Maximum = 255;
            numericUpDown_MultiRateG.Minimum = 0;
            numericUpDown_MultiRateG.Maximum = 255;
            numericUpDown_MultiRateB.Minimum = 0;
            numericUpDown_MultiRateB.Maximum = 255;
            _isChangeValue = false;
        }


        private void numericUpDown_FirstLineRed_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Sends the three first-line R/G/B values together as the shadow-zone setting.
            extendProperty.UpDateShadowZoneVal((int)numericUpDown_FirstLineRed.Value,
                (int)numericUpDown_FirstLineGreen.Value, (int)numericUpDown_FirstLineBlue.Value);
        }

        private void comboBox_RGBSort_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            int selectIndex = comboBox_RGBSort.SelectedIndex;

            // Changing the RGB order can change StartColorFour in extendProperty, so the
            // start-color control is refreshed from it right after the update.
            extendProperty.UpdataSetRGBSeq(selectIndex);
            SetStartScanAndStartColor(extendProperty);
        }

        /// <summary>
        /// Writes StartColorFour straight to the control's Value under the flag. A NumericUpDown
        /// throws if Value falls outside Minimum and Maximum, so the value must already lie within
        /// the range SetRange gave this control.
        /// </summary>
        private void SetStartScanAndStartColor(ChipLSExtendProperty lsData)
        {
            _isChangeValue = true;
            numericUpDown_StartColorFour.Value = lsData.StartColorFour;
            _isChangeValue = false;
        }

        private void numericUpDown_ColUpVoltateOne_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Channel index 0 pairs the first column-up-voltage value with the first
            // column-eliminate-up-point value; the Two and Three handlers use indices 1 and 2 in
            // the same way.
            extendProperty.SetMidGrayAndHighGrayScaleCompensation(0,
                (double)numericUpDown_ColUpVoltateOne.Value,
                (double)numericUpDown_ColEliminateUpPointOne.Value);
        }

        private void numericUpDown_ColUpVoltateTwo_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            extendProperty.SetMidGrayAndHighGrayScaleCompensation(1,
               (double)numericUpDown_ColUpVoltateTwo.Value,
               (double)numericUpDown_ColEliminateUpPointTwo.Value);
        }

        private void numericUpDown_ColUpVoltateThree_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            extendProperty.SetMidGrayAndHighGrayScaleCompensation(2,
              (double)numericUpDown_ColUpVoltateThree.Value,
              (double)numericUpDown_ColEliminateUpPointThree.Value);
        }


        private void numericUpDown_3DParam_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            extendProperty.UpDate3DParam((int)numericUpDown_3DParam.Value);
        }

        private void numericUpDown_PictureOptimization_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
           
            // A new picture-optimization value affects both the mid-gray color compensation and
            // the gamma start/shift values, so both UI parts are redrawn after it is stored.
            extendProperty.SetPictureOptimizationValue((double)numericUpDown_PictureOptimization.Value);
            RefreshMidGrayColorComp6850UI();
            RefreshGammaStartAndShiftUI();
        }

        private void numericUpDown_RTimeDivisionOpen_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int r = (int)numericUpDown_RTimeDivisionOpen.Value;
            int g = (int)numericUpDown_GTimeDivisionOpen.Value;
            int b = (int)numericUpDown_BTimeDivisionOpen.Value;

            // The three time-division values are sent as one set, and then the mid-gray
            // compensation UI is refreshed, since it depends on them.
            extendProperty.SetTimeDivisionOpen(r, g, b);
            RefreshMidGrayColorComp6850UI();
        }

        private void numericUpDown_RCaterpillarOptimization_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int r = (int)numericUpDown_RCaterpillarOptimization.Value;
            int g = (int)numericUpDown_GCaterpillarOptimization.Value;
            int b = (int)numericUpDown_BCaterpillarOptimization.Value;

            // In this file, SetParamByIndex takes 0 for caterpillar optimization, 1 for coupling
            // optimization, 2 for blanking level and 3 for VC1, each with its three R/G/B values.
            extendProperty.SetParamByIndex(0,r, g,b);
        }

        private void numericUpDown_RCouplingOptimizationOne_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int r = (int)numericUpDown_RCouplingOptimizationOne.Value;
            int g = (int)numericUpDown_GCouplingOptimizationOne.Value;
            int b = (int)numericUpDown_BCouplingOptimizationOne.Value;

            extendProperty.SetParamByIndex(1, r, g, b);
            
        }

        private void numericUpDown_RBlankingLevel_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int r = (int)numericUpDown_RBlankingLevel.Value;
            int g = (int)numericUpDown_GBlankingLevel.Value;
            int b = (int)numericUpDown_BBlankingLevel.Value;

            extendProperty.SetParamByIndex(2,r, g, b);
        }

        private void numericUpDown_RVC1_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int r = (int)numericUpDown_RVC1.Value;
            int g = (int)numericUpDown_GVC1.Value;
            int b = (int)numericUpDown_BVC1.Value;

            extendProperty.SetParamByIndex(3, r, g, b);
        }

        private void numericUpDown_RLowGrayColorCompensation_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int r = (int)numericUpDown_RLowGrayColorCompensation.Value;
            int g = (int)numericUpDown_GLowGrayColorCompensation.Value;
            int b = (int)numericUpDown_BLowGrayColorCompensation.Value;

            extendProperty.SetLowGrayColorCompensation(r, g, b);

        }

        private void numericUpDown_BrightnessMaximum_ValueChanged(object sender, EventArgs e)
        {
            if (_isChangeValue||extendProperty==null)
            {
                return;
            }

            // After the maximum brightness is stored, GetGammaMax6619Self is called, and the text
            // box then shows GammaMaxValue as it stands after that call.
            extendProperty.UpdateMaxBright((int)numericUpDown_BrightnessMaximum.Value);

            extendProperty.GetGammaMax6619Self();

            // The flag surrounds the text-box write so that no handler reacts to this programmatic
            // text change.
            _isChangeValue = true;
            textBox_MaxGama.Text = extendProperty.GammaMaxValue.ToString();
            _isChangeValue = false;
        }

        private void numericUpDown_MinPWM_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int value = (int)numericUpDown_MinPWM.Value;
            extendProperty.UpdateMinPlus(value);
        }

        private void numericUpDown_CommunicationPWMHigh_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int value = (int)numericUpDown_CommunicationPWMHigh.Value;
            extendProperty.UpdateOEHiLevel(value);
        }

        private void numericUpDown_CommunicationPWMLow_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            int value = (int)numericUpDown_CommunicationPWMLow.Value;
            extendProperty.UpdateOELoLevel(value);
        }

        private void checkBox_CorrectionEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            extendProperty.SetCorrectionState(checkBox_CorrectionEnable.Checked);

        }

        private void comboBoxWithTooltip1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            // The combo's selected index goes through NormalizeLowPowerMode6850Index before it
            // reaches SetLowPowerMode, instead of being passed on directly.
            extendProperty.SetLowPowerMode(NormalizeLowPowerMode6850Index(comboBoxWithTooltip1.SelectedIndex));
        }


        private void numericUpDown_Filker_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }

            extendProperty.SetShowFlicker((int)numericUpDown_Filker.Value);
        }

        private void numericUpDown_LineCharge_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            int num = (int)numericUpDown_LineCharge.Value;
            extendProperty.UpdateLineCharge(num);
        }

        #region Column Blanking mode (e2800_d6850)

        /// <summary>
        /// Column-blanking support comes from the SupportColumnBlankingMode6850 setting; it decides
        /// whether the column-blanking row is built and how far the existing Extend-tab controls
        /// are moved.
        /// </summary>
        static bool IsColumnBlankingModeSupported()
        {
            return SupportColumnBlankingMode6850;
        }

        /// <summary>
        /// Builds the extra LS6850 controls at most once. The created flag is set before any work
        /// is done, so a second call returns at once.
        /// </summary>
        void Ensure6850ParamControls()
        {
            if (_6850ParamControlsCreated)
                return;
            _6850ParamControlsCreated = true;

            // Existing controls are moved before any new ones are created. The new controls are
            // therefore added at their final fixed positions and are not moved again by the shift
            // loops.
            ShiftExtendTabExistingControls();
            AdjustCommonTabLayout();
            ShiftAnotherConfigControlsForHighGrayComp();

            // The column-blanking row is built only when supported. When it is absent, the
            // first-line compensation row takes its place at the top of the Extend tab.
            if (IsColumnBlankingModeSupported())
                CreateColumnBlankingControls();

            CreateFirstLineCompensationControls();
            CreateSet9832VcExtendControls();
            CreateHighGrayCompensationControls();
        }

        /// <summary>
        /// 调整 groupBox_NormalSet 高度，并重新排布「增益」、发送按钮、tabPage_Common 及整体高度，使常规页能完整显示。
        /// </summary>
        void AdjustCommonTabLayout()
        {
            // Each element is placed from the bottom of the one above it: the group box gets a
            // fixed height, the gain label sits 7 pixels below it, the send button 10 pixels below
            // the label, and the tab page ends 10 pixels below the button.
            groupBox_NormalSet.Height = 371;
            label_Gain.Location = new System.Drawing.Point(label_Gain.Location.X, groupBox_NormalSet.Bottom + 7);
            crystalButton_SendData.Location = new System.Drawing.Point(crystalButton_SendData.Location.X, label_Gain.Bottom + 10);
            tabPage_Common.Height = crystalButton_SendData.Bottom + 10;
            // Math.Max means the tab control only grows here and is never made shorter, and the
            // user control's height then follows the tab control.
            tabControl_Extend.Height = Math.Max(tabControl_Extend.Height, tabPage_Common.Height + 8);
            Height = tabControl_Extend.Height + 4;
        }

        /// <summary>
        /// 将扩展页左侧已有控件下移，为新增的行让出位置。
        /// </summary>
        void ShiftExtendTabExistingControls()
        {
            // Has its own guard flag, so the shift is applied once even if called again outside
            // Ensure6850ParamControls.
            if (_extendTabControlsShifted)
                return;
            _extendTabControlsShifted = true;

            // The shift distance is smaller when there is no column-blanking row, because then
            // only the first-line compensation row needs space.
            int delta = GetExtendTabShiftDelta();
            foreach (System.Windows.Forms.Control c in tabPage_Extend.Controls)
            {
                // Only controls left of X 320 that are not in the top strip above Y 8 are moved;
                // the others keep their positions.
                if (c.Location.X >= 320)
                    continue;
                if (c.Location.Y < 8)
                    continue;
                c.Location = new System.Drawing.Point(c.Location.X, c.Location.Y + delta);
            }
        }

        static int GetExtendTabShiftDelta()
        {
            // Without column blanking only one new row is inserted, so a 31-pixel shift is used;
            // otherwise the full shift constant applies.
            if (!SupportColumnBlankingMode6850)
                return 31;
            return ExtendTabShiftDeltaFull;
        }

        /// <summary>
        /// 第一扫偏暗补偿标签的纵坐标。
        /// </summary>
        static int GetFirstLineCompensationLabelY()
        {
            // With column blanking, this label moves down to the second row, because the blanking
            // label already uses Y 19 in the first row.
            if (!SupportColumnBlankingMode6850)
                return 19;
            return 47;
        }

        static int GetFirstLineCompensationInputY()
        {
            // The inputs sit a few pixels above their label, as in the column-blanking row, where
            // the label is at Y 19 and the combos at Y 16.
            if (!SupportColumnBlankingMode6850)
                return 16;
            return 46;
        }

        /// <summary>
        /// 为高灰补偿 1/2 行让出位置：将 groupBox_AnotherConfig 中靠下的控件整体下移。
        /// </summary>
        void ShiftAnotherConfigControlsForHighGrayComp()
        {
            // Guarded by its own flag, so the controls are never moved down twice.
            if (_anotherConfigControlsShifted)
                return;
            _anotherConfigControlsShifted = true;

            foreach (System.Windows.Forms.Control c in groupBox_AnotherConfig.Controls)
            {
                // Every control at or below AnotherConfigShiftThresholdY moves down 31 pixels, and
                // the group box grows by the same 31 pixels so the moved controls stay inside it.
                if (c.Location.Y >= AnotherConfigShiftThresholdY)
                    c.Location = new System.Drawing.Point(c.Location.X, c.Location.Y + 31);
            }
            groupBox_AnotherConfig.Height += 31;
        }

        void CreateHighGrayCompensationControls()
        {
            // The high-gray row is placed at Y 294 to 317 inside groupBox_AnotherConfig, in the
            // space freed by ShiftAnotherConfigControlsForHighGrayComp.
            label_HighGrayCompsentionHalf = CreateLabel("label_HighGrayCompsentionHalf", "高灰补偿1/2",
                new System.Drawing.Point(11, 299), new System.Drawing.Size(113, 20));

            label_HighGrayCompensation12Range = new Label
            {
                Location = new System.Drawing.Point(131, 317),
                Name = "label_HighGrayCompensation12Range",
                Size = new System.Drawing.Size(220, 14),
                AutoEllipsis = false,
                Text = "(-50~50)/(-50~50)/(0.5~2.0)",
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };

            // The three boxes differ in step and precision: the first is whole numbers from -50 to
            // 50, the second goes from -50 to 50 in 0.1 steps, and the third goes from 0.5 to 2.0
            // in 0.1 steps. This matches the range label text above.
            numericUpDown_HighGrayCompBox1 = CreateHighGrayCompNumeric(new System.Drawing.Point(131, 294),
                1m, -50m, 50m, 0, 42);
            numericUpDown_HighGrayCompBox2 = CreateHighGrayCompNumeric(new System.Drawing.Point(176, 294),
                0.1m, -50m, 50m, 1, 52);
            numericUpDown_HighGrayCompBox3 = CreateHighGrayCompNumeric(new System.Drawing.Point(231, 294),
                0.1m, 0.5m, 2.0m, 1, 45);

            // Handlers are attached after the controls are built, so setting their limits during
            // creation raises no handler call.
            numericUpDown_HighGrayCompBox1.ValueChanged += numericUpDown_HighGrayCompBox1_ValueChanged;
            numericUpDown_HighGrayCompBox2.ValueChanged += numericUpDown_HighGrayCompBox2_ValueChanged;
            numericUpDown_HighGrayCompBox3.ValueChanged += numericUpDown_HighGrayCompBox3_ValueChanged;

            groupBox_AnotherConfig.Controls.Add(label_HighGrayCompsentionHalf);
            groupBox_AnotherConfig.Controls.Add(numericUpDown_HighGrayCompBox1);
            groupBox_AnotherConfig.Controls.Add(numericUpDown_HighGrayCompBox2);
            groupBox_AnotherConfig.Controls.Add(numericUpDown_HighGrayCompBox3);
            groupBox_AnotherConfig.Controls.Add(label_HighGrayCompensation12Range);
        }

        /// <summary>
        /// Builds a NumericUpDown with a fixed height of 21. The initializer sets Minimum before
        /// Maximum, so with a 0.5 minimum the starting Value of 0 is clamped up to 0.5. No handler
        /// is attached yet at that point.
        /// </summary>
        static System.Windows.Forms.NumericUpDown CreateHighGrayCompNumeric(
            System.Drawing.Point location, decimal increment, decimal min, decimal max, int decimalPlaces, int width)
        {
            return new System.Windows.Forms.NumericUpDown
            {
                Location = location,
                Minimum = min,
                Maximum = max,
                DecimalPlaces = decimalPlaces,
                Increment = increment,
                Size = new System.Drawing.Size(width, 21)
            };
        }

        void CreateColumnBlankingControls()
        {
            label_BlankingMod = CreateLabel("label_BlankingMod", "列消影模式",
                new System.Drawing.Point(10, 19), new System.Drawing.Size(85, 20));
            // The R, G and B combos sit at X 116, 173 and 231 on the same row, and all three use
            // the one SelectedIndexChanged handler attached below.
            comboBox_RColumnBlankingMode = CreateBlankingCombo(new System.Drawing.Point(116, 16));
            comboBox_GColumnBlankingMode = CreateBlankingCombo(new System.Drawing.Point(173, 16));
            comboBox_BColumnBlankingMode = CreateBlankingCombo(new System.Drawing.Point(231, 16));

            comboBox_RColumnBlankingMode.SelectedIndexChanged += comboBox_ColumnBlankingMode_SelectedIndexChanged;
            comboBox_GColumnBlankingMode.SelectedIndexChanged += comboBox_ColumnBlankingMode_SelectedIndexChanged;
            comboBox_BColumnBlankingMode.SelectedIndexChanged += comboBox_ColumnBlankingMode_SelectedIndexChanged;

            tabPage_Extend.Controls.Add(label_BlankingMod);
            tabPage_Extend.Controls.Add(comboBox_RColumnBlankingMode);
            tabPage_Extend.Controls.Add(comboBox_GColumnBlankingMode);
            tabPage_Extend.Controls.Add(comboBox_BColumnBlankingMode);
        }

        void CreateFirstLineCompensationControls()
        {
            // Both Y positions depend on whether the column-blanking row exists: 19 and 16 without
            // it, 47 and 46 with it.
            int yLabel = GetFirstLineCompensationLabelY();
            int yInput = GetFirstLineCompensationInputY();

            label_FirstCompsation = CreateLabel("label_FirstCompsation", "第一扫偏暗补偿",
                new System.Drawing.Point(8, yLabel), new System.Drawing.Size(90, 16));

            // Each channel box accepts 0 to 255, matching the "(0~255)" range label.
            numericUpDown_FirstCompsationR = CreateExtendTabRgbNumeric(new System.Drawing.Point(116, yInput),
                decimal.Zero, new decimal(255), 50);
            numericUpDown_FirstCompsationG = CreateExtendTabRgbNumeric(new System.Drawing.Point(175, yInput),
                decimal.Zero, new decimal(255), 46);
            numericUpDown_FirstCompsationB = CreateExtendTabRgbNumeric(new System.Drawing.Point(226, yInput),
                decimal.Zero, new decimal(255), 45);

            label_FirstCompsationRange = CreateLabel("label_FirstCompsationRange", "(0~255)",
                new System.Drawing.Point(277, yLabel), new System.Drawing.Size(60, 20));

            // All three channel boxes share the R handler, so a change in any channel goes through
            // the same code path.
            numericUpDown_FirstCompsationR.ValueChanged += numericUpDown_FirstCompsationR_ValueChanged;
            numericUpDown_FirstCompsationG.ValueChanged += numericUpDown_FirstCompsationR_ValueChanged;
            numericUpDown_FirstCompsationB.ValueChanged += numericUpDown_FirstCompsationR_ValueChanged;

            tabPage_Extend.Controls.Add(label_FirstCompsation);
            tabPage_Extend.Controls.Add(numericUpDown_FirstCompsationR);
            tabPage_Extend.Controls.Add(numericUpDown_FirstCompsationG);
            tabPage_Extend.Controls.Add(numericUpDown_FirstCompsationB);
            tabPage_Extend.Controls.Add(label_FirstCompsationRange);
        }

        #endregion
    }
}
