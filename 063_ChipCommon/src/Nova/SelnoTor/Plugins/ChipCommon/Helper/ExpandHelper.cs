using System;
using System.Linq;
using ChipCommon.Enums;

namespace Nova.SelnoTor.Plugins.ChipCommon.Helper
{
    /// <summary>
    /// Finds the control of the frame-rate page that shows a capability property, so that a
    /// capability can mark it in error. The page (an IGetFrequencyControl of the chip UI) hands
    /// its lookup in through FindControl; without a page nothing is found.
    /// </summary>
    public static class ExpandHelper
    {
        /// <summary>The lookup of the frame-rate page now shown (IGetFrequencyControl.FindControl).</summary>
        public static Func<FreqyencyGroupEnum, string, System.Windows.Controls.Control> FindControl { get; set; }

        /// <summary>The control bound to the property in the group, or null.</summary>
        public static System.Windows.Controls.Control FindFrequencyControl(this string propertyName, FreqyencyGroupEnum group)
        {
            return FindControl?.Invoke(group, propertyName);
        }

        /// <summary>The control bound to the property in the first group that has one, or null.</summary>
        public static System.Windows.Controls.Control FindFrequencyControl(string propertyName)
        {
            return Enum.GetValues(typeof(FreqyencyGroupEnum)).Cast<FreqyencyGroupEnum>().Distinct()
                .Select(group => FindFrequencyControl(propertyName, group)).FirstOrDefault(control => control != null);
        }
    }
}
