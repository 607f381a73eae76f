/*
 * Builds its controls in code, fills a list of comm-port and display pairs when the form loads,
 * and links the screen combo box, the switch check box and the device calls. Choosing a screen
 * reads the switch state from the first target of that screen and sets the check box with its
 * event suppressed. Toggling the check box writes the new state to every sending-card and
 * output-port target of the screen. A busy flag held during a write makes closing refused, and
 * IsMainFormOkClose records whether the close went ahead. AllCommPortLedDisplayDic,
 * SelectedPortName and ServerProxy need to be set before the form loads, because FillScreens runs
 * in OnLoad and reading the state needs the proxy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LCT.Utils.Models;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Multi-batch control of three-colour screens (opened by the main window when no screen
    /// supports four-colour adjustment, or when the user picks three colours): lists the screens
    /// of every comm port and switches the receiving cards' multi-batch coefficients on or off for
    /// the chosen screen, reading the current state from its first cabinet.
    /// </summary>
    public class Frm_MultiBatchControl : Form
    {
        private readonly ComboBox _comboBoxScreen;
        private readonly CheckBox _checkBoxSwitch;
        private readonly Label _labelStatus;
        /// <summary>
        /// Parallel to the combo box items: combo index i always stands for _screens[i], because
        /// FillScreens clears both and adds to both together.
        /// </summary>
        private readonly List<KeyValuePair<string, ILEDDisplayInfo>> _screens = new List<KeyValuePair<string, ILEDDisplayInfo>>();
        /// <summary>
        /// True only while ReadSwitch sets the check box from the device, so the CheckedChanged
        /// handler does not write back the value just read.
        /// </summary>
        private bool _suppressEvents;
        /// <summary>
        /// True only during WriteSwitch's device call; OnFormClosing cancels any close while it is
        /// set.
        /// </summary>
        private bool _busy;

        public Frm_MultiBatchControl()
        {
            Text = "Multi-batch control";
            Size = new Size(420, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;

            Label labelScreen = new Label { Name = "label_Screen", Text = "Screen", Location = new Point(12, 16), Size = new Size(80, 22) };
            _comboBoxScreen = new ComboBox { Name = "comboBox_Screen", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(96, 12), Size = new Size(296, 22) };
            // This also fires when FillScreens selects index 0, so the first screen's state is
            // read as soon as the form loads.
            _comboBoxScreen.SelectedIndexChanged += (s, e) => ReadSwitch();
            _checkBoxSwitch = new CheckBox { Name = "checkBox_MultiBatchSwitch", Text = "Multi-batch adjustment on", Location = new Point(96, 46), Size = new Size(296, 24) };
            // CheckedChanged fires for user clicks and for code that sets Checked; WriteSwitch
            // filters out the latter through _suppressEvents.
            _checkBoxSwitch.CheckedChanged += (s, e) => WriteSwitch();
            _labelStatus = new Label { Name = "label_Status", Location = new Point(12, 80), Size = new Size(380, 40) };
            Controls.AddRange(new System.Windows.Forms.Control[] { labelScreen, _comboBoxScreen, _checkBoxSwitch, _labelStatus });
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public string SelectedPortName { get; set; }

        /// <summary>Screens of each comm port, as the main window configured them.</summary>
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        /// <summary>False while closing was refused (a device write still running); the main window then keeps its module.</summary>
        public bool IsMainFormOkClose { get; private set; }

        /// <summary>The screen the switch acts on (comm port and display), null when none.</summary>
        public KeyValuePair<string, ILEDDisplayInfo>? SelectedScreen
        {
            get
            {
                int i = _comboBoxScreen.SelectedIndex;
                // Index -1 (nothing selected) or an index past the list gives null; the nullable
                // wrapper is needed because KeyValuePair is a struct.
                return i >= 0 && i < _screens.Count ? _screens[i] : (KeyValuePair<string, ILEDDisplayInfo>?)null;
            }
        }

        public void UpdateLanguage(string langFile, string protocalLangFile)
        {
            if (!string.IsNullOrEmpty(langFile))
            {
                MultiLanguageUtils.UpdateLanguage(langFile, this);
            }
        }

        public void UpdateFont(Font font)
        {
            if (font != null)
            {
                Font = font;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillScreens();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_busy)
            {
                e.Cancel = true;
            }
            // Taken before base.OnFormClosing raises the FormClosing event, so it reflects the
            // busy check and the Cancel value passed in.
            IsMainFormOkClose = !e.Cancel;
            base.OnFormClosing(e);
        }

        /// <summary>Lists every screen, the selected comm port's first.</summary>
        private void FillScreens()
        {
            _screens.Clear();
            _comboBoxScreen.Items.Clear();
            if (AllCommPortLedDisplayDic == null)
            {
                return;
            }
            // The keys are copied into a list so the selected port can be moved to the front, e.g.
            // keys COM3, COM1, COM5 with COM1 selected give COM1, COM3, COM5; Remove returns false
            // for an unknown name and the order stays as it is.
            List<string> ports = new List<string>(AllCommPortLedDisplayDic.Keys);
            if (!string.IsNullOrEmpty(SelectedPortName) && ports.Remove(SelectedPortName))
            {
                ports.Insert(0, SelectedPortName);
            }
            foreach (string port in ports)
            {
                List<ILEDDisplayInfo> displays = AllCommPortLedDisplayDic[port];
                // A null display list adds nothing; null entries are skipped but still count, so
                // [A, null, B] on COM1 lists "COM1 - 1" and "COM1 - 3".
                for (int i = 0; displays != null && i < displays.Count; i++)
                {
                    if (displays[i] == null)
                    {
                        continue;
                    }
                    _screens.Add(new KeyValuePair<string, ILEDDisplayInfo>(port, displays[i]));
                    _comboBoxScreen.Items.Add(port + " - " + (i + 1));
                }
            }
            if (_comboBoxScreen.Items.Count > 0)
            {
                // Selecting here raises SelectedIndexChanged and with it ReadSwitch; with no
                // screens nothing is selected and the check box is left as it is.
                _comboBoxScreen.SelectedIndex = 0;
            }
        }

        /// <summary>One target per sending card and output port of the screen (every card on the port is reached by broadcast).</summary>
        private static List<ScanBoardPositionNew> PortTargets(string portName, ILEDDisplayInfo display)
        {
            List<ScanBoardPositionNew> targets = new List<ScanBoardPositionNew>();
            HashSet<int> seen = new HashSet<int>();
            // Sender and output port are packed into one key, e.g. sender 1 and port 2 give 1 << 8
            // | 2 = 258, so each pair yields one target, carrying the ConnectIndex of the first
            // card met on it; cards whose SenderIndex equals byte.MaxValue are skipped.
            for (int i = 0; i < display.ScannerCount; i++)
            {
                ScanBoardRegionInfo sb = display[i];
                if (sb == null || sb.SenderIndex == byte.MaxValue || !seen.Add(sb.SenderIndex << 8 | sb.PortIndex))
                {
                    continue;
                }
                targets.Add(new ScanBoardPositionNew { SelectedPortName = portName, SenderIndex = sb.SenderIndex, PortIndex = sb.PortIndex, ScanBdIndex = sb.ConnectIndex });
            }
            return targets;
        }

        private void ReadSwitch()
        {
            KeyValuePair<string, ILEDDisplayInfo>? screen = SelectedScreen;
            if (screen == null || ServerProxy == null)
            {
                return;
            }
            List<ScanBoardPositionNew> targets = PortTargets(screen.Value.Key, screen.Value.Value);
            bool on;
            // Only the first target is read; with no targets or a failed read the message is shown
            // and the check box keeps its previous state.
            if (targets.Count == 0 || !new FourColorHwClient(ServerProxy).TryReadMultiBatchSwitch(targets[0], out on))
            {
                _labelStatus.Text = "The screen's receiving cards did not answer.";
                return;
            }
            // The flag brackets the assignment so the CheckedChanged raised by it returns early in
            // WriteSwitch.
            _suppressEvents = true;
            _checkBoxSwitch.Checked = on;
            _suppressEvents = false;
            _labelStatus.Text = string.Empty;
        }

        private void WriteSwitch()
        {
            KeyValuePair<string, ILEDDisplayInfo>? screen = SelectedScreen;
            // The _suppressEvents test comes first so a state just read from the device is never
            // written back.
            if (_suppressEvents || screen == null || ServerProxy == null)
            {
                return;
            }
            _busy = true;
            // The previous cursor is kept and restored in finally, together with clearing _busy,
            // even when the write throws.
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Every target of the screen gets the check box's current state; on failure only
                // the message is shown and the check box keeps the new state.
                bool ok = new FourColorHwClient(ServerProxy).TryWriteScreenMultiBatchSwitch(PortTargets(screen.Value.Key, screen.Value.Value), _checkBoxSwitch.Checked);
                _labelStatus.Text = ok ? string.Empty : "Switching failed, please check the communication.";
            }
            finally
            {
                Cursor.Current = old;
                _busy = false;
            }
        }
    }
}
