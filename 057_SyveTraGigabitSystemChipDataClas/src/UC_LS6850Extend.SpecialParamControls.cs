/*
 * Adds five extra rows of red, green and blue number boxes to groupBox_NormalSet, fills them and
 * other 6850 controls from a ChipLS6850ExtendProperty, and writes user edits back to
 * extendProperty. Edits flow back in two ways: each ValueChanged or SelectedIndexChanged handler
 * pushes its own trio as soon as it changes, and Sync6850SpecialParamsFromUI rewrites every group
 * in one pass. The shared _isChangeValue flag makes every handler return early, so the refresh
 * methods that set it can write controls without those writes being sent back. The five extra rows
 * must be created and assigned to their fields before any handler or sync method reads them.
 */
using System;
using System.Windows.Forms;
using SyveTra.GigabitSystem.ProtocolEnum;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.UI;
using Nova.Control;
using SyveTra.GigabitSystem.DataClass;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public partial class UC_LS6850Extend : UI.NewChip.UC_ChipExtendBase
    {
        #region 创建 6850 特有参数行

        /// <summary>
        /// 向 groupBox_NormalSet 追加耦合优化2、耦合优化时间1、中灰偏色补偿、列消影时间1、耦合优化时间2 共 5 行控件。
        /// </summary>
        private void CreateSet9832VcExtendControls()
        {
            // Rows are stacked 27 pixels apart (labels at y 233, 260, 287, 314, 341). In each row
            // the number boxes sit 5 pixels higher than the label so their text lines up with it.
            label_CouplingOptimizationTwo = CreateLabel("label_CouplingOptimizationTwo", "耦合优化2",
                new System.Drawing.Point(6, 233), new System.Drawing.Size(76, 16));
            // The red, green and blue boxes always sit in the columns x=104, 192 and 283, and the
            // range label sits at x=357. These boxes accept 0 to 31, and the "(0~31)" label text
            // must be kept in step with that range by hand.
            numericUpDown_RCoupOptTwo = CreateRgbNumeric(new System.Drawing.Point(104, 228), 0, 31);
            numericUpDown_GCoupOptTwo = CreateRgbNumeric(new System.Drawing.Point(192, 228), 0, 31);
            numericUpDown_BCoupOptTwo = CreateRgbNumeric(new System.Drawing.Point(283, 228), 0, 31);
            label_CouplingOptimizationTwoRange = CreateLabel("label_CouplingOptimizationTwoRange", "(0~31)",
                new System.Drawing.Point(357, 233), new System.Drawing.Size(41, 12));

            // All three channels share one handler, and that handler sends all three values.
            // Changing only green from 5 to 6 still rewrites red and blue with their current
            // values.
            numericUpDown_RCoupOptTwo.ValueChanged += numericUpDown_CoupOptTwo_ValueChanged;
            numericUpDown_GCoupOptTwo.ValueChanged += numericUpDown_CoupOptTwo_ValueChanged;
            numericUpDown_BCoupOptTwo.ValueChanged += numericUpDown_CoupOptTwo_ValueChanged;

            label_CouplingOptimizationTime1 = CreateLabel("label_CouplingOptimizationTime1", "耦合优化时间1",
                new System.Drawing.Point(6, 260), new System.Drawing.Size(90, 16));
            numericUpDown_RCoupOptTime1 = CreateRgbNumeric(new System.Drawing.Point(104, 255), 0, 31);
            numericUpDown_GCoupOptTime1 = CreateRgbNumeric(new System.Drawing.Point(192, 255), 0, 31);
            numericUpDown_BCoupOptTime1 = CreateRgbNumeric(new System.Drawing.Point(283, 255), 0, 31);
            label_CouplingOptTime1Range = CreateLabel("label_CouplingOptTime1Range", "(0~31)",
                new System.Drawing.Point(357, 260), new System.Drawing.Size(41, 12));

            numericUpDown_RCoupOptTime1.ValueChanged += numericUpDown_CoupOptTime1_ValueChanged;
            numericUpDown_GCoupOptTime1.ValueChanged += numericUpDown_CoupOptTime1_ValueChanged;
            numericUpDown_BCoupOptTime1.ValueChanged += numericUpDown_CoupOptTime1_ValueChanged;

            // The mid-gray row accepts 0 to 255, a wider range than the 0 to 31 rows, so its range
            // label is 6 pixels wider.
            label_MidGrayCompsention = CreateLabel("label_MidGrayCompsention", "中灰偏色补偿",
                new System.Drawing.Point(6, 287), new System.Drawing.Size(90, 16));
            numericUpDown_RMidGrayColorComp = CreateRgbNumeric(new System.Drawing.Point(104, 282), 0, 255);
            numericUpDown_GMidGrayColorComp = CreateRgbNumeric(new System.Drawing.Point(192, 282), 0, 255);
            numericUpDown_BMidGrayColorComp = CreateRgbNumeric(new System.Drawing.Point(283, 282), 0, 255);
            label_MidGrayColorComp6850Range = CreateLabel("label_MidGrayColorComp6850Range", "(0~255)",
                new System.Drawing.Point(357, 287), new System.Drawing.Size(47, 12));

            numericUpDown_RMidGrayColorComp.ValueChanged += numericUpDown_MidGrayColorComp_ValueChanged;
            numericUpDown_GMidGrayColorComp.ValueChanged += numericUpDown_MidGrayColorComp_ValueChanged;
            numericUpDown_BMidGrayColorComp.ValueChanged += numericUpDown_MidGrayColorComp_ValueChanged;

            label_ColBlankTimeOne = CreateLabel("label_ColBlankTimeOne", "列消影时间1",
                new System.Drawing.Point(6, 314), new System.Drawing.Size(77, 16));
            // This row is limited to 0, 1 or 2. Any value loaded into it outside that range
            // depends on how SetNumericUpDownControlValue treats out-of-range input.
            numericUpDown_RColBlankTime1 = CreateRgbNumeric(new System.Drawing.Point(104, 309), 0, 2);
            numericUpDown_GColBlankTime1 = CreateRgbNumeric(new System.Drawing.Point(192, 309), 0, 2);
            numericUpDown_BColBlankTime1 = CreateRgbNumeric(new System.Drawing.Point(283, 309), 0, 2);
            label_ColBlankTime1Range = CreateLabel("label_ColBlankTime1Range", "(0~2)",
                new System.Drawing.Point(357, 314), new System.Drawing.Size(35, 12));

            numericUpDown_RColBlankTime1.ValueChanged += numericUpDown_ColBlankTime1_ValueChanged;
            numericUpDown_GColBlankTime1.ValueChanged += numericUpDown_ColBlankTime1_ValueChanged;
            numericUpDown_BColBlankTime1.ValueChanged += numericUpDown_ColBlankTime1_ValueChanged;

            label_CouplingOptimizationTime2 = CreateLabel("label_CouplingOptimizationTime2", "耦合优化时间2",
                new System.Drawing.Point(6, 341), new System.Drawing.Size(90, 16));
            numericUpDown_RCoupOptTime2 = CreateRgbNumeric(new System.Drawing.Point(104, 336), 0, 31);
            numericUpDown_GCoupOptTime2 = CreateRgbNumeric(new System.Drawing.Point(192, 336), 0, 31);
            numericUpDown_BCoupOptTime2 = CreateRgbNumeric(new System.Drawing.Point(283, 336), 0, 31);
            label_CouplingOptTime2Range = CreateLabel("label_CouplingOptTime2Range", "(0~31)",
                new System.Drawing.Point(357, 341), new System.Drawing.Size(41, 12));

            numericUpDown_RCoupOptTime2.ValueChanged += numericUpDown_CoupOptTime2_ValueChanged;
            numericUpDown_GCoupOptTime2.ValueChanged += numericUpDown_CoupOptTime2_ValueChanged;
            numericUpDown_BCoupOptTime2.ValueChanged += numericUpDown_CoupOptTime2_ValueChanged;

            // The controls are added to the group box only after all of them exist and are wired.
            // Each call builds and adds a fresh set of 25 controls and points the fields at the
            // new instances.
            groupBox_NormalSet.Controls.Add(label_CouplingOptimizationTwo);
            groupBox_NormalSet.Controls.Add(numericUpDown_RCoupOptTwo);
            groupBox_NormalSet.Controls.Add(numericUpDown_GCoupOptTwo);
            groupBox_NormalSet.Controls.Add(numericUpDown_BCoupOptTwo);
            groupBox_NormalSet.Controls.Add(label_CouplingOptimizationTwoRange);
            groupBox_NormalSet.Controls.Add(label_CouplingOptimizationTime1);
            groupBox_NormalSet.Controls.Add(numericUpDown_RCoupOptTime1);
            groupBox_NormalSet.Controls.Add(numericUpDown_GCoupOptTime1);
            groupBox_NormalSet.Controls.Add(numericUpDown_BCoupOptTime1);
            groupBox_NormalSet.Controls.Add(label_CouplingOptTime1Range);
            groupBox_NormalSet.Controls.Add(label_MidGrayCompsention);
            groupBox_NormalSet.Controls.Add(numericUpDown_RMidGrayColorComp);
            groupBox_NormalSet.Controls.Add(numericUpDown_GMidGrayColorComp);
            groupBox_NormalSet.Controls.Add(numericUpDown_BMidGrayColorComp);
            groupBox_NormalSet.Controls.Add(label_MidGrayColorComp6850Range);
            groupBox_NormalSet.Controls.Add(label_ColBlankTimeOne);
            groupBox_NormalSet.Controls.Add(numericUpDown_RColBlankTime1);
            groupBox_NormalSet.Controls.Add(numericUpDown_GColBlankTime1);
            groupBox_NormalSet.Controls.Add(numericUpDown_BColBlankTime1);
            groupBox_NormalSet.Controls.Add(label_ColBlankTime1Range);
            groupBox_NormalSet.Controls.Add(label_CouplingOptimizationTime2);
            groupBox_NormalSet.Controls.Add(numericUpDown_RCoupOptTime2);
            groupBox_NormalSet.Controls.Add(numericUpDown_GCoupOptTime2);
            groupBox_NormalSet.Controls.Add(numericUpDown_BCoupOptTime2);
            groupBox_NormalSet.Controls.Add(label_CouplingOptTime2Range);
        }

        /// <summary>
        /// The label is created with a fixed size. AutoEllipsis cuts text that does not fit and
        /// ends it with "...", and MiddleLeft alignment keeps the text level with the number boxes
        /// beside it.
        /// </summary>
        private static Label CreateLabel(string name, string defaultText, System.Drawing.Point location,
            System.Drawing.Size size)
        {
            return new Label
            {
                AutoEllipsis = true,
                Location = location,
                Name = name,
                Size = size,
                Text = defaultText,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
        }

        /// <summary>
        /// DropDownList style limits the user to the items already in the list, so SelectedIndex is
        /// either -1 or a valid item index.
        /// </summary>
        private ComboBox CreateBlankingCombo(System.Drawing.Point location)
        {
            return new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                FormattingEnabled = true,
                Location = location,
                Size = new System.Drawing.Size(51, 20)
            };
        }

        /// <summary>
        /// Every number box in the extra rows goes through this helper, which fixes the width at 68
        /// pixels so the columns line up.
        /// </summary>
        private static NumericUpDown CreateRgbNumeric(System.Drawing.Point location, decimal min, decimal max)
        {
            return CreateExtendTabRgbNumeric(location, min, max, 68);
        }

        /// <summary>
        /// 创建指定位置、取值范围与宽度的 NumericUpDown。
        /// </summary>
        private static NumericUpDown CreateExtendTabRgbNumeric(System.Drawing.Point location, decimal min, decimal max,
            int width)
        {
            // NumericUpDown keeps its default of zero decimal places and an increment of 1, so the
            // (int) casts in the handlers do not drop any fraction from these boxes. Minimum is
            // assigned before Maximum, in the order written.
            return new NumericUpDown
            {
                Location = location,
                Minimum = min,
                Maximum = max,
                Size = new System.Drawing.Size(width, 21)
            };
        }

        #endregion

        #region 界面初始化与通用工具

        /// <summary>
        /// 根据 6850 扩展参数刷新界面控件显示。
        /// </summary>
        private void Init6850ParamControlsUI(ChipLS6850ExtendProperty extendProp)
        {
            // Runs before any control field is read, so the special controls exist by the time
            // values are written into them.
            Ensure6850ParamControls();
            // When column blanking is not supported, the three combo boxes are neither filled nor
            // changed.
            if (IsColumnBlankingModeSupported())
            {
                InitBlankingCombobox(comboBox_RColumnBlankingMode, extendProp.ColumnBlankingModeOne);
                InitBlankingCombobox(comboBox_GColumnBlankingMode, extendProp.ColumnBlankingModeTwo);
                InitBlankingCombobox(comboBox_BColumnBlankingMode, extendProp.ColumnBlankingModeThree);
            }

            // These writes do not set _isChangeValue here. Whether the ValueChanged handlers send
            // the loaded values back depends on the flag's state when this method is called.
            SetNumericUpDownControlValue(numericUpDown_FirstCompsationR, extendProp.FirstLineRed);
            SetNumericUpDownControlValue(numericUpDown_FirstCompsationG, extendProp.FirstLineGreen);
            SetNumericUpDownControlValue(numericUpDown_FirstCompsationB, extendProp.FirstLineBlue);
            // The coupling-optimization-2 row shows SlowOpen1 and coupling time 1 shows SlowOpen2.
            // Sync and the handlers send these rows back as indexes 4 and 5 of
            // Set9832VcByIndexAndSync.
            SetNumericUpDownControlValue(numericUpDown_RCoupOptTwo, (int)extendProp.SlowOpen1One);
            SetNumericUpDownControlValue(numericUpDown_GCoupOptTwo, (int)extendProp.SlowOpen1Two);
            SetNumericUpDownControlValue(numericUpDown_BCoupOptTwo, (int)extendProp.SlowOpen1Three);
            SetNumericUpDownControlValue(numericUpDown_RCoupOptTime1, extendProp.SlowOpen2One);
            SetNumericUpDownControlValue(numericUpDown_GCoupOptTime1, extendProp.SlowOpen2Two);
            SetNumericUpDownControlValue(numericUpDown_BCoupOptTime1, extendProp.SlowOpen2Three);
            SetNumericUpDownControlValue(numericUpDown_RMidGrayColorComp, extendProp.MidGrayColorComp6850One);
            SetNumericUpDownControlValue(numericUpDown_GMidGrayColorComp, extendProp.MidGrayColorComp6850Two);
            SetNumericUpDownControlValue(numericUpDown_BMidGrayColorComp, extendProp.MidGrayColorComp6850Three);
            // Column blanking time 1 shows LowAshClampSwitch and coupling time 2 shows
            // LowAshClampOpenPosition. They go back as indexes 7 and 8.
            SetNumericUpDownControlValue(numericUpDown_RColBlankTime1, (int)extendProp.LowAshClampSwitchR);
            SetNumericUpDownControlValue(numericUpDown_GColBlankTime1, (int)extendProp.LowAshClampSwitchG);
            SetNumericUpDownControlValue(numericUpDown_BColBlankTime1, (int)extendProp.LowAshClampSwitchB);
            SetNumericUpDownControlValue(numericUpDown_RCoupOptTime2, (int)extendProp.LowAshClampOpenPositionR);
            SetNumericUpDownControlValue(numericUpDown_GCoupOptTime2, (int)extendProp.LowAshClampOpenPositionG);
            SetNumericUpDownControlValue(numericUpDown_BCoupOptTime2, (int)extendProp.LowAshClampOpenPositionB);

            // 先读取高灰补偿 12 字节，再刷新高灰补偿数值
            extendProp.GetHighGrayCompensation12();
            // High-gray values are cast to decimal rather than int, so any fractional part reaches
            // the control. The int casts on the rows below drop it.
            SetNumericUpDownControlValue(numericUpDown_HighGrayCompBox1, (decimal)extendProp.HighGrayCompensationBox1);
            SetNumericUpDownControlValue(numericUpDown_HighGrayCompBox2, (decimal)extendProp.HighGrayCompensationBox2);
            SetNumericUpDownControlValue(numericUpDown_HighGrayCompBox3, (decimal)extendProp.HighGrayCompensationBox3);
            // The ColUpVoltate boxes show MidGrayColorCompensation and the ColEliminateUpPoint
            // boxes show HighGraySacleCompensation. Sync sends the two back together in pairs, one
            // call per channel index 0, 1 or 2.
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateOne, (int)extendProp.MidGrayColorCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateTwo, (int)extendProp.MidGrayColorCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_ColUpVoltateThree, (int)extendProp.MidGrayColorCompensationThree);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointOne, (int)extendProp.HighGraySacleCompensationOne);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointTwo, (int)extendProp.HighGraySacleCompensationTwo);
            SetNumericUpDownControlValue(numericUpDown_ColEliminateUpPointThree, (int)extendProp.HighGraySacleCompensationThree);
        }

        /// <summary>
        /// 仅刷新「中灰偏色补偿」三路控件（保留用户尚未同步到帧内存的其它改动）
        /// </summary>
        private void RefreshMidGrayColorComp6850UI()
        {
            // Returns when the extra rows have not been created, so the control fields are never
            // read before they are assigned.
            if (extendProperty == null || !_6850ParamControlsCreated)
            {
                return;
            }
            // The flag stays raised for all three writes. Otherwise the mid-gray handler would
            // fire and send the refreshed values straight back to the property.
            _isChangeValue = true;
            SetNumericUpDownControlValue(numericUpDown_RMidGrayColorComp, extendProperty.MidGrayColorComp6850One);
            SetNumericUpDownControlValue(numericUpDown_GMidGrayColorComp, extendProperty.MidGrayColorComp6850Two);
            SetNumericUpDownControlValue(numericUpDown_BMidGrayColorComp, extendProperty.MidGrayColorComp6850Three);
            _isChangeValue = false;
        }

        /// <summary>
        ///  仅更新起始灰度值/bit 位等界面参数。
        /// </summary>
        private void RefreshGammaStartAndShiftUI()
        {
            if (extendProperty == null)
            {
                return;
            }

            _isChangeValue = true;
            // The start value is normalized before it is shown, so the text box can differ from
            // the raw GammaStartValue.
            textBox_minGama.Text = NormalizeGammaStartValue6850(extendProperty.GammaStartValue).ToString();
            // GammaShift is written only when it lies inside the control's Minimum..Maximum. If it
            // falls outside, for example 9 when Maximum is 8, the step control keeps its previous
            // value.
            if ((decimal)extendProperty.GammaShift >= numericUpDown_GammaStep.Minimum &&
                (decimal)extendProperty.GammaShift <= numericUpDown_GammaStep.Maximum)
            {
                SetNumericUpDownControlValue(numericUpDown_GammaStep, (decimal)extendProperty.GammaShift);
            }
            textBox_GammaBits.Text = extendProperty.GammaBits.ToString();
            _isChangeValue = false;
        }

        /// <summary>
        /// 仅更新 65535 之后 GAMMA 页相关参数，避免重置 GAMMA 页整体 UI。
        /// </summary>
        private void RefreshGammaPanelAfter65535UI()
        {
            if (extendProperty == null)
            {
                return;
            }

            _isChangeValue = true;
            // The method writes start, maximum, shift, bit width and the alignment check box.
            // Other Gamma controls are left as they are.
            textBox_minGama.Text = NormalizeGammaStartValue6850(extendProperty.GammaStartValue).ToString();
            textBox_MaxGama.Text = extendProperty.GammaMaxValue.ToString();
            if ((decimal)extendProperty.GammaShift >= numericUpDown_GammaStep.Minimum &&
                (decimal)extendProperty.GammaShift <= numericUpDown_GammaStep.Maximum)
            {
                SetNumericUpDownControlValue(numericUpDown_GammaStep, (decimal)extendProperty.GammaShift);
            }
            textBox_GammaBits.Text = extendProperty.GammaBits.ToString();
            // The check box is ticked only when Is18Bit equals 0. Any other value, such as 1,
            // clears it.
            checkBox_65535Align.Checked = extendProperty.Is18Bit == 0;
            _isChangeValue = false;
        }

        /// <summary>
        /// 仅更新 GAMMA 位宽显示（不重建整个 GAMMA 页）。
        /// </summary>
        private void RefreshGammaBitsUI()
        {
            if (extendProperty == null)
            {
                return;
            }
            _isChangeValue = true;
            // Even a single text write is wrapped in the flag, so handlers on this text box see a
            // program update rather than a user edit.
            textBox_GammaBits.Text = extendProperty.GammaBits.ToString();
            _isChangeValue = false;
        }

        /// <summary>
        /// 将 6850 特有参数控件的当前值同步回扩展属性
        /// </summary>
        private void Sync6850SpecialParamsFromUI()
        {
            // Without the extra rows there is nothing to read, so the method returns before
            // writing anything, including the blanking modes at the end.
            if (extendProperty == null || !_6850ParamControlsCreated)
            {
                return;
            }

            // The index values 4, 5, 7 and 8 are the same ones the single-row handlers use. All
            // four groups are rewritten from the current controls whether or not a handler has
            // already sent them.
            extendProperty.Set9832VcByIndexAndSync(4, (int)numericUpDown_RCoupOptTwo.Value,
                (int)numericUpDown_GCoupOptTwo.Value, (int)numericUpDown_BCoupOptTwo.Value);
            extendProperty.Set9832VcByIndexAndSync(5, (int)numericUpDown_RCoupOptTime1.Value,
                (int)numericUpDown_GCoupOptTime1.Value, (int)numericUpDown_BCoupOptTime1.Value);
            extendProperty.SetMidGrayColorComp6850((int)numericUpDown_RMidGrayColorComp.Value,
                (int)numericUpDown_GMidGrayColorComp.Value, (int)numericUpDown_BMidGrayColorComp.Value);
            extendProperty.Set9832VcByIndexAndSync(7, (int)numericUpDown_RColBlankTime1.Value,
                (int)numericUpDown_GColBlankTime1.Value, (int)numericUpDown_BColBlankTime1.Value);
            extendProperty.Set9832VcByIndexAndSync(8, (int)numericUpDown_RCoupOptTime2.Value,
                (int)numericUpDown_GCoupOptTime2.Value, (int)numericUpDown_BCoupOptTime2.Value);

            // Only the first box of each column is checked for null. When it is present, all three
            // channel pairs are sent with indexes 0, 1 and 2.
            if (numericUpDown_ColUpVoltateOne != null && numericUpDown_ColEliminateUpPointOne != null)
            {
                extendProperty.SetMidGrayAndHighGrayScaleCompensation(0,
                    (double)numericUpDown_ColUpVoltateOne.Value, (double)numericUpDown_ColEliminateUpPointOne.Value);
                extendProperty.SetMidGrayAndHighGrayScaleCompensation(1,
                    (double)numericUpDown_ColUpVoltateTwo.Value, (double)numericUpDown_ColEliminateUpPointTwo.Value);
                extendProperty.SetMidGrayAndHighGrayScaleCompensation(2,
                    (double)numericUpDown_ColUpVoltateThree.Value, (double)numericUpDown_ColEliminateUpPointThree.Value);
            }

            // High-gray values are sent as doubles, so fractional parts reach
            // SetHighGrayCompensation12.
            if (numericUpDown_HighGrayCompBox1 != null)
            {
                extendProperty.SetHighGrayCompensation12(0, (double)numericUpDown_HighGrayCompBox1.Value);
                extendProperty.SetHighGrayCompensation12(1, (double)numericUpDown_HighGrayCompBox2.Value);
                extendProperty.SetHighGrayCompensation12(2, (double)numericUpDown_HighGrayCompBox3.Value);
            }

            // Blanking modes are written last. This call returns on its own if any of the three
            // combo boxes is null.
            TrySetColumnBlankingModeFromUi();
        }
        #endregion

        #region 事件处理方法

        /// <summary>
        /// 初始化列消隐模式下拉框
        /// </summary>
        /// <param name="combobox">下拉框</param>
        /// <param name="val">选中值</param>
        private void InitBlankingCombobox(ComboBox combobox, byte val)
        {
            // The list is cleared first, so calling this again on the same combo box still leaves
            // exactly two items.
            combobox.Items.Clear();
            combobox.Items.Add(_columnBlankingModes[0]);
            combobox.Items.Add(_columnBlankingModes[1]);
            // Stored values above 1 map to the second item. For example 0 selects item 0, 1
            // selects item 1, and 3 also selects item 1.
            combobox.SelectedIndex = val > 1 ? 1 : val;
        }

        /// <summary>
        /// 列消隐模式选择改变事件
        /// </summary>
        private void comboBox_ColumnBlankingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A combo box repopulated while _isChangeValue is set raises this event without
            // writing a mode back.
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            TrySetColumnBlankingModeFromUi();
        }

        /// <summary>
        /// 将当前列消隐 ComboBox 选中项写入 Property。
        /// </summary>
        private void TrySetColumnBlankingModeFromUi()
        {
            ComboBox blankingR = comboBox_RColumnBlankingMode;
            ComboBox blankingG = comboBox_GColumnBlankingMode;
            ComboBox blankingB = comboBox_BColumnBlankingMode;
            // If any combo box is null, none of the three modes is sent, so the channels are never
            // written partly.
            if (extendProperty == null || blankingR == null || blankingG == null || blankingB == null)
            {
                return;
            }
            // The three SelectedIndex values are sent as they are. A combo box with no selection
            // sends -1.
            extendProperty.SetColumnBlankingMode6850(blankingR.SelectedIndex, blankingG.SelectedIndex, blankingB.SelectedIndex);
        }

        /// <summary>
        /// 首次补偿行值改变事件
        /// </summary>
        private void numericUpDown_FirstCompsationR_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // All three first-line values are sent, even though only the red box is named. Any box
            // wired to this handler rewrites the full trio.
            extendProperty.UpdateFirstLine(
                (int)numericUpDown_FirstCompsationR.Value,
                (int)numericUpDown_FirstCompsationG.Value,
                (int)numericUpDown_FirstCompsationB.Value);
        }

        private void numericUpDown_CoupOptTwo_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Index 4 here must stay the same as the index used for this row in
            // Sync6850SpecialParamsFromUI.
            extendProperty.Set9832VcByIndexAndSync(4,
                (int)numericUpDown_RCoupOptTwo.Value,
                (int)numericUpDown_GCoupOptTwo.Value,
                (int)numericUpDown_BCoupOptTwo.Value);
        }

        private void numericUpDown_CoupOptTime1_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Index 5 matches the coupling-time-1 call in Sync6850SpecialParamsFromUI.
            extendProperty.Set9832VcByIndexAndSync(5,
                (int)numericUpDown_RCoupOptTime1.Value,
                (int)numericUpDown_GCoupOptTime1.Value,
                (int)numericUpDown_BCoupOptTime1.Value);
        }

        private void numericUpDown_MidGrayColorComp_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Mid-gray values go through their own setter rather than an indexed call, and the R,
            // G, B order matches the Sync path.
            extendProperty.SetMidGrayColorComp6850(
                (int)numericUpDown_RMidGrayColorComp.Value,
                (int)numericUpDown_GMidGrayColorComp.Value,
                (int)numericUpDown_BMidGrayColorComp.Value);
        }

        private void numericUpDown_ColBlankTime1_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Index 7 matches the column-blanking-time-1 call in Sync6850SpecialParamsFromUI.
            extendProperty.Set9832VcByIndexAndSync(7,
                (int)numericUpDown_RColBlankTime1.Value,
                (int)numericUpDown_GColBlankTime1.Value,
                (int)numericUpDown_BColBlankTime1.Value);
        }

        private void numericUpDown_CoupOptTime2_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Index 8 matches the coupling-time-2 call in Sync6850SpecialParamsFromUI.
            extendProperty.Set9832VcByIndexAndSync(8,
                (int)numericUpDown_RCoupOptTime2.Value,
                (int)numericUpDown_GCoupOptTime2.Value,
                (int)numericUpDown_BCoupOptTime2.Value);
        }

        private void numericUpDown_HighGrayCompBox1_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Channel index 0 is red. The mid-gray refresh that follows runs under _isChangeValue,
            // so its writes do not send mid-gray values back.
            extendProperty.SetHighGrayCompensation12(0, (double)numericUpDown_HighGrayCompBox1.Value);
            // 写入高灰补偿后仅刷新中灰偏色补偿三路控件
            RefreshMidGrayColorComp6850UI();
        }

        private void numericUpDown_HighGrayCompBox2_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Channel index 1. The same write-then-refresh order is used here as in the other two
            // high-gray handlers.
            extendProperty.SetHighGrayCompensation12(1, (double)numericUpDown_HighGrayCompBox2.Value);
            RefreshMidGrayColorComp6850UI();
        }

        private void numericUpDown_HighGrayCompBox3_ValueChanged(object sender, EventArgs e)
        {
            if (extendProperty == null || _isChangeValue)
            {
                return;
            }
            // Channel index 2. When the extra rows have not been created, the refresh after it
            // does nothing.
            extendProperty.SetHighGrayCompensation12(2, (double)numericUpDown_HighGrayCompBox3.Value);
            RefreshMidGrayColorComp6850UI();
        }
        #endregion
        /// <summary>
        /// 清理所使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true. The components container
            // is disposed before the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
