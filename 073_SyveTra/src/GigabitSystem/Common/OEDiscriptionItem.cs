namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// One entry of the OE (output-enable) description file that the start reads
    /// (OEDiscriptionFileCreator); the list is handed to the screen-configuration window and the
    /// receiving-card capability.
    /// </summary>
    public class OEDiscriptionItem
    {
    }
}
