/*
 * Provides the automatic-setup home control for the KXRSL9838B chip, keeping two timing counts
 * (T1H and T0L, each 0 to 255) in step with the chip's extended property object held on the scan
 * board. Values come in through the SetExport...Val and SetExtendPropVal overrides, which write
 * that property and, for the two timings, also the numeric controls. They go back out through
 * SpecialDataSet and ExtendParam, which copy the control values into the property. Each control
 * change relabels its count as nanoseconds at 8 ns per count, and writes are skipped when the chip
 * property is not a ChipKXRSL9838BRGBVExtendProperty.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.ChipDataClass;
using System;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// KXRSL9838B芯片自动设置
    /// </summary>
    public partial class UC_KXRSL9838BAutoSetStepHome : UC_AutoSetStepHomeBase
    {
        /// <summary>
        /// KXRSL9838B芯片信息
        /// </summary>
        private ChipKXRSL9838BInfo _chipInfo = null;

        public override Common.ChipType SelectChipType
        {
            get { return new ChipType(577, false); }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_KXRSL9838BAutoSetStepHome()
        {
            InitializeComponent();
            _chipInfo = new ChipKXRSL9838BInfo();
            IsPWMChip = _chipInfo.IsPWMChip;
        }

        public override void SpecialDataSet()
        {
            // Both timings are copied from the controls; each save returns without effect when
            // ScanBoardProp is null or holds another chip's property type.
            SaveAutoT1H();
            SaveAutoT0L();
        }

        public override void SetExportExtendT1HVal(ushort T1h)
        {
            ChipKXRSL9838BRGBVExtendProperty extend = ScanBoardProp?.ChipPropey as ChipKXRSL9838BRGBVExtendProperty;
            if (null != extend)
            {
                extend.RZ_T1H = T1h;
            }
            // The control is updated even when no matching property exists. Setting Value raises
            // ValueChanged, which refreshes the ns label, and a value above the control's maximum
            // of 255 throws ArgumentOutOfRangeException.
            numericUpDown_AutoT1H.Value = T1h;
        }

        public override void SetExportExtendT0LVal(ushort T0l)
        {
            ChipKXRSL9838BRGBVExtendProperty extend = ScanBoardProp?.ChipPropey as ChipKXRSL9838BRGBVExtendProperty;
            if (null != extend)
            {
                extend.RZ_T0L = T0l;
            }
            numericUpDown_AutoT0L.Value = T0l;
        }

        public override void SetExtendPropVal(string key, string value)
        {
            ChipKXRSL9838BRGBVExtendProperty extend = ScanBoardProp?.ChipPropey as ChipKXRSL9838BRGBVExtendProperty;
            if (null == extend)
            {
                return;
            }
            // Unknown keys reach default and change nothing. Numeric strings go through
            // decimal.Parse and are then cast, so "3.9" becomes 3, and a value outside the target
            // type's range throws OverflowException.
            switch (key)
            {
                case "comboxBaudRateRZ_T":
                    extend.RZ_T = (byte)decimal.Parse(value);
                    break;
                case "isOpenBaudRate":
                    extend.Open_BTL = Convert.ToBoolean(value);
                    break;
                case "T0H":
                    extend.RZ_T = (ushort)decimal.Parse(value);
                    break;
                case "isOpenCurrentConfig":
                    break;
                case "hScrollBar_RGain":
                    extend.RedGain = (int)decimal.Parse(value);
                    break;
                case "hScrollBar_GGain":
                    extend.GreenGain = (int)decimal.Parse(value);
                    break;
                case "hScrollBar_BGain":
                    extend.BlueGain = (int)decimal.Parse(value);
                    break;
                case "comboBox_SignalOutputDirection":
                    // Only the integer 1 selects direction 1; any other integer gives 0, and
                    // non-integer text throws FormatException.
                    extend.SignalOutputDirection = int.Parse(value) == 1 ? (ushort)1 : (ushort)0;
                    break;
                default:
                    break;
            }
        }

        #region 扩展属性赋值
        /// <summary>
        /// 属性赋值
        /// </summary>
        public override void ExtendParam(SyveTra.GigabitSystem.Common.ScanBoardProperty scanBoard)
        {
            ChipKXRSL9838BRGBVExtendProperty extend = scanBoard?.ChipPropey as ChipKXRSL9838BRGBVExtendProperty;
            if (null != extend)
            {
                // Both controls are limited to 0 to 255, so the casts to ushort cannot overflow.
                extend.RZ_T1H = (ushort)numericUpDown_AutoT1H.Value;
                extend.RZ_T0L = (ushort)numericUpDown_AutoT0L.Value;
            }
        }

        #region 初始化对接2248
        /// <summary>
        /// 初始化对接2248
        /// </summary>
        public override void ExtendUIInitToHG2248(bool exportFlag, Common.ScanBoardProperty scanBoard)
        {
            ChipKXRSL9838BRGBVExtendProperty chipProperty = new ChipKXRSL9838BRGBVExtendProperty();
            // The new property gets its register defaults before it replaces whatever chip
            // property the scan board held, so earlier values on that board are dropped.
            chipProperty.SetChipRegisterDefaultValue();
            scanBoard.ChipPropey = chipProperty;        
        }
        #endregion

        #endregion

        /// <summary>
        /// T1H设置值改变
        /// </summary>
        private void numericUpDown_AutoT1H_ValueChanged(object sender, EventArgs e)
        {
            UpdateCapability();
        }

        /// <summary>
        /// T0L设置值改变
        /// </summary>
        private void numericUpDown_AutoT0L_ValueChanged(object sender, EventArgs e)
        {
            UpdateCapability();
        }

        /// <summary>
        /// 根据当前设置值更新理论带载能力
        /// </summary>
        private void UpdateCapability()
        {
            // Each count stands for 8 ns: the designer defaults 67 and 37 give 536 ns and 296 ns.
            label_AutoT1H.Text = "* 8 = " + ((int)numericUpDown_AutoT1H.Value * 8).ToString() + " ns";
            label_AutoT0L.Text = "* 8 = " + ((int)numericUpDown_AutoT0L.Value * 8).ToString() + " ns";
        }

        #region KXRSL9838B扩展属性界面值的获取与保存

        private void SaveAutoT1H()
        {
            if (null == ScanBoardProp)
            {
                return;
            }
            ChipKXRSL9838BRGBVExtendProperty extend = ScanBoardProp?.ChipPropey as ChipKXRSL9838BRGBVExtendProperty;
            if (null != extend)
            {
                extend.RZ_T1H = (ushort)numericUpDown_AutoT1H.Value;
            } 
        }

        private void SaveAutoT0L()
        {
            if (null == ScanBoardProp)
            {
                return;
            }
            ChipKXRSL9838BRGBVExtendProperty extend = ScanBoardProp?.ChipPropey as ChipKXRSL9838BRGBVExtendProperty;
            if (null != extend)
            {
                extend.RZ_T0L = (ushort)numericUpDown_AutoT0L.Value;
            }
        }
        #endregion

    }

}
