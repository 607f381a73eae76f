namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Functions a sending card reports; the configuration dialog only holds a table keyed by it.</summary>
    public enum SenderFunctionListEnum
    {
    }
}
