using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace Nova.GigabitController.KT8RelaySwitch
{
    /// <summary>
    /// KT8 relay switch of the sending cards: lists the sending cards the device service holds,
    /// whose relays it switches.
    /// </summary>
    public class RelayForm : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly DataGridView _gridSenders;

        public RelayForm(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
            Text = "Sender relay";
            Size = new Size(640, 400);
            _gridSenders = new DataGridView { Name = "dataGridView_senders", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            _gridSenders.Columns.Add("Column_Port", "Port");
            _gridSenders.Columns.Add("Column_Name", "Sending card");
            _gridSenders.Columns.Add("Column_Model", "Model");
            _gridSenders.Columns.Add("Column_SN", "Serial number");
            _gridSenders.Columns.Add("Column_Cards", "Receiving cards");
            Controls.Add(_gridSenders);
            Load += (s, e) => OnLoadJob();
        }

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
            FillSenderList(_proxy);
        }
    }
}
