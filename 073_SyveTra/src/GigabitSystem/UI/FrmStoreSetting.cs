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
    /// Picture pre-store: lists the screens of every port and the pre-store settings of the program
    /// configuration (one line each).
    /// </summary>
    public class FrmStoreSetting : Form
    {
        private readonly ListView _listScreens;
        private readonly ListBox _listSettings;

        public FrmStoreSetting()
        {
            Text = "Picture pre-store";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);

            _listSettings = new ListBox { Name = "listBox_settings", Dock = DockStyle.Bottom, Height = 100 };
            Controls.Add(_listSettings);
            Load += (s, e) => OnLoadJob();
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The pre-store settings of the program configuration, by key.</summary>
        public Dictionary<string, PicturePrestoreConfig> PicturePrestoreConfigDict { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public bool IsDemoMode { get; set; }

        /// <summary>Nothing is being stored: the window may be closed.</summary>
        public bool IsAllowCloseWin
        {
            get { return true; }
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
            FillScreenList(AllCommPortLedDisplayDic);
            _listSettings.Items.Clear();
            if (PicturePrestoreConfigDict != null)
            {
                foreach (string key in PicturePrestoreConfigDict.Keys)
                {
                    _listSettings.Items.Add(key);
                }
            }
        }
    }
}
