using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Screen configuration of a TV (complex) card: shows the one screen of the port handed over
    /// (type, receiving cards, position) and the frame rate it runs at.
    /// </summary>
    public class Frm_TVScreenConfig : Form
    {
        private readonly string _selectedPortName;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly ComplexLEDDisplayInfo _ledDisplayInfo;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly int _fieldRate;
        private readonly ListView _listScreens;
        private readonly Label _labelRate;

        public Frm_TVScreenConfig(string selectedPortName, ILCTServerBaseProxy proxy, ComplexLEDDisplayInfo ledDisplayInfo, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, int fieldRate)
        {
            _selectedPortName = selectedPortName;
            _proxy = proxy;
            _ledDisplayInfo = ledDisplayInfo;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            _fieldRate = fieldRate;
            Text = "TV screen configuration";
            Size = new Size(600, 260);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);

            _labelRate = new Label { Name = "label_rate", Dock = DockStyle.Bottom, Height = 24 };
            Controls.Add(_labelRate);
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

        private void OnLoadJob()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            if (_ledDisplayInfo != null)
            {
                displays.Add(_selectedPortName ?? string.Empty, new List<ILEDDisplayInfo> { _ledDisplayInfo });
            }
            FillScreenList(displays);
            _labelRate.Text = string.Format("Frame rate: {0} Hz", _fieldRate);
        }
    }
}
