/*
 * Lists the entries of a NetworkInterfaceChangeTracker and refreshes the list when the tracker
 * reports a change. The form subscribes in its constructor and unsubscribes when closed. The first
 * fill happens on Load, and later fills are posted to the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LCT.Utils.Helpers;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// DHCP server: shows the network interfaces (IPv4) of the computer that controllers on the LAN
    /// are served on, kept up to date by the tracker the main window started.
    /// </summary>
    public class Form_DHCPServer : Form
    {
        private readonly NetworkInterfaceChangeTracker _tracker;
        private readonly ListBox _listInterfaces;

        public Form_DHCPServer(NetworkInterfaceChangeTracker tracker)
        {
            _tracker = tracker;
            Text = "DHCP server";
            Size = new Size(420, 300);
            _listInterfaces = new ListBox { Name = "listBox_interfaces", Dock = DockStyle.Fill };
            Controls.Add(_listInterfaces);
            // With a null tracker, no subscription is made and the list stays empty.
            if (_tracker != null)
            {
                _tracker.InterfacesChanged += Tracker_InterfacesChanged;
            }
            // Removing the handler stops the tracker from calling into a closed form and from
            // keeping it reachable.
            FormClosed += (s, e) =>
            {
                if (_tracker != null)
                {
                    _tracker.InterfacesChanged -= Tracker_InterfacesChanged;
                }
            };
            Load += (s, e) => OnLoadJob();
        }

        private void ShowInterfaces()
        {
            // Clearing first makes each refresh replace the list instead of adding to it.
            _listInterfaces.Items.Clear();
            if (_tracker == null)
            {
                return;
            }
            foreach (string item in _tracker.Interfaces)
            {
                _listInterfaces.Items.Add(item);
            }
        }

        private void Tracker_InterfacesChanged(object sender, EventArgs e)
        {
            // Before the handle exists, BeginInvoke would throw, so earlier changes are skipped;
            // Load fills the list from the tracker's current entries anyway.
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke((MethodInvoker)ShowInterfaces);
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
            ShowInterfaces();
        }
    }
}
