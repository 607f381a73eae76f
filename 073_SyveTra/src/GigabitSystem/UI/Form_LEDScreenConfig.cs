using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LCT.DataManager;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataBase;
using SyveTra.GigabitSystem.Log;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The screen-configuration window (advanced mode): shows the sending card, the receiving-card
    /// parameters and the screens connected to the selected port, lays out screens, sends them and
    /// the sending-card settings, and saves to the hardware. The main window opens it after FrmSysConfigMode has read the device.
    /// Members typed by the data side (ScanBoardInfo, the screen and modulation events) are
    /// in Form_LEDScreenConfig.Accessors.cs.
    /// </summary>
    public partial class Form_LEDScreenConfig : Form
    {
        // ---- static state shared with the main window ----

        /// <summary>Language file of this window, also used by the pop-ups opened beside it.</summary>
        public static string LanguageFileName { get; private set; } = string.Empty;

        /// <summary>Language file of the device-service messages.</summary>
        public static string ProxyLangName { get; private set; } = string.Empty;

        /// <summary>OE descriptions (read at start from the scan-board configuration).</summary>
        public static List<OEDiscriptionItem> OEDiscriptionItemList { get; set; } = new List<OEDiscriptionItem>();

        /// <summary>Cleared by the main window after the configuration mode dialog, which sets it while checking online.</summary>
        public static bool IsOnlineCheck { get; set; }

        /// <summary>Folder of the screen-configuration backups (*_*.bak) that UploadBakFile sends.</summary>
        public static string BakFolder => ConstValue.CONFIG_FOLDER + "ScreenConfigBak\\";

        /// <summary>Remembers the language files for the static users (pop-ups) before a window exists.</summary>
        public static void UpdateStaticLanguage(string langFile, string protocolLangFile)
        {
            LanguageFileName = langFile ?? string.Empty;
            ProxyLangName = protocolLangFile ?? string.Empty;
        }

        /// <summary>
        /// Uploads the screen-configuration backups (*_*.bak in BakFolder) to the cloud backup
        /// service named by the setting "CloudBakServer", keeping at most maxCount backups on disk
        /// (the oldest are deleted). Without that setting, or when the service cannot be reached,
        /// nothing is uploaded and the files stay. Returns the number of files uploaded.
        /// </summary>
        public static int UploadBakFile(string reason, int maxCount)
        {
            if (!Directory.Exists(BakFolder))
            {
                return 0;
            }
            List<FileInfo> files = new DirectoryInfo(BakFolder).GetFiles("*_*.bak")
                .OrderByDescending(f => f.LastWriteTimeUtc).ToList();
            foreach (FileInfo old in files.Skip(Math.Max(0, maxCount)))
            {
                try { old.Delete(); }
                catch (Exception ex) { SystemLogCtrl.Error("UploadBakFile delete " + old.Name + ": " + ex.Message); }
            }
            files = files.Take(Math.Max(0, maxCount)).ToList();

            string server = Nova.Lct.Framework.Common.Config.Config.GetSetting("CloudBakServer");
            if (string.IsNullOrEmpty(server) || files.Count == 0)
            {
                SystemLogCtrl.Info("UploadBakFile(" + reason + "): no cloud backup server set, " + files.Count + " file(s) kept.");
                return 0;
            }
            int uploaded = 0;
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                foreach (FileInfo f in files)
                {
                    try
                    {
                        client.Headers["X-Reason"] = Uri.EscapeDataString(reason ?? string.Empty);
                        client.UploadFile(server.TrimEnd('/') + "/" + Uri.EscapeDataString(f.Name), "PUT", f.FullName);
                        uploaded++;
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Error("UploadBakFile " + f.Name + ": " + ex.Message);
                        break;
                    }
                }
            }
            return uploaded;
        }

        // ---- instance ----

        private ILCTServerBaseProxy _serverProxy;
        private string _selectedPortName;
        private List<ILEDDisplayInfo> _ledDisplayInfo = new List<ILEDDisplayInfo>();
        private ScanBoardProperty _scanBoardProp;
        private SenderProperty _senderProp;
        private NSCardType _hwCardType;
        private bool _closeWindow;
        private bool _solidifySender;
        private bool _solidifyScanner;

        private readonly TabControl _tabs;
        private readonly TabPage _tabSender;
        private readonly TabPage _tabScanner;
        private readonly TabPage _tabScreen;
        private readonly Label _labelSender;
        private readonly Label _labelScanner;
        private readonly DataGridView _gridScreen;
        private readonly Button _buttonSave;
        private readonly Button _buttonQuick;
        private readonly Label _labelStatus;
        private readonly NumericUpDown _numRows;
        private readonly NumericUpDown _numCols;
        private readonly NumericUpDown _numCardWidth;
        private readonly NumericUpDown _numCardHeight;
        private readonly NumericUpDown _numX;
        private readonly NumericUpDown _numY;
        private readonly NumericUpDown _numPort;
        private readonly NumericUpDown _numFrameRate;
        private readonly NumericUpDown _numMasterPort;
        private readonly CheckBox _checkSync;
        private readonly NumericUpDown _numSyncTotal;

        public Form_LEDScreenConfig(ILCTServerBaseProxy serverProxy, SenderProperty senderProp, ScanBoardProperty scanBoardProp,
            ModuleCabinetDataBase moduleCabinetDB, GraphicsDVIPortInfo graphicsDVIInfo, List<ILEDDisplayInfo> ledDisplayInfoList,
            Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, NSCardType hwCardType, string selectedPortName,
            ProgramConfig programConfig, bool isAsynchronous, Dictionary<int, int> senderModeH)
        {
            Name = "Form_LEDScreenConfig";
            Text = "Screen Configuration";
            Size = new Size(820, 560);

            _tabs = new TabControl { Name = "tabControl_config", Dock = DockStyle.Fill };
            _tabSender = new TabPage { Name = "tabPage_sender", Text = "Sending Card" };
            _tabScanner = new TabPage { Name = "tabPage_scanner", Text = "Receiving Card" };
            _tabScreen = new TabPage { Name = "tabPage_screen", Text = "Screen Connection" };
            _labelSender = new Label { Name = "label_sender", Dock = DockStyle.Fill };
            _labelScanner = new Label { Name = "label_scanner", Dock = DockStyle.Fill };
            _gridScreen = new DataGridView
            {
                Name = "dataGridView_screen", Dock = DockStyle.Fill, ReadOnly = true,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _gridScreen.Columns.Add("Column_Index", "Screen");
            _gridScreen.Columns.Add("Column_Type", "Type");
            _gridScreen.Columns.Add("Column_Position", "Position");
            _gridScreen.Columns.Add("Column_Size", "Size");
            _gridScreen.Columns.Add("Column_Cards", "Receiving cards");
            // Screen layout: a screen of equal receiving cards in rows and columns on one output
            // port of the first sending card, from a start position.
            FlowLayoutPanel layout = new FlowLayoutPanel { Name = "panel_layout", Dock = DockStyle.Top, Height = 64 };
            _numRows = AddNumber(layout, "numericUpDown_rows", "Rows", 1, 255, 1);
            _numCols = AddNumber(layout, "numericUpDown_cols", "Columns", 1, 255, 1);
            _numCardWidth = AddNumber(layout, "numericUpDown_cardWidth", "Card width", 1, 4096, 128);
            _numCardHeight = AddNumber(layout, "numericUpDown_cardHeight", "Card height", 1, 4096, 128);
            _numX = AddNumber(layout, "numericUpDown_x", "X", 0, 65535, 0);
            _numY = AddNumber(layout, "numericUpDown_y", "Y", 0, 65535, 0);
            _numPort = AddNumber(layout, "numericUpDown_port", "Output port", 1, 16, 1);
            AddButton(layout, "button_addScreen", "Add Screen", (s, e) => AddScreen());
            AddButton(layout, "button_clearScreen", "Clear", (s, e) => LEDDisplayInfo = new List<ILEDDisplayInfo>());
            AddButton(layout, "button_sendScreen", "Send", (s, e) => SendScreens());
            _tabScreen.Controls.Add(layout);

            // Sending-card settings that have a write of their own: test frame rate, master output
            // port, sync data (enable flag and the four total-data bytes).
            FlowLayoutPanel senderPanel = new FlowLayoutPanel { Name = "panel_sender", Dock = DockStyle.Top, Height = 64 };
            _numFrameRate = AddNumber(senderPanel, "numericUpDown_frameRate", "Frame rate (Hz)", 1, 1000, 60);
            AddButton(senderPanel, "button_frameRate", "Set", (s, e) => SetFrameRate());
            _numMasterPort = AddNumber(senderPanel, "numericUpDown_masterPort", "Master port", 1, 16, 1);
            AddButton(senderPanel, "button_master", "Set", (s, e) => SetMasterPort());
            _checkSync = new CheckBox { Name = "checkBox_sync", Text = "Sync", AutoSize = true };
            senderPanel.Controls.Add(_checkSync);
            _numSyncTotal = AddNumber(senderPanel, "numericUpDown_syncTotal", "Total data", 0, uint.MaxValue, 0);
            AddButton(senderPanel, "button_sync", "Set", (s, e) => SetSyncData());
            _tabSender.Controls.Add(_labelSender);
            _tabSender.Controls.Add(senderPanel);
            _tabScanner.Controls.Add(_labelScanner);
            _tabScreen.Controls.Add(_gridScreen);
            _gridScreen.BringToFront();
            _tabs.TabPages.AddRange(new[] { _tabSender, _tabScanner, _tabScreen });
            InitScanBoardTab();

            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            _buttonSave = new Button { Name = "button_save", Text = "Save to HW", AutoSize = true };
            _buttonQuick = new Button { Name = "button_quickConfig", Text = "Quick Config", AutoSize = true, Visible = false };
            _labelStatus = new Label { Name = "label_status", AutoSize = true, Padding = new Padding(0, 8, 0, 0) };
            bottom.Controls.AddRange(new System.Windows.Forms.Control[] { _buttonSave, _buttonQuick, _labelStatus });
            Controls.Add(_tabs);
            Controls.Add(bottom);

            _buttonSave.Click += (s, e) => { SetHWSolidifyStata(true, true); SaveToHardware(this); };
            _buttonQuick.Click += (s, e) => ReturnToQuickConfigModeEvent?.Invoke(this, ScanBoardProp);
            FormClosing += OnFormClosing;

            _serverProxy = serverProxy;
            _senderProp = senderProp;
            _scanBoardProp = scanBoardProp;
            ModuleCabinetDB = moduleCabinetDB;
            GraphicsDVIInfo = graphicsDVIInfo;
            ChipInherentPropertyDict = chipInherentPropertyDict;
            _hwCardType = hwCardType;
            _selectedPortName = selectedPortName;
            ProgramConfig = programConfig;
            isTheAsynchronous = isAsynchronous;
            SenderMode_H = senderModeH ?? new Dictionary<int, int>();
            LEDDisplayInfo = ledDisplayInfoList;
        }

        /// <summary>Raised when the module/cabinet library was changed from this window.</summary>
        public event EventHandler DataBaseChangeEvent;

        /// <summary>Raised when the sending-card redundancy was changed from this window.</summary>
        public event EventHandler ReduInformationChangeEvent;

        /// <summary>Raised by the "quick config" button: the main window switches to Frm_SmartConfigScreen.</summary>
        public event ReturnToQuickConfigModeEventHandler ReturnToQuickConfigModeEvent;

        public ILCTServerBaseProxy ServerProxy { get => _serverProxy; set => _serverProxy = value; }

        public SenderProperty SenderProp { get => _senderProp; set { _senderProp = value; RefreshView(); } }

        public ScanBoardProperty ScanBoardProp { get => _scanBoardProp; set { _scanBoardProp = value; RefreshView(); } }

        public ModuleCabinetDataBase ModuleCabinetDB { get; set; }

        public GraphicsDVIPortInfo GraphicsDVIInfo { get; set; }

        public Dictionary<ChipType, ChipInfo> ChipInherentPropertyDict { get; private set; }

        public ProgramConfig ProgramConfig { get; private set; }

        public NSCardType HWCardType { get => _hwCardType; set { _hwCardType = value; RefreshView(); } }

        public string SelectedPortName { get => _selectedPortName; set { _selectedPortName = value; RefreshView(); } }

        /// <summary>The screens of the selected port, shown on the screen tab.</summary>
        public List<ILEDDisplayInfo> LEDDisplayInfo
        {
            get => _ledDisplayInfo;
            set { _ledDisplayInfo = value ?? new List<ILEDDisplayInfo>(); RefreshView(); }
        }

        public List<SenderModulationInfo> SenderModulationInfoList { get; set; } = new List<SenderModulationInfo>();

        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; } = new List<SenderRedundancyInfo>();

        public Dictionary<string, List<SenderRedundancyInfo>> CurSenderRedundancyDic { get; set; } = new Dictionary<string, List<SenderRedundancyInfo>>();

        public Dictionary<int, int> SenderMode_H { get; set; }

        /// <summary>Flags the main window reads on closing to ask for a save to the hardware.</summary>
        public SaveDataToHWInfo SaveDataToHW { get; set; }

        public UserLoginType CurUserLoginType { get; set; }

        public ScanBdShowType ScanBdShow { get; set; }

        /// <summary>No hardware: nothing is sent.</summary>
        public bool IsDemoMode { get; set; }

        public bool IsTestMode { get; set; }

        public bool IsFileLoad { get; set; }

        public bool IsSentReduInfo { get; set; }

        public bool IsSendScreenInfo { get; set; }

        public bool isTheAsynchronous { get; set; }

        /// <summary>Set by the main window when the data it handed over is new; the tabs are rebuilt on the next show.</summary>
        public bool isRefreshForm { get; set; }

        /// <summary>Language file of the NCP pages.</summary>
        public string NcpLangFileName { get; set; }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            UpdateStaticLanguage(langFile, protocolLangFile);
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            if (font != null)
            {
                Font = font;
            }
        }

        /// <summary>The "quick config" button shows only when the window was entered from the quick configuration.</summary>
        public void SetQuickConfigButtonVisible(bool visible)
        {
            _buttonQuick.Visible = visible;
        }

        /// <summary>Shows the tab that fits what was handed over: the screens when there are any, otherwise the receiving card.</summary>
        public void UpdateLEDScreenConfigSelectedTab()
        {
            if (isRefreshForm)
            {
                RefreshView();
                isRefreshForm = false;
            }
            _tabs.SelectedTab = _ledDisplayInfo.Count > 0 ? _tabScreen : (_scanBoardProp != null ? _tabScanner : _tabSender);
        }

        /// <summary>Closing hides the window unless SetCloseWindow(true) was called (the main window closes it for good).</summary>
        public void SetCloseWindow(bool close)
        {
            _closeWindow = close;
        }

        /// <summary>The cloud reload window takes over: this window closes for good.</summary>
        public void CloseFormWhenUseScreenReload()
        {
            _closeWindow = true;
            Close();
        }

        /// <summary>Which cards SaveToHardware stores to flash: the sending cards and/or the receiving cards.</summary>
        public void SetHWSolidifyStata(bool sender, bool scanner)
        {
            _solidifySender = sender;
            _solidifyScanner = scanner;
        }

        /// <summary>
        /// Stores the running parameters in flash on the selected port, as chosen by
        /// SetHWSolidifyStata: both through FrmSysConfigMode's save sequence (special pack, sending
        /// cards, distribution, store), or only the sending cards' save or only the receiving cards'
        /// store-to-flash (broadcast). Returns true when every command was accepted.
        /// </summary>
        public bool SaveToHardware(IWin32Window owner)
        {
            if (_serverProxy == null || IsDemoMode || string.IsNullOrEmpty(_selectedPortName))
            {
                return false;
            }
            bool ok = true;
            if (_solidifySender && _solidifyScanner)
            {
                // FrmSysConfigMode's save sequence: special pack, sending cards, distribution, store.
                ok = Nova.GigabitController.FrmSysConfigMode.SaveConfigToFlashSynchronously(_serverProxy, _selectedPortName);
            }
            else if (_solidifySender)
            {
                ok &= _serverProxy.SendRequestWriteData(TGProtocolParser.SetSaveSendCardsParameters(_selectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS, 3000, "SaveSendCardsParameters", false, 0, null, null));
            }
            else if (_solidifyScanner)
            {
                ok &= _serverProxy.SendRequestWriteData(TGProtocolParser.SetParameterStore2SpiFlash(_selectedPortName,
                    SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    3000, "SetParameterStore2SpiFlash", false, 0, null, null));
            }
            if (ok && SaveDataToHW != null)
            {
                SaveDataToHW.IsSaveScreenInfo = false;
            }
            SystemLogCtrl.Info("Form_LEDScreenConfig.SaveToHardware " + _selectedPortName + ": " + ok);
            _labelStatus.Text = ok ? "Saved" : "Save failed";
            return ok;
        }

        private static NumericUpDown AddNumber(FlowLayoutPanel panel, string name, string text, decimal min, decimal max, decimal value)
        {
            NumericUpDown number = new NumericUpDown { Name = name, Minimum = min, Maximum = max, Value = value, Width = 64 };
            panel.Controls.Add(new Label { Text = text, AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            panel.Controls.Add(number);
            return number;
        }

        private static void AddButton(FlowLayoutPanel panel, string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            panel.Controls.Add(button);
        }

        /// <summary>
        /// Adds a screen of rows × columns receiving cards of the set width and height from the start
        /// position, row by row, chained on the output port after the cards already placed there.
        /// </summary>
        private void AddScreen()
        {
            int rows = (int)_numRows.Value;
            int cols = (int)_numCols.Value;
            int width = (int)_numCardWidth.Value;
            int height = (int)_numCardHeight.Value;
            byte port = (byte)(_numPort.Value - 1);
            int connect = 0;
            foreach (ILEDDisplayInfo info in _ledDisplayInfo)
            {
                for (int i = 0; i < info.ScannerCount; i++)
                {
                    if (info[i] != null && info[i].SenderIndex == 0 && info[i].PortIndex == port)
                    {
                        connect++;
                    }
                }
            }
            SimpleLEDDisplayInfo screen = new SimpleLEDDisplayInfo { ScanBdRows = rows, ScanBdCols = cols, UUID = Guid.NewGuid().ToString() };
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    screen.ScanBoardRegionInfoList.Add(new ScanBoardRegionInfo
                    {
                        SenderIndex = 0, PortIndex = port, ConnectIndex = connect++,
                        X = (int)_numX.Value + c * width, Y = (int)_numY.Value + r * height, Width = width, Height = height
                    });
                }
            }
            LEDDisplayInfo = new List<ILEDDisplayInfo>(_ledDisplayInfo) { screen };
        }

        /// <summary>Sends the screens of the window to the selected port (ScreenManager); the result comes to OnScreensSent.</summary>
        private void SendScreens()
        {
            if (_serverProxy == null || IsDemoMode)
            {
                return;
            }
            ScreenState state = new ScreenManager(new ScreenSendInfo
            {
                ServerProxy = _serverProxy, SelectedPortName = _selectedPortName, GraphicsDviInf = GraphicsDVIInfo, HwDeviceType = _hwCardType,
                SenderProp = _senderProp, DisplayList = _ledDisplayInfo, SenderReduInfoList = SenderReduInfoList
            }).SendScreen((s, e) => BeginInvoke((Action)(() => OnScreensSent(e.Result == CompeleteResult.WriteCompete))));
            if (state != ScreenState.Init)
            {
                _labelStatus.Text = "Send: " + state;
            }
        }

        private void OnScreensSent(bool ok)
        {
            _labelStatus.Text = ok ? "Screens sent" : "Send failed";
            if (ok)
            {
                OnScreenDataChanged();
            }
            RaiseScreenInfoChanged(new CommonInfoAccessor.ScreenInfoChangedEventArgs { IsSuccessful = ok, CommPortName = _selectedPortName, LEDDisplayInfoList = _ledDisplayInfo });
        }

        private void SetFrameRate()
        {
            if (_serverProxy != null && !IsDemoMode && _serverProxy.SendRequestWriteData(TGProtocolParser.SetVirtualFrameRate(_selectedPortName, 0,
                CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT, "SetFrameRate", false, (int)_numFrameRate.Value, null, null)))
            {
                OnScreenDataChanged();
            }
        }

        private void SetMasterPort()
        {
            if (_serverProxy != null && !IsDemoMode && _serverProxy.SendRequestWriteData(TGProtocolParser.SetMasterOrSlave(_selectedPortName, 255,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "WriteMasterFlagComplete", false, (int)_numMasterPort.Value - 1, true, null, null, false, "MasterOrBackUpSateConfig")))
            {
                OnScreenDataChanged();
                RaiseReduInformationChange();
            }
        }

        /// <summary>The sync data of the first sending card, as FrmSysConfigMode writes a system configuration's records.</summary>
        private void SetSyncData()
        {
            byte[] data = new byte[5];
            data[0] = (byte)(_checkSync.Checked ? 1 : 0);
            BitConverter.GetBytes((uint)_numSyncTotal.Value).CopyTo(data, 1);
            if (_serverProxy != null && !IsDemoMode && MarsDataSend.SendCommandBySender(_serverProxy,
                new ScanBoardPositionNew { SelectedPortName = _selectedPortName }, AddressMapping.Sender_EnableSyncAndTotalDataAddr, "SendVideoSyncData", data))
            {
                OnScreenDataChanged();
            }
        }

        /// <summary>Marks the screen data as changed; the main window asks to save it on closing.</summary>
        protected void OnScreenDataChanged()
        {
            if (SaveDataToHW != null)
            {
                SaveDataToHW.IsSaveScreenInfo = true;
            }
        }

        protected void RaiseDataBaseChange() => DataBaseChangeEvent?.Invoke(this, EventArgs.Empty);

        protected void RaiseReduInformationChange() => ReduInformationChangeEvent?.Invoke(this, EventArgs.Empty);

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_closeWindow && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void RefreshView()
        {
            if (_gridScreen == null)
            {
                return;
            }
            _labelSender.Text = "Port: " + (_selectedPortName ?? "-") + Environment.NewLine + "Card type: " + _hwCardType
                + Environment.NewLine + "Sending card modes: " + (SenderMode_H == null ? 0 : SenderMode_H.Count);
            _labelScanner.Text = _scanBoardProp == null ? "No receiving-card parameters read." : "Receiving-card parameters loaded.";
            _gridScreen.Rows.Clear();
            for (int i = 0; i < _ledDisplayInfo.Count; i++)
            {
                ILEDDisplayInfo info = _ledDisplayInfo[i];
                if (info == null)
                {
                    continue;
                }
                Point p = info.GetScreenPosition();
                Size s = info.GetScreenSize();
                _gridScreen.Rows.Add(i + 1, info.Type, p.X + "," + p.Y, s.Width + "x" + s.Height, info.ScannerCount);
            }
        }
    }
}
