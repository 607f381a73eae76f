/*
 * The port list is filled from the device service's EquipmentTable on Load. UpdateProgram checks
 * the inputs, brackets the transfer between OnUpdateProgram(port, true) and OnUpdateProgram(port,
 * false), and writes each step to the log of DeviceLogForm. The protected constructor and the two
 * virtual methods let a derived window set its title and first file, and add work at load and
 * around an update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Program loading (service page): sends a program file chosen by the user to a receiving card
    /// (port, sending card, output port, card, hex address) through the device service and logs the
    /// outcome.
    /// </summary>
    public class Frm_LoadProgram : DeviceLogForm
    {
        /// <summary>
        /// An empty program file leaves the file box blank.
        /// </summary>
        public Frm_LoadProgram()
            : this("Load program", string.Empty)
        {
        }

        /// <summary>The window with its title and the program file first shown.</summary>
        protected Frm_LoadProgram(string text, string programFile)
            : base(text, 720, 420)
        {
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            _comboPort = new ComboBox { Name = "comboBox_port", DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
            _textFile = new TextBox { Name = "textBox_file", Width = 220, Text = programFile ?? string.Empty };
            Button buttonBrowse = new Button { Name = "button_browse", Text = "...", Width = 30 };
            _textAddress = new TextBox { Name = "textBox_address", Text = "00000000", Width = 80 };
            // These maximums keep the values within byte and ushort, so the casts when the request
            // is built cannot truncate; for example, card goes up to 65535.
            _numericSender = new NumericUpDown { Name = "numericUpDown_sender", Maximum = 255, Width = 50 };
            _numericOutput = new NumericUpDown { Name = "numericUpDown_output", Maximum = 255, Width = 50 };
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
            top.Controls.AddRange(new System.Windows.Forms.Control[] { _comboPort, _textFile, buttonBrowse, _textAddress, _numericSender, _numericOutput, _numericCard, buttonUpdate });
            Controls.Add(top);
            // LCTServerProxy is set through a property after construction, so the ports are read
            // at Load rather than in the constructor.
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>
        /// Timeout in milliseconds (two minutes) passed with the write request.
        /// </summary>
        private const int UpdateTimeout = 120000;
        private readonly ComboBox _comboPort;
        private readonly TextBox _textFile;
        private readonly TextBox _textAddress;
        private readonly NumericUpDown _numericSender;
        private readonly NumericUpDown _numericOutput;
        private readonly NumericUpDown _numericCard;

        public ILCTServerBaseProxy LCTServerProxy { get; set; }

        /// <summary>The display-adjustment records of each port (kept while programs load).</summary>
        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic { get; set; }

        /// <summary>Fills the port list from the device service.</summary>
        private void FillPorts()
        {
            // Cleared first so that running the load step again does not list a port twice.
            _comboPort.Items.Clear();
            if (LCTServerProxy != null && LCTServerProxy.EquipmentTable != null)
            {
                foreach (string port in LCTServerProxy.EquipmentTable.Keys)
                {
                    _comboPort.Items.Add(port);
                }
            }
            if (_comboPort.Items.Count > 0)
            {
                // With no ports, nothing is selected; SelectedItem then stays null and
                // UpdateProgram refuses with a log line.
                _comboPort.SelectedIndex = 0;
            }
        }

        /// <summary>Sends the chosen program file to the chosen card and address through the device service.</summary>
        private void UpdateProgram()
        {
            string port = _comboPort.SelectedItem as string;
            // NumberStyles.HexNumber accepts no "0x" prefix, hence the Replace: "0x0100A000"
            // parses as 0x0100A000, while "12G4" fails and is refused.
            uint address;
            if (LCTServerProxy == null || port == null || !System.IO.File.Exists(_textFile.Text)
                || !uint.TryParse(_textAddress.Text.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, null, out address))
            {
                AddLog("Choose a connected port, an existing file and a hex address");
                return;
            }
            OnUpdateProgram(port, true);
            // The 32-bit address goes as two 16-bit halves: 0x0100A000 gives 0x0100 high and
            // 0xA000 low.
            PackageRequestWriteFile request = new PackageRequestWriteFile(port, 0xFE, (byte)_numericSender.Value, DeviceScanner, (byte)_numericOutput.Value, (ushort)_numericCard.Value,
                (ushort)(address >> 16), (ushort)(address & 0xFFFF), 0, UpdateTimeout, "UpdateProgram", true, _textFile.Text, null,
                (s, e) =>
                {
                    // Success needs all three: packing without error, communication OK, and an ack
                    // code of 0; anything else is logged as failed.
                    bool ok = e.Request.PackResult == PackageResults.PackWithoutErr && e.Request.CommResult == CommResults.CommunicationOK && e.Request.AckCode == 0;
                    AddLog(port + ": " + (ok ? "updated" : "update failed"));
                    OnUpdateProgram(port, false);
                });
            AddLog(port + ": sending " + System.IO.Path.GetFileName(_textFile.Text));
            // When the service does not take the request, the end hook is called here, so a begun
            // update is still closed.
            if (!LCTServerProxy.SendRequestWriteFile(request))
            {
                AddLog(port + ": the device service did not take the request");
                OnUpdateProgram(port, false);
            }
        }

        /// <summary>The update of a port begins (true) or ends (false); nothing is told here.</summary>
        protected virtual void OnUpdateProgram(string port, bool begins)
        {
        }

        /// <summary>
        /// The base only fills the ports; an override that adds work should call it so the port
        /// list is still loaded.
        /// </summary>
        protected virtual void OnLoadJob()
        {
            FillPorts();
        }
    }
}
