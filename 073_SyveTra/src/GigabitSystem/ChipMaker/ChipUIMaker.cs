using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;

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
        /// The exported panel whose type name ends with the decode type's name without its "DT_"
        /// prefix (e.g. DT_103 → "...103"); null when none is exported.
        /// </summary>
        public static UserControl GetDecodeTypeBaseControl(DecodeType decodeType)
        {
            string suffix = decodeType.ToString().Replace("DT_", string.Empty);
            return LoadPanels().FirstOrDefault(p => p.GetType().Name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
        }

        private static List<UserControl> LoadPanels()
        {
            lock (SyncRoot)
            {
                if (_panels == null)
                {
                    using (AssemblyCatalog catalog = new AssemblyCatalog(typeof(ChipUIMaker).Assembly))
                    using (CompositionContainer container = new CompositionContainer(catalog))
                    {
                        _panels = container.GetExportedValues<UserControl>().ToList();
                    }
                }
                return _panels;
            }
        }
    }
}
