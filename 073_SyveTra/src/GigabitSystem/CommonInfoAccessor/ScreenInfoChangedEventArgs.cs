using System;
using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>The screens of a port after the screen configuration changed them.</summary>
    public class ScreenInfoChangedEventArgs : EventArgs
    {
        public bool IsSuccessful { get; set; }

        public string CommPortName { get; set; }

        public List<ILEDDisplayInfo> LEDDisplayInfoList { get; set; }
    }
}
