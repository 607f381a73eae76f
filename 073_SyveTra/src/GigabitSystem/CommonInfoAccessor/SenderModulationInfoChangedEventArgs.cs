using System;
using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>The modulation settings of a port's sending cards after they were changed.</summary>
    public class SenderModulationInfoChangedEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }

        public string CommPortName { get; set; }

        public List<SenderModulationInfo> SenderModulationInfoList { get; set; }
    }
}
