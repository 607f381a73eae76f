/*
 * Runs receiving-card writes and reads through SendScanBoardParameters for one card in the Mars
 * connection mode, then checks the card's registers directly with MarsDataSend over the main
 * window's proxy. Each test builds an equipment with Card and runs its body inside WithMars.
 * WithMars opens the main window, selects only that card in SelectedEquipmentManager, calls
 * SetCommand, and empties the selection afterwards. At turns the same equipment into the position
 * MarsDataSend addresses, so the command route and the direct register read meet on one card. The
 * tests share these singletons, so they sit in the "Device service" collection, whose tests xUnit
 * runs one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Attributes;
using ChipCommon.Interfaces;
using Common.Params;
using HardwareFunctionManager.Scanborad;
using LCT.Utils.Models;
using LCT.DataManager.TGDataManager;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.SILayer.CommunicationProtocol;
using ProtocalLibComomon;
using ProtocalLibComomon.Logic;
using ScanBoardAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SyveTra.Message.Client;
using ThirdGenProtocolLib;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Receiving-card parameters over the Mars route as the main window joins it: SendScanBoardParameters.SetCommand for an
    /// equipment in the Mars connection mode, 038's DataAccessorMars, 014's LCTMarsServerProxy
    /// and the device-service stand-in, checked against the bytes the stand-in holds.
    /// </summary>
    [Collection("Device service")]
    public class MarsRouteTests
    {
        /// <summary>
        /// Used both as the equipment's IpAddress and as the position's SelectedPortName, so both
        /// routes name the same port.
        /// </summary>
        private const string Port = "COM3";

        /// <summary>
        /// The tests rely on cards (0,0), (0,1) and (1,0) answering and on (0,7) never answering.
        /// </summary>
        private static MxControllerEquipment Card(uint output, uint index)
        {
            // A card behind the device service: polled through it (DirectController is the Mars mode).
            return new MxControllerEquipment { IpAddress = Port, OutputId = output, Index = index, ConnectionMode = EquipmentConnectionMode.Mars };
        }

        private static ScanBoardPositionNew At(MxControllerEquipment card)
        {
            // SenderIndex is always 0; the uint output and index are cast to the int port and card
            // indexes, so Card(0, 1) becomes port 0, card 1.
            return new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0, PortIndex = (int)card.OutputId, ScanBdIndex = (int)card.Index };
        }

        /// <summary>
        /// Read on every access rather than cached, so it returns whatever SendScanBoardParameters
        /// holds after the latest SetCommand.
        /// </summary>
        private static IParamCommand Param => SendScanBoardParameters.Instance.Param;

        private static IParamReadCommand ParamRead => SendScanBoardParameters.Instance.ParamRead;

        /// <summary>
        /// The main window connected to the device-service stand-in (it joins the Mars route, its
        /// proxy that of LCTMarsServerProxy); the card is selected and SendScanBoardParameters set
        /// for it, as the screen configuration's receiving-card tab does, then body runs.
        /// </summary>
        private static void WithMars(MxControllerEquipment card, Action<ILCTServerBaseProxy> body)
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                SelectedEquipmentManager manager = SelectedEquipmentManager.Instance;
                // The selection is set before SetCommand, and the commands also read it when they
                // run: NoCardSelected_WritesAndReadsFail empties it after SetCommand and gets
                // ParameterError.
                manager.IsPortMode = false;
                manager.IsMultiCard = false;
                manager.SelectedEquipmentList = new List<AbstractEquipment> { card };
                SendScanBoardParameters.Instance.SetCommand(card);
                try
                {
                    body(form.Proxy);
                }
                finally
                {
                    // Emptied in finally, so a failing body does not leave the card selected for
                    // the next test in the collection.
                    manager.SelectedEquipmentList = new List<AbstractEquipment>();
                }
            });
        }

        [Fact]
        public void Writes_ReachTheCardsRegisters()
        {
            var card = Card(0, 1);
            WithMars(card, proxy =>
            {
                // The test frame byte lands at 0x02000101, and chip register data for offset 0x40
                // lands at 0x1B000000 + 0x40 = 0x1B000040; both are read back below.
                Assert.Equal(PackageResult.Success, Param.SendTestFrame(0x12));
                Assert.Equal(PackageResult.Success, Param.SendChipRegisterData(new byte[] { 1, 2, 3 }, 0x40));
                Assert.Equal(new byte[] { 0x12 }, MarsDataSend.ReceiveCommandByScanner(proxy, At(card), 0x02000101, "read", 1));
                Assert.Equal(new byte[] { 1, 2, 3 }, MarsDataSend.ReceiveCommandByScanner(proxy, At(card), 0x1B000040, "read", 3));
                // The other card on the port is untouched.
                Assert.Equal(new byte[1], MarsDataSend.ReceiveCommandByScanner(proxy, At(Card(0, 0)), 0x02000101, "read", 1));
            });
        }

        [Fact]
        public void FunctionList_IsReadFromTheCard()
        {
            var card = Card(0, 0);
            WithMars(card, proxy =>
            {
                var read = ParamRead.ReadFunctionList();
                Assert.Equal(PackageResult.Success, read.Item1);
                // The function list is 64 bytes; only its first four bytes and byte 23 are
                // compared.
                Assert.Equal(64, read.Item2.Length);
                Assert.Equal(new byte[] { 0x02, 0x01, 0x05, 0x10 }, new[] { read.Item2[0], read.Item2[1], read.Item2[2], read.Item2[3] });
                Assert.Equal(0x08, read.Item2[23]);
            });
        }

        [Fact]
        public void NoCardSelected_WritesAndReadsFail()
        {
            WithMars(Card(0, 0), proxy =>
            {
                // Emptied after SetCommand has already run, so the ParameterError comes from the
                // check made at call time.
                SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment>();
                Assert.Equal(PackageResult.ParameterError, Param.SendTestFrame(0x12));
                Assert.Equal(PackageResult.ParameterError, ParamRead.ReadFunctionList().Item1);
            });
        }

        [Fact]
        public void CardThatNeverAnswers_FailsTheReadAndTheWriteAfterThePoll()
        {
            var card = Card(0, 7);
            WithMars(card, proxy =>
            {
                Assert.NotEqual(PackageResult.Success, ParamRead.ReadFunctionList().Item1);
                // The failure type names the NCP parameter read as the step that failed.
                Assert.Equal(ReadFailType.ReadNcpParamFaild, ParamRead.ReadReceiverCardParam(card).ReadFailParamType);
                // A write with a timeout then polls the card, which never answers.
                Assert.NotEqual(PackageResult.Success, Param.SolidParam(data: new byte[] { 0x05 }));
                // The poll gives up after its three reads, each followed by its 100 ms pause.
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Assert.False(PollingScannerLogic.Instance.CheckOneScannerState(3, 100, 100, card));
                // The lower bound is 3 reads × 100 ms; the upper bound is loose so a slow host
                // still passes.
                Assert.InRange(watch.ElapsedMilliseconds, 300, 10000);
            });
        }

        [Fact]
        public void ReceiverCardParam_ReadsTheAutoFrequencyTableIn64KPieces()
        {
            var card = Card(0, 1);
            WithMars(card, proxy =>
            {
                // Capability byte 130 = 3: the V3 auto-frequency table, 8 × 64 KiB, read in 0x10000-byte pieces.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, At(card), 0x02000082, "write", new byte[] { 3 }));
                // 8 × 0x10000 = 524288 bytes; the fixed seed 5 makes the table repeatable, and
                // random bytes make a misplaced or missing piece show up as a mismatch.
                var table = new byte[8 * 0x10000];
                new Random(5).NextBytes(table);
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, At(card), ThirdGenerationAddressMappingScanBoard.NewAutoFrequencyAddr, "write", table));

                // Asserts only that the auto-frequency step did not fail; other failure types are
                // allowed here.
                Assert.NotEqual(ReadFailType.ReadAutoFreParamFaild, ParamRead.ReadReceiverCardParam(card).ReadFailParamType);
                // The read result is kept in a private field of ProtocolLibV3ReadCommand; GetValue
                // throws if ParamRead is not that type.
                var read = (CabinetConvertHelper.RecviverCardReadParam)typeof(ProtocolLibV3ReadCommand)
                    .GetField("_receiverCardReadParam", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ParamRead);
                Assert.Equal(table, read.ChipAutoAdjustRefreshData);
            });
        }

        [Fact]
        public void ScanBoardSend_TheCardHoldsTheBlocksBuiltAndTheCommandLogIsWritten()
        {
            var card = Card(0, 1);
            WithMars(card, proxy =>
            {
                // Saved here and restored in finally, so later tests see the receiver card they
                // had before.
                var before = CommonConstValue.Instance.ReceiverCardInstance;
                ChipPluginJobsP4Tests.WriteScript();
                try
                {
                    var model = ChipPluginJobsP4Tests.Card();
                    IChipCommon chip = ChipPluginJobsP4Tests.NewDp3366(model);
                    // As ChipFactoryHelper.GetChip gives the chip its plug-in attribute.
                    chip.ChipPlugin = (ChipPluginAttribute)chip.GetType().GetCustomAttributes(typeof(ChipPluginAttribute), false)[0];
                    model.ChipList = new List<object> { chip };
                    string log = Path.Combine(ConstPathValue.CMDFilePath, "CommandThree.txt");
                    // Deleted first, so the final assertion sees only what this send wrote.
                    File.Delete(log);

                    // The cast reaches SendScanBord and the binPackAge list of blocks it built,
                    // which the interface does not expose.
                    var command = (ProtocolLibV3Command)Param;
                    Assert.Equal(PackageResult.Success, command.SendScanBord());
                    List<PackageRequestV3> sent = command.binPackAge;
                    Assert.Contains(sent, p => p.ScanboardAddr == 0x37000000 && p.DataThree.Length == 2048);
                    // Every block that no later one overlaps is held by the card as the code built it.
                    for (int i = 0; i < sent.Count; i++)
                    {
                        long start = sent[i].ScanboardAddr, end = start + sent[i].DataThree.Length;
                        // A block is checked only if it is non-empty and no later block overlaps
                        // [start, end); a later zero-length block counts as one byte. For example,
                        // a 16-byte block at 0x100 is skipped if a later block starts at 0x108.
                        if (end > start && !sent.Skip(i + 1).Any(q => q.ScanboardAddr < end && start < q.ScanboardAddr + Math.Max(1, q.DataThree.Length)))
                        {
                            Assert.Equal(sent[i].DataThree, MarsDataSend.ReceiveCommandByScanner(proxy, At(card), sent[i].ScanboardAddr, "read", sent[i].DataThree.Length));
                        }
                    }
                    // The command log file records the 0x37000000 block as "Addr:37000000".
                    Assert.Contains("Addr:37000000", File.ReadAllText(log));
                }
                finally
                {
                    CommonConstValue.Instance.ReceiverCardInstance = before;
                    File.Delete(ChipPluginJobsP4Tests.ScriptPath);
                }
            });
        }

        /// <summary>A card with one module whose register arrays exist (zeros), as a card read from a file has them.</summary>
        private static Nova.DMLayer.Object.ScanBoard.ReceiverCard NewCard()
        {
            var card = new Nova.DMLayer.Object.ScanBoard.ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new Nova.DMLayer.Object.CabinetConstruction.ModuleInfo() };
            foreach (object part in new object[] { card.ConstData.CabinetConstructionInfo.ModuleInfos[0], card.Scanboard02Info, card.ConstData.CapabilityParam })
            {
                foreach (var property in part.GetType().GetProperties())
                {
                    if (property.CanWrite && property.PropertyType.IsArray && property.GetValue(part) == null)
                    {
                        // Every null writable array gets 64 elements, whatever size the real
                        // register block has.
                        property.SetValue(part, Array.CreateInstance(property.PropertyType.GetElementType(), 64));
                    }
                }
            }
            return card;
        }

        [Fact]
        public void CapabilityBlock_EncodedByReceiverCardOperate_IsReadBackIntoTheCard()
        {
            var card = Card(0, 1);
            WithMars(card, proxy =>
            {
                var model = NewCard();
                var module = model.ConstData.CabinetConstructionInfo.ModuleInfos[0];
                module.DriverChipType = 6;
                module.PixelCols = 64;
                module.PixelRows = 32;
                model.ConstData.CapabilityParam.RefNumPerVs = 300;
                byte[] image = ReceiverCardOperate.Instance.Scanboard02Data(model);
                Assert.Equal(512, image.Length);
                image[103] = 0x11;
                // The whole 512-byte image is written from 0x02000000, the base that also holds
                // the test-frame byte (0x02000101) and the capability byte (0x02000082).
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, At(card), 0x02000000, "write", image));

                // The return value is not used: the decoded card is taken from
                // CommonConstValue.Instance.ReceiverCardInstance on the next line.
                ParamRead.ReadReceiverCardParam(card);
                var back = CommonConstValue.Instance.ReceiverCardInstance;
                // RefNumPerVs 300 and DriverChipType 6, set before encoding, come back unchanged
                // through the card's registers.
                Assert.Equal(300, (int)back.ConstData.CapabilityParam.RefNumPerVs);
                Assert.Equal(6, (int)back.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
            });
        }

        [Fact]
        public void WriteWithATimeout_IsFollowedByThePollOfTheAnsweringCard()
        {
            var card = Card(1, 0);
            WithMars(card, proxy =>
            {
                // Solidify carries a long timeout: after the write the card is polled (256 bytes at
                // 0x02000000) until it answers, which this card does.
                Assert.Equal(PackageResult.Success, Param.SolidParam(data: new byte[] { 0x05 }));
                // The solidify byte is read back at 0x01000011 on card (1,0).
                Assert.Equal(new byte[] { 0x05 }, MarsDataSend.ReceiveCommandByScanner(proxy, At(card), 0x01000011, "read", 1));
                Assert.True(PollingScannerLogic.Instance.CheckOneScannerState(3, 100, 100, card));
            });
        }
    }
}
