namespace SyveTra.GigabitSystem.Common
{
    /// <summary>One notification mail: what is sent and what the notification log keeps.</summary>
    public class NotifyContent
    {
        public string MsgID { get; set; }
        public string MsgTitle { get; set; }
        public string MsgContent { get; set; }
        public string MsgDate { get; set; }
        public NotifyState NotifyState { get; set; }
        /// <summary>"name:address" lines of the receivers.</summary>
        public string Receiver { get; set; }
        public string ScreenName { get; set; }
    }
}
