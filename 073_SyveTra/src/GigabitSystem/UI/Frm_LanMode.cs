using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;
using Nova.GigabitController;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Device communication: lists the sending cards the device service is connected to and
    /// reconnects them on request.
    /// </summary>
    public class Frm_LanMode : SenderListForm
    {

        public Frm_LanMode()
            : base("Device communication", null)
        {
            Button buttonReconnect = new Button { Name = "button_reconnect", Text = "Reconnect", Dock = DockStyle.Bottom, Height = 30 };
            buttonReconnect.Click += (s, e) =>
            {
                if (ServerProxy != null)
                {
                    ServerProxy.ConnectController();
                }
                FillSenderList(ServerProxy);
            };
            Controls.Add(buttonReconnect);
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The main window's language file.</summary>
        public string FrmMainLangFile { get; set; }

        protected override void OnLoadJob()
        {
            FillSenderList(ServerProxy);
        }
    }
}
