/*
 * Reads a block of receiving-card memory and logs it, first as a hex dump and then as the decoded
 * software-space fields. The Read button parses the hex address and the card coordinates on the UI
 * thread, then hands one read per connected port to a thread-pool worker. For each port the worker
 * logs a header and the bytes 16 to a line, or a no-reply note, then every public property of the
 * decoded NcPSoftSpaceMode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Nova.DMLayer.Object.ScanBoard.Mode;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.SILayer.CommunicationProtocol;
using ScanBoardAccessor.Opration;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Software space test: reads the 512-byte software space (0x06000200, as
    /// DataFromScannerForNcp reads it) of the receiving card entered by the user (sending card,
    /// output port, card) through the device service from every connected port and shows it as
    /// hex, followed by the fields CovertOperate.ConvertDataToNcpSpace decodes from it.
    /// </summary>
    public class SoftSpaceTest : DeviceLogForm
    {
        /// <summary>
        /// May be null; ReadSoftSpace then logs "No device connected" and reads nothing.
        /// </summary>
        private readonly ILCTServerBaseProxy _proxy;

        public SoftSpaceTest(ILCTServerBaseProxy proxy)
            : base("Software space test", 720, 460)
        {
            _proxy = proxy;
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            _textAddress = new TextBox { Name = "textBox_address", Text = ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr.ToString("X8"), Width = 100 };
            // The Maximum values match the byte and ushort casts in ReadSoftSpace, so those casts
            // never overflow.
            _numericSender = new NumericUpDown { Name = "numericUpDown_sender", Maximum = 255, Width = 50 };
            _numericOutput = new NumericUpDown { Name = "numericUpDown_output", Maximum = 255, Width = 50 };
            _numericCard = new NumericUpDown { Name = "numericUpDown_card", Maximum = 65535, Width = 80 };
            Button buttonRead = new Button { Name = "button_read", Text = "Read", Width = 80 };
            buttonRead.Click += (s, e) => ReadSoftSpace();
            top.Controls.AddRange(new System.Windows.Forms.Control[] { new Label { Text = "Address (hex)", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _textAddress, new Label { Text = "Sending card", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _numericSender, new Label { Text = "Output port", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _numericOutput, new Label { Text = "Card", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _numericCard, buttonRead });
            Controls.Add(top);
        }

        private const int SoftSpaceLength = ThirdGenerationAddressMappingScanBoard.SoftWareSpaceOccupancy;
        private readonly TextBox _textAddress;
        private readonly NumericUpDown _numericSender;
        private readonly NumericUpDown _numericOutput;
        private readonly NumericUpDown _numericCard;

        private void ReadSoftSpace()
        {
            uint address;
            // Only a lowercase "0x" prefix is removed, so "0X1F" fails to parse and logs "Bad
            // address", while "0x1F" parses to 31.
            if (!uint.TryParse(_textAddress.Text.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, null, out address))
            {
                AddLog("Bad address");
                return;
            }
            // The control values are read here, on the UI thread, so the worker never touches the
            // controls.
            byte sender = (byte)_numericSender.Value;
            byte output = (byte)_numericOutput.Value;
            ushort card = (ushort)_numericCard.Value;
            if (_proxy == null || _proxy.EquipmentTable == null || _proxy.EquipmentTable.Count == 0)
            {
                AddLog("No device connected");
                return;
            }
            // The worker loops over this copy of the port names rather than over the live
            // EquipmentTable.
            List<string> ports = new List<string>(_proxy.EquipmentTable.Keys);
            ThreadPool.QueueUserWorkItem(state =>
            {
                foreach (string port in ports)
                {
                    // A null result means the port gave no reply; it is logged below as "(no
                    // reply)".
                    byte[] data = ReadRegister(_proxy, port, sender, output, card, address, SoftSpaceLength);
                    AddLog(string.Format("{0} card {1}:{2}:{3} 0x{4:X8}:", port, sender, output, card, address));
                    // Each pass logs 16 bytes after a 4-digit hex offset, so 512 bytes give 32
                    // lines, 0000 to 01F0. Math.Min shortens the last line: for 20 bytes the
                    // second line holds 4.
                    for (int offset = 0; data != null && offset < data.Length; offset += 16)
                    {
                        AddLog(string.Format("  {0:X4}: {1}", offset, BitConverter.ToString(data, offset, Math.Min(16, data.Length - offset)).Replace("-", " ")));
                    }
                    // The header above is logged first, so a port with no reply is still named in
                    // the log.
                    if (data == null)
                    {
                        AddLog("  (no reply)");
                        continue;
                    }
                    NcPSoftSpaceMode space = CovertOperate.ConvertDataToNcpSpace(data);
                    // If the decode gives null, an empty array is looped over, so only the hex
                    // dump appears for that port.
                    foreach (PropertyInfo field in space == null ? new PropertyInfo[0] : typeof(NcPSoftSpaceMode).GetProperties())
                    {
                        AddLog(string.Format("  {0} = {1}", field.Name, field.GetValue(space, null)));
                    }
                }
            });
        }
    }
}
