namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How a card puts out its data groups (ScanBoardProperty.DataGroupOutPutType); the smart setting copies it through, no caller names a member.</summary>
    public enum DataGroupOutPutMode
    {
    }
}
