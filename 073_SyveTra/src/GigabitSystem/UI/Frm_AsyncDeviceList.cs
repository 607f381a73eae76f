using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Lct.Framework.Common;
using Nova.Message.Common;
using Nova.Resource.Language;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Log-in to an asynchronous controller: lists the sending cards the device service holds
    /// whose model is asynchronous; on OK it logs in to the one chosen (DeviceProxy.Login) and
    /// closes with OK only when the login succeeds, SelectDeviceInfo then being that controller.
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
                string sn = GridSenders.CurrentRow.Cells[3].Value.ToString();
                if (!DeviceProxy.Login(sn))
                {
                    return;
                }
                SelectDeviceInfo = new AsyncDeviceInfo { Sn = sn };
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
            // Only the asynchronous models can be logged in to.
            for (int i = GridSenders.Rows.Count - 1; i >= 0; i--)
            {
                EquipmentInfo info;
                if (!Proxy.EquipmentTable.TryGetValue(GridSenders.Rows[i].Cells[0].Value.ToString(), out info) || info == null || !HardwareInfoList.IsAsynchronous(info.ModuleID))
                {
                    GridSenders.Rows.RemoveAt(i);
                }
            }
        }
    }
}
