/*
 * Fills a details list each time its load job runs. It adds one row per appSettings key of the
 * program's configuration, then one ICareHost row read from config\CloudServerConfig.xml under the
 * startup folder. Nothing is cached, so the rows show the files as they stood at load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.CloudServerManager;

namespace SyveTra.GigabitSystem.SystemConfig
{
    /// <summary>
    /// System service configuration: lists the program's settings (the appSettings of its
    /// .exe.config) and the cloud server of config\CloudServerConfig.xml.
    /// </summary>
    public class FrmSystemConfig : Form
    {
        private readonly ListView _listSettings;

        public FrmSystemConfig()
        {
            Text = "System configuration";
            Size = new Size(540, 360);
            _listSettings = new ListView { Name = "listView_settings", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };
            _listSettings.Columns.Add("Setting", 200);
            _listSettings.Columns.Add("Value", 300);
            Controls.Add(_listSettings);
            Load += (s, e) => OnLoadJob();
        }

        private void OnLoadJob()
        {
            // Cleared first so the rows are not doubled if the load job runs again on the same
            // form.
            _listSettings.Items.Clear();
            foreach (string key in System.Configuration.ConfigurationManager.AppSettings.AllKeys)
            {
                _listSettings.Items.Add(new ListViewItem(new[] { key, System.Configuration.ConfigurationManager.AppSettings[key] }));
            }
            // Added after the loop, so the cloud host is the last row, and the only row when
            // appSettings is empty.
            _listSettings.Items.Add(new ListViewItem(new[] { "ICareHost", CloudServerConfigManager.ReadCloudServerConfigInfo(Application.StartupPath + @"\config\CloudServerConfig.xml").ICareHost }));
        }
    }
}
