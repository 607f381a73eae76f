using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Lct.Framework.Common;
using Nova.Message.Common;
using Nova.Resource.Language;
using Nova.GigabitController;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Log-in to an asynchronous controller: lists the controllers the device service holds by
    /// serial number; on OK, SelectDeviceInfo is the one chosen.
    /// </summary>
    public class Frm_AsyncDeviceList : SenderListForm
    {

        public Frm_AsyncDeviceList()
            : base("Asynchronous controllers", null)
        {
            Button buttonOK = new Button { Name = "button_ok", Text = "Log in", Dock = DockStyle.Bottom, Height = 30 };
            buttonOK.Click += (s, e) =>
            {
                if (GridSenders.CurrentRow == null || GridSenders.CurrentRow.Cells[3].Value == null)
                {
                    return;
                }
                SelectDeviceInfo = new AsyncDeviceInfo { Sn = GridSenders.CurrentRow.Cells[3].Value.ToString() };
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(buttonOK);
        }

        /// <summary>The device service as an asynchronous-device proxy.</summary>
        public ILCTServerMessageProxyAsyncDevice DeviceProxy { get; set; }

        public ILCTServerBaseProxy Proxy { get; set; }

        /// <summary>The controller chosen (null until OK).</summary>
        public AsyncDeviceInfo SelectDeviceInfo { get; private set; }

        protected override void OnLoadJob()
        {
            FillSenderList(Proxy);
        }
    }
}
