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
    /// Bright and dark line adjustment: lists the screens of every port with the timing it works
    /// from (driver chip, scan type, GCLK cycle, sub-fields, refreshes per frame, frame rate)
    /// handed over by the main window.
    /// </summary>
    public class Form_AdjustLines : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly Dictionary<string, SenderProperty> _senderPropDict;
        private readonly ListView _listScreens;
        private readonly Label _labelTiming;

        public Form_AdjustLines(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, Dictionary<string, SenderProperty> senderPropDict)
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _senderPropDict = senderPropDict;
            Text = "Bright and dark lines";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);

            _labelTiming = new Label { Name = "label_timing", Dock = DockStyle.Bottom, Height = 24 };
            Controls.Add(_labelTiming);
            Load += (s, e) => OnLoadJob();
        }

        public ChipType DriverChipType { get; set; }

        public ScanType ScanType { get; set; }

        public int gclkUnitCycle { get; set; }

        public int partNumPerRef { get; set; }

        public int refNumPerVs { get; set; }

        public int FieldRate { get; set; }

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
            FillScreenList(_allCommPortLedDisplayDic);
            _labelTiming.Text = string.Format("Chip {0}, scan {1}, GCLK {2}, sub-fields {3}, refreshes {4}, {5} Hz", DriverChipType, ScanType, gclkUnitCycle, partNumPerRef, refNumPerVs, FieldRate);
        }
    }
}
