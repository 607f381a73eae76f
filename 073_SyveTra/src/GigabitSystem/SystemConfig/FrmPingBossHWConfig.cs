using System;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.CloudServerManager;

namespace SyveTra.GigabitSystem.SystemConfig
{
    /// <summary>
    /// Cloud (iCare) self-service configuration: shows the cloud server of
    /// config\CloudServerConfig.xml. PiontHashtable holds the analytics of an operation done in
    /// the window (operation_type_var, result_var); it stays null when none was done.
    /// </summary>
    public class FrmPingBossHWConfig : Form
    {
        private readonly Label _labelHost;

        public FrmPingBossHWConfig()
        {
            Text = "Cloud configuration";
            Size = new Size(420, 200);
            _labelHost = new Label { Name = "label_host", Dock = DockStyle.Top, Height = 30 };
            Controls.Add(_labelHost);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>Analytics of the operation done (null: none).</summary>
        public System.Collections.Hashtable PiontHashtable { get; private set; }

        private void OnLoadJob()
        {
            _labelHost.Text = "Cloud server: " + CloudServerConfigManager.ReadCloudServerConfigInfo(Application.StartupPath + @"\config\CloudServerConfig.xml").ICareHost;
        }
    }
}
