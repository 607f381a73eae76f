using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>One module of an irregular cabinet.</summary>
    [Serializable]
    public class IrRegularModuleInfo
    {
        public LEDModuleProperty ModuleProperty { get; set; } = new LEDModuleProperty();
    }
}
