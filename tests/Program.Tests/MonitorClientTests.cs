using System;
using System.IO;
using System.Threading;
using SyveTra.GigabitSystem.MonitorClientManager;
using Xunit;

namespace Program.Tests
{
    [CollectionDefinition("MonitorClient", DisableParallelization = true)]
    public class MonitorClientCollection
    {
    }

    /// <summary>
    /// The monitor client. The monitor program itself cannot be had here, so its start fails and
    /// the client reports that the way the main window expects.
    /// </summary>
    /// <remarks>Run alone: the failed start is logged, and the log test of FoundationTests reads its log file meanwhile.</remarks>
    [Collection("MonitorClient")]
    public class MonitorClientTests
    {
        [Fact]
        public void OpeningTheMissingMonitorReportsFailureToTheCallback()
        {
            MonitorClient client = MonitorClient.Instance();
            string saved = client.ApplicationPath;
            client.ApplicationPath = Path.Combine(Path.GetTempPath(), "no-monitor-" + Guid.NewGuid().ToString("N"));
            try
            {
                int code = 0;
                bool? result = null;
                string msg = null;
                ManualResetEvent done = new ManualResetEvent(false);
                client.OpenMonitorFunc(true, 41, "OpenMonitoring", (c, r, m) => { code = c; result = r; msg = m; done.Set(); }, 10000);
                Assert.True(done.WaitOne(5000));
                Assert.Equal(41, code);
                Assert.False(result.Value);
                Assert.Contains("MonitorDaemon", msg);
                Assert.False(client.IsExistMonitor());
                Assert.False(client.SendCommand(45, ""));
            }
            finally
            {
                client.ApplicationPath = saved;
            }
        }

        [Fact]
        public void DataSendingResumesOnlyWhenTheLastStopTagIsReleased()
        {
            MonitorClient client = MonitorClient.Instance();
            client.StopMonitorDataSend("ImagequalityEdit");
            client.StopMonitorDataSend("LoadProgramsControl");
            client.ResumeMonitorDataSend("ImagequalityEdit");
            Assert.True(client.IsMonitorDataSendStopped);
            client.ResumeMonitorDataSend("unknown");
            Assert.True(client.IsMonitorDataSendStopped);
            client.ResumeMonitorDataSend("LoadProgramsControl");
            Assert.False(client.IsMonitorDataSendStopped);
        }
    }
}
