using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BaseDataManager.DataManager;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Hardware information: one row per sending card the device service holds (the selected
    /// port, or every port when none is selected) with name, model name (config\HardwareInfo.xml),
    /// serial number and receiving cards; below, one row per receiving card the first sending card
    /// of each port counts on its output ports, with its FPGA and MCU versions read from the card's
    /// version blocks as 028's ReadProgramVerInfo reads them (0x08000000 and 0x09000000, 256 bytes:
    /// bytes 4-7 the version in hex, bytes 8-127 its ASCII note).
    /// </summary>
    public class Frm_HWInfo : Form
    {
        private const uint FpgaVersionAddress = 0x08000000;
        private const uint McuVersionAddress = 0x09000000;
        private const int VersionLength = 256;
        private const int ReadTimeout = 3000;

        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly UserLoginInfo _userLoginInfo;
        private readonly DataGridView _grid;
        private readonly DataGridView _gridReceivers;
        private readonly Label _labelState;

        public Frm_HWInfo(ILCTServerBaseProxy proxy, string selectedPortName, UserLoginInfo userLoginInfo)
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName ?? string.Empty;
            _userLoginInfo = userLoginInfo;
            Text = "Hardware information";
            Size = new Size(720, 420);

            _labelState = new Label { Name = "label_state", Dock = DockStyle.Bottom, Height = 24 };
            _grid = new DataGridView
            {
                Name = "dataGridView_senders",
                Dock = DockStyle.Top,
                Height = 120,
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
            _grid.Columns.Add("Column_Description", "Description");
            _gridReceivers = new DataGridView
            {
                Name = "dataGridView_receivers",
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _gridReceivers.Columns.Add("Column_Port", "Port");
            _gridReceivers.Columns.Add("Column_Sender", "Sending card");
            _gridReceivers.Columns.Add("Column_Output", "Output port");
            _gridReceivers.Columns.Add("Column_Card", "Card");
            _gridReceivers.Columns.Add("Column_FPGA", "FPGA");
            _gridReceivers.Columns.Add("Column_FPGANote", "FPGA note");
            _gridReceivers.Columns.Add("Column_MCU", "MCU");
            _gridReceivers.Columns.Add("Column_MCUNote", "MCU note");
            Button buttonRefresh = new Button { Name = "button_refresh", Text = "Refresh", Dock = DockStyle.Bottom, Height = 30 };
            buttonRefresh.Click += (s, e) => ReadHardwareInfo();
            Controls.Add(_gridReceivers);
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

        /// <summary>Lists the sending cards, then reads the receiving cards' versions on a worker thread.</summary>
        private void ReadHardwareInfo()
        {
            _grid.Rows.Clear();
            _gridReceivers.Rows.Clear();
            if (IsDemoMode || IsNoHardware || _proxy == null || _proxy.EquipmentTable == null || _proxy.EquipmentTable.Count == 0)
            {
                _labelState.Text = IsDemoMode ? "Demo mode: no hardware" : "No hardware found";
                return;
            }
            List<string> ports = new List<string>();
            foreach (KeyValuePair<string, EquipmentInfo> item in _proxy.EquipmentTable)
            {
                if (_selectedPortName.Length > 0 && item.Key != _selectedPortName)
                {
                    continue;
                }
                EquipmentInfo info = item.Value;
                HardwareInfo model = info != null ? HardwareInfoList.GetHardwareInfo(info.ModuleID) : null;
                _grid.Rows.Add(item.Key,
                    info != null ? info.SenderName : string.Empty,
                    model != null ? model.Name : info != null ? "0x" + info.ModuleID.ToString("X4") : string.Empty,
                    info != null ? info.FirstSenderSN : string.Empty,
                    info != null ? info.EquipTypeCount.ToString() : string.Empty,
                    ModulationText(item.Key));
                ports.Add(item.Key);
            }
            _labelState.Text = string.Format("Sending cards: {0}", _grid.Rows.Count);
            ThreadPool.QueueUserWorkItem(state => ReadReceiverVersions(ports));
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

        /// <summary>Each receiving card the first sending card of a port counts: one row with its FPGA and MCU versions.</summary>
        private void ReadReceiverVersions(List<string> ports)
        {
            foreach (string port in ports)
            {
                DeviceConfigManager manager = new DeviceConfigManager(port, _proxy);
                if (!manager.ReadSenderLink())
                {
                    continue;
                }
                for (int output = 0; output < manager.PortCardCounts.Count; output++)
                {
                    for (int card = 0; card < manager.PortCardCounts[output]; card++)
                    {
                        ScanBoardPositionNew position = new ScanBoardPositionNew { SelectedPortName = port, SenderIndex = 0, PortIndex = output, ScanBdIndex = card };
                        string fpga, fpgaNote, mcu, mcuNote;
                        Version(MarsDataSend.ReceiveCommandByScanner(_proxy, position, FpgaVersionAddress, "ReadFPGAVersion", VersionLength, ReadTimeout), out fpga, out fpgaNote);
                        Version(MarsDataSend.ReceiveCommandByScanner(_proxy, position, McuVersionAddress, "ReadMCUVersion", VersionLength, ReadTimeout), out mcu, out mcuNote);
                        object[] row = { port, position.SenderIndex, output, card, fpga, fpgaNote, mcu, mcuNote };
                        if (IsDisposed)
                        {
                            return;
                        }
                        BeginInvoke((MethodInvoker)delegate { _gridReceivers.Rows.Add(row); });
                    }
                }
            }
        }

        /// <summary>
        /// A version block as ReadProgramVerInfo reads it: bytes 4-7 each in unpadded lowercase hex
        /// ("1.a.0.1f"), bytes 8-127 the ASCII note; "-" when the read failed or is shorter than 128 bytes.
        /// </summary>
        private static void Version(byte[] data, out string version, out string note)
        {
            version = "-";
            note = string.Empty;
            if (data == null || data.Length < 128)
            {
                return;
            }
            version = data[4].ToString("x") + "." + data[5].ToString("x") + "." + data[6].ToString("x") + "." + data[7].ToString("x");
            note = Encoding.ASCII.GetString(data, 8, 120).Trim().Replace("\0", "");
        }
    }
}
