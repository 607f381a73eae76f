using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;

namespace SyveTra.GigabitSystem.ChipMaker
{
    /// <summary>
    /// Builds the chip panels: composes, with MEF, the user controls exported by the program's
    /// assembly and hands out the decode-mode panel of a decode type. The start calls it once in
    /// the background so the panels are composed before the screen configuration opens.
    /// </summary>
    public static class ChipUIMaker
    {
        private static readonly object SyncRoot = new object();
        private static List<UserControl> _panels;

        /// <summary>
        /// The exported decoder panel (UC_DecodeMode_Base) of the decode type, else the exported
        /// panel whose type name ends with the decode type's name without its "DT_" prefix
        /// (e.g. DT_103 → "...103"); null when none is exported.
        /// </summary>
        public static UserControl GetDecodeTypeBaseControl(DecodeType decodeType)
        {
            UserControl decodePanel = LoadPanels().OfType<UC_DecodeMode_Base>().FirstOrDefault(p => p.DecodeType == decodeType);
            if (decodePanel != null)
            {
                return decodePanel;
            }
            string suffix = decodeType.ToString().Replace("DT_", string.Empty);
            return LoadPanels().FirstOrDefault(p => p.GetType().Name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A new panel of the exported capability panel type of the driver chip (the composed panels are disposed with
        /// their container, and a window disposes the panel it shows); null when none is exported.
        /// </summary>
        public static UC_Capability_Base GetCapabilityControl(ChipType chipType)
        {
            UC_Capability_Base exported = LoadPanels().OfType<UC_Capability_Base>().FirstOrDefault(p => p.ChipType == chipType);
            return exported == null ? null : (UC_Capability_Base)Activator.CreateInstance(exported.GetType());
        }

        /// <summary>
        /// The program's classes carrying [Export]: from the types that load (under Mono the WPF
        /// types of the assembly do not, and an AssemblyCatalog would fail on them).
        /// </summary>
        private static IEnumerable<Type> ExportingTypes()
        {
            Type[] types;
            try
            {
                types = typeof(ChipUIMaker).Assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(ExportAttribute), false)).ToList();
        }

        private static List<UserControl> LoadPanels()
        {
            lock (SyncRoot)
            {
                if (_panels == null)
                {
                    using (TypeCatalog catalog = new TypeCatalog(ExportingTypes()))
                    using (CompositionContainer container = new CompositionContainer(catalog))
                    {
                        _panels = container.GetExportedValues<UserControl>()
                            .Concat(container.GetExportedValues<UC_DecodeMode_Base>())
                            .Concat(container.GetExportedValues<UC_Capability_Base>())
                            .ToList();
                    }
                }
                return _panels;
            }
        }
    }
}
