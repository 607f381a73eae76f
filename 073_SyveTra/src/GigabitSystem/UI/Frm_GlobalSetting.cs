using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Global settings of the screens on the selected sending card port: lists the screens the main
    /// window hands over (type, receiving cards, position) for the settings that apply to all of
    /// them.
    /// </summary>
    public class Frm_GlobalSetting : Form
    {
        private readonly List<ILEDDisplayInfo> _ledDisplayInfoList;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly ListView _listScreens;

        public Frm_GlobalSetting(List<ILEDDisplayInfo> ledDisplayInfoList, ILCTServerBaseProxy proxy, string selectedPortName)
        {
            _ledDisplayInfoList = ledDisplayInfoList;
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            Text = "Global settings";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>No hardware: nothing is sent.</summary>
        public bool IsDemoMode { get; set; }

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
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            displays[_selectedPortName ?? string.Empty] = _ledDisplayInfoList;
            FillScreenList(displays);
        }
    }
}
