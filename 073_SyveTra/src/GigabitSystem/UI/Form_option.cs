using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Options of the selected port's screens: lists the screens of every port and marks the
    /// selected port; localised from the main language file, in the main window's font.
    /// </summary>
    public class Form_option : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly string _mainLangFile;
        private readonly string _protocolLangFile;
        private readonly Font _softwareFont;
        private readonly ListView _listScreens;

        public Form_option(ILCTServerBaseProxy proxy, string selectedPortName, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, string mainLangFile, string protocolLangFile, Font softwareFont)
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _senderRedundancyDic = senderRedundancyDic;
            _mainLangFile = mainLangFile;
            _protocolLangFile = protocolLangFile;
            _softwareFont = softwareFont;
            Text = "Options";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            if (softwareFont != null)
            {
                Font = softwareFont;
            }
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
            MultiLanguageUtils.UpdateLanguage(_mainLangFile, this);
            FillScreenList(_allCommPortLedDisplayDic);
            foreach (ListViewItem item in _listScreens.Items)
            {
                item.Selected = item.Text == _selectedPortName;
            }
        }
    }
}
