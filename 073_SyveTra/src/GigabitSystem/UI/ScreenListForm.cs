using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Base of the windows that list the screens of each port (port, screen number, type, receiving
    /// cards, position) in a list view filling the window.
    /// </summary>
    public class ScreenListForm : Form
    {
        protected ScreenListForm(string text, int width = 640, int height = 400)
        {
            Text = text;
            Size = new Size(width, height);
            ListScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                ListScreens.Columns.Add(column, 110);
            }
            Controls.Add(ListScreens);
        }

        protected ListView ListScreens { get; }

        /// <summary>One row per screen of each port: port, screen number, type, receiving cards, position.</summary>
        protected void FillScreenList(Dictionary<string, List<ILEDDisplayInfo>> displays)
        {
            ListScreens.Items.Clear();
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
                    ListScreens.Items.Add(new ListViewItem(new[] { port.Key, (i + 1).ToString(), info.Type.ToString(), info.ScannerCount.ToString(), position.X + ", " + position.Y }));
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

        /// <summary>The screens of every physical display, grouped by port.</summary>
        protected static Dictionary<string, List<ILEDDisplayInfo>> ScreensOf(List<PhysicalDisplayInfo> physicalDisplays)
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
    }
}
