namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A receiver of the notification mails.</summary>
    public class ReceiveInfo
    {
        public string Name { get; set; }

        public string EmailAddr { get; set; }
    }
}
