/*
 * Drives four display adjustment windows (professor setting, lightspot correction, thermal
 * compensation and voltage detection) against the device service that DeviceTests.WithService
 * starts. Each test seeds card registers through MarsDataSend. It then builds the window with the
 * properties the main window's menu handler sets, shows it and pumps messages until a control or
 * register reaches the awaited state. Finally it reads the registers of the receiving cards back
 * to see what the window wrote. Card and Screen build positions and layouts on sending card 0 of
 * Port. xUnit runs the classes of the "Device service" collection one after another, not in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.GigabitController.LightspotCorrectionTool;
using Nova.GigabitController.ThermalCompensation;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Display adjustment windows (second half) as the main window opens them, on
    /// screens of the device-service stand-in's sending card (port 0: cards 0 and 1; port 1: card 0).
    /// </summary>
    [Collection("Device service")]
    public class DisplayAdjust2Tests
    {
        /// <summary>
        /// Port name used both in every card position and as the key of each screen dictionary; the
        /// lightspot test also passes it as the selected port.
        /// </summary>
        private const string Port = "COM3";

        /// <summary>
        /// Addresses one receiving card on sending card 0 of Port: portIndex is the sending card's
        /// output port and cardIndex the card's place on that port, so Card(1, 0) is the first card
        /// on output 1.
        /// </summary>
        private static ScanBoardPositionNew Card(int portIndex, int cardIndex)
        {
            return new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0, PortIndex = portIndex, ScanBdIndex = cardIndex };
        }

        /// <summary>A screen of the cards of one output port of sending card 0.</summary>
        private static ILEDDisplayInfo Screen(byte outputPort, int cards)
        {
            // Cards sit side by side in one row, each 128 by 128 pixels at X = i * 128, with
            // ConnectIndex equal to the loop index; Screen(0, 2) covers cards 0 and 1 of output 0
            // over 256 pixels.
            SimpleLEDDisplayInfo display = new SimpleLEDDisplayInfo { ScanBdRows = 1, ScanBdCols = cards };
            for (int i = 0; i < cards; i++)
            {
                display.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = outputPort, ConnectIndex = i, X = i * 128, Width = 128, Height = 128 });
            }
            return display;
        }

        /// <summary>
        /// Runs DoEvents every 50 ms until the condition holds or the time runs out; it returns
        /// silently on timeout, so callers check the outcome after it.
        /// </summary>
        private static void Pump(Func<bool> until, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end && !until())
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Searches the whole control tree; Single throws if the name is missing or occurs twice,
        /// and the cast throws if the control has another type.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Reads length bytes at a card's register address through the service, passing "test" on
        /// as the tag.
        /// </summary>
        private static byte[] Read(LCTServerMessageProxy proxy, ScanBoardPositionNew card, uint address, int length)
        {
            return MarsDataSend.ReceiveCommandByScanner(proxy, card, address, "test", length);
        }

        [Fact]
        public void ProfessorSetting_ReadsTheCurrentGainBeforeShownAndSendsItToTheScreenAndItsBackupPort()
        {
            DeviceTests.WithService(proxy =>
            {
                Assert.True(proxy.ConnectController());
                // Card 0/0 holds an SM16399 (code 407: 0xFF, then 407 - 255 in bytes 503-504) with gains 10, 20, 30.
                byte[] block = new byte[512];
                block[12] = 0xFF;
                block[503] = 407 - 255;
                block[13] = 16;
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x02000000, "test", block));
                // The same chip object later builds the expected bytes once RedGain is changed, so
                // seeded and expected groups share one layout.
                ChipSM16399RGBVExtendProperty chip = new ChipSM16399RGBVExtendProperty { RedGain = 10, GreenGain = 20, BlueGain = 30 };
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), chip.SpecialRegisterAddr, "test", chip.GetSpecialGroupBytes()));

                PhysicalDisplayInfo physical = new PhysicalDisplayInfo();
                // Only the screen on output 0 is listed; card 0 of output 1 is reached solely
                // through the redundancy entry below.
                physical.LedInfoDic[Port] = new List<ILEDDisplayInfo> { Screen(0, 2) };
                // Port 1 backs port 0 up.
                var redundancy = new Dictionary<string, List<SenderRedundancyInfo>> { { Port, new List<SenderRedundancyInfo> { new SenderRedundancyInfo { MasterSenderIndex = 0, MasterPortIndex = 0, SlaveSenderIndex = 0, SlavePortIndex = 1 } } } };
                // The window sets IsSaveBrightAdjustInfo on this object after sending, which is
                // what the test waits for after clicking Send.
                SaveDataToHWInfo save = new SaveDataToHWInfo();
                bool finished = false;
                // As ToolStripMenuItem_colorRestore_Click builds it; its "Loading" box waits for ReadDataFinishEvent.
                using (Form_ProfessorSetting form = new Form_ProfessorSetting(redundancy))
                {
                    // Subscribed before the proxy and display list are assigned, since the read
                    // runs without the window shown and its end can come before Show.
                    form.ReadDataFinishEvent += () => finished = true;
                    form.IsDemoMode = false;
                    form.SaveInfoToHW = save;
                    form.ServerProxy = proxy;
                    form.PhysicalDisplayInfoList = new List<PhysicalDisplayInfo> { physical };
                    // The read ends without the window shown (before, the event came from Load only).
                    Pump(() => finished);
                    Assert.True(finished);

                    // The red box turning enabled is the sign that the read values have reached
                    // the form.
                    form.Show();
                    Pump(() => Find<NumericUpDown>(form, "numericUpDown_Red").Enabled);
                    Assert.Equal(new decimal[] { 10, 20, 30 }, new[] { "Red", "Green", "Blue" }.Select(c => Find<NumericUpDown>(form, "numericUpDown_" + c).Value));

                    // Only red changes; green and blue must still go out as the 20 and 30 read
                    // from the card.
                    Find<NumericUpDown>(form, "numericUpDown_Red").Value = 40;
                    Find<Button>(form, "button_send").PerformClick();
                    Pump(() => save.IsSaveBrightAdjustInfo);
                    Assert.True(save.IsSaveBrightAdjustInfo);
                }
                // Expected register bytes: the seeded group with red 40, green 20, blue 30.
                chip.RedGain = 40;
                byte[] expected = chip.GetSpecialGroupBytes();
                // Cards 0 and 1 of output 0 form the screen and card 0 of output 1 is its backup,
                // so all three must hold the new group.
                foreach (ScanBoardPositionNew card in new[] { Card(0, 0), Card(0, 1), Card(1, 0) })
                {
                    Assert.Equal(expected, Read(proxy, card, chip.SpecialRegisterAddr, expected.Length));
                }
            });
        }

        [Fact]
        public void LightspotCorrection_ShowsTheBrightnessInPerCentAndApplyHandsThePlaceInTheSelectedPortsList()
        {
            DeviceTests.WithService(proxy =>
            {
                // The selected port's second screen (output 1) at 128 of 255: 50 %.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(1, 0), Nova.Equipment.Protocol.TGProtocol.AddressMapping.GlobalBrightnessAddr, "test", new byte[] { 128 }));
                // COM1 comes first, so the list shows its two screens at items 0 and 1 and Port's
                // at 2 and 3; item 3 is Port's output 1 screen seeded above.
                var screens = new Dictionary<string, List<ILEDDisplayInfo>> { { "COM1", new List<ILEDDisplayInfo> { Screen(0, 1), Screen(1, 1) } }, { Port, new List<ILEDDisplayInfo> { Screen(0, 1), Screen(1, 1) } } };
                var applied = new List<Tuple<int, int>>();
                // As ToolStripMenuItem_LightspotCorrection_Click builds it, with FormMain.SetScreenLum's arguments taken.
                using (Form_LightspotCorrection form = new Form_LightspotCorrection(proxy, screens, new List<PhysicalDisplayInfo>(), Port))
                {
                    // Records what would reach FormMain.SetScreenLum: the screen's index within
                    // the selected port's list and the brightness in per cent.
                    form.setScreenLum = (screen, lum) => applied.Add(Tuple.Create(screen, lum));
                    form.Show();
                    Application.DoEvents();
                    ListView list = Find<ListView>(form, "listView_screens");
                    NumericUpDown lum = Find<NumericUpDown>(form, "numericUpDown_lum");
                    list.Items[3].Selected = true;
                    // 128 / 255 is 50.2 %, which the box shows as 50.
                    Pump(() => lum.Value == 50);
                    Find<Button>(form, "button_apply").PerformClick();
                    // A screen of another port is not the main window's to set.
                    list.Items[3].Selected = false;
                    list.Items[1].Selected = true;
                    Find<Button>(form, "button_apply").PerformClick();
                }
                // Only the first Apply counts: screen 1 of Port at 50 %; the second, on a COM1
                // screen, adds nothing.
                Assert.Equal(new[] { Tuple.Create(1, 50) }, applied);
            });
        }

        [Fact]
        public void ThermalCompensation_ShowsTheSwitchByteAndWritesItToTheScreenKeepingLowGrey()
        {
            DeviceTests.WithService(proxy =>
            {
                // On with low grey (0x51 | 0x02) at 0x020001F9, the capability block's byte 0 being 0.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x020001F9, "test", new byte[] { 0x53 }));
                // The screen holds only the two cards of output 0; card 0 of output 1 stays
                // outside it and must keep its byte.
                var screens = new List<ILEDDisplayInfo> { Screen(0, 2) };
                // As ToolStripMenuItem_ThermalCompensation_Click builds it.
                using (Frm_ThermalCompensation form = new Frm_ThermalCompensation())
                {
                    form.LEDDisplayInfo = screens;
                    form.ServerProxy = proxy;
                    form.AllCommPortLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>> { { Port, screens } };
                    form.Show();
                    CheckBox thermal = Find<CheckBox>(form, "checkBox_thermal");
                    // The checkbox becomes enabled once the switch byte has been read.
                    Pump(() => thermal.Enabled);
                    Assert.True(thermal.Checked);

                    thermal.Checked = false;
                    Find<Button>(form, "button_apply").PerformClick();
                    // Card 1 was never seeded, so 0x52 there shows the byte read from card 0 is
                    // written to every card of the screen; 0x53 without the switch bit 0x01 is
                    // 0x52, keeping low grey 0x02.
                    Pump(() => Read(proxy, Card(0, 1), 0x020001F9, 1)[0] == 0x52);
                }
                Assert.Equal(new byte[] { 0x52 }, Read(proxy, Card(0, 0), 0x020001F9, 1));
                Assert.Equal(new byte[] { 0x52 }, Read(proxy, Card(0, 1), 0x020001F9, 1));
                // Output 1's card is not in LEDDisplayInfo and keeps its zero byte.
                Assert.Equal(new byte[1], Read(proxy, Card(1, 0), 0x020001F9, 1));
            });
        }

        [Fact]
        public void VoltageDetection_ShowsTheCardsThresholdsAndWritesThemBackToEveryCardOfTheSendingCard()
        {
            DeviceTests.WithService(proxy =>
            {
                Assert.True(proxy.ConnectController());
                // Base of the cards' software space; the offsets below index into it.
                const uint space = 0x06000200;
                // A nonzero byte at offset 333 shows voltage detection as on; unchecking it later
                // writes 0.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), space + 333, "test", new byte[] { 5 }));
                // 4.5 V, 5.5 V, -10 °C, 80 °C, -5 °C, 70 °C.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), space + 342, "test", new byte[] { 5, 45, 55, 138, 80, 133, 70 }));
                // An unrelated byte on output 1's card, checked at the end to show the save
                // touches only the detection bytes.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(1, 0), space + 160, "test", new byte[] { 0x41 }));
                // As ToolStripMenuItem_VoltageDetection_Click builds it.
                using (Frm_VoltageDetectionSet form = new Frm_VoltageDetectionSet(new VoltageDetectionContext { ServerProxy = proxy, SelectedPortName = Port }))
                {
                    form.Show();
                    Button save = Find<Button>(form, "button_save");
                    // The save button becomes enabled once the read has filled the form.
                    Pump(() => save.Enabled);
                    Assert.True(Find<CheckBox>(form, "checkBox_voltage").Checked);
                    Assert.True(Find<CheckBox>(form, "checkBox_threshold").Checked);
                    string[] names = { "VoltageFaultMin", "VoltageFaultMax", "TempFaultMin", "TempFaultMax", "TempWarnMin", "TempWarnMax" };
                    // Volts are stored in tenths (45 → 4.5) and temperatures below zero as 128
                    // plus the magnitude (138 → -10, 133 → -5).
                    Assert.Equal(new[] { 4.5M, 5.5M, -10, 80, -5, 70 }, names.Select(n => Find<NumericUpDown>(form, "numericUpDown_" + n).Value));

                    Find<CheckBox>(form, "checkBox_voltage").Checked = false;
                    Find<NumericUpDown>(form, "numericUpDown_VoltageFaultMin").Value = 5.0M;
                    Find<NumericUpDown>(form, "numericUpDown_TempFaultMin").Value = -20;
                    save.PerformClick();
                    // Waits on output 1's card, unseeded in this range, until 5.0 V arrives there
                    // as 50.
                    Pump(() => Read(proxy, Card(1, 0), space + 343, 1)[0] == 50);
                }
                foreach (ScanBoardPositionNew card in new[] { Card(0, 0), Card(0, 1), Card(1, 0) })
                {
                    Assert.Equal(new byte[] { 0 }, Read(proxy, card, space + 333, 1));
                    // Only VoltageFaultMin (50) and TempFaultMin (-20 stored as 128 + 20 = 148)
                    // change; every card of the sending card, on both outputs, gets the same seven
                    // bytes.
                    Assert.Equal(new byte[] { 5, 50, 55, 148, 80, 133, 70 }, Read(proxy, card, space + 342, 7));
                }
                // The rest of a card's software space stays its own.
                Assert.Equal(new byte[] { 0x41 }, Read(proxy, Card(1, 0), space + 160, 1));
            });
        }
    }
}
