/*
 * Runs UServerService.Instance against a local UServerServer that lists the controller from
 * ControllerFixture. xUnit creates a new instance of the class for each test, so each test starts
 * its own server in the constructor and stops it in Dispose. The client service is a shared
 * instance, so a test calls GetControllerList before any call that needs the controller's login.
 * The tests check the login token, the card and cabinet read within the authorized count, a byte
 * write and read-back, a refused login, and the case where no server answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerMode.XxController.UServer;
using SI.ControllerNetworkLayer;
using UServer;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 042's UServer clients (UServerService, UServerAPI) against the UServer stand-in, which
    /// lists the XController stand-in of the network tests. The stand-in serves the address the
    /// program's settings name (UServerHost, UServerPort).
    /// </summary>
    [Collection("XController")]
    public class UServerTests : IDisposable
    {
        private readonly UServerServer _server;

        public UServerTests(ControllerFixture fixture)
        {
            // The server takes its host and port from the same settings the client reads, which is
            // how the client finds it.
            _server = new UServerServer(NetworkLayerSettings.UServerHost, NetworkLayerSettings.UServerPort);
            // Adding the fixture's controller gives the list exactly one device.
            _server.Controllers.Add(fixture.Server);
            _server.Start();
        }

        public void Dispose()
        {
            // Stopping frees the port for the next test's server. NoUServer_NoList stops the
            // server itself, so Stop is called twice in that test.
            _server.Stop();
        }

        [Fact]
        public void GetControllerList_ListsTheControllerLoggedIn()
        {
            List<ControllerUServer> list = UServerService.Instance.GetControllerList();

            ControllerUServer device = Assert.Single(list);
            Assert.Equal(ControllerFixture.Ip, device.ip);
            // The http entry of the device's protocols carries the server's own port, and the
            // token is the last one the server issued.
            Assert.Equal(_server.Port, device.protocols.Single(p => p.linkType == "http").port);
            Assert.Equal(_server.IssuedTokens.Last(), device.Token);
        }

        [Fact]
        public void GetControllerCards_ReadsDetailAndCabinetsWithinTheLicensedCount()
        {
            ControllerUServer device = UServerService.Instance.GetControllerList().Single();
            try
            {
                // With one authorization, CabinetInfoList keeps only cabinet 1 while
                // CabinetInfoListAll has cabinets 1 and 2. The count is reset to 0 in finally
                // because the service is shared with other tests.
                EquipmentAuthorizingService.Instance.HadAuthorizeCount = 1;

                XxControllerInfo info = UServerService.Instance.GetControllerCards(device);

                Assert.Equal(ControllerFixture.Ip, info.ControllerInfo.IpAddress);
                Assert.Equal(1, Assert.Single(info.ControllerInfo.CardsInfo).SlotId);
                Assert.Equal(new ulong[] { 1, 2 }, info.CabinetInfoListAll.Select(c => c.ID));
                Assert.Equal(1ul, Assert.Single(info.CabinetInfoList).ID);
            }
            finally
            {
                EquipmentAuthorizingService.Instance.HadAuthorizeCount = 0;
            }
        }

        [Fact]
        public void WriteDataThenGetData_ReturnsTheCardBytes()
        {
            // Listing first lets the service log in to the controller that the IP calls below
            // address.
            UServerService.Instance.GetControllerList();
            byte[] data = { 5, 6, 7 };

            Assert.True(UServerService.Instance.WriteData(ControllerFixture.Ip, new SelfTestWriteUServer(0, 1, 0x1B000200, 1, data)));
            string read = UServerService.Instance.GetData(ControllerFixture.Ip, new SelfTestReadUServer(0, 1, 0x1B000200, 1, 3));

            // GetData returns the card bytes as Base64, so decoding gives back the 3 bytes just
            // written.
            Assert.Equal(data, Convert.FromBase64String(read));
            // The same write with leading arguments 3 and 7 instead of 0 and 1 is refused.
            Assert.False(UServerService.Instance.WriteData(ControllerFixture.Ip, new SelfTestWriteUServer(3, 7, 0x1B000200, 1, data)));
        }

        [Fact]
        public void LoginRefused_NoTokenAndNoCardsAsked()
        {
            _server.RefuseLogin = true;
            // A refused login still lists the device, but with no token, and the cards are then
            // not asked for.
            ControllerUServer device = Assert.Single(UServerService.Instance.GetControllerList());

            Assert.Null(device.Token);
            Assert.Null(UServerService.Instance.GetControllerCards(device));
        }

        [Fact]
        public void NoUServer_NoList()
        {
            _server.Stop();

            // With no server answering, GetControllerList returns null rather than an empty list
            // or an exception.
            Assert.Null(UServerService.Instance.GetControllerList());
        }
    }
}
