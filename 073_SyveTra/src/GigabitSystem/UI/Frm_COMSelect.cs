/*
 * Lets the user pick one sending-card port from the given port-to-screens map. OK closes the
 * dialog only when a port is selected, and Cancel or Escape closes it as cancelled. The two
 * properties then give the chosen port name and its screen list.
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
    /// Chooses the sending card port whose cabinets are maintained: on OK, SelectedPortName is the
    /// port and LEDDisplayInfo its screens.
    /// </summary>
    public class Frm_COMSelect : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly ComboBox _comboPort;

        public Frm_COMSelect(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic)
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            Text = "Select port";
            Size = new Size(300, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            _comboPort = new ComboBox { Name = "comboBox_port", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 15), Width = 260 };
            // With a null map the box stays empty, and OK then does nothing.
            if (allCommPortLedDisplayDic != null)
            {
                foreach (string port in allCommPortLedDisplayDic.Keys)
                {
                    _comboPort.Items.Add(port);
                }
            }
            // The first port is preselected, so OK works at once when there is any port.
            if (_comboPort.Items.Count > 0)
            {
                _comboPort.SelectedIndex = 0;
            }
            Button buttonOK = new Button { Name = "button_ok", Text = "OK", Location = new Point(110, 60), Width = 80 };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(195, 60), Width = 80 };
            buttonOK.Click += (s, e) =>
            {
                // Without a selection the dialog stays open.
                if (_comboPort.SelectedItem == null)
                {
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.AddRange(new System.Windows.Forms.Control[] { _comboPort, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>The chosen port.</summary>
        public string SelectedPortName
        {
            // Gives an empty string when nothing is selected, so the lookup below never receives
            // null.
            get { return _comboPort.SelectedItem as string ?? string.Empty; }
        }

        /// <summary>The screens of the chosen port.</summary>
        public List<ILEDDisplayInfo> LEDDisplayInfo
        {
            get
            {
                List<ILEDDisplayInfo> list;
                // Gives the map's own list for the port.
                if (_allCommPortLedDisplayDic != null && _allCommPortLedDisplayDic.TryGetValue(SelectedPortName, out list) && list != null)
                {
                    return list;
                }
                // A missing port or a null list gives a new empty list, never null.
                return new List<ILEDDisplayInfo>();
            }
        }

        public void UpdateLanguage(string langFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }
    }
}
