/*
 * Round-trips the scheduled point-detection settings and the mail notification settings through
 * XML files, each test in its own new temp folder. It also checks that every notification attempt
 * lands in the log even when no mail can be sent. Neither test needs the device; both work only on
 * files.
 */
using System;
using System.IO;
using SyveTra.GigabitSystem.Common;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The scheduled point detection's files: the schedule the main window's timer reads, the mail
    /// settings, and the notification log kept whether or not the mail goes out (no mail server
    /// can be had here).
    /// </summary>
    [Collection("Controls and watchers")]
    public class PointDetectScheduleTests
    {
        /// <summary>
        /// Names the folder with a hyphen-free GUID so that no two runs share files; the folder is
        /// left in place afterwards.
        /// </summary>
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "h4b-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Only the hour, minute and weekday of the detection time are checked, so the date given
        /// is arbitrary. Clone must carry every checked field. A file whose root is not a schedule
        /// makes ReadXmlFile return false and set the output to null.
        /// </summary>
        [Fact]
        public void ScheduleIsReadBackAndCloned()
        {
            string file = Path.Combine(TempDir(), "TimePointDetectInfo.xml");
            TimePointDetectInfo info = new TimePointDetectInfo
            {
                OpenTimePointDetect = true,
                TimePointDetectModelInfo = TimePointDetectModel.Model2,
                PointDetectTime = new DateTime(2000, 1, 1, 8, 30, 0),
                WeekTimeTypeInfo = DayOfWeek.Friday,
                ErrPointPersentType = ErrPointSendMailType.Percentage,
                ErrorPointPersent = 2.5f
            };
            Assert.True(TimePointDetectInfo.WriteXmlFile(file, info));
            Assert.True(TimePointDetectInfo.ReadXmlFile(file, out TimePointDetectInfo read));
            TimePointDetectInfo copy = (TimePointDetectInfo)read.Clone();
            Assert.True(copy.OpenTimePointDetect);
            Assert.Equal(TimePointDetectModel.Model2, copy.TimePointDetectModelInfo);
            Assert.Equal(8, copy.PointDetectTime.Hour);
            Assert.Equal(30, copy.PointDetectTime.Minute);
            Assert.Equal(DayOfWeek.Friday, copy.WeekTimeTypeInfo);
            Assert.Equal(2.5f, copy.ErrorPointPersent);

            File.WriteAllText(file, "<NotASchedule/>");
            Assert.False(TimePointDetectInfo.ReadXmlFile(file, out read));
            Assert.Null(read);
        }

        /// <summary>
        /// The saved settings name a sender and one receiver but no mail server. Once reloaded, the
        /// sender therefore reports valid = false, and each SendErrorNotify returns false. Both
        /// attempts are still appended to the log in order, each marked SendFailed, so entries[1]
        /// is message "2".
        /// </summary>
        [Fact]
        public void NotificationIsLoggedAsFailedWhenNoMailServerIsSet()
        {
            string dir = TempDir();
            string cfgFile = Path.Combine(dir, "EMailNotifyConfig.xml");
            EMailNotifyConfig cfg = new EMailNotifyConfig { EmailSendSource = "Site A" };
            cfg.ReceiveInfoList.Add(new ReceiveInfo { Name = "Ops", EmailAddr = "ops@example.invalid" });
            Assert.True(EmailNotifyConfigFile.SaveEMailSettingConfigFile(cfgFile, cfg));
            EMailNotifyConfig loaded = EmailNotifyConfigFile.LoadEMailSettingConfigFile(cfgFile);
            Assert.Equal("Site A", loaded.EmailSendSource);
            Assert.Equal("ops@example.invalid", loaded.ReceiveInfoList[0].EmailAddr);

            // The log path points into a "log" subfolder that the test itself never creates.
            string log = Path.Combine(dir, "log", "2026-01-01.xml");
            using (EMailSendError sender = new EMailSendError(loaded, out bool valid))
            {
                Assert.False(valid);
                Assert.False(sender.SendErrorNotify(new NotifyContent { MsgID = "1", MsgTitle = "t", MsgContent = "c" }, log));
                Assert.False(sender.SendErrorNotify(new NotifyContent { MsgID = "2", MsgTitle = "t", MsgContent = "c" }, log));
            }
            var entries = EMailSendError.ReadLog(log);
            Assert.Equal(2, entries.Count);
            Assert.All(entries, e => Assert.Equal(NotifyState.SendFailed, e.NotifyState));
            Assert.Equal("2", entries[1].MsgID);
        }
    }
}
