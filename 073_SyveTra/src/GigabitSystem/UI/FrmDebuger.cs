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
    /// card, hex address, hex bytes or a length) and logs every reply.
    /// </summary>
    public class FrmDebuger : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly ScanBoardProperty _scanBoardProp;

        public FrmDebuger(ILCTServerBaseProxy proxy, string selectedPortName, ScanBoardProperty scanBoardProp)
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            _scanBoardProp = scanBoardProp;
            Text = "Debug";
            Size = new Size(760, 460);
            _textLog = new TextBox { Name = "textBox_log", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            Controls.Add(_textLog);

            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            _textPort = new TextBox { Name = "textBox_port", Text = selectedPortName ?? string.Empty, Width = 80 };
            _numericCard = new NumericUpDown { Name = "numericUpDown_card", Maximum = 65535, Width = 70 };
            _textAddress = new TextBox { Name = "textBox_address", Text = "02000000", Width = 90 };
            _textData = new TextBox { Name = "textBox_data", Text = "16", Width = 200 };
            Button buttonRead = new Button { Name = "button_read", Text = "Read", Width = 70 };
            Button buttonWrite = new Button { Name = "button_write", Text = "Write", Width = 70 };
            buttonRead.Click += (s, e) => RunRequest(false);
            buttonWrite.Click += (s, e) => RunRequest(true);
            top.Controls.AddRange(new System.Windows.Forms.Control[] { _textPort, _numericCard, _textAddress, _textData, buttonRead, buttonWrite });
            Controls.Add(top);
        }

        private const int RequestTimeout = 3000;
        private readonly TextBox _textLog;
        private readonly TextBox _textPort;
        private readonly NumericUpDown _numericCard;
        private readonly TextBox _textAddress;
        private readonly TextBox _textData;

        /// <summary>The screens of every port (for reference while debugging).</summary>
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        /// <summary>Read: the data box holds the length; write: the bytes in hex.</summary>
        private void RunRequest(bool isWrite)
        {
            string port = _textPort.Text.Trim();
            ushort card = (ushort)_numericCard.Value;
            string dataText = _textData.Text;
            uint address;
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
                        AddLog(string.Format("W {0} @{1} 0x{2:X8} {3}: {4}", port, card, address, ToHex(data), WriteRegister(port, card, address, data) ? "OK" : "failed"));
                    }
                    else
                    {
                        int length = int.Parse(dataText.Trim());
                        AddLog(string.Format("R {0} @{1} 0x{2:X8} {3}: {4}", port, card, address, length, ToHex(ReadRegister(port, card, address, length))));
                    }
                }
                catch (Exception ex)
                {
                    AddLog(ex.Message);
                }
            });
        }

        /// <summary>Adds one time-stamped line to the log; may be called from any thread.</summary>
        private void AddLog(string line)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(AddLog), line);
                return;
            }
            _textLog.AppendText(DateTime.Now.ToString("HH:mm:ss.fff") + "  " + line + Environment.NewLine);
        }

        /// <summary>Reads length bytes at a receiving-card address through the device service; waits for the reply.</summary>
        private byte[] ReadRegister(string portName, ushort cardIndex, uint address, int length)
        {
            byte[] result = null;
            using (AutoResetEvent done = new AutoResetEvent(false))
            {
                PackageRequestReadData request = new PackageRequestReadData(portName, 0xFE, 0, 0, 0, cardIndex,
                    (ushort)(address >> 16), (ushort)(address & 0xFFFF), 0, RequestTimeout, "Read", length, null,
                    (s, e) =>
                    {
                        PackageRequestReadData reply = e.Request as PackageRequestReadData;
                        if (reply != null && reply.PackResult == PackageResults.PackWithoutErr && reply.CommResult == CommResults.CommunicationOK && reply.AckCode == 0)
                        {
                            result = reply.Data;
                        }
                        done.Set();
                    });
                if (_proxy == null || !_proxy.SendRequestReadData(request) || !done.WaitOne(RequestTimeout * 2))
                {
                    return null;
                }
            }
            return result;
        }

        /// <summary>Writes bytes at a receiving-card address through the device service; waits for the reply.</summary>
        private bool WriteRegister(string portName, ushort cardIndex, uint address, byte[] data)
        {
            bool ok = false;
            using (AutoResetEvent done = new AutoResetEvent(false))
            {
                PackageRequestWriteData request = new PackageRequestWriteData(portName, 0xFE, 0, 0, 0, cardIndex,
                    (ushort)(address >> 16), (ushort)(address & 0xFFFF), 0, RequestTimeout, "Write", false, data, data.Length, null,
                    (s, e) =>
                    {
                        ok = e.Request.PackResult == PackageResults.PackWithoutErr && e.Request.CommResult == CommResults.CommunicationOK && e.Request.AckCode == 0;
                        done.Set();
                    });
                if (_proxy == null || !_proxy.SendRequestWriteData(request) || !done.WaitOne(RequestTimeout * 2))
                {
                    return false;
                }
            }
            return ok;
        }

        private static string ToHex(byte[] data)
        {
            return data == null ? "(no reply)" : BitConverter.ToString(data).Replace("-", " ");
        }

        private static byte[] ParseHexBytes(string text)
        {
            string[] parts = (text ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] data = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                data[i] = Convert.ToByte(parts[i].Replace("0x", string.Empty).Replace("0X", string.Empty), 16);
            }
            return data;
        }
    }
}
