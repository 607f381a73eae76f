using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Base of the service windows that talk to the device service and log each step (debug page,
    /// self test, software space test, program loading): the time-stamped log box filling the
    /// window, and register reads and writes of a receiving card.
    /// </summary>
    public class DeviceLogForm : Form
    {
        protected const int RequestTimeout = 3000;

        /// <summary>Device type of a receiving card in a request (TGProtocolParser's DEVICE_SCANNER).</summary>
        protected const byte DeviceScanner = 1;
        private readonly TextBox _textLog;

        protected DeviceLogForm(string text, int width, int height)
        {
            Text = text;
            Size = new Size(width, height);
            _textLog = new TextBox { Name = "textBox_log", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            Controls.Add(_textLog);
        }

        /// <summary>Adds one time-stamped line to the log; may be called from any thread.</summary>
        protected void AddLog(string line)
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

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            if (font != null)
            {
                Font = font;
            }
        }

        /// <summary>
        /// Reads length bytes at an address of the receiving card (sending card, output port, card)
        /// through the device service; waits for the reply.
        /// </summary>
        protected static byte[] ReadRegister(ILCTServerBaseProxy proxy, string portName, byte senderIndex, byte portIndex, ushort cardIndex, uint address, int length)
        {
            byte[] result = null;
            using (AutoResetEvent done = new AutoResetEvent(false))
            {
                PackageRequestReadData request = new PackageRequestReadData(portName, 0xFE, senderIndex, DeviceScanner, portIndex, cardIndex,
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
                if (proxy == null || !proxy.SendRequestReadData(request) || !done.WaitOne(RequestTimeout * 2))
                {
                    return null;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes bytes at an address of the receiving card (sending card, output port, card)
        /// through the device service; waits for the reply.
        /// </summary>
        protected static bool WriteRegister(ILCTServerBaseProxy proxy, string portName, byte senderIndex, byte portIndex, ushort cardIndex, uint address, byte[] data)
        {
            bool ok = false;
            using (AutoResetEvent done = new AutoResetEvent(false))
            {
                PackageRequestWriteData request = new PackageRequestWriteData(portName, 0xFE, senderIndex, DeviceScanner, portIndex, cardIndex,
                    (ushort)(address >> 16), (ushort)(address & 0xFFFF), 0, RequestTimeout, "Write", false, data, data.Length, null,
                    (s, e) =>
                    {
                        ok = e.Request.PackResult == PackageResults.PackWithoutErr && e.Request.CommResult == CommResults.CommunicationOK && e.Request.AckCode == 0;
                        done.Set();
                    });
                if (proxy == null || !proxy.SendRequestWriteData(request) || !done.WaitOne(RequestTimeout * 2))
                {
                    return false;
                }
            }
            return ok;
        }

        protected static string ToHex(byte[] data)
        {
            return data == null ? "(no reply)" : BitConverter.ToString(data).Replace("-", " ");
        }

        protected static byte[] ParseHexBytes(string text)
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
