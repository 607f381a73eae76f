using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SyveTra.GigabitSystem.ChipMaker;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The driver chips the program supports and their inherent properties: the chips named in
    /// ChipType and those a chip info class ([NeedReflect] ChipInfoBase) describes, which also
    /// gives the driver function and point-detection support.
    /// </summary>
    public class ChipInherentProperty
    {
        public ChipInherentProperty()
        {
            ChipInherentPropertyDict = new Dictionary<ChipType, ChipInfo>();
            IEnumerable<ChipType> named = typeof(ChipType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(ChipType)).Select(f => (ChipType)f.GetValue(null))
                .Where(c => c != ChipType.Unknown);
            foreach (ChipType chip in named)
            {
                ChipInherentPropertyDict[chip] = new ChipInfo { ChipType = chip };
            }
            foreach (ChipInfoBase info in ChipDataMaker.GetReflectTypes().Where(t => typeof(ChipInfoBase).IsAssignableFrom(t))
                .Select(t => (ChipInfoBase)System.Activator.CreateInstance(t)))
            {
                ChipInherentPropertyDict[info.ChipType] = new ChipInfo { ChipType = info.ChipType, DriverFunction = info.DriverFunction, IsSupportPointDetect = info.IsSupportPointDetect };
            }
        }

        public Dictionary<ChipType, ChipInfo> ChipInherentPropertyDict { get; private set; }

        /// <summary>Whether the program supports the chip: it has inherent properties or a chip property class.</summary>
        public static bool IsSupport(ChipType chipType)
        {
            if (chipType == null || !(chipType < ChipType.Unknown))
            {
                return false;
            }
            return new ChipInherentProperty().ChipInherentPropertyDict.ContainsKey(chipType)
                || ScanBoardProperty.GetChipPropeyByChipType(chipType) != null;
        }
    }
}
