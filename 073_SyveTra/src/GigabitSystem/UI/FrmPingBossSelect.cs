/*
 * For cloud registration, shows the iCare host read from the configuration file beside the
 * program, together with the sending cards the device service reports. Both are loaded in
 * OnLoadJob each time the window loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Message.Common;
using SyveTra.GigabitSystem.Common;
using Nova.GigabitController;
using SyveTra.Message.Client;
using SyveTra.GigabitSystem.CloudServerManager;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Cloud (iCare) registration: shows the cloud server of config\CloudServerConfig.xml and the
    /// sending cards that would be registered (the device service's equipment table).
    /// </summary>
    public class FrmPingBossSelect : SenderListForm
    {
        private readonly Form _mainForm;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly UserLoginInfo _userLoginInfo;
        private readonly Label _labelHost;

        public FrmPingBossSelect(Form mainForm, ILCTServerBaseProxy proxy, UserLoginInfo userLoginInfo)
            : base("Cloud registration", null, 600, 320)
        {
            _mainForm = mainForm;
            _proxy = proxy;
            _userLoginInfo = userLoginInfo;
            _labelHost = new Label { Name = "label_host", Dock = DockStyle.Top, Height = 26 };
            Controls.Add(_labelHost);
        }

        protected override void OnLoadJob()
        {
            // The file is read again on every load, so a host saved from another window appears
            // the next time this one opens.
            _labelHost.Text = "Cloud server: " + CloudServerConfigManager.ReadCloudServerConfigInfo(Application.StartupPath + @"\config\CloudServerConfig.xml").ICareHost;
            FillSenderList(_proxy);
        }
    }
}
