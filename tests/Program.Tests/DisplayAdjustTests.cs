/*
 * Exercises the brightness, colour and gamma window, screen control, the calibration switch and
 * picture pre-store on a screen made of the two cards on output 0 of port COM3. Writes go through
 * the device service and Held reads the cards' registers back. Most tests wait with Pump for
 * values read from seeded registers to appear, then change controls, press Apply through Click and
 * compare register bytes. Several then open a fresh window to check that the written state reads
 * back the same. One test needs no service: it wires a display adjustment window into a FormMain
 * by reflection to check the main window's close handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CorrectionConfig;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The display adjustment windows (brightness and colour, picture control,
    /// calibration switch, picture pre-store) as the main window opens them, on a screen of port 1
    /// of the device-service stand-in, checked against the cards' registers.
    /// </summary>
    [Collection("Device service")]
    public class DisplayAdjustTests
    {
        private const string Port = "COM3";

        /// <summary>A screen of the two cards of output port 0.</summary>
        private static List<ILEDDisplayInfo> Screens()
        {
            // Two 64 by 64 cards side by side, the second at X = 64, both on output 0 of sending
            // card 0; the tests expect writes on Card(0, 0) and Card(0, 1).
            StandardLEDDisplayInfo screen = new StandardLEDDisplayInfo { ScanBoardRows = 1, ScanBoardCols = 2 };
            screen.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = 0, Width = 64, Height = 64 });
            screen.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo { SenderIndex = 0, PortIndex = 0, X = 64, Width = 64, Height = 64 });
            return new List<ILEDDisplayInfo> { screen };
        }

        /// <summary>
        /// Builds a fresh screen list under Port each time, so every window opened gets its own
        /// objects.
        /// </summary>
        private static List<PhysicalDisplayInfo> Physical()
        {
            PhysicalDisplayInfo physical = new PhysicalDisplayInfo();
            physical.LedInfoDic.Add(Port, Screens());
            return new List<PhysicalDisplayInfo> { physical };
        }

        private static ScanBoardPositionNew Card(int port, int card)
        {
            return new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0, PortIndex = port, ScanBdIndex = card };
        }

        /// <summary>
        /// Reads length bytes from the card at the given output and place, passing "read" on as the
        /// tag.
        /// </summary>
        private static byte[] Held(LCTServerMessageProxy proxy, int port, int card, uint address, int length)
        {
            return MarsDataSend.ReceiveCommandByScanner(proxy, Card(port, card), address, "read", length);
        }

        /// <summary>
        /// Pumps messages every 50 ms for at most 10 seconds until the condition holds; it returns
        /// without failing, so callers assert afterwards.
        /// </summary>
        private static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end && !until())
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Single throws when the name is missing or repeated anywhere in the form's control tree.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The windows passed here all name their apply button button_apply.
        /// </summary>
        private static void Click(Form form)
        {
            Get<Button>(form, "button_apply").PerformClick();
        }

        [Fact]
        public void Brightness_ColourAndGamma_ReachTheScreenAndItsRedundancyPortAndShowAgain()
        {
            DeviceTests.WithService(proxy =>
            {
                // Port 0 is backed up by port 1 of the same sending card.
                var redundancy = new Dictionary<string, List<SenderRedundancyInfo>> { { Port, new List<SenderRedundancyInfo> { new SenderRedundancyInfo { MasterSenderIndex = 0, MasterPortIndex = 0, SlaveSenderIndex = 0, SlavePortIndex = 1 } } } };
                SaveDataToHWInfo save = new SaveDataToHWInfo();
                // A factory because the window is opened twice, once to write and once to show
                // what it reads back; both instances share save and redundancy.
                Func<FrmMain_DisplayAdjustment> open = () => new FrmMain_DisplayAdjustment(proxy, new ScanBoardProperty(), new SenderProperty(), default(NSCardType), Physical(), null, redundancy, null) { SaveDataToHW = save };
                // Full brightness on the screen's first card; its colour block holds zeros.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x02000001, "seed", new byte[] { 255 }));
                using (FrmMain_DisplayAdjustment form = open())
                {
                    form.Show();
                    // Waits until the read has reached the form: 255 shows as 100 % and the zero
                    // colour block as green 0.
                    Pump(() => Get<NumericUpDown>(form, "numericUpDown_brightness").Value == 100 && Get<NumericUpDown>(form, "numericUpDown_green").Value == 0);
                    Get<NumericUpDown>(form, "numericUpDown_brightness").Value = 50;
                    Get<NumericUpDown>(form, "numericUpDown_red").Value = 50;
                    Get<NumericUpDown>(form, "numericUpDown_gamma").Value = 2.25m;
                    Click(form);
                    Pump(() => save.IsSaveBrightAdjustInfo);
                }
                Assert.True(save.IsSaveBrightAdjustInfo);
                // 50 % is 128 at 028's brightness byte 0x02000001, on every card of both ports.
                foreach (ScanBoardPositionNew card in new[] { Card(0, 0), Card(0, 1), Card(1, 0) })
                {
                    // 255 * 50 / 100 = 127.5, which lands on 128; Card(1, 0) gets it through the
                    // redundancy entry.
                    Assert.Equal(new byte[] { 128 }, MarsDataSend.ReceiveCommandByScanner(proxy, card, 0x02000001, "read", 1));
                }
                // Gamma 2.25 as 22 | 0x40; red 50 % as the 12-bit 2047: 0x7F and 0xF0, green and blue as read (0).
                Assert.Equal(new byte[] { 0x56, 128, 0x7F, 0, 0, 0x7F }, Held(proxy, 1, 0, 0x02000000, 6));
                Assert.Equal(new byte[] { 0xF0, 0, 0 }, Held(proxy, 0, 1, 0x020001E3, 3));
                // The 8-bit gamma table: 256 entries of two bytes, rising to its top.
                byte[] table = Held(proxy, 0, 0, 0x05000000, 512);
                // Only the trend is checked: entry 255 (bytes 510-511) above entry 128 (bytes
                // 256-257), both read in the machine's byte order.
                Assert.True(BitConverter.ToUInt16(table, 510) > BitConverter.ToUInt16(table, 256));

                using (FrmMain_DisplayAdjustment form = open())
                {
                    form.Show();
                    NumericUpDown gamma = Get<NumericUpDown>(form, "numericUpDown_gamma");
                    // Waits for gamma and brightness both, since the form fills in after Show.
                    Pump(() => gamma.Value == 2.25m && Get<NumericUpDown>(form, "numericUpDown_brightness").Value == 50);
                    // Red shows 50 again from the 12-bit 2047 it was written as; green and blue
                    // stay 0.
                    Assert.Equal(new decimal[] { 50, 50, 0, 0, 2.25m }, new[] { "brightness", "red", "green", "blue", "gamma" }.Select(n => Get<NumericUpDown>(form, "numericUpDown_" + n).Value));
                }
            });
        }

        [Fact]
        public void CustomGamma_MarksByteZeroAndSendsTheTableAsGiven()
        {
            DeviceTests.WithService(proxy =>
            {
                // No redundancy and no save object; only the custom table and its marker byte are
                // checked.
                Func<FrmMain_DisplayAdjustment> open = () => new FrmMain_DisplayAdjustment(proxy, new ScanBoardProperty(), new SenderProperty(), default(NSCardType), Physical(), null, null, null);
                using (FrmMain_DisplayAdjustment form = open())
                {
                    form.Show();
                    Get<CheckBox>(form, "checkBox_customGamma").Checked = true;
                    // Commas and spaces both separate values; each goes out as two bytes, low
                    // first: 1 → 01 00, 256 → 00 01, 65535 → FF FF.
                    Get<TextBox>(form, "textBox_customGamma").Text = "1, 256 65535";
                    Click(form);
                    // Polls the screen's second card for the table; the first card is checked for
                    // the marker below.
                    Pump(() => Held(proxy, 0, 1, 0x05000000, 6).SequenceEqual(new byte[] { 1, 0, 0, 1, 0xFF, 0xFF }));
                    Assert.Equal(new byte[] { 1, 0, 0, 1, 0xFF, 0xFF }, Held(proxy, 0, 1, 0x05000000, 6));
                    // 0xFE in byte 0 of 0x02000000 marks the custom table; the second window reads
                    // it to tick the box.
                    Assert.Equal(0xFE, Held(proxy, 0, 0, 0x02000000, 1)[0]);
                }
                using (FrmMain_DisplayAdjustment form = open())
                {
                    form.Show();
                    CheckBox custom = Get<CheckBox>(form, "checkBox_customGamma");
                    Pump(() => custom.Checked);
                    Assert.True(custom.Checked);
                }
            });
        }

        [Fact]
        public void DisplayAdjustment_Closed_LetsTheMainWindowsNextClickThroughAndFreesTheLock()
        {
            // Runs without the device service: the window gets null for every argument and is only
            // shown and closed.
            using (FormMain main = new FormMain())
            using (FrmMain_DisplayAdjustment form = new FrmMain_DisplayAdjustment(null, null, null, default(NSCardType), null, null, null, null))
            {
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                // Puts FormMain in the state it holds while the window is open: the form
                // referenced, the toolbar lock at 1 and the closed flag false.
                typeof(FormMain).GetField("_displayAdjustment", flags).SetValue(main, form);
                typeof(FormMain).GetField("_stripBtLockState", flags).SetValue(main, 1);
                typeof(FormMain).GetField("_isColseDisplayAdjustment", flags).SetValue(main, false);
                // Binds FormMain's private handler by name to the window's event, so closing the
                // window calls into the main window.
                form.ColseDisplayAdjustFormEvent += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "_displayAdjustment_ColseDisplayAdjustFormEvent");
                form.Show();
                form.Close();
                // After Close the handler has set the flag and released the lock to 0, so the main
                // window's next click goes through.
                Assert.True((bool)typeof(FormMain).GetField("_isColseDisplayAdjustment", flags).GetValue(main));
                Assert.Equal(0, (int)typeof(FormMain).GetField("_stripBtLockState", flags).GetValue(main));
            }
        }

        [Fact]
        public void ScreenControl_BlackIsShownThenNormalAndATestPatternReachEveryCardAndShowAgain()
        {
            DeviceTests.WithService(proxy =>
            {
                // Seeds 0xFF, 0, 0xFF at 0x02000100 on card 0, which the window shows as black.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x02000100, "seed", new byte[] { 0xFF, 0, 0xFF }));
                // The empty redundancy dictionary means no backup port, so output 1's card must
                // stay untouched.
                Func<Frm_ScreenCtrl> open = () => new Frm_ScreenCtrl(proxy, default(NSCardType), Physical(), new Dictionary<string, List<SenderRedundancyInfo>>());
                using (Frm_ScreenCtrl form = open())
                {
                    form.Show();
                    RadioButton black = Get<RadioButton>(form, "radioButton_black");
                    Pump(() => black.Checked);
                    Assert.True(black.Checked);

                    Get<RadioButton>(form, "radioButton_normal").Checked = true;
                    Click(form);
                    // Normal writes all three bytes as 0.
                    Pump(() => Held(proxy, 0, 0, 0x02000100, 3).SequenceEqual(new byte[3]));
                    Assert.Equal(new byte[3], Held(proxy, 0, 0, 0x02000100, 3));
                    Get<RadioButton>(form, "radioButton_test").Checked = true;
                    // Pattern 17 lands in the middle byte, 0x02000101, with the other two 0.
                    Get<ComboBox>(form, "comboBox_pattern").SelectedItem = (byte)17;
                    Click(form);
                    Pump(() => Held(proxy, 0, 1, 0x02000101, 1)[0] == 17);
                    Assert.Equal(new byte[] { 0, 17, 0 }, Held(proxy, 0, 0, 0x02000100, 3));
                    // The other port's card is not of the screen.
                    Assert.Equal(new byte[3], Held(proxy, 1, 0, 0x02000100, 3));
                }
                using (Frm_ScreenCtrl form = open())
                {
                    form.Show();
                    RadioButton test = Get<RadioButton>(form, "radioButton_test");
                    Pump(() => test.Checked);
                    Assert.True(test.Checked);
                    // The second window restores both the radio choice and the pattern from card
                    // 0's bytes.
                    Assert.Equal((byte)17, Get<ComboBox>(form, "comboBox_pattern").SelectedItem);
                }
            });
        }

        [Fact]
        public void Calibration_SwitchByteIsReadChangedAndWrittenBackThenTheMainWindowIsTold()
        {
            DeviceTests.WithService(proxy =>
            {
                // Bits 2 and 5 are no switch of the window's; calibration off, edge correction on (bit 3 clear).
                foreach (int card in new[] { 0, 1 })
                {
                    // Both cards of the screen start with the same byte, so reading either later
                    // shows the written value.
                    Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, card), 0x02000051, "seed", new byte[] { 0x24 }));
                }
                // A static property, so it is set before the window exists and stays set for later
                // code in the process.
                Frm_CorrectionConfig.SenderProp = new SenderProperty();
                using (Frm_CorrectionConfig form = new Frm_CorrectionConfig(proxy, new List<ILEDDisplayInfo>(), default(NSCardType), Port))
                {
                    CorrectionSwitchChangeEventArgs switches = null;
                    AutoCorrectLightUploadEventArgs upload = null;
                    form.CorrectionSwitchChangeEvent += (s, e) => switches = e;
                    form.CorrectionAutoCorrectLightUploadEvent += (s, e) => upload = e;
                    form.InitialForm();
                    form.AllCommPortLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>> { { Port, Screens() } };
                    form.Show();
                    CheckBox edge = Get<CheckBox>(form, "checkBox_edge");
                    Pump(() => edge.Checked);
                    Assert.True(edge.Checked);
                    Assert.False(Get<CheckBox>(form, "checkBox_enable").Checked);

                    Get<CheckBox>(form, "checkBox_enable").Checked = true;
                    Get<RadioButton>(form, "radioButton_chroma").Checked = true;
                    Get<CheckBox>(form, "checkBox_gray").Checked = true;
                    edge.Checked = false;
                    Click(form);
                    Pump(() => switches != null);
                    // Sums to 0x3F: the foreign bits 2 and 5 (0x24) survive, unchecking edge
                    // correction sets bit 3 (0x08), and enable, chroma mode and total grey add
                    // 0x01, 0x02 and 0x10.
                    Assert.Equal(new byte[] { 0x24 | 0x01 | 0x02 | 0x08 | 0x10 }, Held(proxy, 0, 1, 0x02000051, 1));
                    Assert.True(switches.IsEnable && switches.IsEnableTotalGrayScale && !switches.IsEnableBrightDarkLine);
                    // Chroma mode arrives as CorrectionMode 3.
                    Assert.Equal(3, switches.CorrectionMode);
                    // upload is dereferenced, so the window must also raise
                    // CorrectionAutoCorrectLightUploadEvent on apply; if it stays null the test
                    // fails with an exception.
                    Assert.False(upload.AutoCorrectLightUpload);
                }
            });
        }

        [Fact]
        public void PicturePrestore_PictureChoiceIsShownAndWrittenBackInItsBits()
        {
            DeviceTests.WithService(proxy =>
            {
                // Picture 2 and without DVI 1, with bits 4-5 set by something else.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 0), 0x02000053, "seed", new byte[] { 0x36 }));
                using (FrmStoreSetting form = new FrmStoreSetting { ServerProxy = proxy, PicturePrestoreConfigDict = new Dictionary<string, PicturePrestoreConfig>(), AllCommPortLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>> { { Port, Screens() } } })
                {
                    form.Show();
                    ComboBox picture = Get<ComboBox>(form, "comboBox_picture");
                    ComboBox noDvi = Get<ComboBox>(form, "comboBox_noDviPicture");
                    // Index 2 showing in the picture box is the sign that the read is done.
                    Pump(() => picture.SelectedIndex == 2);
                    Assert.Equal(new[] { 2, 1 }, new[] { picture.SelectedIndex, noDvi.SelectedIndex });

                    picture.SelectedIndex = 3;
                    noDvi.SelectedIndex = 0;
                    Click(form);
                    // 0x36 minus the foreign 0x30 leaves 0x06 = 2 + 1 × 4; writing picture 3 and
                    // no-DVI 0 gives 0x30 | 0x03 = 0x33.
                    Pump(() => Held(proxy, 0, 1, 0x02000053, 1)[0] == 0x33);
                    Assert.Equal(new byte[] { 0x33 }, Held(proxy, 0, 1, 0x02000053, 1));
                }
            });
        }
    }
}
