using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Message.Common;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Cloud (iCare) registration: shows the cloud server of config\CloudServerConfig.xml and the
    /// sending cards that would be registered (the device service's equipment table).
    /// </summary>
    public class FrmPingBossSelect : Form
    {
        private readonly Form _mainForm;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly UserLoginInfo _userLoginInfo;
        private readonly DataGridView _gridSenders;
        private readonly Label _labelHost;

        public FrmPingBossSelect(Form mainForm, ILCTServerBaseProxy proxy, UserLoginInfo userLoginInfo)
        {
            _mainForm = mainForm;
            _proxy = proxy;
            _userLoginInfo = userLoginInfo;
            Text = "Cloud registration";
            Size = new Size(600, 320);
            _gridSenders = new DataGridView { Name = "dataGridView_senders", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            _gridSenders.Columns.Add("Column_Port", "Port");
            _gridSenders.Columns.Add("Column_Name", "Sending card");
            _gridSenders.Columns.Add("Column_Model", "Model");
            _gridSenders.Columns.Add("Column_SN", "Serial number");
            _gridSenders.Columns.Add("Column_Cards", "Receiving cards");
            Controls.Add(_gridSenders);

            _labelHost = new Label { Name = "label_host", Dock = DockStyle.Top, Height = 26 };
            Controls.Add(_labelHost);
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

        /// <summary>The cloud server configuration file beside the program.</summary>
        private static string CloudConfigFile
        {
            get { return System.IO.Path.Combine(Application.StartupPath, "config", "CloudServerConfig.xml"); }
        }

        /// <summary>One element of the cloud configuration (empty when absent).</summary>
        private static string ReadCloudSetting(string name)
        {
            if (!System.IO.File.Exists(CloudConfigFile))
            {
                return string.Empty;
            }
            System.Xml.XmlDocument document = new System.Xml.XmlDocument { XmlResolver = null };
            document.Load(CloudConfigFile);
            System.Xml.XmlNode node = document.SelectSingleNode("/CloudServerConfig/" + name);
            return node == null ? string.Empty : node.InnerText;
        }

        private void OnLoadJob()
        {
            _labelHost.Text = "Cloud server: " + ReadCloudSetting("ICareHost");
            FillSenderList(_proxy);
        }
    }
}
