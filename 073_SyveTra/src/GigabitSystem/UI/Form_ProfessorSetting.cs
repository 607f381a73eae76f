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
    /// Advanced colour settings: lists the screens of the physical displays handed over;
    /// ReadDataFinishEvent tells the main window the screens were read.
    /// </summary>
    public class Form_ProfessorSetting : Form
    {
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly ListView _listScreens;

        public Form_ProfessorSetting(Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
        {
            _senderRedundancyDic = senderRedundancyDic;
            Text = "Advanced colour settings";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>Raised once the screens are read and shown.</summary>
        public event Action ReadDataFinishEvent;

        public bool IsDemoMode { get; set; }

        /// <summary>What the main window saves to the hardware afterwards.</summary>
        public SaveDataToHWInfo SaveInfoToHW { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The driver chips' built-in properties (gain steps per chip).</summary>
        public Dictionary<ChipType, ChipInfo> ScreenGainStepInfoDict { get; set; }

        public List<PhysicalDisplayInfo> PhysicalDisplayInfoList { get; set; }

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

        /// <summary>The screens of every physical display, grouped by port.</summary>
        private static Dictionary<string, List<ILEDDisplayInfo>> ScreensOf(List<PhysicalDisplayInfo> physicalDisplays)
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            if (physicalDisplays == null)
            {
                return displays;
            }
            foreach (PhysicalDisplayInfo physical in physicalDisplays)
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
            return displays;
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
            FillScreenList(ScreensOf(PhysicalDisplayInfoList));
            Action handler = ReadDataFinishEvent;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
