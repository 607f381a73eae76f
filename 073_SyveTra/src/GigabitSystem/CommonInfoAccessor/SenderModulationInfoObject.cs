using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>The modulation settings of the sending cards on a port.</summary>
    public class SenderModulationInfoObject
    {
        public List<SenderModulationInfo> SenderModulationInfoList { get; set; } = new List<SenderModulationInfo>();
    }
}
