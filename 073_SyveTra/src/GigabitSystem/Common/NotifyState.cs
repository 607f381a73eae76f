namespace SyveTra.GigabitSystem.Common
{
    /// <summary>State of a notification mail in the notification log.</summary>
    public enum NotifyState
    {
        Sended = 0,
        SendFailed = 1
    }
}
