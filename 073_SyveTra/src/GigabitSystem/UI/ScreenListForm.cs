using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.LEDScreenConfig;
using SyveTra.Message.Client;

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
                    ListScreens.Items.Add(new ListViewItem(new[] { port.Key, (i + 1).ToString(), info.Type.ToString(), info.ScannerCount.ToString(), position.X + ", " + position.Y }) { Tag = new KeyValuePair<string, ILEDDisplayInfo>(port.Key, info) });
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

        /// <summary>
        /// The selected screen's addresses as the main window's GetScreenAllPort gives them: each
        /// port of the screen (sending card, output port), then the redundancy ports backing them;
        /// card 0 for a read, every card (SystemAddress.SCANBOARD_BROADCAST_ADDRESS) for a write.
        /// Null when no screen is selected or it has no port.
        /// </summary>
        protected List<ScannerAddr> SelectedScreenScanners(Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, bool isRead)
        {
            if (ListScreens.SelectedItems.Count == 0 || !(ListScreens.SelectedItems[0].Tag is KeyValuePair<string, ILEDDisplayInfo> screen)
                || !screen.Value.GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> ports))
            {
                return null;
            }
            ushort card = isRead ? (ushort)0 : SystemAddress.SCANBOARD_BROADCAST_ADDRESS;
            List<ScannerAddr> scanners = ports.Select(p => new ScannerAddr(screen.Key, p.SenderIndex, p.PortIndex, card)).ToList();
            if (senderRedundancyDic != null && senderRedundancyDic.TryGetValue(screen.Key, out List<SenderRedundancyInfo> slaves) && slaves != null)
            {
                scanners.AddRange(slaves.Where(w => ports.Any(p => p.SenderIndex == w.MasterSenderIndex && p.PortIndex == w.MasterPortIndex))
                    .Select(w => new ScannerAddr(screen.Key, w.SlaveSenderIndex, w.SlavePortIndex, card)).ToList());
            }
            return scanners;
        }

        /// <summary>
        /// Reads length bytes at address from the selected screen's first card that has a sending
        /// card (as the main window's ReadBrightness), then runs shown with them on the window's
        /// thread; shown does not run when no screen is selected or no acknowledged reply came.
        /// </summary>
        protected void ReadSelectedScreen(ILCTServerBaseProxy proxy, uint address, int length, string tag, Action<byte[]> shown)
        {
            ScannerAddr first = SelectedScreenScanners(null, true)?.FirstOrDefault(a => a.SenderIndex != 255);
            if (first == null)
            {
                return;
            }
            ScannerReader.ReadAllScannerData(proxy, new List<ScannerAddr> { first }, new ReadDataStruct(address, length, tag, 1000)).Then(res =>
            {
                PackageRequestReadData read = res.FirstOrDefault();
                if (read != null && read.PackResult == PackageResults.PK_METHODACK && read.CommResult == Nova.IO.Port.CommResults.CR_SUCCESS && read.AckCode == 0
                    && read.Data != null && read.Data.Length >= length && IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new Action(() => shown(read.Data)));
                }
            });
        }
    }
}
