/*
 * Sends a notification by SMTP to every listed receiver and then adds it, with its outcome, to an
 * XML log. The constructor checks the settings and builds the SmtpClient only when they are
 * usable. When no client exists, SendErrorNotify skips the send but still logs the notification as
 * failed. Each append reads the whole log, adds one entry and rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Sends the error notification mails (point detection, monitoring) with the account of an
    /// EMailNotifyConfig over SMTP, and keeps every notification, sent or not, in a log file of
    /// the day (an XML list of NotifyContent).
    /// </summary>
    public class EMailSendError : IDisposable
    {
        private readonly EMailNotifyConfig _config;
        private SmtpClient _client;

        /// <summary>isValid: the settings name a server, a sender and at least one receiver.</summary>
        public EMailSendError(EMailNotifyConfig config, out bool isValid)
        {
            // A null config is replaced by empty settings, so _config is never null afterwards;
            // empty settings fail the check below.
            _config = config ?? new EMailNotifyConfig();
            // The password and port are not checked, only the server, the sender and at least one
            // receiver with a non-empty address.
            isValid = !string.IsNullOrEmpty(_config.SmtpServer) && !string.IsNullOrEmpty(_config.SenderAddr)
                && _config.ReceiveInfoList != null && _config.ReceiveInfoList.Any(r => r != null && !string.IsNullOrEmpty(r.EmailAddr));
            if (isValid)
            {
                // The timeout is 30000 ms, that is 30 s per send; a null password is passed on as
                // an empty one.
                _client = new SmtpClient(_config.SmtpServer, _config.SmtpPort)
                {
                    EnableSsl = _config.EnableSsl,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    Timeout = 30000,
                    Credentials = new NetworkCredential(_config.SenderAddr, _config.SenderPassword ?? string.Empty)
                };
            }
        }

        /// <summary>
        /// Mails the notification to every receiver, records it (state Sended or SendFailed) in
        /// logFileName and returns whether it went out.
        /// </summary>
        public bool SendErrorNotify(NotifyContent content, string logFileName)
        {
            // A null notification is neither sent nor logged.
            if (content == null)
            {
                return false;
            }
            bool sent = false;
            // No client exists when the settings were invalid or after Dispose; the mail is then
            // not tried and the outcome stays failed.
            if (_client != null)
            {
                try
                {
                    using (MailMessage message = new MailMessage())
                    {
                        message.From = new MailAddress(_config.SenderAddr);
                        // Same filter as the constructor's check, so a valid config yields at
                        // least one To address. One malformed address makes MailAddress throw, and
                        // the whole mail fails.
                        foreach (ReceiveInfo r in _config.ReceiveInfoList.Where(r => r != null && !string.IsNullOrEmpty(r.EmailAddr)))
                        {
                            message.To.Add(new MailAddress(r.EmailAddr, r.Name ?? string.Empty));
                        }
                        message.Subject = content.MsgTitle ?? string.Empty;
                        message.Body = content.MsgContent ?? string.Empty;
                        _client.Send(message);
                    }
                    // Set only when Send returned without an exception.
                    sent = true;
                }
                catch (Exception ex)
                {
                    // Any exception, such as a bad address, an SMTP error or a timeout, is logged
                    // here and the notification counts as failed.
                    SystemLogCtrl.Error("EMailSendError.SendErrorNotify: " + ex.Message);
                }
            }
            // The state is written onto the caller's object, so the logged entry and the caller
            // both carry the outcome.
            content.NotifyState = sent ? NotifyState.Sended : NotifyState.SendFailed;
            // An empty log name means no record is kept.
            if (!string.IsNullOrEmpty(logFileName))
            {
                AppendToLog(logFileName, content);
            }
            return sent;
        }

        /// <summary>Reads a notification log (empty when missing or unreadable).</summary>
        public static List<NotifyContent> ReadLog(string logFileName)
        {
            try
            {
                if (File.Exists(logFileName))
                {
                    using (FileStream fs = File.OpenRead(logFileName))
                    {
                        return (List<NotifyContent>)new XmlSerializer(typeof(List<NotifyContent>)).Deserialize(fs) ?? new List<NotifyContent>();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("EMailSendError.ReadLog " + logFileName + ": " + ex.Message);
            }
            // A missing, empty or unparsable file all yield an empty list. Appending to such a
            // file replaces it with a list holding only the new entry.
            return new List<NotifyContent>();
        }

        private static void AppendToLog(string logFileName, NotifyContent content)
        {
            try
            {
                List<NotifyContent> log = ReadLog(logFileName);
                log.Add(content);
                // Creates the log's folder first, because File.Create does not.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logFileName)));
                // File.Create truncates the old file before the full list is written back.
                using (FileStream fs = File.Create(logFileName))
                {
                    new XmlSerializer(typeof(List<NotifyContent>)).Serialize(fs, log);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("EMailSendError log " + logFileName + ": " + ex.Message);
            }
        }

        public void Dispose()
        {
            // Nulling the field makes a second Dispose do nothing, and later sends are marked
            // failed.
            _client?.Dispose();
            _client = null;
        }
    }
}
