namespace Nova.DMLayer.Object.ScanBoard.Mode
{
    /// <summary>
    /// Version information of one cabinet file on the card (the list is cleared before a read).
    /// </summary>
    public class CabinetFileVersionInfo
    {
    }
}
