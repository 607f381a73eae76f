using System;
using System.Linq;
using System.Reflection;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Names and codes of driver chips (ChipType).</summary>
    public static class ChipTypeHelper
    {
        /// <summary>
        /// The chip of a code written as text (decimal, or hex with "0x"), carrying the named
        /// chip's cabinet-tool flag when the code names one; Unknown when the text is no code.
        /// </summary>
        public static ChipType Parse(string chipCode)
        {
            int code;
            string text = (chipCode ?? string.Empty).Trim();
            bool ok = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.TryParse(text.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out code)
                : int.TryParse(text, out code);
            if (!ok)
            {
                return ChipType.Unknown;
            }
            ChipType named = NamedChips().FirstOrDefault(c => c.ChipCode == code);
            return new ChipType(code, named != null && named.IsCabinetToolChip);
        }

        /// <summary>The static member name of the chip without its "Chip_" prefix, else "Chip" and the code.</summary>
        public static string ChipName(ChipType chipType)
        {
            if (chipType == null)
            {
                return string.Empty;
            }
            FieldInfo field = typeof(ChipType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(ChipType) && chipType.Equals(f.GetValue(null)));
            return field != null ? field.Name.Replace("Chip_", string.Empty) : "Chip" + chipType.ChipCode;
        }

        private static ChipType[] NamedChips()
        {
            return typeof(ChipType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(ChipType)).Select(f => (ChipType)f.GetValue(null)).ToArray();
        }
    }
}
