using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Software space test: reads the 512-byte software space of a receiving card (address and card
    /// entered by the user) through the device service from every connected port and shows it as
    /// hex.
    /// </summary>
    public class SoftSpaceTest : DeviceLogForm
    {
        private readonly ILCTServerBaseProxy _proxy;

        public SoftSpaceTest(ILCTServerBaseProxy proxy)
            : base("Software space test", 720, 460)
        {
            _proxy = proxy;
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            _textAddress = new TextBox { Name = "textBox_address", Text = "00000000", Width = 100 };
            _numericCard = new NumericUpDown { Name = "numericUpDown_card", Maximum = 65535, Width = 80 };
            Button buttonRead = new Button { Name = "button_read", Text = "Read", Width = 80 };
            buttonRead.Click += (s, e) => ReadSoftSpace();
            top.Controls.AddRange(new System.Windows.Forms.Control[] { new Label { Text = "Address (hex)", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _textAddress, new Label { Text = "Card", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _numericCard, buttonRead });
            Controls.Add(top);
        }

        private const int SoftSpaceLength = 512;
        private readonly TextBox _textAddress;
        private readonly NumericUpDown _numericCard;

        private void ReadSoftSpace()
        {
            uint address;
            if (!uint.TryParse(_textAddress.Text.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, null, out address))
            {
                AddLog("Bad address");
                return;
            }
            ushort card = (ushort)_numericCard.Value;
            if (_proxy == null || _proxy.EquipmentTable == null || _proxy.EquipmentTable.Count == 0)
            {
                AddLog("No device connected");
                return;
            }
            List<string> ports = new List<string>(_proxy.EquipmentTable.Keys);
            ThreadPool.QueueUserWorkItem(state =>
            {
                foreach (string port in ports)
                {
                    byte[] data = ReadRegister(_proxy, port, card, address, SoftSpaceLength);
                    AddLog(string.Format("{0} card {1} 0x{2:X8}:", port, card, address));
                    for (int offset = 0; data != null && offset < data.Length; offset += 16)
                    {
                        AddLog(string.Format("  {0:X4}: {1}", offset, BitConverter.ToString(data, offset, Math.Min(16, data.Length - offset)).Replace("-", " ")));
                    }
                    if (data == null)
                    {
                        AddLog("  (no reply)");
                    }
                }
            });
        }
    }
}
