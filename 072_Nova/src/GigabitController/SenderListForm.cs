using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace Nova.GigabitController
{
    /// <summary>
    /// Base of the windows that list the sending cards the device service holds (port, name, model,
    /// serial number, receiving cards): the list is filled when the window loads (OnLoadJob), from
    /// the proxy handed over unless the window reads it elsewhere.
    /// </summary>
    public class SenderListForm : Form
    {
        private readonly ILCTServerBaseProxy _proxy;

        protected SenderListForm(string text, ILCTServerBaseProxy proxy, int width = 640, int height = 400)
        {
            _proxy = proxy;
            Text = text;
            Size = new Size(width, height);
            GridSenders = new DataGridView { Name = "dataGridView_senders", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            GridSenders.Columns.Add("Column_Port", "Port");
            GridSenders.Columns.Add("Column_Name", "Sending card");
            GridSenders.Columns.Add("Column_Model", "Model");
            GridSenders.Columns.Add("Column_SN", "Serial number");
            GridSenders.Columns.Add("Column_Cards", "Receiving cards");
            Controls.Add(GridSenders);
            Load += (s, e) => OnLoadJob();
        }

        protected DataGridView GridSenders { get; }

        /// <summary>One row per sending card the device service holds.</summary>
        protected void FillSenderList(ILCTServerBaseProxy proxy)
        {
            GridSenders.Rows.Clear();
            if (proxy == null || proxy.EquipmentTable == null)
            {
                return;
            }
            foreach (KeyValuePair<string, EquipmentInfo> item in proxy.EquipmentTable)
            {
                EquipmentInfo info = item.Value;
                if (info == null)
                {
                    GridSenders.Rows.Add(item.Key);
                    continue;
                }
                GridSenders.Rows.Add(item.Key, info.SenderName, "0x" + info.ModuleID.ToString("X4"), info.FirstSenderSN, info.EquipTypeCount);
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

        protected virtual void OnLoadJob()
        {
            FillSenderList(_proxy);
        }
    }
}
