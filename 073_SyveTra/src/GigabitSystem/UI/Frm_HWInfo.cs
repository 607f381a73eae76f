using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Hardware information: one row per sending card the device service holds (the selected
    /// port, or every port when none is selected) with name, model, serial number, receiving
    /// cards, and the firmware version read from the card's version block (0x08000000: bytes 4-7
    /// the version, bytes 8-127 its ASCII description).
    /// </summary>
    public class Frm_HWInfo : Form
    {
        private const uint VersionAddress = 0x08000000;
        private const int VersionLength = 128;
        private const int ReadTimeout = 3000;

        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly UserLoginInfo _userLoginInfo;
        private readonly DataGridView _grid;
        private readonly Label _labelState;

        public Frm_HWInfo(ILCTServerBaseProxy proxy, string selectedPortName, UserLoginInfo userLoginInfo)
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName ?? string.Empty;
            _userLoginInfo = userLoginInfo;
            Text = "Hardware information";
            Size = new Size(720, 320);

            _labelState = new Label { Name = "label_state", Dock = DockStyle.Bottom, Height = 24 };
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _grid.Columns.Add("Column_Port", "Port");
            _grid.Columns.Add("Column_Name", "Sending card");
            _grid.Columns.Add("Column_Model", "Model");
            _grid.Columns.Add("Column_SN", "Serial number");
            _grid.Columns.Add("Column_Cards", "Receiving cards");
            _grid.Columns.Add("Column_Version", "Version");
            _grid.Columns.Add("Column_Description", "Description");
            Button buttonRefresh = new Button { Name = "button_refresh", Text = "Refresh", Dock = DockStyle.Bottom, Height = 30 };
            buttonRefresh.Click += (s, e) => ReadHardwareInfo();
            Controls.Add(_grid);
            Controls.Add(buttonRefresh);
            Controls.Add(_labelState);
            Load += (s, e) => ReadHardwareInfo();
        }

        /// <summary>Language file of the hardware names (kept for the version texts).</summary>
        public string HWInfoLangFile { get; set; }

        /// <summary>The display-adjustment records of each port (shown as a count per port).</summary>
        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic { get; set; }

        public bool IsDemoMode { get; set; }

        /// <summary>No controller found at start: nothing to read.</summary>
        public bool IsNoHardware { get; set; }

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

        /// <summary>Lists the sending cards and asks each for its version block.</summary>
        private void ReadHardwareInfo()
        {
            _grid.Rows.Clear();
            if (IsDemoMode || IsNoHardware || _proxy == null || _proxy.EquipmentTable == null || _proxy.EquipmentTable.Count == 0)
            {
                _labelState.Text = IsDemoMode ? "Demo mode: no hardware" : "No hardware found";
                return;
            }
            foreach (KeyValuePair<string, EquipmentInfo> item in _proxy.EquipmentTable)
            {
                if (_selectedPortName.Length > 0 && item.Key != _selectedPortName)
                {
                    continue;
                }
                EquipmentInfo info = item.Value;
                int row = _grid.Rows.Add(item.Key,
                    info != null ? info.SenderName : string.Empty,
                    info != null ? "0x" + info.ModuleID.ToString("X4") : string.Empty,
                    info != null ? info.FirstSenderSN : string.Empty,
                    info != null ? info.EquipTypeCount.ToString() : string.Empty,
                    "...", ModulationText(item.Key));
                PackageRequestReadData request = new PackageRequestReadData(item.Key, 0xFE, 0, 0, 0, 0,
                    (ushort)(VersionAddress >> 16), (ushort)(VersionAddress & 0xFFFF), 0, ReadTimeout,
                    row.ToString(), VersionLength, null, ReadVersionComplete);
                if (!_proxy.SendRequestReadData(request))
                {
                    _grid.Rows[row].Cells["Column_Version"].Value = "-";
                }
            }
            _labelState.Text = string.Format("Sending cards: {0}", _grid.Rows.Count);
        }

        private string ModulationText(string portName)
        {
            List<SenderModulationInfo> list;
            if (SenderModulationInfoDic != null && SenderModulationInfoDic.TryGetValue(portName, out list) && list != null)
            {
                return string.Format("Display adjustments: {0}", list.Count);
            }
            return string.Empty;
        }

        private void ReadVersionComplete(object sender, CompletePackageRequestEventArgs e)
        {
            PackageRequestReadData request = e.Request as PackageRequestReadData;
            if (request == null || IsDisposed)
            {
                return;
            }
            string version = "-";
            string description = null;
            byte[] data = request.Data;
            if (request.PackResult == PackageResults.PackWithoutErr && request.CommResult == CommResults.CommunicationOK
                && request.AckCode == 0 && data != null && data.Length >= 8)
            {
                version = string.Format("{0}.{1}.{2}.{3}", data[4], data[5], data[6], data[7]);
                if (data.Length > 8)
                {
                    description = Encoding.ASCII.GetString(data, 8, Math.Min(data.Length, VersionLength) - 8).TrimEnd('\0', ' ');
                }
            }
            int row;
            if (!int.TryParse(request.Tag, out row))
            {
                return;
            }
            BeginInvoke((MethodInvoker)delegate
            {
                if (row < _grid.Rows.Count)
                {
                    _grid.Rows[row].Cells["Column_Version"].Value = version;
                    if (!string.IsNullOrEmpty(description))
                    {
                        _grid.Rows[row].Cells["Column_Description"].Value = description;
                    }
                }
            });
        }
    }
}
