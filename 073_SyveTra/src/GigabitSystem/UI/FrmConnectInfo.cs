/*
 * Lists the device service's equipment table in a borderless pop-up grid, one row per table key. A
 * caller sets isDemoMode and then passes the table to UpdateConnectInfo. That method can be called
 * from any thread, because it re-posts itself to the UI thread. It builds the five columns on
 * first use, clears old rows and writes a state line above the grid. SetFrmRegion clips the window
 * to rounded corners based on its current size, and the window closes itself as soon as it loses
 * activation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Pop-up under the main window's connection link: one row per connected sending card of the
    /// device service's equipment table (port, name, model, first serial number, receiving
    /// cards). Closes when it loses focus.
    /// </summary>
    public class FrmConnectInfo : Form
    {
        private readonly DataGridView _grid;
        private readonly Label _labelState;

        public FrmConnectInfo()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new Size(560, 220);
            BackColor = Color.White;

            _labelState = new Label { Name = "label_state", Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                BackgroundColor = Color.White,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            // The grid is added before the label because the last-added control docks first: the
            // label takes the top 24 pixels and the grid fills what is left.
            Controls.Add(_grid);
            Controls.Add(_labelState);
            // Clicking elsewhere or switching windows deactivates the pop-up, and this closes it.
            Deactivate += (s, e) => Close();
        }

        /// <summary>The device service the table comes from.</summary>
        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>In demo mode there is no device; the state line says so.</summary>
        public bool isDemoMode { get; set; }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        /// <summary>Rounds the corners of the borderless pop-up.</summary>
        public void SetFrmRegion()
        {
            // Each corner gets a quarter arc in a 16x16 square; at the default 560x220 size the
            // top-right arc spans x 544 to 560, so the region has to be rebuilt if the size
            // changes after this call.
            const int radius = 8;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(0, 0, radius * 2, radius * 2, 180, 90);
                path.AddArc(Width - radius * 2, 0, radius * 2, radius * 2, 270, 90);
                path.AddArc(Width - radius * 2, Height - radius * 2, radius * 2, radius * 2, 0, 90);
                path.AddArc(0, Height - radius * 2, radius * 2, radius * 2, 90, 90);
                path.CloseFigure();
                Region = new Region(path);
            }
        }

        /// <summary>Creates the grid's columns (once).</summary>
        public void InitializationDataGridView()
        {
            // Existing columns mean they were built before; returning here stops repeated
            // UpdateConnectInfo calls from adding a second set, which would break the five-value
            // Rows.Add below.
            if (_grid.Columns.Count > 0)
            {
                return;
            }
            _grid.Columns.Add("Column_Port", "Port");
            _grid.Columns.Add("Column_Name", "Sending card");
            _grid.Columns.Add("Column_Model", "Model");
            _grid.Columns.Add("Column_SN", "Serial number");
            _grid.Columns.Add("Column_Cards", "Receiving cards");
        }

        /// <summary>Shows the equipment table; null means no connection.</summary>
        public void UpdateConnectInfo(Dictionary<string, EquipmentInfo> equipmentTable)
        {
            if (InvokeRequired)
            {
                // BeginInvoke posts the call and returns at once, so the grid is updated later on
                // the UI thread, not before this method returns.
                BeginInvoke(new Action<Dictionary<string, EquipmentInfo>>(UpdateConnectInfo), equipmentTable);
                return;
            }
            InitializationDataGridView();
            _grid.Rows.Clear();
            // Rows are cleared first, so a null or empty table leaves an empty grid and only the
            // state line changes.
            if (equipmentTable == null || equipmentTable.Count == 0)
            {
                _labelState.Text = isDemoMode ? "Demo mode: no device connected" : "No device connected";
                return;
            }
            _labelState.Text = string.Format("Connected devices: {0}", equipmentTable.Count);
            foreach (KeyValuePair<string, EquipmentInfo> item in equipmentTable)
            {
                EquipmentInfo info = item.Value;
                // A null entry still gets a row showing its key, with the other four cells blank.
                if (info == null)
                {
                    _grid.Rows.Add(item.Key, string.Empty, string.Empty, string.Empty, string.Empty);
                    continue;
                }
                // The model cell shows the module ID as four upper-case hex digits, e.g. 418
                // becomes 0x01A2.
                _grid.Rows.Add(item.Key, info.SenderName, "0x" + info.ModuleID.ToString("X4"), info.FirstSenderSN, info.EquipTypeCount);
            }
        }
    }
}
