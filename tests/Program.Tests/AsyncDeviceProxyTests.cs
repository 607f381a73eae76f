/*
 * Starts the device-service process with a temporary data file that lists one asynchronous sender
 * and one synchronous sender, and registers a proxy against it. It then hands the proxy to the
 * test body and tears everything down afterwards. The test checks four things: login accepts only
 * the asynchronous device's SN, the acquisition and HW settings reach the sender's registers byte
 * for byte, no settings are accepted before login, and a second logout raises no extra event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Lct.Framework.Common;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The asynchronous-device proxy against a device-service stand-in that holds one
    /// asynchronous device (TB60, model 14 in config\HardwareInfo.xml) and one synchronous one.
    /// </summary>
    [Collection("Device service")]
    public class AsyncDeviceProxyTests
    {
        /// <summary>
        /// The proxy connects to this port and the service is started on it. The shared xUnit
        /// collection keeps these tests from running in parallel with others that use the device
        /// service.
        /// </summary>
        private const int ServicePort = 9967;

        /// <summary>The proxy at the second stand-in's port.</summary>
        private class Proxy : LCTServerMessageProxyAsyncDevice
        {
            public Proxy()
            {
                // The address is set in the constructor, so it is in place before WithAsyncService
                // calls Initalize.
                SetServerAddress("127.0.0.1", ServicePort);
            }
        }

        private static void WithAsyncService(Action<Proxy> body)
        {
            string servicePath = DeviceTests.ServicePath();
            // The hardware table is read from the config folder one level above the service's own
            // folder; the test stops here if it cannot be read.
            Assert.True(HardwareInfoList.ReadFromFile(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(servicePath)), "config", "HardwareInfo.xml")));
            string data = Path.GetTempFileName();
            // The TB60 on COM5 has model 0x000E, which is 14 and is asserted below as
            // LoginDevice.ModelID. The MCTRL660 on COM6 is the synchronous device.
            File.WriteAllLines(data, new[]
            {
                "version 1.0.0.0",
                "sender COM5 TB60 0x000E SNASYNC00001 65536",
                "card COM5 0 0",
                "sender COM6 MCTRL660 0x0002 SNSYNC000001 65536",
            });
            // The arguments are host, port and the data file path, which is quoted so a temp path
            // with spaces stays one argument.
            Process service = Process.Start(new ProcessStartInfo(servicePath, "127.0.0.1 " + ServicePort + " \"" + data + "\"") { UseShellExecute = false });
            Proxy proxy = new Proxy();
            try
            {
                proxy.Initalize();
                string version;
                Stopwatch watch = Stopwatch.StartNew();
                // The service needs time to start listening, so registration is retried every 300
                // ms for up to 15 s.
                while (!proxy.Register("LCT", out version) && watch.ElapsedMilliseconds < 15000)
                {
                    Thread.Sleep(300);
                }
                Assert.True(proxy.IsRegisted);
                body(proxy);
            }
            finally
            {
                // The proxy is ended before the service is killed. Waiting for exit lets the data
                // file be deleted once the process no longer holds it.
                proxy.Terminate();
                service.Kill();
                service.WaitForExit(5000);
                File.Delete(data);
            }
        }

        [Fact]
        public void LoginSendsTheSettingsToTheDeviceAndLogOutEndsTheSession()
        {
            WithAsyncService(proxy =>
            {
                List<LoginState> states = new List<LoginState>();
                proxy.OnAsyncDeviceLoginStateChange += (s, e) => states.Add(e.State);
                Assert.Equal(2, proxy.OriginalEquipmentTable.Count);
                Assert.False(proxy.IsAllAsyncDevice());
                // Settings are refused while no device is logged in.
                Assert.False(proxy.SendAsyncAcquisitionConfig("", new AcquisitionConfig(), null));

                Assert.False(proxy.Login("SNSYNC000001"));
                Assert.True(proxy.Login("SNASYNC00001"));
                Assert.Equal(14, proxy.LoginDevice.ModelID);

                ManualResetEvent done = new ManualResetEvent(false);
                AcquisitionConfig config = new AcquisitionConfig { DataPeriod = 300, IsAutoRefresh = true, RetryCount = 3 };
                Assert.True(proxy.SendAsyncAcquisitionConfig("", config, (s, e) => done.Set()));
                Assert.True(done.WaitOne(5000));
                ScanBoardPositionNew sender = new ScanBoardPositionNew { SelectedPortName = "COM5" };
                // DataPeriod 300 is 0x012C, stored low byte first as 0x2C, 0x01, followed by
                // IsAutoRefresh as 1 and RetryCount 3.
                Assert.Equal(new byte[] { 0x2C, 0x01, 1, 3 }, MarsDataSend.ReceiveCommandBySender(proxy, sender, AddressMapping.Sender_AsyncAcquisitionConfigAddr, "", 4));

                HWConfig hw = new HWConfig
                {
                    MonitoringType = (byte)EnumMonitoringType.HW,
                    ConfigTable = new[]
                    {
                        new HWConfig.ParameterMonitoringConfig { ConfigType = 2, ParamType = 1, MonitoringEnable = true, GeneralParam = 0x0150,
                            AdvParam = new[] { new HWConfig.ParameterExtendedConfig { ReceiveCardId = 1, ParamContent = 4 } } }
                    }
                };
                // Another device's SN is refused; the logged-in one takes the settings.
                Assert.False(proxy.SendAsynsHWConfig("SNSYNC000001", hw, null));
                done.Reset();
                Assert.True(proxy.SendAsynsHWConfig("SNASYNC00001", hw, (s, e) => done.Set()));
                Assert.True(done.WaitOne(5000));
                // GeneralParam 0x0150 appears low byte first as 0x50, 0x01, and ParamContent 4
                // appears near the end.
                Assert.Equal(new byte[] { 1, 1, 2, 1, 1, 0x50, 0x01, 0, 0, 1, 1, 0, 4, 0 },
                    MarsDataSend.ReceiveCommandBySender(proxy, sender, AddressMapping.Sender_AsyncHWConfigAddr, "", 14));

                proxy.LogOut();
                // The second LogOut adds no state change, so only one Logout is recorded.
                proxy.LogOut();
                Assert.Null(proxy.LoginDevice);
                Assert.Equal(new[] { LoginState.Login, LoginState.Logout }, states.ToArray());
            });
        }
    }
}
