namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How an irregular cabinet's data groups are laid out.</summary>
    public enum CommonIrCabinetType
    {
        Normal = 0,
        DataGroupInputOutput = 1,
        DataGroupStack = 2,
        GroupCabinet = 3,
    }
}
