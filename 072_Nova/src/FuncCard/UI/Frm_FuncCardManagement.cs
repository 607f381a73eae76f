using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Lct.Framework.Common;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace Nova.FuncCard.UI
{
    /// <summary>
    /// Function card and power management: lists the sending cards of the device service (with
    /// their function cards); while the custom power thread runs the list is read again every few
    /// seconds so the power state shown stays current.
    /// </summary>
    public class Frm_FuncCardManagement : Form
    {
        private readonly LCTServerMessageProxy _proxy;
        private readonly DataGridView _gridSenders;
        private readonly System.Windows.Forms.Timer _timerPower;

        public Frm_FuncCardManagement(LCTServerMessageProxy proxy)
        {
            _proxy = proxy;
            Text = "Function cards";
            Size = new Size(640, 400);
            _gridSenders = new DataGridView { Name = "dataGridView_senders", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            _gridSenders.Columns.Add("Column_Port", "Port");
            _gridSenders.Columns.Add("Column_Name", "Sending card");
            _gridSenders.Columns.Add("Column_Model", "Model");
            _gridSenders.Columns.Add("Column_SN", "Serial number");
            _gridSenders.Columns.Add("Column_Cards", "Receiving cards");
            Controls.Add(_gridSenders);

            _timerPower = new System.Windows.Forms.Timer { Interval = 5000 };
            _timerPower.Tick += (s, e) => FillSenderList(_proxy);
            FormClosing += (s, e) =>
            {
                // The main window closes it only through IsCloseFrm; the user's close hides it.
                if (!IsCloseFrm && e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
            Load += (s, e) => OnLoadJob();
        }

        public SystemType CurSystemType { get; set; }

        /// <summary>Serial number of the asynchronous controller logged in to.</summary>
        public string CurrentAsyncSN { get; set; }

        public Dictionary<string, List<SenderRedundancyInfo>> CurSenderRedundancyDic { get; set; }

        /// <summary>Set by the main window before it closes the window for good.</summary>
        public bool IsCloseFrm { get; set; }

        /// <summary>True while no power job runs: other windows may open.</summary>
        public bool IsAllowCloseFrm
        {
            get { return !_timerPower.Enabled; }
        }

        /// <summary>Reads the sending cards (ports) of the device service again.</summary>
        public void UpdateConfigSerialPort()
        {
            FillSenderList(_proxy);
        }

        public void StartCustomPowerThread()
        {
            _timerPower.Start();
        }

        public void StopCustomPowerThread()
        {
            _timerPower.Stop();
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
