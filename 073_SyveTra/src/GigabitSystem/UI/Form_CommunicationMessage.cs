/*
 * Logs notifications from the device service into a capped, time-stamped list. The constructor
 * routes the proxy through the ServerProxy setter, which moves the four event subscriptions from
 * any earlier proxy to the new one. Each handler formats one line and hands it to AddMessage,
 * which moves the call to the UI thread, drops the oldest lines past the cap and scrolls to the
 * newest line. A close by the user only hides the window, while any other close first detaches the
 * proxy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Communication message list: logs, with the time, what the device service reports through
    /// the proxy (controllers connected, equipment changes, registration errors). Hiding it keeps
    /// the log; closing only hides it.
    /// </summary>
    public class Form_CommunicationMessage : Form
    {
        /// <summary>
        /// AddMessage removes the oldest lines above this count, so the 1001st message pushes out
        /// the first.
        /// </summary>
        private const int MaxMessages = 1000;
        private readonly ListBox _listMessages;
        private ILCTServerBaseProxy _serverProxy;

        public Form_CommunicationMessage(ILCTServerBaseProxy serverProxy)
        {
            Text = "Communication messages";
            Size = new Size(600, 360);
            StartPosition = FormStartPosition.CenterParent;

            _listMessages = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true, IntegralHeight = false };
            Button buttonClear = new Button { Name = "button_clear", Text = "Clear", Dock = DockStyle.Bottom, Height = 30 };
            buttonClear.Click += (s, e) => _listMessages.Items.Clear();
            Controls.Add(_listMessages);
            Controls.Add(buttonClear);
            // Going through the property rather than the field subscribes the handlers from the
            // start.
            ServerProxy = serverProxy;
        }

        /// <summary>The proxy whose events are logged; set again when the main window rebuilds it.</summary>
        public ILCTServerBaseProxy ServerProxy
        {
            get { return _serverProxy; }
            set
            {
                // Assigning the same proxy again stops here, so its handlers are not added a
                // second time; a second += would log every event twice.
                if (ReferenceEquals(_serverProxy, value))
                {
                    return;
                }
                if (_serverProxy != null)
                {
                    // The old proxy's delegates point at this form, so they are removed to stop a
                    // replaced proxy from writing into the list and from keeping the form
                    // reachable.
                    _serverProxy.CompleteConnectEquipment -= Proxy_CompleteConnectEquipment;
                    _serverProxy.CompleteConnectAllController -= Proxy_CompleteConnectAllController;
                    _serverProxy.EquipmentChangeEvent -= Proxy_EquipmentChangeEvent;
                    _serverProxy.NotifyRegisterErrEvent -= Proxy_NotifyRegisterErrEvent;
                }
                _serverProxy = value;
                // A null value leaves the form with no subscriptions, which is how closing
                // detaches it.
                if (_serverProxy != null)
                {
                    _serverProxy.CompleteConnectEquipment += Proxy_CompleteConnectEquipment;
                    _serverProxy.CompleteConnectAllController += Proxy_CompleteConnectAllController;
                    _serverProxy.EquipmentChangeEvent += Proxy_EquipmentChangeEvent;
                    _serverProxy.NotifyRegisterErrEvent += Proxy_NotifyRegisterErrEvent;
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

        /// <summary>Adds one time-stamped line; may be called from any thread.</summary>
        private void AddMessage(string message)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Proxy events may arrive on other threads, and BeginInvoke queues the call on the
                // UI thread without blocking the caller. The queued call then passes the
                // InvokeRequired check and adds the line.
                BeginInvoke(new Action<string>(AddMessage), message);
                return;
            }
            _listMessages.Items.Add(DateTime.Now.ToString("HH:mm:ss") + "  " + message);
            // Normally this removes one line, the oldest, once the list holds more than
            // MaxMessages.
            while (_listMessages.Items.Count > MaxMessages)
            {
                _listMessages.Items.RemoveAt(0);
            }
            // Setting TopIndex to the last item keeps the newest message in view.
            _listMessages.TopIndex = _listMessages.Items.Count - 1;
        }

        private void Proxy_CompleteConnectEquipment(object sender, ConnectEquipmentEventArgs e)
        {
            AddMessage("Controller connected: " + e.PortName);
        }

        private void Proxy_CompleteConnectAllController(object sender, EventArgs e)
        {
            // The count falls back to 0 when the proxy or its equipment table is null, so this
            // handler does not throw.
            int count = _serverProxy != null && _serverProxy.EquipmentTable != null ? _serverProxy.EquipmentTable.Count : 0;
            AddMessage("Connection finished, controllers: " + count);
        }

        private void Proxy_EquipmentChangeEvent(object sender, EventArgs e)
        {
            AddMessage("Equipment changed");
        }

        private void Proxy_NotifyRegisterErrEvent(object sender, NotifyRegisterErrorEventArgs e)
        {
            AddMessage("Registration error: " + e.ErrInfo);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The main window keeps one instance and shows or hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling the user's close keeps the list and the subscriptions for the next
                // time the window is shown.
                e.Cancel = true;
                Hide();
                return;
            }
            // On a real close, such as an application exit, clearing the proxy removes all four
            // handlers so events no longer reach the disposed form.
            ServerProxy = null;
            base.OnFormClosing(e);
        }
    }
}
