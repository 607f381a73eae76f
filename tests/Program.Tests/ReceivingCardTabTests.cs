/*
 * Opens the main window against the device service, reads its private proxy and card type by
 * reflection, and runs its own configure worker to obtain the screen configuration window. Tests
 * pick a card on the receiving-card tab through its numeric controls. They then read, change,
 * send, save, load or copy it, checking the 512-byte block at 0x02000000 that the card holds.
 * Patch edits a card's block before the window reads it. WithDp3366Card prepares the new-platform
 * path by writing a chip script and a capability block, and deletes the script afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.DMLayer.Object.ChipManager;
using Nova.GigabitController;
using ProtocalLibComomon;
using ScanBoardAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using ThirdGenProtocolLib;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The V3 route as the program joins it (the main window connected to the device-service
    /// stand-in) and the screen configuration's receiving-card tab on it, opened as the main
    /// window opens it after the configuration-mode dialog's "configure" answer.
    /// </summary>
    [Collection("Device service")]
    public class ReceivingCardTabTests
    {
        /// <summary>
        /// Selects FormMain's private instance fields, which are read by reflection below.
        /// </summary>
        private const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Reads the proxy the connected main window holds, so every read and write in these tests
        /// uses the window's own connection.
        /// </summary>
        private static ILCTServerBaseProxy Proxy(FormMain form) => (ILCTServerBaseProxy)typeof(FormMain).GetField("_proxy", Own).GetValue(form);

        /// <summary>
        /// Sending-card index stays at its default.
        /// </summary>
        private static ScanBoardPositionNew At(int port, int card) => new ScanBoardPositionNew { SelectedPortName = "COM3", PortIndex = port, ScanBdIndex = card };

        /// <summary>Runs FormMain's worker for the dialog's "configure" answer (DialogResult.No) on port COM3 and returns the window it opens.</summary>
        private static Form_LEDScreenConfig Open(FormMain form)
        {
            // The dialog carries the main window's proxy and card type, as read by reflection.
            var dialog = new FrmSysConfigMode(false, false)
            {
                ServerProxy = Proxy(form), SelectedPortName = "COM3", HWCardType = (NSCardType)typeof(FormMain).GetField("_hwCardType", Own).GetValue(form)
            };
            // The worker runs off the UI thread while this loop pumps messages every 50 ms, so any
            // work it posts to the UI can run. The loop ends when the task completes or after 60
            // seconds, and the window is then taken from the form's field either way.
            Task work = Task.Run(() => form.ReadRxCfgxAndInitFrm(dialog, DialogResult.No));
            for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end && !work.IsCompleted; Thread.Sleep(50))
            {
                Application.DoEvents();
            }
            return form._ledScreenConfig;
        }

        /// <summary>Changes bytes of a block the card holds.</summary>
        private static void Patch(ILCTServerBaseProxy proxy, ScanBoardPositionNew card, uint address, int length, Action<byte[]> change)
        {
            // Reads length bytes, applies the change to the array in place and writes the whole
            // block back, asserting the write succeeded.
            byte[] block = MarsDataSend.ReceiveCommandByScanner(proxy, card, address, "", length);
            change(block);
            Assert.True(MarsDataSend.SendCommandByScanner(proxy, card, address, "", block));
        }

        /// <summary>
        /// The status label's text is passed as the assertion message, so a failed read or send
        /// shows the window's reason.
        /// </summary>
        private static string Status(Form_LEDScreenConfig window) => window.Controls.Find("label_scanner", true)[0].Text;

        /// <summary>Chooses the tab's card.</summary>
        private static void Card(Form_LEDScreenConfig window, int port, int card)
        {
            ((NumericUpDown)window.Controls.Find("numericUpDown_scanPort", true)[0]).Value = port;
            ((NumericUpDown)window.Controls.Find("numericUpDown_scanCard", true)[0]).Value = card;
        }

        /// <summary>
        /// The connected main window is in Mars mode, and SetCommand(null) then installs
        /// DataAccessor as the accessor.
        /// </summary>
        [Fact]
        public void MainWindowConnected_SetCommandBuildsTheMarsRoute()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                Assert.Equal(EquipmentConnectionMode.Mars, SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode);
                SendScanBoardParameters.Instance.SetCommand(null);
                Assert.IsType<DataAccessor>(SendScanBoardParameters.Instance.Accessor);
            });
        }

        /// <summary>
        /// The cards run the new platform's software (software space byte 8 = 5); card 1 of port 0
        /// carries a DP3366s_CBB (chip 1005), whose chip script gives its register groups. The window opens as the main window opens it and
        /// reads that card; check runs, then the window and the script go.
        /// </summary>
        private static void WithDp3366Card(Action<ILCTServerBaseProxy, Form_LEDScreenConfig> check)
        {
            // The script goes into the chip manager's script folder before the window opens and is
            // deleted in finally. Its getBaseProp returns 32 register groups.
            string script = Path.Combine(ChipManager.ScriptFolder, "DP3366s_CBB.js");
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                ILCTServerBaseProxy proxy = Proxy(form);
                File.WriteAllText(script, "function getBaseProp() { return { RegGroupCnt: 32 }; }\nfunction getXBitData() { return { xBitHighValidEn: 0 }; }");
                foreach (ScanBoardPositionNew card in new[] { At(0, 0), At(0, 1), At(1, 0) })
                {
                    // The software-space byte is patched on cards 0 and 1 of port 0 and card 0 of
                    // port 1.
                    Patch(proxy, card, 0x06000200, 512, b => b[8] = 5);
                }
                // The card's capability block as 028 encodes a DP3366s_CBB module's (a 16-scan module, 8-cycle DCLK units).
                var module = ChipPluginJobsP4Tests.Card();
                module.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType = 1005;
                // The block is encoded from a template card whose first module has chip type 1005;
                // byte 103 is then forced to 0x11 before the block is written to card 1 of port 0.
                byte[] block = ScanBoardAccessor.ReceiverCardOperate.Instance.Scanboard02Data(module);
                block[103] = 0x11;
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, At(0, 1), 0x02000000, "", block));
                try
                {
                    // The window must come up in the new-card layout; reading card 0,1 must then
                    // succeed and find the chip by the script's name before check runs.
                    Form_LEDScreenConfig window = Open(form);
                    Assert.Equal(ScanBdShowType.CommonNewScanBd, window.ScanBdShow);
                    Card(window, 0, 1);
                    Assert.True(window.ReadScanBoard(), Status(window));
                    Assert.Equal("DP3366s_CBB", window.ScanBoardChip.ChipPlugin.ChipName);
                    check(proxy, window);
                    window.SetCloseWindow(true);
                    window.Close();
                }
                finally
                {
                    File.Delete(script);
                }
            });
        }

        [Fact]
        public void CommonNewScanBd_ReadsTheCardAndSendsAChangedFrameRateToIt()
        {
            // Sends once before the frame-rate change and once at 120, reading the 2048-byte
            // preset at 0x37000000 after each. Bytes 12, 503 and 504 of the capability block are
            // compared to fixed values. Solidifying must succeed at the end.
            WithDp3366Card((proxy, window) =>
            {
                Assert.True(window.SendScanBoard(), Status(window));
                byte[] at60 = MarsDataSend.ReceiveCommandByScanner(proxy, At(0, 1), 0x37000000, "", 2048);
                // The capability block sent keeps the card's chip.
                byte[] block = MarsDataSend.ReceiveCommandByScanner(proxy, At(0, 1), 0x02000000, "", 512);
                Assert.Equal(new byte[] { 0xFF, 0xEE, 0x02 }, new[] { block[12], block[503], block[504] });
                ((NumericUpDown)window.Controls.Find("numericUpDown_chipFrameRate", true)[0]).Value = 120;
                Assert.True(window.SendScanBoard(), Status(window));
                byte[] at120 = MarsDataSend.ReceiveCommandByScanner(proxy, At(0, 1), 0x37000000, "", 2048);
                // Bytes 181/182 of the preset: its refreshes per frame, fewer at 120 Hz.
                Assert.True((at120[181] | at120[182] << 8) < (at60[181] | at60[182] << 8));
                Assert.True(window.SolidScanBoard(), Status(window));
            });
        }

        [Fact]
        public void CommonNewScanBd_SavesTheCardAsRcfgxAndLoadsIt()
        {
            // Save and load share this .rcfgx path. A passing load gives back the chip name and
            // the module's chip type 1005, and the file is deleted at the end of the callback.
            string file = Path.Combine(Path.GetTempPath(), "s3-rvcard.rcfgx");
            WithDp3366Card((proxy, window) =>
            {
                Assert.True(window.SaveScanBoardFile(file), Status(window));
                Assert.True(window.LoadScanBoardFile(file), Status(window));
                Assert.Equal("DP3366s_CBB", window.ScanBoardChip.ChipPlugin.ChipName);
                Assert.Equal(1005, (int)window.ScanBoardCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType);
                File.Delete(file);
            });
        }

        /// <summary>
        /// Card 0 uses the older card layout. Four fields are changed in memory: scan type 8, gamma
        /// 0x22, RGB code entry 1 = 2, and the red first register 0x1234. After the send, the
        /// 512-byte block is decoded afresh and each field is compared.
        /// </summary>
        [Fact]
        public void NormalScanBd_SendsAChangedPropertyThatReadsBackEqual()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                ILCTServerBaseProxy proxy = Proxy(form);
                Form_LEDScreenConfig window = Open(form);
                Assert.Equal(ScanBdShowType.NormalScanBd, window.ScanBdShow);
                Card(window, 0, 0);
                Assert.True(window.ReadScanBoard(), Status(window));
                ScanBoardProperty prop = window.ScanBoardProp;
                // The stand-in's card 0 carries HX8065 (chip 473): its chip class and its capability panel.
                Assert.Equal(new ChipType(473, false), prop.StandardLedModuleProp.DriverChipType);
                // The first control of the chip panel must be the HX8065 capability panel and must
                // not be disposed.
                Assert.False(Assert.IsType<UC_Capability_ChipHX8065>(window.Controls.Find("panel_chip", true)[0].Controls[0]).IsDisposed);
                prop.StandardLedModuleProp.ScanType = (ScanType)8;
                prop.GammaValue = 0x22;
                prop.StandardLedModuleProp.RGBCode[1] = 2;
                ((ChipHX8065RGBVExtendProperty)prop.ChipPropey).RedProperty.FirstRegValue = 0x1234;

                Assert.True(window.SendScanBoard(), Status(window));
                byte[] block = MarsDataSend.ReceiveCommandByScanner(proxy, At(0, 0), 0x02000000, "", 512);
                var back = new ScanBoardProperty();
                // The base properties are parsed first, because the chip property's FromArray
                // takes the partly filled property by ref.
                Assert.True(back.FromArray(block));
                Assert.True(back.ChipPropey.FromArray(block, ref back));
                Assert.Equal(8, (int)back.StandardLedModuleProp.ScanType);
                Assert.Equal(0x22, back.GammaValue);
                Assert.Equal(prop.StandardLedModuleProp.RGBCode, back.StandardLedModuleProp.RGBCode);
                Assert.Equal(new ChipType(473, false), back.StandardLedModuleProp.DriverChipType);
                Assert.Equal(0x1234, ((ChipHX8065RGBVExtendProperty)back.ChipPropey).RedProperty.FirstRegValue);
                // The read-back point count is 4 even though the test never sets it.
                Assert.Equal(4, back.StandardLedModuleProp.TotalPointInTable);
                // The bytes the property does not hold stay as the card had them (byte 103, the type nibbles).
                Assert.Equal(0x11, back.StandardBlock[103]);
                window.SetCloseWindow(true);
                window.Close();
            });
        }

        /// <summary>
        /// Saving to XML and loading gives a new property object, not the same instance, whose chip
        /// type, scan type, RGB code, gamma and red first register equal those read from the card.
        /// </summary>
        [Fact]
        public void NormalScanBd_SavesTheCardAsXmlAndLoadsItBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "s3-rvcard.xml");
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                Form_LEDScreenConfig window = Open(form);
                Card(window, 0, 0);
                Assert.True(window.ReadScanBoard(), Status(window));
                ScanBoardProperty read = window.ScanBoardProp;
                Assert.True(window.SaveScanBoardFile(file), Status(window));
                Assert.True(window.LoadScanBoardFile(file), Status(window));
                ScanBoardProperty loaded = window.ScanBoardProp;
                Assert.NotSame(read, loaded);
                Assert.Equal(read.StandardLedModuleProp.DriverChipType, loaded.StandardLedModuleProp.DriverChipType);
                Assert.Equal(read.StandardLedModuleProp.ScanType, loaded.StandardLedModuleProp.ScanType);
                Assert.Equal(read.StandardLedModuleProp.RGBCode, loaded.StandardLedModuleProp.RGBCode);
                Assert.Equal(read.GammaValue, loaded.GammaValue);
                Assert.Equal(((ChipHX8065RGBVExtendProperty)read.ChipPropey).RedProperty.FirstRegValue, ((ChipHX8065RGBVExtendProperty)loaded.ChipPropey).RedProperty.FirstRegValue);
                window.SetCloseWindow(true);
                window.Close();
                File.Delete(file);
            });
        }

        /// <summary>
        /// Card 0 of port 0 is chosen through the tab's controls and copied without being read
        /// first. The 512-byte blocks at 0x02000000 of the source and of card 0 of port 1 must then
        /// be byte-for-byte equal.
        /// </summary>
        [Fact]
        public void FormatPainter_CopiesTheSelectedCardToAnother()
        {
            MainWindowDeviceTests.WithMainWindow(form =>
            {
                ILCTServerBaseProxy proxy = Proxy(form);
                Form_LEDScreenConfig window = Open(form);
                Card(window, 0, 0);
                Assert.True(window.CopyScanBoardTo(new List<ScanBoardPositionNew> { At(1, 0) }));
                Assert.Equal(MarsDataSend.ReceiveCommandByScanner(proxy, At(0, 0), 0x02000000, "", 512), MarsDataSend.ReceiveCommandByScanner(proxy, At(1, 0), 0x02000000, "", 512));
                window.SetCloseWindow(true);
                window.Close();
            });
        }
    }
}
