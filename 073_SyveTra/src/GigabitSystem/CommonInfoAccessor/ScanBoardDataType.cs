namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Which extra data block a receiving-card parameter send carries besides the parameters; None: the parameters only.</summary>
    public enum ScanBoardDataType
    {
        None
    }
}
