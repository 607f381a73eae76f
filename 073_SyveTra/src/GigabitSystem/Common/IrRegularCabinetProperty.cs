using System;
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// An irregular cabinet: its modules, each with its own module property. The receiving card
    /// keeps it at 0x03004000 (CustomTransform.LoadIrCabinetPropFromData).
    /// </summary>
    [Serializable]
    public class IrRegularCabinetProperty
    {
        public List<IrRegularModuleInfo> ModuleListInCabinet { get; set; } = new List<IrRegularModuleInfo>();
    }
}
