/*
 * Runs FormatPainter against a freshly started device service. It reads a receiving card's
 * parameter blocks, decodes them into a ScanBoardProperty, replays the painter's write list onto
 * another card and decodes that card to compare. Unlike the other classes, it starts and kills the
 * service process itself in WithService and registers the proxy before each test body. A second
 * test checks that an unknown chip code makes decoding fail with NotSupportIC, and that reading
 * card 5 of output 0 returns false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using ScanBoardFormatPainter;
using ScanBoardFormatPainter.Mode;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 055's job against the device-service stand-in: read one receiving card's parameter set,
    /// decode it into a ScanBoardProperty, write the set to another card and read it back.
    /// </summary>
    [Collection("Device service")]
    public class FormatPainterTests
    {
        private const string Port = "COM3";

        /// <summary>
        /// Starts the service, then in finally terminates the proxy and kills the process, waiting
        /// up to 5 s, so a failing assertion does not leave the service running.
        /// </summary>
        private static void WithService(Action<LCTServerMessageProxy> body)
        {
            Process service = Process.Start(DeviceTests.ServicePath());
            LCTServerMessageProxy proxy = new LCTServerMessageProxy();
            try
            {
                proxy.Initalize();
                string version;
                Stopwatch watch = Stopwatch.StartNew();
                // Retries Register every 300 ms until it succeeds or 15 s pass; the loop itself
                // never fails, so IsRegisted is asserted next.
                while (!proxy.Register("LCT", out version) && watch.ElapsedMilliseconds < 15000)
                {
                    Thread.Sleep(300);
                }
                Assert.True(proxy.IsRegisted);
                body(proxy);
            }
            finally
            {
                proxy.Terminate();
                service.Kill();
                service.WaitForExit(5000);
            }
        }

        private static ScanBoardPositionNew Card(int portIndex, int cardIndex)
        {
            return new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0, PortIndex = portIndex, ScanBdIndex = cardIndex };
        }

        /// <summary>The 0x02000000 block of a module: chip code, 1/16 scan, decode type 0, 4 points.</summary>
        private static byte[] StandardBlock(byte chipCode)
        {
            // Zero apart from bytes 12, 13 and 29; callers pass any chip code, including one the
            // decoder does not know.
            byte[] block = new byte[512];
            block[12] = chipCode;
            block[13] = 16;
            block[29] = 4;
            return block;
        }

        /// <summary>
        /// Two steps per card: ReadFormatPainterData fetches the blocks and
        /// GetScanBoardPropertyByData decodes them; the painter is handed back because its
        /// GetBinListData gives the write list of what it read.
        /// </summary>
        private static ScanBoardProperty Read(LCTServerMessageProxy proxy, ScanBoardPositionNew card, out FormatPainter painter)
        {
            painter = new FormatPainter(false);
            Assert.True(painter.ReadFormatPainterData(proxy, card));
            ScanBoardProperty prop;
            ReadResult res;
            Assert.True(painter.GetScanBoardPropertyByData(proxy, card, out prop, out res));
            return prop;
        }

        [Fact]
        public void CopiesOneCardsParametersToAnother()
        {
            WithService(proxy =>
            {
                byte[] points = { 1, 0, 2, 0, 3, 0, 4, 0 };
                // 2048 bytes with a pattern (i * 7, wrapping at 256) so each slice can be told
                // apart; the green table is bytes 512 to 1023.
                byte[] gamma = Enumerable.Range(0, 2048).Select(i => (byte)(i * 7)).ToArray();
                byte[] block400 = new byte[512];
                // Byte 253 of the 0x02000400 block comes back as WhiteBright.
                block400[253] = 0x80;
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x02000000, "", StandardBlock((byte)ChipType.Chip_ICN2065.ChipCode)));
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x03000000, "", points));
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x05000000, "", gamma));
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x02000400, "", block400));

                FormatPainter source;
                ScanBoardProperty read = Read(proxy, Card(0, 0), out source);
                Assert.Equal(ChipType.Chip_ICN2065, read.StandardLedModuleProp.DriverChipType);
                Assert.Equal(16, (int)read.StandardLedModuleProp.ScanType);
                Assert.Equal(points, read.StandardLedModuleProp.PointTableData);
                Assert.Equal(gamma.Skip(512).Take(512), read.GreenGammaTable);
                Assert.Equal(0x80, read.WhiteBright);

                // The write list: the card's blocks plus the control writes around them.
                List<RegisterFormatInfo> writes = source.GetBinListData();
                // The list starts with a control write at 0x010000FA and leaves out 0x02000200.
                Assert.Equal(0x010000FAu, writes[0].ScanboardAddr);
                Assert.DoesNotContain(writes, w => w.ScanboardAddr == 0x02000200);
                // Only entries carrying bytes are replayed, in list order, onto card 0 of output
                // 1.
                foreach (RegisterFormatInfo w in writes.Where(w => w.Data != null && w.Length > 0))
                {
                    Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(1, 0), w.ScanboardAddr, "", w.Data));
                }

                FormatPainter target;
                ScanBoardProperty copy = Read(proxy, Card(1, 0), out target);
                Assert.Equal(read.StandardLedModuleProp.DriverChipType, copy.StandardLedModuleProp.DriverChipType);
                Assert.Equal(read.StandardLedModuleProp.PointTableData, copy.StandardLedModuleProp.PointTableData);
                Assert.Equal(read.RedGammaTable, copy.RedGammaTable);
                Assert.Equal(read.BlueGammaTable, copy.BlueGammaTable);
                Assert.Equal(read.WhiteBright, copy.WhiteBright);
                // The target's control register 0x010000FA holds 0x5A after the replay.
                Assert.Equal(new byte[] { 0x5A }, MarsDataSend.ReceiveCommandByScanner(proxy, Card(1, 0), 0x010000FA, "", 1));
            });
        }

        [Fact]
        public void UnknownDriverChipIsNotSupportedAndAMissingCardIsNotRead()
        {
            WithService(proxy =>
            {
                // Chip code 200 is one the decoder does not know; reading still succeeds and only
                // decoding fails.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 1), 0x02000000, "", StandardBlock(200)));
                FormatPainter painter = new FormatPainter(false);
                Assert.True(painter.ReadFormatPainterData(proxy, Card(0, 1)));
                ScanBoardProperty prop;
                ReadResult res;
                Assert.False(painter.GetScanBoardPropertyByData(proxy, Card(0, 1), out prop, out res));
                Assert.Equal(ReadResult.NotSupportIC, res);

                // Card 5 of output 0 is past the cards the service answers for, so the read itself
                // returns false.
                Assert.False(new FormatPainter(false).ReadFormatPainterData(proxy, Card(0, 5)));
            });
        }
    }
}
