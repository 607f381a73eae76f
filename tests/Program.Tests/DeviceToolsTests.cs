/*
 * Drives three WinForms tools on a connected proxy through their controls, found by name:
 * FrmDebuger's register write and read, SoftSpaceTest's software-space dump and Frm_HWInfo's
 * version grids. The forms finish their work asynchronously, so Pump runs the message loop until
 * the expected log text or grid rows appear, for at most 20 s. What a form writes is cross-checked
 * with direct MarsDataSend reads, and what it shows is prepared with direct writes.
 * HardwareInfo.xml must be loaded before the hardware form opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using SyveTra.GigabitSystem.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The device tools FormMain opens, built as it builds them on a connected proxy of the
    /// device-service stand-in: the debug page's register write and read (DeviceLogForm's path),
    /// the software space test and the hardware information.
    /// </summary>
    [Collection("Device service")]
    public class DeviceToolsTests
    {
        private const string Port = "COM3";

        private static ScanBoardPositionNew Card(int output, int card)
        {
            // Builds a position on COM3 behind sending card 0 from an output port and a card
            // index.
            return new ScanBoardPositionNew { SelectedPortName = Port, SenderIndex = 0, PortIndex = output, ScanBdIndex = card };
        }

        private static T Find<T>(Form form, string name) where T : System.Windows.Forms.Control
        {
            // Searches child controls too; Single throws if the name is missing or used twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Pump(Func<bool> until)
        {
            // Gives up after 20 s without failing; the assertion that follows then reports the
            // missing result.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end && !until())
            {
                // Lets the shown form handle pending messages so its handlers can update the
                // controls while the test thread waits.
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void DebugPage_WritesAndReadsBackTheReceivingCardItNames()
        {
            DeviceTests.WithService(proxy =>
            {
                Assert.True(proxy.ConnectController());
                using (FrmDebuger debug = new FrmDebuger(proxy, Port, null))
                {
                    debug.Show();
                    TextBox log = Find<TextBox>(debug, "textBox_log");
                    // The address is typed as hex without a prefix and the data as space-separated
                    // hex bytes; for the read the data box holds the byte count instead.
                    Find<NumericUpDown>(debug, "numericUpDown_output").Value = 1;
                    Find<TextBox>(debug, "textBox_address").Text = "0100009E";
                    Find<TextBox>(debug, "textBox_data").Text = "A5 5A";
                    Find<Button>(debug, "button_write").PerformClick();
                    Pump(() => log.Text.Contains("OK"));
                    Find<TextBox>(debug, "textBox_data").Text = "2";
                    Find<Button>(debug, "button_read").PerformClick();
                    Pump(() => log.Text.Contains("R COM3"));
                    // The log names the read as port, position 0:1:0 (output 1), address, byte
                    // count and the bytes read.
                    Assert.Contains("R COM3 @0:1:0 0x0100009E 2: A5 5A", log.Text);
                }
                // The direct read confirms the form wrote to card 0 of output 1.
                Assert.Equal(new byte[] { 0xA5, 0x5A }, MarsDataSend.ReceiveCommandByScanner(proxy, Card(1, 0), 0x0100009E, "read", 2));
                // The sending card and the card of the same index on output port 0 keep their registers.
                Assert.Equal(new byte[2], MarsDataSend.ReceiveCommandBySender(proxy, Card(0, 0), 0x0100009E, "read", 2));
                Assert.Equal(new byte[2], MarsDataSend.ReceiveCommandByScanner(proxy, Card(0, 0), 0x0100009E, "read", 2));
            });
        }

        [Fact]
        public void SoftSpaceTest_ShowsTheChosenCardsSoftwareSpaceInHexAndItsFields()
        {
            DeviceTests.WithService(proxy =>
            {
                Assert.True(proxy.ConnectController());
                byte[] space = new byte[512];
                space[0] = 0x5A;
                space[1] = 0x10;
                Encoding.ASCII.GetBytes("Cab7").CopyTo(space, 192);
                // A 512-byte space with 0x5A, 0x10 at its start and "Cab7" at offset 192 goes to
                // card 1 of output 0 at 0x06000200.
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(0, 1), 0x06000200, "write", space));
                using (SoftSpaceTest test = new SoftSpaceTest(proxy))
                {
                    test.Show();
                    TextBox log = Find<TextBox>(test, "textBox_log");
                    // Card index 1 on output 0, shown in the log as 0:0:1.
                    Find<NumericUpDown>(test, "numericUpDown_card").Value = 1;
                    Find<Button>(test, "button_read").PerformClick();
                    Pump(() => log.Text.Contains("CabinetName = "));
                    Assert.Contains("COM3 card 0:0:1 0x06000200:", log.Text);
                    Assert.Contains("0000: 5A 10 00", log.Text);
                    Assert.Contains("CabinetName = Cab7_Read", log.Text);
                    // The version field shows byte 1, 0x10, as decimal 16.
                    Assert.Contains("NCPSoftSpaceVerision = 16", log.Text);
                }
            });
        }

        [Fact]
        public void HardwareInfo_ShowsTheModelNameAndEachReceivingCardsVersionsInHex()
        {
            // Two parents up from the service executable is the out folder, so the file is
            // out\config\HardwareInfo.xml; ServicePath also deletes the flash file here.
            Assert.True(HardwareInfoList.ReadFromFile(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(DeviceTests.ServicePath())), "config", "HardwareInfo.xml")));
            DeviceTests.WithService(proxy =>
            {
                Assert.True(proxy.ConnectController());
                // Writes 0x0A to one version byte of card 0 on output 1, which the third row below
                // shows in hex as "a".
                Assert.True(MarsDataSend.SendCommandByScanner(proxy, Card(1, 0), 0x08000005, "write", new byte[] { 0x0A }));
                using (Frm_HWInfo info = new Frm_HWInfo(proxy, Port, null))
                {
                    info.Show();
                    DataGridView receivers = Find<DataGridView>(info, "dataGridView_receivers");
                    // Waits until all three receiving cards have rows.
                    Pump(() => receivers.Rows.Count == 3);
                    Assert.Equal("Controller", Find<DataGridView>(info, "dataGridView_senders").Rows[0].Cells["Column_Model"].Value);
                    // Each row's cells are joined with "/" as port, sender, output and card, then
                    // FPGA and MCU versions and names.
                    string[] rows = receivers.Rows.Cast<DataGridViewRow>()
                        .Select(r => string.Join("/", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
                    Assert.Equal(new[]
                    {
                        "COM3/0/0/0/1.0.2.3/RecvFPGA_V1.0.2.3/1.0.0.5/RecvMCU_V1.0.0.5",
                        "COM3/0/0/1/1.0.2.3/RecvFPGA_V1.0.2.3/1.0.0.5/RecvMCU_V1.0.0.5",
                        "COM3/0/1/0/1.a.2.3/RecvFPGA_V1.0.2.3/1.0.0.5/RecvMCU_V1.0.0.5"
                    }, rows);
                }
            });
        }
    }
}
