namespace SyveTra.GigabitSystem.ProtocolEnum
{
    /// <summary>Functions a receiving card reports; the main window only holds a table keyed by it.</summary>
    public enum ScannerFunctionListEnum
    {
    }
}
