/*
 * Supplies WithService, which the other device test classes reuse: it starts the device-service
 * executable, registers a message proxy, runs the test body and shuts both down. The executable is
 * located by walking up from the test's base directory to the folder holding
 * Directory.Build.props, and its persisted flash file is deleted first so each test starts from
 * the seeded data. The shared "Device service" collection keeps xUnit from running these classes
 * in parallel against the one service process. The tests here cover connecting, the network proxy,
 * register writes and reads, function-table decoding, and failures: no service, a read timeout and
 * an unknown card.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using HardwareFunctionManager;
using HardwareFunctionManager.Mode;
using HardwareFunctionManager.Scanborad;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.IO.Port;
using Nova.Message.Common;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The device path: the program's proxy against the device-service stand-in, started the way
    /// the main window starts MarsServerProvider\MarsServerProvider.exe, and stopped at the end.
    /// </summary>
    [Collection("Device service")]
    public class DeviceTests
    {
        private const string Port = "COM3";

        internal static string ServicePath()
        {
            // The search starts at the test output folder and moves up one parent per pass.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Directory.Build.props")))
            {
                // The trailing separator is trimmed first; otherwise GetDirectoryName on "a\b\"
                // would return "a\b" instead of the parent.
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Each test starts the stand-in blank: what a store command kept (its .flash file) goes.
            File.Delete(Path.Combine(dir, "out", "MarsServerProvider", "MarsServerProvider.flash"));
            return Path.Combine(dir, "out", "MarsServerProvider", "MarsServerProvider.exe");
        }

        /// <summary>Starts the service, registers a proxy (retrying while the service starts) and runs body.</summary>
        internal static void WithService(Action<LCTServerMessageProxy> body)
        {
            // The service starts before the proxy, so the first registrations can fail while it is
            // still starting.
            Process service = Process.Start(ServicePath());
            LCTServerMessageProxy proxy = new LCTServerMessageProxy();
            try
            {
                proxy.Initalize();
                string version = null;
                Stopwatch watch = Stopwatch.StartNew();
                // Retries every 300 ms and gives up after 15 s; the assertion below then checks
                // IsRegisted, not the last return value.
                while (!proxy.Register("LCT", out version) && watch.ElapsedMilliseconds < 15000)
                {
                    Thread.Sleep(300);
                }
                Assert.True(proxy.IsRegisted);
                body(proxy);
            }
            finally
            {
                // In finally, so the proxy is closed and the process killed even when an assertion
                // in the body fails; the wait gives it up to 5 s to exit.
                proxy.Terminate();
                service.Kill();
                service.WaitForExit(5000);
            }
        }

        /// <summary>
        /// Builds a receiving-card position on COM3 behind sending card 0.
        /// </summary>
        private static ScanBoardPositionNew Card(int portIndex, int cardIndex)
        {
            return new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0, PortIndex = portIndex, ScanBdIndex = cardIndex };
        }

        [Fact]
        public void ConnectListsTheEquipmentOfTheService()
        {
            WithService(proxy =>
            {
                List<string> connected = new List<string>();
                // Each connected port raises this event once; only COM3 is expected.
                proxy.CompleteConnectEquipment += (s, e) => connected.Add(e.Comport);
                Assert.True(proxy.ConnectController());
                Assert.Equal(new[] { Port }, connected);
                // The service reports three equipment types on COM3.
                Assert.Equal(3, proxy.EquipmentTable[Port].EquipTypeCount);
                // COM9 is not served, so connecting to it alone fails.
                Assert.False(proxy.ConnectController("COM9"));
            });
        }

        [Fact]
        public void NetProxyRegistersAtTheGivenAddressAndKeepsTheServiceVersion()
        {
            WithService(proxy =>
            {
                LCTServerNetProxy net = new LCTServerNetProxy();
                net.Initalize();
                // Registers over the network at the loopback port 9966 and keeps the service's
                // version; port 9, where nothing listens, is refused.
                Assert.True(net.Register("127.0.0.1", 9966));
                Assert.Equal("1.0.0.0", net.ServerVer);
                Assert.False(new LCTServerNetProxy().Register("127.0.0.1", 9));
                net.Terminate();
            });
        }

        [Fact]
        public void RegisterWriteThenReadReturnsTheBytes()
        {
            WithService(proxy =>
            {
                byte[] data = { 0xA5, 0x01, 0x02, 0x03 };
                // Writes 4 bytes to card 1 of output 0 and reads them back unchanged.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 1), 0x0100009D, "write", data));
                Assert.Equal(data, MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 1), 0x0100009D, "read", 4));
                // The other card on the port keeps its own registers.
                Assert.Equal(new byte[4], MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x0100009D, "read", 4));
            });
        }

        [Fact]
        public void FunctionTablesDecodeToFlags()
        {
            WithService(proxy =>
            {
                bool res;
                // The receiving card's table decodes into one flag per ScanFunction, with res
                // telling whether the read worked.
                Dictionary<ScanFunction, bool> scan = new ScanFunctionList().GetRvCardFunction(proxy, Card(0, 0), out res);
                Assert.True(res);
                Assert.True(scan[ScanFunction.NoSenderCardMode]);
                Assert.False(scan[ScanFunction.ErrorBitDetect]);
                Assert.True(scan[ScanFunction.DobulePowerBackUp]);
                Assert.True(scan[ScanFunction.NewAdjustLine]);

                // The sending card's table is read by port and sender index, not by receiving-card
                // position.
                Dictionary<SendFunction, bool> send = new SenderFunctionList().GetSenderFunction(proxy, Port, 0, out res);
                Assert.True(res);
                Assert.True(send[SendFunction.ABL]);
                Assert.True(send[SendFunction.ITMO]);
                Assert.False(send[SendFunction.EDE]);
                Assert.True(send[SendFunction.ReturnFactory]);
            });
        }

        [Fact]
        public void ReceivingCardTableDecodesConfigBackupFromByte4Bit2()
        {
            // Byte 4 bit 2 alone: the config-parameter backup flag is on and the 18-bit mode flag (byte 3 bit 2) off.
            byte[] table = new byte[64];
            table[4] = 0x04;
            var info = new ScanFunctionListInfo();
            Assert.True(info.GetScanBdFunctionInfoFromBytes(table));
            Assert.True(info.ScannerFunctionDictionary[ScanFunction.ConfigParameterDobuleBackUp]);
            Assert.False(info.ScannerFunctionDictionary[ScanFunction.Is18BitMode]);
        }

        [Fact]
        public void ServiceNotRunningRefusesRegistrationAndRequests()
        {
            // No service is started, so registration fails and raises NotifyRegisterErrEvent with
            // a message.
            LCTServerMessageProxy proxy = new LCTServerMessageProxy();
            proxy.Initalize();
            string version;
            string error = null;
            proxy.NotifyRegisterErrEvent += (s, e) => error = e.ErrInfo;
            Assert.False(proxy.Register("LCT", out version));
            Assert.NotNull(error);
            // A read through the unregistered proxy returns null rather than throwing.
            Assert.Null(MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x02000220, "read", 64));
            proxy.Terminate();
        }

        [Fact]
        public void ReadLongerThanItsTimeoutFailsAndTheNextReadWorks()
        {
            WithService(proxy =>
            {
                // 2 MB take about 2 s on the stand-in's line; the request allows 300 ms.
                Assert.Null(MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x20000000, "big", 2000000, 300));
                Assert.Equal(64, MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x02000220, "read", 64).Length);
            });
        }

        [Fact]
        public void UnknownCardIndexGetsNoResponse()
        {
            WithService(proxy =>
            {
                PackageBase done = null;
                ManualResetEvent finished = new ManualResetEvent(false);
                // The raw form of the reads above: 0x0200 and 0x0220 are the halves of 0x02000220,
                // addressed to card 7 of output 0, which does not exist.
                PackageRequestReadData request = new PackageRequestReadData(Port, 0xFE, 0, 1, 0, 7, 0x0200, 0x0220, 0, 1000, "read", 64, null,
                    (s, e) => { done = e.Request; finished.Set(); });
                Assert.True(proxy.SendRequestReadData(request));
                Assert.True(finished.WaitOne(5000));
                Assert.Equal(CommResults.NoResponse, done.CommResult);
                // The helper turns the same NoResponse into a null result.
                Assert.Null(MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 7), 0x02000220, "read", 64));
            });
        }
    }
}
