/*
 * Runs the four-colour multi-batch jobs end to end against the device service, through the proxy
 * that DeviceTests.WithService hands each test. Most tests act through one service: route scan,
 * adjust, cabinet overwrite, screen display or import/export. They then read back the raw block
 * the card or sending card holds, via MarsDataSend, to check what arrived. Screen and Card build
 * the one-cabinet screens and card positions on the single port that every test shares, and Scan
 * connects the controller before the screens are classified. Two tests need no device: the module
 * index picker, and the refusal of bad files and empty selections.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 018's jobs against the device-service stand-in: card 0 of output port 0 on COM3 is a
    /// four-colour card (function flag STSFG), the card of output port 1 a three-colour card.
    /// </summary>
    [Collection("Device service")]
    public class MultiBatchTests
    {
        /// <summary>
        /// Every screen, card and sender here sits on this one port, so each dictionary handed to a
        /// service holds this single key.
        /// </summary>
        private const string Port = "COM3";

        /// <summary>
        /// Sending card 0 is fixed; portIndex picks the output port and cardIndex the card on it,
        /// so Card(0, 1) is the second card of output port 0.
        /// </summary>
        private static ScanBoardPositionNew Card(int portIndex, int cardIndex)
        {
            return new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0, PortIndex = portIndex, ScanBdIndex = cardIndex };
        }

        /// <summary>
        /// Builds a screen of one 128x128 cabinet in a 1x1 grid, at connect index 0 of the given
        /// output port on sending card 0.
        /// </summary>
        private static ILEDDisplayInfo Screen(byte outputPort)
        {
            SimpleLEDDisplayInfo display = new SimpleLEDDisplayInfo { ScanBdRows = 1, ScanBdCols = 1 };
            display.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = outputPort, ConnectIndex = 0, Width = 128, Height = 128 });
            return display;
        }

        /// <summary>
        /// Builds one screen per listed output port and calls ConnectController on the proxy before
        /// ScanAllScreens. With no ports the list is empty, which the route test expects to end in
        /// Failed.
        /// </summary>
        private static EntryRouteResult Scan(SyveTra.Message.Client.ILCTServerBaseProxy proxy, params byte[] outputPorts)
        {
            List<ILEDDisplayInfo> screens = new List<ILEDDisplayInfo>();
            foreach (byte p in outputPorts)
            {
                screens.Add(Screen(p));
            }
            proxy.ConnectController();
            return new MultiBatchEntryService().ScanAllScreens(proxy, new Dictionary<string, List<ILEDDisplayInfo>> { { Port, screens } });
        }

        /// <summary>
        /// Port 0 alone routes automatically, port 1 alone is all three-colour, and the two
        /// together need a choice. In the mixed result SupportsFourColor reads true then false, the
        /// same order as the ports were passed.
        /// </summary>
        [Fact]
        public void ScanRoutesByTheFunctionTablesOfTheCards()
        {
            DeviceTests.WithService(proxy =>
            {
                Assert.Equal(EntryRouteKind.AutoRoute, Scan(proxy, 0).RouteKind);
                Assert.Equal(EntryRouteKind.AllThreeColor, Scan(proxy, 1).RouteKind);
                EntryRouteResult mixed = Scan(proxy, 0, 1);
                Assert.Equal(EntryRouteKind.Select, mixed.RouteKind);
                Assert.Equal(new[] { true, false }, mixed.Screens.ConvertAll(s => s.SupportsFourColor));
                // A screen whose card does not answer counts as three-colour; no screen at all fails.
                Assert.Equal(EntryRouteKind.AllThreeColor, Scan(proxy, 7).RouteKind);
                Assert.Equal(EntryRouteKind.Failed, Scan(proxy).RouteKind);
            });
        }

        /// <summary>
        /// The 21-value matrix is built from default values and a change of RedR = 3, WhiteB = -2.
        /// After it is sent to module 255 of card 0, 47 bytes are read back at the adjust address.
        /// They must equal the incremental payload the hardware client builds from the same matrix
        /// and module, so the sender and BuildIncrementalAdjustPayload must stay in step.
        /// </summary>
        [Fact]
        public void RodDeltaIsSentAsTheAdjustPayload()
        {
            DeviceTests.WithService(proxy =>
            {
                int[] matrix = RgbwAdjustValues.BuildInputMatrix21(new RgbwAdjustValues(), new RgbwAdjustValues { RedR = 3, WhiteB = -2 });
                Assert.True(new FourColorAdjustService(proxy).TrySendRodDelta(new[] { Card(0, 0) }, new[] { 255 }, matrix));
                Assert.Equal(FourColorHwClient.BuildIncrementalAdjustPayload(matrix, 255),
                    MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x010000E4, "read", 47));
            });
        }

        /// <summary>
        /// Cure is sent to a sender-level position yet checked on card 0 of output port 1, so it
        /// reaches cards beyond any one named. Each operation leaves its own first byte in the
        /// 6-byte block: 1 for cure, 0 for restore, 3 for erase. An erase aimed at card 7, which
        /// does not answer, returns false.
        /// </summary>
        [Fact]
        public void CureRestoreAndEraseSendTheirOperations()
        {
            DeviceTests.WithService(proxy =>
            {
                FourColorAdjustService service = new FourColorAdjustService(proxy);
                ScanBoardPositionNew sender = new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0 };
                Assert.True(service.TryCureScreen(new[] { sender }));
                Assert.Equal(new byte[] { 1, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, MarsDataSend.ReceiveCommandByScanner(proxy, Card(1, 0), 0x010000E5, "read", 6));
                Assert.True(service.TryRestore(new[] { Card(0, 0) }, new[] { 2 }));
                Assert.Equal(new byte[] { 0, 4, 0, 0, 0, 0xFF }, MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x010000E5, "read", 6));
                Assert.True(service.TryErase(new[] { Card(0, 0) }, new[] { 255 }));
                Assert.Equal(new byte[] { 3, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x010000E5, "read", 6));
                Assert.False(service.TryErase(new[] { Card(0, 7) }, new[] { 255 }));
            });
        }

        /// <summary>
        /// The switch is written through card 0 but read from card 1 of the same output. It is
        /// turned on and then off, so the second read shows the value really changed.
        /// </summary>
        [Fact]
        public void MultiBatchSwitchTurnsOnAndOff()
        {
            DeviceTests.WithService(proxy =>
            {
                FourColorHwClient hw = new FourColorAdjustService(proxy).HwClient;
                bool on;
                Assert.True(hw.TryWriteScreenMultiBatchSwitch(new[] { Card(0, 0) }, true));
                Assert.True(hw.TryReadMultiBatchSwitch(Card(0, 1), out on) && on);
                Assert.True(hw.TryWriteScreenMultiBatchSwitch(new[] { Card(0, 0) }, false));
                Assert.True(hw.TryReadMultiBatchSwitch(Card(0, 1), out on) && !on);
            });
        }

        /// <summary>
        /// Pastes 42 known bytes (1, 6, 11 … i*5+1, at most 206) into card 0 with module 1 and a
        /// last argument of 1, copies them out and round-trips them through an .mbc file. The
        /// import is then pasted into card 1 with module 255 and a last argument of 2. Copying with
        /// 2 yields 84 bytes, and each 42-byte half equals the original.
        /// </summary>
        [Fact]
        public void MbcExportOfOneCardImportsIntoAnother()
        {
            // The file sits in the temp folder and is deleted after the service scope returns.
            string file = Path.Combine(Path.GetTempPath(), "multibatch-test.mbc");
            DeviceTests.WithService(proxy =>
            {
                FourColorAdjustService service = new FourColorAdjustService(proxy);
                ImportExportService files = new ImportExportService();
                byte[] coef = new byte[42];
                for (int i = 0; i < coef.Length; i++)
                {
                    coef[i] = (byte)(i * 5 + 1);
                }
                Assert.True(service.TryPasteCoef(new[] { Card(0, 0) }, new[] { 1 }, coef, 1));
                byte[] copied;
                string error;
                Assert.True(service.TryCopyCoef(Card(0, 0), 1, 1, out copied));
                Assert.True(files.TryExportMbc(file, copied, out error));

                byte[] imported;
                Assert.True(files.TryImportMbc(file, out imported, out error));
                Assert.True(service.TryPasteCoef(new[] { Card(0, 1) }, new[] { 255 }, imported, 2));
                Assert.True(service.TryCopyCoef(Card(0, 1), 255, 2, out copied));
                Assert.Equal(84, copied.Length);
                Assert.Equal(coef, copied.Take(42));
                Assert.Equal(coef, copied.Skip(42));
            });
            File.Delete(file);
        }

        /// <summary>
        /// Brightness 128 is written through card 0 and read from card 1 of the same output port.
        /// </summary>
        [Fact]
        public void BrightnessReachesEveryCardOfTheOutput()
        {
            DeviceTests.WithService(proxy =>
            {
                FourColorHwClient hw = new FourColorAdjustService(proxy).HwClient;
                byte brightness;
                Assert.True(hw.TryWriteGlobalBrightness(new[] { Card(0, 0) }, 128));
                Assert.True(hw.TryReadBrightness(Card(0, 1), out brightness));
                Assert.Equal(128, brightness);
            });
        }

        /// <summary>
        /// Writes 2 rows by 4 columns to the cabinets of the screen on output port 0 and reads card
        /// 0 back. The valid read-back must match and must raise no overwrite prompt.
        /// </summary>
        [Fact]
        public void CabinetRowsAndColumnsAreOverwrittenOnEveryCabinetOfTheScreen()
        {
            DeviceTests.WithService(proxy =>
            {
                CabinetOverwriteService service = new CabinetOverwriteService(proxy);
                CabinetOverwriteInfo info;
                Assert.True(service.TryWriteToDisplay(Screen(0), Port, new CabinetOverwriteInfo { IsValid = true, ModuleRowCount = 2, ModuleColumnCount = 4 }));
                Assert.True(service.TryReadFromHw(Card(0, 0), out info));
                Assert.True(info.IsValid && info.ModuleRowCount == 2 && info.ModuleColumnCount == 4);
                Assert.False(service.NeedOverwritePrompt(info));
            });
        }

        /// <summary>
        /// The solid colour lands at the sending card's display address as byte 1 followed by R, G,
        /// B (255, 16, 32). Disabling leaves a single 0 at the same address.
        /// </summary>
        [Fact]
        public void TestColourIsShownAndTurnedOffByTheSendingCard()
        {
            DeviceTests.WithService(proxy =>
            {
                HardwareScreenDisplayService display = new HardwareScreenDisplayService();
                ScanBoardPositionNew sender = new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0 };
                Assert.True(display.TryShowSolidColor(proxy, Port, Screen(0), System.Drawing.Color.FromArgb(255, 16, 32), null));
                Assert.Equal(new byte[] { 1, 255, 16, 32 }, MarsDataSend.ReceiveCommandBySender(proxy, sender, FourColorProtocolAddresses.HwScreenDisplayAddr, "read", 4));
                Assert.True(display.TryDisable(proxy, Port, Screen(0)));
                Assert.Equal(new byte[] { 0 }, MarsDataSend.ReceiveCommandBySender(proxy, sender, FourColorProtocolAddresses.HwScreenDisplayAddr, "read", 1));
            });
        }

        /// <summary>
        /// The 64x64 rectangle at x=64, y=0 is the top-right cell of a 2x2 grid. Numbering down
        /// each column first gives column 1 × 2 rows + row 0 = 2. Selecting the whole 128x128 card
        /// resolves to 0xFF instead.
        /// </summary>
        [Fact]
        public void PickedModuleIsAddressedByItsColumnMajorIndex()
        {
            // 019's picker hands the selected rectangle within the card; a 2x2 grid on a 128x128 card.
            SyveTra.GigabitSystem.UI.FourColorTopology.ScanBoardSelectedAreaInfo area = new SyveTra.GigabitSystem.UI.FourColorTopology.ScanBoardSelectedAreaInfo(
                new ScanBoardRegionInfo { Width = 128, Height = 128 }, new List<System.Drawing.Rectangle> { new System.Drawing.Rectangle(64, 0, 64, 64) }, System.Drawing.Point.Empty);
            Assert.Equal(2, ModuleIndexHelper.Resolve(area, 2, 2));
            area.SelectedRectInSB[0] = new System.Drawing.Rectangle(0, 0, 128, 128);
            Assert.Equal(0xFF, ModuleIndexHelper.Resolve(area, 2, 2));
            // A grid that does not divide the card falls back to module 0.
            area.SelectedRectInSB[0] = new System.Drawing.Rectangle(64, 0, 64, 64);
            Assert.Equal(0, ModuleIndexHelper.Resolve(area, 3, 2));
        }

        /// <summary>
        /// Text that is not a coefficient file fails with the format error and a null output; once
        /// the file is deleted, the same call reports the missing-file error. The adjust service is
        /// then built with a null proxy, so the empty-selection calls must return false without
        /// reaching any device.
        /// </summary>
        [Fact]
        public void BadMbcFileAndEmptySelectionAreRefused()
        {
            ImportExportService files = new ImportExportService();
            string file = Path.Combine(Path.GetTempPath(), "multibatch-bad.mbc");
            File.WriteAllText(file, "not a coefficient file");
            byte[] coef;
            string error;
            Assert.False(files.TryImportMbc(file, out coef, out error));
            Assert.Null(coef);
            Assert.Equal(ImportExportService.ErrorFormatInvalid, error);
            File.Delete(file);
            Assert.False(files.TryImportMbc(file, out coef, out error));
            Assert.Equal(ImportExportService.ErrorFileMissing, error);

            FourColorAdjustService service = new FourColorAdjustService(null);
            SelectionEnableState state = service.GetSelectionEnableState(new SelectionState());
            Assert.False(state.CanAdjust || state.CanExport || state.CanImport || state.CanErase);
            Assert.False(service.TrySendRodDelta(new ScanBoardPositionNew[0], new int[0], new int[21]));
            Assert.False(service.TryPasteCoef(new ScanBoardPositionNew[0], new int[0], new byte[42], 1));
        }

        /// <summary>
        /// The route scan's screen capabilities for port 0 prime the window. Application.DoEvents
        /// pumps the message loop once before Visible is checked, and the using block disposes the
        /// form after Close.
        /// </summary>
        [Fact]
        public void FourColorWindowShowsAndCloses()
        {
            DeviceTests.WithService(proxy =>
            {
                EntryRouteResult route = Scan(proxy, 0);
                using (Frm_FourColorMultiBatch form = new Frm_FourColorMultiBatch())
                {
                    form.ServerProxy = proxy;
                    form.SelectedPortName = Port;
                    form.AllCommPortLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>> { { Port, new List<ILEDDisplayInfo> { Screen(0) } } };
                    form.SetScreenCapabilities(route.Screens);
                    form.Show();
                    Application.DoEvents();
                    Assert.True(form.Visible);
                    form.Close();
                }
            });
        }
    }
}
