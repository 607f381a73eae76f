/*
 * Drives TGProtocolParser's request builders and parsers through the proxy against the device
 * service, whose data file seeds the sending card and three receiving cards (two on output port 0,
 * one on port 1). Each request is built with a completion handler, sent asynchronously, and
 * inspected once the handler fires; Run wraps that pattern and Ok checks the three status fields.
 * The tests cover the driver-type and model-id reads, the receiving-card count, broadcast writes,
 * a card that does not answer, and special-pack timeouts. They also cover argument checks that
 * throw while a request is built, before anything is sent, which need no service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Lct.Framework.Common;
using SyveTra.GigabitSystem.HWConfigAccessor;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// TGProtocolParser's requests run through the proxy against the device-service stand-in
    /// (its data file seeds the sending card's and receiving cards' registers).
    /// </summary>
    [Collection("Device service")]
    public class DeviceParserTests
    {
        private const string Port = "COM3";
        /// <summary>
        /// Device-side timeout of each request in milliseconds, well below the 5 s the test waits
        /// for completion.
        /// </summary>
        private const int Timeout = 1000;

        /// <summary>Builds a request with a completion handler, sends it and waits for the completion.</summary>
        private static T Run<T>(Func<CompletePackageRequestEventHandler, T> build, Func<T, bool> send) where T : PackageBase
        {
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The handler only signals the event; the request object itself carries the result
                // fields when the completion fires.
                T request = build((s, e) => done.Set());
                // A false return means the request was not queued, and the wait would then only
                // time out.
                Assert.True(send(request));
                Assert.True(done.WaitOne(5000));
                return request;
            }
        }

        private static bool Ok(PackageBase request)
        {
            // A request counts as successful only when packing, transport and the card's
            // acknowledge code (0) all succeeded.
            return request.PackResult == PackageResults.Success && request.CommResult == CommResults.Success && request.AckCode == 0;
        }

        [Fact]
        public void DriverTypeOfAReceivingCardIsReadAndParsed()
        {
            DeviceTests.WithService(proxy =>
            {
                // Reads the receiving card at output 1, card 0, which the service's data file sets
                // to chip id 6.
                PackageRequestReadData read = Run(h => TGProtocolParser.ReadDriverType(Port, 0, 1, 0, Timeout, "ReadDriverType", null, h), proxy.SendRequestReadData);
                int chip;
                Assert.True(Ok(read));
                Assert.True(TGProtocolParser.ParsDeviceType(read, out chip));
                Assert.Equal(6, chip);

                // A chip id beyond one byte: the two-byte register, low byte first.
                ScanBoardPositionNew card = new ScanBoardPositionNew { SelectedPortName = Port, PortIndex = 1, ScanBdIndex = 0 };
                // Example: the bytes 0x03, 0x01 written to the two-byte register parse as 0x0103,
                // so the first byte is the low one.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, card, AddressMapping.DriverType2ByteAddr, "", new byte[] { 0x03, 0x01 }));
                read = Run(h => TGProtocolParser.ReadDriverType2Byte(Port, 0, 1, 0, Timeout, "ReadDriverType2Byte", null, h), proxy.SendRequestReadData);
                Assert.True(TGProtocolParser.ParsDeviceType2Byte(read, out chip));
                Assert.Equal(0x0103, chip);
            });
        }

        [Fact]
        public void SenderCountsTheReceivingCardsPerPortAndGivesItsModelId()
        {
            DeviceTests.WithService(proxy =>
            {
                // The sending card first has to be told to count its receiving cards; the count is
                // read in a second request.
                PackageRequestWriteData start = Run(h => TGProtocolParser.WriteSenderCardToGetScanerCount(Port, 0, 0, 0xFF, Timeout, "WriteSenderCardToGetScanerCount", false, null, h), proxy.SendRequestWriteData);
                Assert.True(Ok(start));
                PackageRequestReadData count = Run(h => TGProtocolParser.ReadScanerCountOfSenderCard(Port, 0, Timeout, "ReadScanerCountOfSenderCard", null, h), proxy.SendRequestReadData);
                Assert.True(Ok(count));
                // 0x02, then port 1: flag, 2 cards; port 2: flag, 1 card; end mark.
                Assert.Equal(new byte[] { 0x02, 0x01, 0x02, 0x00, 0x01, 0x01, 0x00, 0xFF }, new ArraySegment<byte>(count.Data, 0, 8));
                // Only the first 8 bytes are compared; the reply still has the full
                // ScanerCountLength.
                Assert.Equal(AddressMapping.ScanerCountLength, count.Data.Length);

                // The 32-bit register address is split into its high and low 16-bit halves, the
                // form the request constructor takes.
                PackageRequestReadData model = Run(h => new PackageRequestReadData(Port, 0xFE, 0, 0, 0, 0, (ushort)(AddressMapping.ControllerModelIdAddr >> 16),
                    (ushort)(AddressMapping.ControllerModelIdAddr & 0xFFFF), 0, Timeout, "ReadControllerModelId", AddressMapping.ControllerModelIdLength, null, h), proxy.SendRequestReadData);
                int modelId;
                Assert.True(TGProtocolParser.ParseControllerModelId(model, out modelId));
                // The parsed id must match the ModuleID the service reported for the port when it
                // connected.
                Assert.Equal(proxy.EquipmentTable[Port].ModuleID, modelId);
            });
        }

        [Fact]
        public void BroadcastBrightnessReachesEveryCardAndMasterFlagItsPort()
        {
            DeviceTests.WithService(proxy =>
            {
                // 0xFF, 0xFF and 0xFFFF address every output and card, so the brightness 0x80 is
                // expected on each of the three cards below.
                Run(h => TGProtocolParser.SetGlobalBrightness(Port, 0xFF, 0xFF, 0xFFFF, Timeout, "SendGlobalBright", false, 0x80, null, h), proxy.SendRequestWriteData);
                foreach (ScanBoardPositionNew card in new[] { Pos(0, 0), Pos(0, 1), Pos(1, 0) })
                {
                    Assert.Equal(new byte[] { 0x80 }, MarsDataSend.ReceiveCommandByScanner(proxy, card, AddressMappingScanner.Scanner_Brightness, "", AddressMappingScanner.Scanner_Brightness_length));
                }

                // Writes master flag 1 for the port; the sending card's two-byte flag register
                // then reads 0, 1.
                Run(h => TGProtocolParser.SetMasterOrSlave(Port, 0xFF, Timeout, "WriteMasterFlagComplete", false, 1, true, null, h, false, "MasterOrBackUpSateConfig"), proxy.SendRequestWriteData);
                Assert.Equal(new byte[] { 0, 1 }, MarsDataSend.ReceiveCommandBySender(proxy, Pos(0, 0), AddressMapping.MasterPortFlagAddr, "", 2));
            });
        }

        [Fact]
        public void CardThatDoesNotAnswerLeavesNothingToParse()
        {
            DeviceTests.WithService(proxy =>
            {
                // Output 0 has no card 5, so the request completes with NoResponse rather than
                // failing to send.
                PackageRequestReadData read = Run(h => TGProtocolParser.ReadICNumber(Port, 0, 5, 0, Timeout, "ReadLS99xxChipIP", null, h), proxy.SendRequestReadData);
                Assert.Equal(CommResults.NoResponse, read.CommResult);
                int ic = -1;
                // The parser still sets its out value to 0 on failure, overwriting the -1 set
                // above.
                Assert.False(TGProtocolParser.ParseICNumber(read, out ic));
                Assert.Equal(0, ic);
            });
        }

        [Fact]
        public void ShortRepliesAndValuesOutOfRangeAreRefused()
        {
            // The request is built but never sent; its Data is set by hand to a one-byte reply.
            PackageRequestReadData oneByte = TGProtocolParser.ReadDriverType2Byte(Port, 0, 0, 0, Timeout, "", null, null);
            oneByte.Data = new byte[] { 0x05 };
            int value;
            // One byte is too short for the two-byte parser but enough for the one-byte one, which
            // gives 5.
            Assert.False(TGProtocolParser.ParsDeviceType2Byte(oneByte, out value));
            Assert.True(TGProtocolParser.ParsDeviceType(oneByte, out value));
            Assert.Equal(5, value);

            // These builders check their values and throw before any request exists: frame rate
            // 70000, 256 refreshes per sync, master flag 16 and a null OE value.
            Assert.Throws<ArgumentOutOfRangeException>(() => TGProtocolParser.SetVirtualFrameRate(Port, 0, Timeout, "", false, 70000, null, null));
            Assert.Throws<ArgumentOutOfRangeException>(() => TGProtocolParser.SetRefNumPerVs(Port, 0xFF, 0xFF, 0xFFFF, Timeout, "", false, 256, null, null));
            Assert.Throws<ArgumentOutOfRangeException>(() => TGProtocolParser.SetMasterOrSlave(Port, 0xFF, Timeout, "", false, 16, true, null, null, false, ""));
            Assert.Throws<ArgumentNullException>(() => TGProtocolParser.SetScanner_OE(Port, 0xFF, 0xFF, 0xFFFF, Timeout, "", false, null, null, null));
        }

        [Fact]
        public void WritesOfAStartedSpecialPackMayTakeItsTimeout()
        {
            int offset;
            // An unregistered proxy cannot start a special pack, so the call fails without any
            // service.
            Assert.False(CommonMarsTransportOperate.SendStartRequestSpecialPacke(new LCTServerMessageProxy(), SpecialPackID.SAVE_PARAMS_ID, 10, out offset));
            DeviceTests.WithService(proxy =>
            {
                // 2 MB take about 2 s on the stand-in's line; the request itself allows 300 ms.
                byte[] block = new byte[2000000];
                // Without a started special pack, 2 MB cannot be written within the request's 300
                // ms and the write fails.
                Assert.False(CommonMarsTransportOperate.CommonSendCommandEx(DataType.Config, proxy, Port, 0xFE, 0, 0, 0, 0, 0x2000, 0x0000,
                    SpecialPackID.SAVE_PARAMS_ID, 300, "big", false, block, null, 0));
                // After the special pack is started with its own timeout, the identical write
                // succeeds, so that timeout applies instead of the request's 300 ms.
                Assert.True(CommonMarsTransportOperate.SendStartRequestSpecialPacke(proxy, SpecialPackID.SAVE_PARAMS_ID, SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT, out offset));
                Assert.True(CommonMarsTransportOperate.CommonSendCommandEx(DataType.Config, proxy, Port, 0xFE, 0, 0, 0, 0, 0x2000, 0x0000,
                    SpecialPackID.SAVE_PARAMS_ID, 300, "big", false, block, null, 0));
            });
        }

        [Fact]
        public void PortLinkStatusFollowsTheCountOfTheSendingCard()
        {
            DeviceTests.WithService(proxy =>
            {
                SenderPortLinkStatusAccessor accessor = new SenderPortLinkStatusAccessor(proxy);
                // A port with no sending card is refused at once, and the callback is not awaited.
                Assert.False(accessor.GetSenderPortStatusByCom("COM9", list => { }));
                List<SenderPortStatus> found = null;
                ManualResetEvent done = new ManualResetEvent(false);
                // The list comes back asynchronously; one sending card with both ports linked,
                // matching the two outputs that have cards.
                Assert.True(accessor.GetSenderPortStatusByCom(Port, list => { found = list; done.Set(); }));
                Assert.True(done.WaitOne(5000));
                Assert.Single(found);
                Assert.Equal(new[] { true, true }, found[0].LinkList.ToArray());
            });
        }

        private static ScanBoardPositionNew Pos(int port, int card)
        {
            return new ScanBoardPositionNew { SelectedPortName = Port, PortIndex = port, ScanBdIndex = card };
        }
    }
}
