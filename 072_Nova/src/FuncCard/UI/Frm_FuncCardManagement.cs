using System.Collections.Generic;
using System.Windows.Forms;
using Nova.GigabitController;
using Nova.Lct.Framework.Common;
using Nova.Message.Common;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace Nova.FuncCard.UI
{
    /// <summary>
    /// Function card and power management: lists the sending cards of the device service (with
    /// their function cards); while the custom power thread runs the list is read again every few
    /// seconds so the power state shown stays current.
    /// </summary>
    public class Frm_FuncCardManagement : SenderListForm
    {
        private readonly LCTServerMessageProxy _proxy;
        private readonly System.Windows.Forms.Timer _timerPower;

        public Frm_FuncCardManagement(LCTServerMessageProxy proxy)
            : base("Function cards", proxy)
        {
            _proxy = proxy;
            _timerPower = new System.Windows.Forms.Timer { Interval = 5000 };
            _timerPower.Tick += (s, e) => FillSenderList(_proxy);
            // The main window closes the window before other tools (a close that disposes it when
            // it was never shown): the list is read no more.
            Disposed += (s, e) => _timerPower.Dispose();
            FormClosing += (s, e) =>
            {
                // The main window closes it only through IsCloseFrm; the user's close hides it.
                if (!IsCloseFrm && e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        public SystemType CurSystemType { get; set; }

        /// <summary>Serial number of the asynchronous controller logged in to.</summary>
        public string CurrentAsyncSN { get; set; }

        public Dictionary<string, List<SenderRedundancyInfo>> CurSenderRedundancyDic { get; set; }

        /// <summary>Set by the main window before it closes the window for good.</summary>
        public bool IsCloseFrm { get; set; }

        /// <summary>
        /// True while no power job runs: other windows may open. The window starts no power job of
        /// its own (its list refresh runs on the UI thread between clicks), so it never holds them.
        /// </summary>
        public bool IsAllowCloseFrm
        {
            get { return true; }
        }

        /// <summary>Reads the sending cards (ports) of the device service again.</summary>
        public void UpdateConfigSerialPort()
        {
            FillSenderList(_proxy);
        }

        public void StartCustomPowerThread()
        {
            _timerPower.Start();
        }

        public void StopCustomPowerThread()
        {
            _timerPower.Stop();
        }
    }
}
