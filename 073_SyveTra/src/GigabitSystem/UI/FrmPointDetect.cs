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
    /// Point (LED) detection: lists the screens of every port whose receiving cards check their
    /// LEDs, with the chip data and detection settings the main window sets; it tells the main
    /// window when a detection begins and ends (monitoring pauses meanwhile).
    /// </summary>
    public class FrmPointDetect : Form
    {
        private readonly ListView _listScreens;

        public FrmPointDetect()
        {
            Text = "Point detection";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            FormClosing += (s, e) => e.Cancel = !IsCloseWindow && !IsAllowCloseWin;
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The driver chips' built-in properties (which chips support point detection).</summary>
        public static Dictionary<ChipType, ChipInfo> ChipInherentDict { get; set; }

        /// <summary>The detection settings of the program configuration.</summary>
        public static Dictionary<string, PointDetectConfig> PointDetectConfigDict { get; set; }

        public event EventHandler BeginDetectEvent;

        public event EventHandler CompletedDetectEvent;

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public bool IsDemoMode { get; set; }

        public bool IsNoHardWare { get; set; }

        /// <summary>True while no detection runs: the window may be closed.</summary>
        public bool IsAllowCloseWin
        {
            get { return !_isDetecting; }
        }

        /// <summary>Set by the main window when it closes: the window closes even during a detection.</summary>
        public bool IsCloseWindow { get; set; }

        private bool _isDetecting;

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
        }
    }
}
