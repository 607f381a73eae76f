namespace Nova.Monitoring.Common
{
    /// <summary>
    /// Which view of the monitor program an error entry opens; the main window hands its number
    /// on to the monitor ("OpenMonitoring|name,number"), which alone knows the views.
    /// </summary>
    public enum MonitorDisplayType
    {
    }
}
