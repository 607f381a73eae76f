/*
 * Builds a small window with a port list, a file path with a browse button, a Write button and a
 * state label. UpdateSerialPortComBox must run before the window is used, because it fills the
 * port list and puts in the default file path. Write checks the demo flag, the device service, the
 * selected port and the file. It then hands one write-file request to the device service and shows
 * whether the service accepted it. The request's completion callback posts the final success or
 * failure text back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Writes an EDID file (DefaultEDIDFilePath unless the user picks another) to the video input
    /// of the first sending card on the port chosen in the port list, at EdidAddress, through the
    /// device service.
    /// </summary>
    public class Form_WriteEDID : Form
    {
        public Form_WriteEDID()
        {
            Text = "Write EDID";
            Size = new Size(470, 190);
            _comboPort = new ComboBox { Name = "comboBox_port", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 15), Width = 150 };
            _textFile = new TextBox { Name = "textBox_file", Location = new Point(12, 50), Width = 380 };
            Button buttonBrowse = new Button { Name = "button_browse", Text = "...", Location = new Point(400, 48), Width = 40 };
            Button buttonWrite = new Button { Name = "button_write", Text = "Write", Location = new Point(360, 90), Width = 80 };
            _labelState = new Label { Name = "label_state", Location = new Point(12, 95), Size = new Size(340, 40) };
            // Picking a file only replaces the path text; a cancelled dialog leaves the path
            // unchanged.
            buttonBrowse.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "EDID (*.bin;*.dat)|*.bin;*.dat|All files (*.*)|*.*" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _textFile.Text = dialog.FileName;
                    }
                }
            };
            // Every click starts a separate write request; nothing blocks a second click while one
            // is running.
            buttonWrite.Click += (s, e) => WriteEDID();
            Controls.AddRange(new System.Windows.Forms.Control[] { _comboPort, _textFile, buttonBrowse, buttonWrite, _labelState });
        }

        /// <summary>
        /// Passed to the write request as its timeout value.
        /// </summary>
        private const int WriteTimeout = 10000;

        /// <summary>
        /// The sending card's address of the EDID: chosen (no line of the repository gives it; listed
        /// in README.md).
        /// </summary>
        private const uint EdidAddress = 0x00000000;

        /// <summary>
        /// Both sender indices are passed as the first and device sender arguments of the request.
        /// </summary>
        private const byte FirstSender = 0;
        private const byte DeviceSender = 0;
        private readonly ComboBox _comboPort;
        private readonly TextBox _textFile;
        private readonly Label _labelState;

        /// <summary>The EDID file offered first.</summary>
        public static string DefaultEDIDFilePath { get; set; }

        public ILCTServerBaseProxy LCTServerProxy { get; set; }

        /// <summary>No hardware: nothing is written.</summary>
        public bool IsDemoMode { get; set; }

        /// <summary>Fills the port list with the sending cards the device service holds.</summary>
        public void UpdateSerialPortComBox()
        {
            // Clearing first keeps repeated calls from listing each port twice.
            _comboPort.Items.Clear();
            if (LCTServerProxy != null && LCTServerProxy.EquipmentTable != null)
            {
                foreach (string port in LCTServerProxy.EquipmentTable.Keys)
                {
                    _comboPort.Items.Add(port);
                }
            }
            // Selects the first port so Write has a target without a user choice; with no ports
            // nothing is selected and Write refuses.
            if (_comboPort.Items.Count > 0)
            {
                _comboPort.SelectedIndex = 0;
            }
            // Fills in the default only when the box is empty, so a path the user already picked
            // survives a refresh.
            if (_textFile.Text.Length == 0)
            {
                _textFile.Text = DefaultEDIDFilePath ?? string.Empty;
            }
        }

        private void WriteEDID()
        {
            // The cast yields null when nothing is selected, which the next check treats as no
            // sending card.
            string port = _comboPort.SelectedItem as string;
            if (IsDemoMode || LCTServerProxy == null || port == null)
            {
                _labelState.Text = "No sending card connected";
                return;
            }
            // An empty or mistyped path fails here before anything is sent.
            if (!File.Exists(_textFile.Text))
            {
                _labelState.Text = "EDID file not found";
                return;
            }
            // The 32-bit address is split into high and low 16-bit halves; for example 0x00120034
            // would pass 0x0012 and 0x0034.
            PackageRequestWriteFile request = new PackageRequestWriteFile(port, 0xFE, FirstSender, DeviceSender, 0, 0,
                (ushort)(EdidAddress >> 16), (ushort)(EdidAddress & 0xFFFF), 0, WriteTimeout, "WriteEDID", true, _textFile.Text, null,
                (s, e) =>
                {
                    // Success needs all three results: packing without error, communication OK and
                    // an acknowledge code of 0.
                    bool ok = e.Request.PackResult == PackageResults.PackWithoutErr && e.Request.CommResult == CommResults.CommunicationOK && e.Request.AckCode == 0;
                    // Posts the result to the UI thread, because the callback is not assumed to
                    // run there.
                    BeginInvoke((MethodInvoker)delegate { _labelState.Text = ok ? "EDID written" : "Writing the EDID failed"; });
                });
            // This runs on the UI thread before any posted callback text, so a later result always
            // replaces "Writing...".
            _labelState.Text = LCTServerProxy.SendRequestWriteFile(request) ? "Writing..." : "The device service did not take the request";
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            // A null font keeps the current font.
            if (font != null)
            {
                Font = font;
            }
        }
    }
}
