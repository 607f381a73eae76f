using System.Linq;
using System.Reflection;

namespace Nova.DMLayer.Common
{
    /// <summary>Names of driver chips: the "Chip_" name of the ModuleChipType member with the chip's code.</summary>
    public static class ModuleChipTypeHelper
    {
        /// <summary>
        /// "Chip_XXX" name of a chip (the name of its ModuleChipType member, "Chip_" added when the
        /// member has none); "Chip_" plus the code for a chip without a named member.
        /// </summary>
        public static string GetChipName(ModuleChipType chipType)
        {
            int code = chipType?.ChipCode ?? 0;
            FieldInfo field = typeof(ModuleChipType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(ModuleChipType))
                .FirstOrDefault(f => ((ModuleChipType)f.GetValue(null)).ChipCode == code);
            if (field == null)
            {
                return "Chip_" + code;
            }
            return field.Name.StartsWith("Chip_") ? field.Name : "Chip_" + field.Name;
        }
    }
}
