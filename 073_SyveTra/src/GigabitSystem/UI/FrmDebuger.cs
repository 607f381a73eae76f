/*
 * Lets a user read or write one receiving-card register through the device service. Each button
 * gathers the port, sending card, output port, card number and hex address on the UI thread. It
 * then runs the register call on a thread-pool thread and writes one log line with the outcome, so
 * the window keeps responding while the device answers. A read treats the data box as a byte
 * count, and a write passes its text to ParseHexBytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Debug page: reads and writes one receiving-card register through the device service (port,
    /// sending card, output port, card, hex address, hex bytes or a length) and logs every reply.
    /// </summary>
    public class FrmDebuger : DeviceLogForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly ScanBoardProperty _scanBoardProp;

        public FrmDebuger(ILCTServerBaseProxy proxy, string selectedPortName, ScanBoardProperty scanBoardProp)
            : base("Debug", 760, 460)
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            _scanBoardProp = scanBoardProp;
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            _textPort = new TextBox { Name = "textBox_port", Text = selectedPortName ?? string.Empty, Width = 80 };
            // The default Minimum of 0 and these Maximum values keep the later casts to byte and
            // ushort in range.
            _numericSender = new NumericUpDown { Name = "numericUpDown_sender", Maximum = 255, Width = 50 };
            _numericOutput = new NumericUpDown { Name = "numericUpDown_output", Maximum = 255, Width = 50 };
            _numericCard = new NumericUpDown { Name = "numericUpDown_card", Maximum = 65535, Width = 70 };
            // The address box starts at 02000000 and the data box at 16, which a read takes as a
            // length of 16 bytes.
            _textAddress = new TextBox { Name = "textBox_address", Text = "02000000", Width = 90 };
            _textData = new TextBox { Name = "textBox_data", Text = "16", Width = 200 };
            Button buttonRead = new Button { Name = "button_read", Text = "Read", Width = 70 };
            Button buttonWrite = new Button { Name = "button_write", Text = "Write", Width = 70 };
            buttonRead.Click += (s, e) => RunRequest(false);
            buttonWrite.Click += (s, e) => RunRequest(true);
            top.Controls.AddRange(new System.Windows.Forms.Control[] { _textPort, _numericSender, _numericOutput, _numericCard, _textAddress, _textData, buttonRead, buttonWrite });
            Controls.Add(top);
        }

        private readonly TextBox _textPort;
        private readonly NumericUpDown _numericSender;
        private readonly NumericUpDown _numericOutput;
        private readonly NumericUpDown _numericCard;
        private readonly TextBox _textAddress;
        private readonly TextBox _textData;

        /// <summary>The screens of every port (for reference while debugging).</summary>
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        /// <summary>Read: the data box holds the length; write: the bytes in hex.</summary>
        private void RunRequest(bool isWrite)
        {
            // Every control value is copied into a local here, on the UI thread, so the queued
            // work below never reads the controls itself.
            string port = _textPort.Text.Trim();
            byte sender = (byte)_numericSender.Value;
            byte output = (byte)_numericOutput.Value;
            ushort card = (ushort)_numericCard.Value;
            string dataText = _textData.Text;
            uint address;
            // A leading 0x is stripped before the hex parse, so 0x02000000 and 02000000 give the
            // same address; an address that still fails to parse is logged and nothing is sent.
            if (!uint.TryParse(_textAddress.Text.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, null, out address))
            {
                AddLog("Bad address");
                return;
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    if (isWrite)
                    {
                        byte[] data = ParseHexBytes(dataText);
                        AddLog(string.Format("W {0} @{1}:{2}:{3} 0x{4:X8} {5}: {6}", port, sender, output, card, address, ToHex(data), WriteRegister(_proxy, port, sender, output, card, address, data) ? "OK" : "failed"));
                    }
                    else
                    {
                        // A non-numeric length throws here and is caught below, so its message
                        // becomes the log line.
                        int length = int.Parse(dataText.Trim());
                        AddLog(string.Format("R {0} @{1}:{2}:{3} 0x{4:X8} {5}: {6}", port, sender, output, card, address, length, ToHex(ReadRegister(_proxy, port, sender, output, card, address, length))));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from parsing or from the device calls are logged here instead of
                    // escaping the pool thread, where an unhandled exception would end the
                    // process.
                    AddLog(ex.Message);
                }
            });
        }
    }
}
