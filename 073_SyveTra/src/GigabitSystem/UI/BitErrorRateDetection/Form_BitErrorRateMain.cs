using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.BitErrorRateDetection
{
    /// <summary>
    /// Bit error rate detection: lists the screens of every port whose links are checked; the
    /// language file handed over localises the window.
    /// </summary>
    public class Form_BitErrorRateMain : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly string _langFile;
        private readonly ListView _listScreens;

        public Form_BitErrorRateMain(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, string langFile)
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _langFile = langFile;
            Text = "Bit error rate";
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

        private void OnLoadJob()
        {
            MultiLanguageUtils.UpdateLanguage(_langFile, this);
            FillScreenList(_allCommPortLedDisplayDic);
        }
    }
}
