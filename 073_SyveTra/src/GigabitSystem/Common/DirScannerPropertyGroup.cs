namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The receiving-card layout of an irregular screen, stored in a configuration package as
    /// scrgxmap.map (XML). The configuration mode dialog only checks that it deserialises and hands
    /// it to the cloud reload window.
    /// </summary>
    public class DirScannerPropertyGroup
    {
    }
}
