namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Accessor of the receiving cards' function table; the main window only holds one.</summary>
    public class ScannerFunctionManagmentAccessor
    {
    }
}
