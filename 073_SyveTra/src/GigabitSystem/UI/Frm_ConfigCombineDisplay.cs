/*
 * Lists every port's screens above and, below them, one line per port with its sending-card serial
 * number followed by one line per combined display. Combine builds a combined display from the
 * selected screens, keeping each screen's port, index, position and size. It stores the display
 * only when it holds at least two screens. Delete maps the selected line back to a combined
 * display by skipping the serial-number lines. Each change saves the whole list to the
 * configuration file and rebuilds the lower list.
 */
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
    /// Combined displays: lists the screens of every port and, below, the combined (super) displays
    /// with the number of screens each joins, and the serial number of each port's sending card.
    /// The screens selected above are joined into a new combined display ("Combine"); the selected
    /// combined display is removed ("Delete"). Each change is written to
    /// ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, which the main window watches.
    /// </summary>
    public class Frm_ConfigCombineDisplay : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        /// <summary>
        /// A null argument becomes a new empty list, so Combine and Delete always have a list to
        /// change.
        /// </summary>
        private readonly List<SupperDisplayInfo> _supperDisplayInfoList;
        private readonly Dictionary<string, string> _commPortSNDic;
        private readonly ListBox _listCombined;
        /// <summary>
        /// The number of serial-number lines at the top of the lower list; Delete subtracts it to
        /// find the combined display.
        /// </summary>
        private int _snLineCount;

        public Frm_ConfigCombineDisplay(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, List<SupperDisplayInfo> supperDisplayInfoList, Dictionary<string, string> commPortSNDic)
            : base("Combined displays", 680, 460)
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _supperDisplayInfoList = supperDisplayInfoList ?? new List<SupperDisplayInfo>();
            _commPortSNDic = commPortSNDic;

            _listCombined = new ListBox { Name = "listBox_combined", Dock = DockStyle.Bottom, Height = 110 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            Button combine = new Button { Name = "button_combine", Text = "Combine", AutoSize = true };
            Button delete = new Button { Name = "button_delete", Text = "Delete", AutoSize = true };
            combine.Click += (s, e) => CombineSelectedScreens();
            delete.Click += (s, e) => DeleteSelectedCombined();
            buttons.Controls.AddRange(new System.Windows.Forms.Control[] { combine, delete });
            Controls.Add(buttons);
            Controls.Add(_listCombined);
            Load += (s, e) => OnLoadJob();
        }

        private void OnLoadJob()
        {
            FillScreenList(_allCommPortLedDisplayDic);
            // Rebuilt from scratch each time, so it also serves as the refresh after a save.
            _listCombined.Items.Clear();
            if (_commPortSNDic != null)
            {
                foreach (KeyValuePair<string, string> port in _commPortSNDic)
                {
                    _listCombined.Items.Add(string.Format("{0}: SN {1}", port.Key, port.Value));
                }
            }
            _snLineCount = _listCombined.Items.Count;
            if (_supperDisplayInfoList != null)
            {
                for (int i = 0; i < _supperDisplayInfoList.Count; i++)
                {
                    SupperDisplayInfo combined = _supperDisplayInfoList[i];
                    // The displays are numbered from 1 in the list; a null entry is shown with 0
                    // screens.
                    _listCombined.Items.Add(string.Format("Combined display {0}: {1} screens", i + 1, combined == null ? 0 : combined.ScreenCount));
                }
            }
        }

        /// <summary>Joins the selected screens (port, screen index, place and size) into a new combined display and saves the file.</summary>
        private void CombineSelectedScreens()
        {
            SupperDisplayInfo combined = new SupperDisplayInfo();
            foreach (ListViewItem item in ListScreens.SelectedItems)
            {
                // The screen column is 1-based, so screen 1 becomes index 0 in the port's list.
                int index = int.Parse(item.SubItems[1].Text) - 1;
                // The item text is the port name in the first column; it is used as the key into
                // the port-to-screens map.
                ILEDDisplayInfo screen = _allCommPortLedDisplayDic[item.Text][index];
                Point position = screen.GetScreenPosition();
                Size size = screen.GetScreenSize();
                combined.LedScreenInfoList.Add(new OneScreenInfoOfSupperDisplay
                {
                    CommPortName = item.Text, ScreenIndex = index, ScreenX = position.X, ScreenY = position.Y, ScreenWidth = size.Width, ScreenHeight = size.Height
                });
            }
            // With fewer than two screens, nothing is added and nothing is saved.
            if (combined.ScreenCount < 2)
            {
                return;
            }
            _supperDisplayInfoList.Add(combined);
            SaveAndShow();
        }

        private void DeleteSelectedCombined()
        {
            // With two serial-number lines, selecting the third line (index 2) gives combined
            // display 0. Selecting a serial-number line or nothing (-1) gives a negative index,
            // which is ignored.
            int index = _listCombined.SelectedIndex - _snLineCount;
            if (index >= 0 && index < _supperDisplayInfoList.Count)
            {
                _supperDisplayInfoList.RemoveAt(index);
                SaveAndShow();
            }
        }

        private void SaveAndShow()
        {
            // The whole list is written each time, so the file always matches what the window
            // shows.
            SupperDisplayConfigFile.SaveAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, _supperDisplayInfoList);
            // Reloading also refills the screen list, which clears the screen selection.
            OnLoadJob();
        }
    }
}
