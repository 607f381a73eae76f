using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.ChipMaker
{
    /// <summary>
    /// Finds the chip data classes of the program's assembly that are marked [NeedReflect] or
    /// exported with MEF: chip properties (for the XML serializer of ScanBoardProperty), chip facts
    /// (every ChipInfoBase class), glitch RAM and smart settings.
    /// </summary>
    public static class ChipDataMaker
    {
        private static Type[] _reflectTypes;

        /// <summary>The [NeedReflect] classes, concrete and with a parameterless constructor.</summary>
        internal static Type[] GetReflectTypes()
        {
            if (_reflectTypes == null)
            {
                Type[] types;
                try
                {
                    types = typeof(ChipDataMaker).Assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // Types whose base cannot be loaded here (WPF under Mono) are no chip classes.
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                _reflectTypes = types
                    .Where(t => t.IsClass && !t.IsAbstract && (t.IsDefined(typeof(NeedReflectAttribute), false) || IsExportedChipData(t) || IsChipInfo(t)) && t.GetConstructor(Type.EmptyTypes) != null)
                    .ToArray();
            }
            return _reflectTypes;
        }

        /// <summary>Chip property classes, passed as extra types to the XML serializer of ScanBoardProperty.</summary>
        public static Type[] GetExtendPropertyTypeArr()
        {
            return GetReflectTypes().Where(t => typeof(ChipBaseExtendPropey).IsAssignableFrom(t) || typeof(DecodeChipParamBase).IsAssignableFrom(t)).ToArray();
        }

        /// <summary>Facts of the chip, or null when no chip info class serves it.</summary>
        public static ChipInfoBase GetChipInfo(ChipType chipType)
        {
            return Create<ChipInfoBase>(i => i.ChipType == chipType);
        }

        /// <summary>A new glitch RAM holder of the chip, or null when the chip has none.</summary>
        public static ChipSpecialICDataBase GetChipSpecialICDataBase(ChipType chipType)
        {
            return Create<ChipSpecialICDataBase>(d => d.ChipType == chipType);
        }

        /// <summary>A new smart setting of the chip (the exported ChipAutoSetFactoryBase classes), or null when the chip has none.</summary>
        public static ChipDataClass.ChipCommonData.ChipAutoSetFactoryBase GetChipAutoSetFactory(ChipType chipType)
        {
            return Create<ChipDataClass.ChipCommonData.ChipAutoSetFactoryBase>(f => f.ChipType == chipType);
        }

        /// <summary>A chip info class; types whose fields cannot load here (WPF under Mono) are none.</summary>
        private static bool IsChipInfo(Type type)
        {
            try
            {
                return type.IsSubclassOf(typeof(ChipInfoBase));
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>Chip data classes exported with MEF as ChipBaseExtendPropey, DecodeChipParamBase or ChipAutoSetFactoryBase.</summary>
        private static bool IsExportedChipData(Type type)
        {
            return type.GetCustomAttributes(typeof(System.ComponentModel.Composition.ExportAttribute), false)
                .Cast<System.ComponentModel.Composition.ExportAttribute>()
                .Any(e => e.ContractType == typeof(ChipBaseExtendPropey) || e.ContractType == typeof(DecodeChipParamBase)
                    || e.ContractType == typeof(ChipDataClass.ChipCommonData.ChipAutoSetFactoryBase));
        }

        internal static T Create<T>(Func<T, bool> match) where T : class
        {
            foreach (Type type in GetReflectTypes().Where(t => typeof(T).IsAssignableFrom(t)))
            {
                T item = (T)Activator.CreateInstance(type);
                if (match(item))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
