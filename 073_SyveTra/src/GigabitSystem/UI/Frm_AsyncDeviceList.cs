using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Lct.Framework.Common;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Log-in to an asynchronous controller: lists the controllers the device service holds by
    /// serial number; on OK, SelectDeviceInfo is the one chosen.
    /// </summary>
    public class Frm_AsyncDeviceList : Form
    {
        private readonly DataGridView _gridSenders;

        public Frm_AsyncDeviceList()
        {
            Text = "Asynchronous controllers";
            Size = new Size(640, 400);
            _gridSenders = new DataGridView { Name = "dataGridView_senders", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            _gridSenders.Columns.Add("Column_Port", "Port");
            _gridSenders.Columns.Add("Column_Name", "Sending card");
            _gridSenders.Columns.Add("Column_Model", "Model");
            _gridSenders.Columns.Add("Column_SN", "Serial number");
            _gridSenders.Columns.Add("Column_Cards", "Receiving cards");
            Controls.Add(_gridSenders);

            Button buttonOK = new Button { Name = "button_ok", Text = "Log in", Dock = DockStyle.Bottom, Height = 30 };
            buttonOK.Click += (s, e) =>
            {
                if (_gridSenders.CurrentRow == null || _gridSenders.CurrentRow.Cells[3].Value == null)
                {
                    return;
                }
                SelectDeviceInfo = new AsyncDeviceInfo { Sn = _gridSenders.CurrentRow.Cells[3].Value.ToString() };
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(buttonOK);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The device service as an asynchronous-device proxy.</summary>
        public ILCTServerMessageProxyAsyncDevice DeviceProxy { get; set; }

        public ILCTServerBaseProxy Proxy { get; set; }

        /// <summary>The controller chosen (null until OK).</summary>
        public AsyncDeviceInfo SelectDeviceInfo { get; private set; }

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

        private void OnLoadJob()
        {
            FillSenderList(Proxy);
        }
    }
}
