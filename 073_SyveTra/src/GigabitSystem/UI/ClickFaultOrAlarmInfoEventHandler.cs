using Nova.Monitoring.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>A fault or alarm entry was clicked: the main window opens that view of the monitor program.</summary>
    public delegate void ClickFaultOrAlarmInfoEventHandler(string displayName, MonitorDisplayType curType);
}
