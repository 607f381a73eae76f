using System;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>Control helpers of the LS panels (053, 057).</summary>
    public static class ExtendFunction
    {
        /// <summary>Gives the box the slot's limits.</summary>
        public static void SetRange(this NumericUpDown control, ValueRange range)
        {
            control.Minimum = range.Min;
            control.Maximum = range.Max;
        }

        /// <summary>Shows value in the box, kept within the box's range.</summary>
        public static void SetNumericUpDownControlValueEx(this NumericUpDown control, double value)
        {
            control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, (decimal)value));
        }
    }
}
