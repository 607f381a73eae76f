using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace Nova.GigabitController.ThermalCompensation
{
    /// <summary>
    /// Thermal compensation: lists the screens of every port (or, without those, the selected
    /// port's screens) whose brightness is compensated for cabinet temperature.
    /// </summary>
    public class Frm_ThermalCompensation : Form
    {
        private readonly ListView _listScreens;

        public Frm_ThermalCompensation()
        {
            Text = "Thermal compensation";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The screens of the selected port.</summary>
        public List<ILEDDisplayInfo> LEDDisplayInfo { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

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

        private void OnLoadJob()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = AllCommPortLedDisplayDic;
            if ((displays == null || displays.Count == 0) && LEDDisplayInfo != null)
            {
                displays = new Dictionary<string, List<ILEDDisplayInfo>> { { string.Empty, LEDDisplayInfo } };
            }
            FillScreenList(displays);
        }
    }
}
