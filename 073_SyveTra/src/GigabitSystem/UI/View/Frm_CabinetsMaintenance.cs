using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.View
{
    /// <summary>
    /// Cabinet maintenance of one port: lists the screens of the port chosen in Frm_COMSelect
    /// (type, receiving cards, position).
    /// </summary>
    public class Frm_CabinetsMaintenance : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly List<ILEDDisplayInfo> _ledDisplayInfo;
        private readonly string _selectedPortName;
        private readonly ListView _listScreens;

        public Frm_CabinetsMaintenance(ILCTServerBaseProxy proxy, List<ILEDDisplayInfo> ledDisplayInfo, string selectedPortName)
        {
            _proxy = proxy;
            _ledDisplayInfo = ledDisplayInfo;
            _selectedPortName = selectedPortName;
            Text = "Cabinet maintenance";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>One row per screen of each port: port, screen number, type, receiving cards, position.</summary>
        private void FillScreenList(Dictionary<string, List<ILEDDisplayInfo>> displays)
        {
            _listScreens.Items.Clear();
            if (displays == null)
            {
                return;
            }
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in displays)
            {
                if (port.Value == null)
                {
                    continue;
                }
                for (int i = 0; i < port.Value.Count; i++)
                {
                    ILEDDisplayInfo info = port.Value[i];
                    if (info == null)
                    {
                        continue;
                    }
                    Point position = info.GetScreenPosition();
                    _listScreens.Items.Add(new ListViewItem(new[] { port.Key, (i + 1).ToString(), info.Type.ToString(), info.ScannerCount.ToString(), position.X + ", " + position.Y }));
                }
            }
        }

        public void UpdateLanguage(string langFile)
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
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            displays[_selectedPortName ?? string.Empty] = _ledDisplayInfo;
            FillScreenList(displays);
        }
    }
}
