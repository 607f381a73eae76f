namespace SyveTra.GigabitSystem.Common
{
    /// <summary>When a scheduled point detection mails: from a number of bad points, or from a per-thousand share.</summary>
    public enum ErrPointSendMailType
    {
        Count = 0,
        Percentage = 1
    }
}
