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
    /// Screen effect adjustment: lists the screens of the physical displays handed over by
    /// Initialize, each with its port; SetReLoadFileStr keeps the language files used when it
    /// reloads.
    /// </summary>
    public class Form_ScreenEffectAdjust : Form
    {
        private readonly ListView _listScreens;

        public Form_ScreenEffectAdjust()
        {
            Text = "Screen effect";
            Size = new Size(640, 400);
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
        }

        private ILCTServerBaseProxy _proxy;
        private Dictionary<string, SenderProperty> _senderPropDict;
        private string _reloadLangFile;
        private string _reloadProtocolLangFile;
        private string _langFlag;

        /// <summary>Hands over the device service, the physical displays and each port's sending card, and shows the screens.</summary>
        public void Initialize(ILCTServerBaseProxy proxy, List<PhysicalDisplayInfo> physicalDisplayInfoList, Dictionary<string, SenderProperty> senderPropDict)
        {
            _proxy = proxy;
            _senderPropDict = senderPropDict;
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            if (physicalDisplayInfoList != null)
            {
                foreach (PhysicalDisplayInfo physical in physicalDisplayInfoList)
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

        /// <summary>The language files and language flag used when the window reloads its texts.</summary>
        public void SetReLoadFileStr(string langFile, string protocolLangFile, string langFlag)
        {
            _reloadLangFile = langFile;
            _reloadProtocolLangFile = protocolLangFile;
            _langFlag = langFlag;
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
    }
}
