using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.UI.LoadProgramsControl;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Firmware upgrade: sends a program file chosen by the user to a receiving card (port, card,
    /// hex address) through the device service, telling the main window when the update of a port
    /// begins and ends (it pauses monitoring then) and when the window opens and closes.
    /// </summary>
    public class LoadProgramsForm : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly int _senderIndex;
        private readonly int _portIndex;
        private readonly string _programFile;

        public LoadProgramsForm(ILCTServerBaseProxy proxy, int senderIndex, int portIndex, string programFile)
        {
            _proxy = proxy;
            _senderIndex = senderIndex;
            _portIndex = portIndex;
            _programFile = programFile;
            Text = "Program upgrade";
            Size = new Size(720, 420);
            _textLog = new TextBox { Name = "textBox_log", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            Controls.Add(_textLog);

            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            _comboPort = new ComboBox { Name = "comboBox_port", DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
            _textFile = new TextBox { Name = "textBox_file", Width = 220 };
            Button buttonBrowse = new Button { Name = "button_browse", Text = "...", Width = 30 };
            _textAddress = new TextBox { Name = "textBox_address", Text = "00000000", Width = 80 };
            _numericCard = new NumericUpDown { Name = "numericUpDown_card", Maximum = 65535, Width = 70 };
            Button buttonUpdate = new Button { Name = "button_update", Text = "Update", Width = 80 };
            buttonBrowse.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _textFile.Text = dialog.FileName;
                    }
                }
            };
            buttonUpdate.Click += (s, e) => UpdateProgram();
            top.Controls.AddRange(new System.Windows.Forms.Control[] { _comboPort, _textFile, buttonBrowse, _textAddress, _numericCard, buttonUpdate });
            Controls.Add(top);

            _textFile.Text = programFile ?? string.Empty;
            FormClosed += (s, e) =>
            {
                FromChangeEventHandle handler = UpdateHardwareFromClosed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
            Load += (s, e) => OnLoadJob();
        }

        private const int UpdateTimeout = 120000;
        private readonly ComboBox _comboPort;
        private readonly TextBox _textFile;
        private readonly TextBox _textAddress;
        private readonly NumericUpDown _numericCard;
        private readonly TextBox _textLog;

        public event FromChangeEventHandle UpdateHardwareFromLoad;

        public event FromChangeEventHandle UpdateHardwareFromClosed;

        public event UpdateProgramChangeEventHandle BegainUpdateProgramEvent;

        public event UpdateProgramChangeEventHandle EndUpdateProgramEvent;

        public string DistributorLangFile { get; set; }

        public string Sender3DLangFile { get; set; }

        public string HWInfoLangFileName { get; set; }

        /// <summary>False: the sending cards are off; nothing is sent.</summary>
        public bool IsEnableSender { get; set; }

        private void RaiseUpdate(UpdateProgramChangeEventHandle handler, string port)
        {
            if (handler != null)
            {
                handler(this, new UpdateProgramArgs(port));
            }
        }

        /// <summary>Fills the port list from the device service.</summary>
        private void FillPorts()
        {
            _comboPort.Items.Clear();
            if (_proxy != null && _proxy.EquipmentTable != null)
            {
                foreach (string port in _proxy.EquipmentTable.Keys)
                {
                    _comboPort.Items.Add(port);
                }
            }
            if (_comboPort.Items.Count > 0)
            {
                _comboPort.SelectedIndex = 0;
            }
        }

        /// <summary>Sends the chosen program file to the chosen card and address through the device service.</summary>
        private void UpdateProgram()
        {
            string port = _comboPort.SelectedItem as string;
            uint address;
            if (_proxy == null || port == null || !System.IO.File.Exists(_textFile.Text)
                || !uint.TryParse(_textAddress.Text.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, null, out address))
            {
                AddLog("Choose a connected port, an existing file and a hex address");
                return;
            }
            RaiseUpdate(BegainUpdateProgramEvent, port);
            PackageRequestWriteFile request = new PackageRequestWriteFile(port, 0xFE, 0, 0, 0, (ushort)_numericCard.Value,
                (ushort)(address >> 16), (ushort)(address & 0xFFFF), 0, UpdateTimeout, "UpdateProgram", true, _textFile.Text, null,
                (s, e) =>
                {
                    bool ok = e.Request.PackResult == PackageResults.PackWithoutErr && e.Request.CommResult == CommResults.CommunicationOK && e.Request.AckCode == 0;
                    AddLog(port + ": " + (ok ? "updated" : "update failed"));
                    RaiseUpdate(EndUpdateProgramEvent, port);
                });
            AddLog(port + ": sending " + System.IO.Path.GetFileName(_textFile.Text));
            if (!_proxy.SendRequestWriteFile(request))
            {
                AddLog(port + ": the device service did not take the request");
                RaiseUpdate(EndUpdateProgramEvent, port);
            }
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

        private void OnLoadJob()
        {
            FromChangeEventHandle handler = UpdateHardwareFromLoad;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            FillPorts();
        }
    }
}
