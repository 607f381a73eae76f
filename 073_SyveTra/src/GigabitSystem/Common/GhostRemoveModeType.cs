namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Ghost (afterglow) removal scheme.</summary>
    public enum GhostRemoveModeType
    {
        GRMT_GRMT0 = 0,
    }
}
