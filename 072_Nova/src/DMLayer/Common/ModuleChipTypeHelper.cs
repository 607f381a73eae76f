using System.Linq;
using System.Reflection;

namespace Nova.DMLayer.Common
{
    /// <summary>Names of driver chips: the "Chip_" name of the ModuleChipType member with the chip's code.</summary>
    public static class ModuleChipTypeHelper
    {
        /// <summary>
        /// "Chip_XXX" name of a chip (the name of its ModuleChipType member, "Chip_" added when the
        /// member has none); for a chip without a named member its name in the chip catalogue,
        /// else "Chip_" plus the code.
        /// </summary>
        public static string GetChipName(ModuleChipType chipType)
        {
            int code = chipType?.ChipCode ?? 0;
            FieldInfo field = typeof(ModuleChipType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(ModuleChipType))
                .FirstOrDefault(f => ((ModuleChipType)f.GetValue(null)).ChipCode == code);
            if (field == null)
            {
                string catalogued = ChipCommon.Model.ArrayChipMarker.Instance.GetChipInfo()?.FirstOrDefault(c => c.ChipCode == code)?.ChipName;
                return string.IsNullOrEmpty(catalogued) ? "Chip_" + code : catalogued;
            }
            return field.Name.StartsWith("Chip_") ? field.Name : "Chip_" + field.Name;
        }
    

        /// <summary>Display name of a decoding chip from the chip catalogue; the enum text when the catalogue lacks it.</summary>
        public static string GetDecodeTypeNameStr(ModuleDecodeType decodeType, int decodeTypePro)
        {
            var info = ChipCommon.Model.ArrayChipMarker.Instance.GetAllDecodeChipInfo()?
                .Find(p => p.ChipCode == (int)decodeType && p.DecodeTypePro == decodeTypePro);
            return string.IsNullOrEmpty(info?.ChipConvertName) ? decodeType.ToString() : info.ChipConvertName;
        }

        /// <summary>
        /// Label of a module's drive mode: serial drive by colours and dots per colour (three
        /// colours with 1, 8, 12 or 16 dots; any other serial set is labelled as 1 dot), otherwise
        /// parallel drive.
        /// </summary>
        public static string GetChipType(ModuleScreenDriverType screenDriverType, int serialColorNum, int serialDotsNumPerColor)
        {
            if (screenDriverType != ModuleScreenDriverType.SerialDrivers)
            {
                return LangStrResource.ModeBase.GetLangStrEx("并行驱动", "Module_ConcurrentDriver_Str");
            }
            if (serialColorNum == 3 && serialDotsNumPerColor == 8)
            {
                return LangStrResource.ModeBase.GetLangStrEx("三色8点串行", "Module_threeColor8Point_Str");
            }
            if (serialColorNum == 3 && serialDotsNumPerColor == 12)
            {
                return LangStrResource.ModeBase.GetLangStrEx("三色12点串行", "Module_threeColor12Point_Str");
            }
            if (serialColorNum == 3 && serialDotsNumPerColor == 16)
            {
                return LangStrResource.ModeBase.GetLangStrEx("三色16点串行", "Module_threeColor16Point_Str");
            }
            return LangStrResource.ModeBase.GetLangStrEx("三色1点串行", "Module_threeColor1Point_Str");
        }
    }
}
