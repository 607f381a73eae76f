using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Controller cabinet configuration file import: lists the sending cards the device service
    /// holds and lets the user pick the cabinet configuration file to import.
    /// </summary>
    public class Frm_Sender660Setting : Form
    {
        private readonly DataGridView _gridSenders;
        private readonly Label _labelFile;

        public Frm_Sender660Setting()
        {
            Text = "Cabinet configuration";
            Size = new Size(640, 400);
            _gridSenders = new DataGridView { Name = "dataGridView_senders", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            _gridSenders.Columns.Add("Column_Port", "Port");
            _gridSenders.Columns.Add("Column_Name", "Sending card");
            _gridSenders.Columns.Add("Column_Model", "Model");
            _gridSenders.Columns.Add("Column_SN", "Serial number");
            _gridSenders.Columns.Add("Column_Cards", "Receiving cards");
            Controls.Add(_gridSenders);

            Button buttonOpen = new Button { Name = "button_open", Text = "Cabinet configuration file...", Dock = DockStyle.Bottom, Height = 30 };
            _labelFile = new Label { Name = "label_file", Dock = DockStyle.Bottom, Height = 22 };
            buttonOpen.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _labelFile.Text = dialog.FileName;
                    }
                }
            };
            Controls.Add(_labelFile);
            Controls.Add(buttonOpen);
            Load += (s, e) => OnLoadJob();
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>No hardware: nothing is sent.</summary>
        public bool IsDemoMode { get; set; }

        /// <summary>One row per sending card the device service holds.</summary>
        private void FillSenderList(ILCTServerBaseProxy proxy)
        {
            _gridSenders.Rows.Clear();
            if (proxy == null || proxy.EquipmentTable == null)
            {
                return;
            }
            foreach (KeyValuePair<string, EquipmentInfo> item in proxy.EquipmentTable)
            {
                EquipmentInfo info = item.Value;
                if (info == null)
                {
                    _gridSenders.Rows.Add(item.Key);
                    continue;
                }
                _gridSenders.Rows.Add(item.Key, info.SenderName, "0x" + info.ModuleID.ToString("X4"), info.FirstSenderSN, info.EquipTypeCount);
            }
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
            FillSenderList(ServerProxy);
        }
    }
}
