/*
 * Borderless pop-up that shows how many receiving cards sit on each port of each sending card. The
 * constructor places a read-only, three-column grid under a time label and closes the pop-up as
 * soon as it loses activation. SetFrmRegion clips the window to rounded corners, using its size at
 * the moment of the call. InitGridData replaces all rows from the given list and first moves
 * itself to the UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Pop-up listing, per sending card output port, how many receiving cards the last automatic
    /// scan found, with the time of that scan. The main window refreshes it through InitGridData.
    /// </summary>
    public class Form_ComplexScanBoardList : Form
    {
        private readonly DataGridView _grid;
        private readonly Label _labelTime;

        public Form_ComplexScanBoardList()
        {
            FormBorderStyle = FormBorderStyle.None;
            // With a manual start position, the caller sets Location before showing the pop-up.
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new Size(360, 240);
            BackColor = Color.White;

            _labelTime = new Label { Name = "label_time", Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                BackgroundColor = Color.White,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _grid.Columns.Add("Column_Sender", "Sending card");
            _grid.Columns.Add("Column_Port", "Port");
            _grid.Columns.Add("Column_Count", "Receiving cards");
            Controls.Add(_grid);
            Controls.Add(_labelTime);
            // Clicking anywhere outside the pop-up deactivates it, which closes it.
            Deactivate += (s, e) => Close();
        }

        /// <summary>Localises the pop-up from the screen-configuration language file.</summary>
        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        /// <summary>Rounds the corners of the borderless pop-up.</summary>
        public void SetFrmRegion()
        {
            // Each corner arc is drawn inside a 16 by 16 box, which is twice the radius.
            const int radius = 8;
            using (GraphicsPath path = new GraphicsPath())
            {
                // The arcs run clockwise from the top-left corner, and CloseFigure joins them with
                // straight edges. At 360 by 240, the top-right box starts at x 344 and the bottom
                // boxes start at y 224.
                path.AddArc(0, 0, radius * 2, radius * 2, 180, 90);
                path.AddArc(Width - radius * 2, 0, radius * 2, radius * 2, 270, 90);
                path.AddArc(Width - radius * 2, Height - radius * 2, radius * 2, radius * 2, 0, 90);
                path.AddArc(0, Height - radius * 2, radius * 2, radius * 2, 90, 90);
                path.CloseFigure();
                // The region is built from Width and Height at this moment, so a resize after the
                // call is not clipped again.
                Region = new Region(path);
            }
        }

        /// <summary>Shows the ports and their card counts; may be called from a worker thread.</summary>
        public void InitGridData(List<EquipmentStateInfo> portList, DateTime? refreshTime)
        {
            // Calls that arrive after the pop-up has closed are dropped here, because BeginInvoke
            // would fail on a disposed form.
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<List<EquipmentStateInfo>, DateTime?>(InitGridData), portList, refreshTime);
                return;
            }
            // The rows are cleared first, so a null list leaves an empty grid, and null entries
            // are skipped.
            _grid.Rows.Clear();
            if (portList != null)
            {
                foreach (EquipmentStateInfo state in portList)
                {
                    if (state != null)
                    {
                        _grid.Rows.Add(state.SenderIndex, state.PortIndex, state.ScandBordCount);
                    }
                }
            }
            // With no refresh time, the label shows "-".
            _labelTime.Text = refreshTime.HasValue ? refreshTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : "-";
        }
    }
}
