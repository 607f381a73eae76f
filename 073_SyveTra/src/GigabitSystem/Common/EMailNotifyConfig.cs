using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The mail notification settings (ConstValue.EMAIL_NOTIFY_CONFIG_FILE): the sending account
    /// and server that EMailSendError uses, the name put before the subject, and the receivers.
    /// </summary>
    public class EMailNotifyConfig
    {
        /// <summary>Put before the subject (which program or site sends).</summary>
        public string EmailSendSource { get; set; }

        public List<ReceiveInfo> ReceiveInfoList { get; set; } = new List<ReceiveInfo>();

        public string SenderAddr { get; set; }

        public string SenderPassword { get; set; }

        public string SmtpServer { get; set; }

        public int SmtpPort { get; set; } = 25;

        public bool EnableSsl { get; set; }
    }
}
