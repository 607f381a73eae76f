using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common.Public.Enums;
using GalaSoft.MvvmLight.Messaging;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer;
using ThirdGenProtocolLib;
using XController;
using XCenterPush;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// One controller stand-in on 127.0.0.1 for the network and protocol tests, found by the
    /// program the way an announced controller is (XxDeviceInfoManagerService.AddDeviceInfo).
    /// </summary>
    public sealed class ControllerFixture : IDisposable
    {
        public const string Ip = "127.0.0.1";

        /// <summary>
        /// The two cabinets, IDs 1 and 2 on output 0 at indexes 0 and 1, are what the cabinet tests
        /// read back. Registration comes last, once the server has its port and has started.
        /// </summary>
        public ControllerFixture()
        {
            Server = new ControllerServer(Ip, FreePort());
            Server.Cabinets.Add(new Cabinet { Id = 1, Output = 0, Index = 0, SubCard = 1 });
            Server.Cabinets.Add(new Cabinet { Id = 2, Output = 0, Index = 1, SubCard = 1 });
            Server.Start();
            Register(Server.Port);
        }

        public ControllerServer Server { get; private set; }

        /// <summary>(Re-)announces the controller at 127.0.0.1 on port.</summary>
        public static void Register(int port)
        {
            // Removing first means a repeated call always leaves a fresh entry with this port,
            // whatever an earlier test left behind, such as the ApiPort changed in the
            // ControllerGone test.
            XxDeviceInfoManagerService.Instance.RemoveDeviceInfo(Ip);
            XxDeviceInfoManagerService.Instance.AddDeviceInfo(new XxDeviceInfo { Ip = Ip, ApiPort = port });
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free loopback port. The listener is stopped
        /// before returning, so nothing answers on that port until a caller binds it.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs once, after the last test of the collection.
        /// </summary>
        public void Dispose()
        {
            Server.Stop();
        }
    }

    /// <summary>
    /// With ICollectionFixture, xunit makes one ControllerFixture for every class in this
    /// collection and disposes it after them all.
    /// </summary>
    [CollectionDefinition("XController")]
    public class ControllerCollection : ICollectionFixture<ControllerFixture>
    {
    }

    /// <summary>
    /// 042's controller clients against the stand-in.
    /// </summary>
    [Collection("XController")]
    public class NetworkTests
    {
        private readonly ControllerFixture _fixture;

        /// <summary>
        /// Runs before every test, so each test starts with the device entry pointing at the
        /// fixture's server port.
        /// </summary>
        public NetworkTests(ControllerFixture fixture)
        {
            _fixture = fixture;
            ControllerFixture.Register(fixture.Server.Port);
        }

        [Fact]
        public void SelfTestTool_WritesThenReadsCardBytes()
        {
            byte[] data = { 0x11, 0x22, 0x33, 0x44 };
            // The write and the read use the same request fields and address. GetV1 returns the
            // bytes as Base64, so decoding its result should give back the written four bytes.
            Assert.True(XxControllerSelfTestToolController.Instance.WriteV1(ControllerFixture.Ip, new SelfTestWriteRequestV1(0, 1, 0x1B000010, data, 0, false, 0)));

            string read = XxControllerSelfTestToolController.Instance.GetV1(ControllerFixture.Ip, new SelfTestReadRequestV1(0, 1, 0x1B000010, 4, 0, 0));

            Assert.Equal(data, Convert.FromBase64String(read));
        }

        [Fact]
        public void SelfTestTool_CardTheControllerLacks_NonZeroCodeGivesNothing()
        {
            // Request fields 3 and 7 name a card the server does not have. Its non-zero reply code
            // makes WriteV1 return false and GetV1 return an empty string rather than throw.
            Assert.False(XxControllerSelfTestToolController.Instance.WriteV1(ControllerFixture.Ip, new SelfTestWriteRequestV1(3, 7, 0x1B000000, new byte[] { 1 }, 0, false, 0)));
            Assert.Equal("", XxControllerSelfTestToolController.Instance.GetV1(ControllerFixture.Ip, new SelfTestReadRequestV1(3, 7, 0x1B000000, 4, 0, 0)));
        }

        [Fact]
        public void SelfTestTool_ControllerGone_NoAnswerGivesNothing()
        {
            ControllerFixture.Register(_fixture.Server.Port);
            XxDeviceInfo info = XxDeviceInfoManagerService.Instance.GetDeviceInfo(ControllerFixture.Ip);
            // info is the registered entry object itself, so changing its ApiPort sends the
            // clients to a port where nothing listens.
            info.ApiPort = ControllerFixture.FreePort();
            try
            {
                Assert.False(XxControllerSelfTestToolController.Instance.WriteV1(ControllerFixture.Ip, new SelfTestWriteRequestV1(0, 0, 0x1B000000, new byte[] { 1 }, 0, false, 0), 2000));
                Assert.Equal("", XxControllerSelfTestToolController.Instance.GetV1(ControllerFixture.Ip, new SelfTestReadRequestV1(0, 0, 0x1B000000, 4, 0, 0), 2000));
            }
            finally
            {
                // Restored in finally, so later tests sharing the fixture still reach the server
                // even when an assert above fails.
                info.ApiPort = _fixture.Server.Port;
            }
        }

        [Fact]
        public void ScanService_RegistersTheControllerThatAnnouncesItself()
        {
            // Removing the entry first means only the scan can bring it back. The loop
            // re-announces every 300 ms for up to 10 seconds, so an announcement made before the
            // scan is ready is not the only chance.
            XxDeviceInfoManagerService.Instance.RemoveDeviceInfo(ControllerFixture.Ip);
            XxControllerScanService.Instance.StartScan();
            try
            {
                XxDeviceInfo info = null;
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (info == null && watch.ElapsedMilliseconds < 10000)
                {
                    _fixture.Server.Announce(ControllerFixture.Ip);
                    System.Threading.Thread.Sleep(300);
                    info = XxDeviceInfoManagerService.Instance.GetDeviceInfo(ControllerFixture.Ip);
                }

                Assert.NotNull(info);
                // A matching ApiPort shows the entry was built from the server's announcement.
                Assert.Equal(_fixture.Server.Port, info.ApiPort);
            }
            finally
            {
                // StopScan runs in finally, and re-registering resets the entry for the tests that
                // follow.
                XxControllerScanService.Instance.StopScan();
                ControllerFixture.Register(_fixture.Server.Port);
            }
        }

        [Fact]
        public void HwVersion_V11AndLaterIsTheNewProtocol()
        {
            // Besides returning true, GetHwVersion records a connection mode on the device entry,
            // which reads MX afterwards.
            Assert.True(XxControllerHwController.Instance.GetHwVersion(XxDeviceInfoManagerService.Instance.GetDeviceInfo(ControllerFixture.Ip)));
            Assert.Equal(SI.ControllerMode.EquipmentConnectionMode.MX, XxDeviceInfoManagerService.Instance.GetDeviceInfo(ControllerFixture.Ip).ConnectionMode);
        }

        [Fact]
        public void HwLock_QueriesTakesAndGivesUpTheLock()
        {
            // The order matters because the server keeps the lock state between calls: the query
            // shows 0, locking gives 1, and unlocking returns to 0, leaving the server unlocked
            // for other tests.
            Assert.Equal(0, XxControllerHwController.Instance.SetHwLock(ControllerFixture.Ip, HwlockMode.HwGetLock).Locked);
            Assert.Equal(1, XxControllerHwController.Instance.SetHwLock(ControllerFixture.Ip, HwlockMode.HwLock).Locked);
            Assert.Equal(0, XxControllerHwController.Instance.SetHwLock(ControllerFixture.Ip, HwlockMode.HwUnLock).Locked);
        }

        [Fact]
        public void CabinetController_ReadsTheCabinetListAndBaseInfo()
        {
            List<JsonCabinetInfo> cabinets = XxControllerCabinetController.Instance.GetCabinet(ControllerFixture.Ip);
            List<JsonCabinetBasicProp> baseInfo = XxControllerCabinetController.Instance.GetCabinetBaseinfo(ControllerFixture.Ip);

            // ID is compared as ulong and Index as uint, the types the JSON models use.
            Assert.Equal(new ulong[] { 1, 2 }, cabinets.Select(c => c.ID));
            Assert.Equal(1u, cabinets[1].Index);
            Assert.Equal(new ulong[] { 1, 2 }, baseInfo.Select(c => c.Id));
            Assert.Null(XxControllerCabinetController.Instance.GetCabinet("127.0.0.2"));
        }

        [Fact]
        public void CabinetController_ReadsTheDisplayParams()
        {
            Assert.Equal(2, XxControllerCabinetController.Instance.RequestGet<List<XServerDisplayParams>>(ControllerFixture.Ip, UrlsConstants.DisplayParams).Count);
            Assert.Null(XxControllerCabinetController.Instance.RequestGet<List<XServerDisplayParams>>("127.0.0.2", UrlsConstants.DisplayParams));
        }

        [Fact]
        public void Listener_PassesThePushedFrameRateOn()
        {
            // rate is set on the messenger callback's thread, and the event tells the test thread
            // it has been written.
            double? rate = null;
            var received = new System.Threading.ManualResetEventSlim();
            var owner = new object();
            Messenger.Default.Register<double>(owner, MessengerToken.UpdateControllerFrameRateToken, value => { rate = value; received.Set(); });
            // 19160: the listener's port outside the X-Center edition.
            using (var push = new PushServer(NetworkLayerSettings.XCenterHost, 19160))
            {
                push.Start();
                var listener = new XxControllerListener();
                try
                {
                    // The test waits for the listener's connection before pushing, because a push
                    // with no client connected reaches no one. The wait has no assert of its own;
                    // a timeout shows up later as a failed received.Wait.
                    listener.StartListener();
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while (push.ClientCount == 0 && watch.ElapsedMilliseconds < 10000)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    // The currentFrameRate of 60 in the first list entry should reach the
                    // messenger as the double 60.0.
                    push.Push("{\"deviceKey\":\"127.0.0.1:1\",\"data\":{\"eventType\":\"currentFrameRateChange\",\"eventData\":{\"currentFrameRateList\":[{\"currentFrameRate\":60}]}}}");

                    Assert.True(received.Wait(10000));
                    Assert.Equal(60.0, rate);
                }
                finally
                {
                    // Disconnecting and unregistering in finally keeps this listener and its
                    // callback out of the other listener test.
                    listener.ForceDisconnect();
                    Messenger.Default.Unregister(owner);
                }
            }
        }

        [Fact]
        public void Listener_GoesOnAfterABadMessageAndAfterAForcedDisconnect()
        {
            // The BlockingCollection keeps each pushed rate in order, and TryTake with a timeout
            // waits for the next one.
            var rates = new System.Collections.Concurrent.BlockingCollection<double>();
            var owner = new object();
            Messenger.Default.Register<double>(owner, MessengerToken.UpdateControllerFrameRateToken, value => rates.Add(value));
            using (var push = new PushServer(NetworkLayerSettings.XCenterHost, 19160))
            {
                push.Start();
                var listener = new XxControllerListener();
                try
                {
                    listener.StartListener();
                    WaitFor(() => push.ClientCount == 1);
                    // A message that is no JSON, then a rate nested one level deeper.
                    push.Push("not json");
                    // Receiving 50 from this message shows two things: the "not json" message
                    // pushed before it did not stop the listener, and a rate nested under "output"
                    // is still found.
                    push.Push("{\"deviceKey\":\"127.0.0.1:1\",\"data\":{\"eventType\":\"currentFrameRateChange\",\"eventData\":{\"currentFrameRateList\":[{\"output\":{\"currentFrameRate\":50}}]}}}");
                    Assert.True(rates.TryTake(out double rate, 10000));
                    Assert.Equal(50.0, rate);

                    // Started again after a forced disconnect, it connects and passes rates on.
                    listener.ForceDisconnect();
                    // The state is posted to the listener's context, so the restart waits for it.
                    WaitFor(() => XxControllerListener.ConnectionState == XxControllerConnectionState.Disconnected);
                    listener.StartListener();
                    // After the restart the test waits for the server's client count to reach 2
                    // before pushing again.
                    WaitFor(() => push.ClientCount == 2);
                    push.Push("{\"deviceKey\":\"127.0.0.1:1\",\"data\":{\"eventType\":\"currentFrameRateChange\",\"eventData\":{\"currentFrameRateList\":[{\"currentFrameRate\":75}]}}}");
                    Assert.True(rates.TryTake(out rate, 10000));
                    Assert.Equal(75.0, rate);
                }
                finally
                {
                    listener.ForceDisconnect();
                    Messenger.Default.Unregister(owner);
                }
            }
        }

        /// <summary>
        /// Polls every 100 ms for up to 10 seconds. It never throws on a timeout, so the caller's
        /// next assert is what reports the failure.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        [Fact]
        public void CabinetBin_UploadsToLicensedCabinetsOnly()
        {
            // ToBinPackage turns one package, with an address and three bytes, into a bin. Its
            // DataThree is uploaded as Base64, and the server's memory for cabinet 1 at that
            // address should then hold 9, 8, 7.
            byte[] bin = new List<PackageRequestV3> { new PackageRequestV3 { ScanboardAddr = 0x1B000100, DataThree = new byte[] { 9, 8, 7 } } }.ToBinPackage().DataThree;
            try
            {
                // With a licensed count of 1, the upload to cabinet 1 succeeds and the upload to
                // cabinet 2 is refused.
                EquipmentAuthorizingService.Instance.HadAuthorizeCount = 1;
                Assert.True(XxControllerCabinetController.Instance.MxPutCabinetRvCardBinAsync(ControllerFixture.Ip, new List<ulong> { 1 }, Convert.ToBase64String(bin), true));
                Assert.Equal(new byte[] { 9, 8, 7 }, _fixture.Server.Memory.Read(1, 0x1B000100, 3));

                // Cabinet 2 is beyond the licensed count of one.
                Assert.False(XxControllerCabinetController.Instance.MxPutCabinetRvCardBinAsync(ControllerFixture.Ip, new List<ulong> { 2 }, Convert.ToBase64String(bin), true));
            }
            finally
            {
                // HadAuthorizeCount lives on a shared singleton, so it is reset in finally even
                // when an assert fails.
                EquipmentAuthorizingService.Instance.HadAuthorizeCount = 0;
            }
        }
    }
}
