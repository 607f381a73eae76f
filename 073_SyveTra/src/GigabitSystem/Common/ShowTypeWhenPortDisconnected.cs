namespace SyveTra.GigabitSystem.Common
{
    /// <summary>What the cabinet shows when its input is lost.</summary>
    public enum ShowTypeWhenPortDisconnected
    {
        STWPD_Blue = 0,
    }
}
