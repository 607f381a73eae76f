using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Control
{
    /// <summary>
    /// Module ID display: lists every screen of the physical displays whose receiving cards show
    /// their module IDs.
    /// </summary>
    public class Frm_DisplayModuleID : Form
    {
        private readonly ListView _listScreens;

        public Frm_DisplayModuleID()
        {
            Text = "Module ID";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            Load += (s, e) => OnLoadJob();
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The physical displays whose screens are listed.</summary>
        public List<PhysicalDisplayInfo> PhyDisplayInfoList { get; set; }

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
            if (PhyDisplayInfoList != null)
            {
                foreach (PhysicalDisplayInfo physical in PhyDisplayInfoList)
                {
                    if (physical == null || physical.LedInfoDic == null)
                    {
                        continue;
                    }
                    foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in physical.LedInfoDic)
                    {
                        if (!displays.ContainsKey(port.Key))
                        {
                            displays.Add(port.Key, new List<ILEDDisplayInfo>());
                        }
                        if (port.Value != null)
                        {
                            displays[port.Key].AddRange(port.Value);
                        }
                    }
                }
            }
            FillScreenList(displays);
        }
    }
}
