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
    /// Picture control of the physical displays: lists every screen of each physical display (port,
    /// type, receiving cards, position) the main window hands over; ReLoadUI shows the current list
    /// again.
    /// </summary>
    public class Frm_ScreenCtrl : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly NSCardType _hwCardType;
        private readonly List<PhysicalDisplayInfo> _physicalDisplayInfoList;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly ListView _listScreens;

        public Frm_ScreenCtrl(ILCTServerBaseProxy proxy, NSCardType hwCardType, List<PhysicalDisplayInfo> physicalDisplayInfoList, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
        {
            _proxy = proxy;
            _hwCardType = hwCardType;
            _physicalDisplayInfoList = physicalDisplayInfoList;
            _senderRedundancyDic = senderRedundancyDic;
            Text = "Picture control";
            Size = new Size(640, 400);
            PhysicalDisplayInfoList = physicalDisplayInfoList;

            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The physical displays shown; the main window replaces it when the screens change.</summary>
        public List<PhysicalDisplayInfo> PhysicalDisplayInfoList { get; set; }

        /// <summary>Shows PhysicalDisplayInfoList again.</summary>
        public void ReLoadUI()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            if (PhysicalDisplayInfoList != null)
            {
                foreach (PhysicalDisplayInfo physical in PhysicalDisplayInfoList)
                {
                    if (physical == null || physical.LedInfoDic == null)
                    {
                        continue;
                    }
                    foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in physical.LedInfoDic)
                    {
                        List<ILEDDisplayInfo> list;
                        if (!displays.TryGetValue(port.Key, out list))
                        {
                            list = new List<ILEDDisplayInfo>();
                            displays.Add(port.Key, list);
                        }
                        if (port.Value != null)
                        {
                            list.AddRange(port.Value);
                        }
                    }
                }
            }
            FillScreenList(displays);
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
            ReLoadUI();
        }
    }
}
