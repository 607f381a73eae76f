using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Modulation settings of one sending card. The main window keeps a list per communication
    /// port and hands deep copies to the screen configuration windows.
    /// </summary>
    [Serializable]
    public class SenderModulationInfo
    {
    }
}
