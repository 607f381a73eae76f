using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Self test: runs user-defined command files (the files of the user-defined folder the main
    /// window lists in its menu) on the receiving cards through the device service and logs each
    /// reply. One command a line: "W <address> <hex bytes>" writes, "R <address> <length>" reads,
    /// "SLEEP <ms>" waits; an optional "@<card>", "@<output port>:<card>" or
    /// "@<sending card>:<output port>:<card>" after the letter picks a receiving card (each
    /// default 0); "#" starts a comment. Addresses are hex. The commands go to the port handed over, or to
    /// every connected port when it is empty.
    /// </summary>
    public class SelfTest : DeviceLogForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly bool _isDemoMode;

        public SelfTest(ILCTServerBaseProxy proxy, string selectedPortName, bool isDemoMode)
            : base("Self test", 720, 460)
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            _isDemoMode = isDemoMode;
            ServerProxy = proxy;

            Button buttonRun = new Button { Name = "button_run", Text = "Run command file...", Dock = DockStyle.Bottom, Height = 30 };
            buttonRun.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        ExecuteUserDefineCommand(dialog.FileName);
                    }
                }
            };
            Controls.Add(buttonRun);
        }

        /// <summary>The screens of every port (shown in the log header).</summary>
        public Dictionary<string, List<ILEDDisplayInfo>> AllLedDisplayDic { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>Runs the commands of a user-defined file on a worker thread, showing the log window.</summary>
        public void ExecuteUserDefineCommand(string fileName)
        {
            if (!Visible)
            {
                Show();
            }
            string[] lines = File.ReadAllLines(fileName);
            AddLog("Run " + Path.GetFileName(fileName));
            ThreadPool.QueueUserWorkItem(state => RunCommands(lines));
        }

        private void RunCommands(string[] lines)
        {
            List<string> ports = new List<string>();
            if (!string.IsNullOrEmpty(_selectedPortName))
            {
                ports.Add(_selectedPortName);
            }
            else if (ServerProxy != null && ServerProxy.EquipmentTable != null)
            {
                ports.AddRange(ServerProxy.EquipmentTable.Keys);
            }
            if (_isDemoMode || ports.Count == 0)
            {
                AddLog("No device connected: nothing sent");
                return;
            }
            foreach (string raw in lines)
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    string command = parts[0].ToUpperInvariant();
                    int next = 1;
                    ushort card = 0;
                    byte output = 0;
                    byte sender = 0;
                    if (parts.Length > 1 && parts[1].StartsWith("@"))
                    {
                        string[] at = parts[1].Substring(1).Split(':');
                        card = Convert.ToUInt16(at[at.Length - 1]);
                        output = at.Length > 1 ? Convert.ToByte(at[at.Length - 2]) : (byte)0;
                        sender = at.Length > 2 ? Convert.ToByte(at[0]) : (byte)0;
                        next = 2;
                    }
                    if (command == "SLEEP")
                    {
                        Thread.Sleep(int.Parse(parts[next]));
                        continue;
                    }
                    uint address = Convert.ToUInt32(parts[next].Replace("0x", string.Empty).Replace("0X", string.Empty), 16);
                    foreach (string port in ports)
                    {
                        if (command == "W")
                        {
                            byte[] data = ParseHexBytes(string.Join(" ", parts, next + 1, parts.Length - next - 1));
                            AddLog(string.Format("{0} W @{1}:{2}:{3} 0x{4:X8} {5}: {6}", port, sender, output, card, address, ToHex(data), WriteRegister(ServerProxy, port, sender, output, card, address, data) ? "OK" : "failed"));
                        }
                        else if (command == "R")
                        {
                            int length = int.Parse(parts[next + 1]);
                            AddLog(string.Format("{0} R @{1}:{2}:{3} 0x{4:X8} {5}: {6}", port, sender, output, card, address, length, ToHex(ReadRegister(ServerProxy, port, sender, output, card, address, length))));
                        }
                        else
                        {
                            AddLog("Unknown command: " + line);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    AddLog("Bad line \"" + line + "\": " + ex.Message);
                }
            }
            AddLog("Done");
        }
    }
}
