/*
 * Builds its controls in code and keeps the services, properties and configuration passed to the
 * constructor for the main window to read back. Loading a file replaces ScanBoardProp only on
 * success and records the outcome, and EnterAdvancedMode hands that outcome and ScanBoardProp to
 * the event through arguments that a partial method completes. Setting LEDDisplayInfo rebuilds the
 * screen list. User closes only hide the window until SetCloseWindow(true) lets them through, so
 * the same instance can be shown again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataBase;
using SyveTra.GigabitSystem.Log;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The quick screen configuration: the user loads a receiving-card configuration file for the
    /// selected port and sees the screens found there; "Advanced" hands over to Form_LEDScreenConfig
    /// through EnterAdvancedConfigModeEvent (with the loaded data when the file loaded).
    /// ScanBoardVersionInfo is in Frm_SmartConfigScreen.Accessors.cs.
    /// </summary>
    public partial class Frm_SmartConfigScreen : Form
    {
        /// <summary>
        /// Never null: the LEDDisplayInfo setter replaces null with an empty list.
        /// </summary>
        private List<ILEDDisplayInfo> _ledDisplayInfo = new List<ILEDDisplayInfo>();
        /// <summary>
        /// False by default, so a user close hides the window instead of closing it.
        /// </summary>
        private bool _closeWindow;
        /// <summary>
        /// Result of the last load: a failed load after a good one sets it back to false, while
        /// ScanBoardProp keeps the earlier loaded data.
        /// </summary>
        private bool _isLoadConfigFileSuccess;
        private readonly Label _labelPort;
        private readonly Label _labelFile;
        private readonly ListBox _listScreens;

        public Frm_SmartConfigScreen(ILCTServerBaseProxy serverProxy, SenderProperty senderProp, ScanBoardProperty scanBoardProp,
            ModuleCabinetDataBase moduleCabinetDB, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, NSCardType hwCardType,
            string selectedPortName, ProgramConfig programConfig, bool isAsynchronous)
        {
            Name = "Frm_SmartConfigScreen";
            Text = "Quick Screen Configuration";
            Size = new Size(560, 400);

            _labelPort = new Label { Name = "label_port", Dock = DockStyle.Top, Height = 24 };
            _labelFile = new Label { Name = "label_file", Dock = DockStyle.Top, Height = 24, Text = "No configuration file loaded." };
            _listScreens = new ListBox { Name = "listBox_screens", Dock = DockStyle.Fill };
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button advanced = new Button { Name = "button_advanced", Text = "Advanced", AutoSize = true };
            Button load = new Button { Name = "button_loadFile", Text = "Load Config File", AutoSize = true };
            bottom.Controls.AddRange(new System.Windows.Forms.Control[] { advanced, load });
            // Docked controls are laid out from the last added to the first, so the bottom panel
            // and the port label take their edges first, the file label sits under the port label,
            // and the list fills what is left.
            Controls.Add(_listScreens);
            Controls.Add(_labelFile);
            Controls.Add(_labelPort);
            Controls.Add(bottom);

            load.Click += (s, e) =>
            {
                // Offers XML files first and all files as a fallback.
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Receiving card config (*.xml)|*.xml|All files (*.*)|*.*" })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // A cancelled dialog leaves the loaded data and the label unchanged.
                        LoadConfigFile(dlg.FileName);
                    }
                }
            };
            advanced.Click += (s, e) => EnterAdvancedMode();
            FormClosing += (s, e) =>
            {
                // Only closes reported as UserClosing are turned into hiding; other reasons, such
                // as the application exiting, close the window.
                if (!_closeWindow && e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };

            ServerProxy = serverProxy;
            SenderProp = senderProp;
            ScanBoardProp = scanBoardProp;
            ModuleCabinetDB = moduleCabinetDB;
            ChipInherentPropertyDict = chipInherentPropertyDict;
            HWCardType = hwCardType;
            ProgramConfig = programConfig;
            IsAsynchronous = isAsynchronous;
            // The port is set last because its setter writes to _labelPort, which has to exist
            // already.
            SelectedPortName = selectedPortName;
        }

        /// <summary>"Advanced": the main window opens Form_LEDScreenConfig with this window's data.</summary>
        public event EnterAdvancedConfigModeEventHandler EnterAdvancedConfigModeEvent;

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public SenderProperty SenderProp { get; set; }

        public ScanBoardProperty ScanBoardProp { get; set; }

        public ModuleCabinetDataBase ModuleCabinetDB { get; set; }

        public Dictionary<ChipType, ChipInfo> ChipInherentPropertyDict { get; private set; }

        public NSCardType HWCardType { get; set; }

        public ProgramConfig ProgramConfig { get; private set; }

        public bool IsAsynchronous { get; private set; }

        private string _selectedPortName;

        public string SelectedPortName
        {
            get => _selectedPortName;
            // A null port shows as "Port: -".
            set { _selectedPortName = value; _labelPort.Text = "Port: " + (value ?? "-"); }
        }

        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; } = new List<SenderRedundancyInfo>();

        /// <summary>The screens of the selected port.</summary>
        public List<ILEDDisplayInfo> LEDDisplayInfo
        {
            get => _ledDisplayInfo;
            set
            {
                // The list box is rebuilt on every set; null entries are skipped but keep their
                // number, so [A, null, B] lists "Screen 1" and "Screen 3".
                _ledDisplayInfo = value ?? new List<ILEDDisplayInfo>();
                _listScreens.Items.Clear();
                for (int i = 0; i < _ledDisplayInfo.Count; i++)
                {
                    ILEDDisplayInfo info = _ledDisplayInfo[i];
                    if (info != null)
                    {
                        Size size = info.GetScreenSize();
                        _listScreens.Items.Add(string.Format("Screen {0}: {1}, {2}x{3}, {4} receiving cards", i + 1, info.Type, size.Width, size.Height, info.ScannerCount));
                    }
                }
            }
        }

        /// <summary>
        /// Reads a receiving-card configuration (ScanBoardProperty as XML). On success it becomes
        /// ScanBoardProp and goes with the switch to the advanced mode; returns whether it loaded.
        /// </summary>
        public bool LoadConfigFile(string fileName)
        {
            try
            {
                // As the program loads its receiving-card files: with the chips' extend property types.
                ScanBoardProperty loaded = ScanBoardProp;
                // The loader works on a by-ref copy that starts as the current ScanBoardProp, and
                // the property takes that copy only when the loader reports success.
                _isLoadConfigFileSuccess = CustomTransform.LoadScanProFileBySuffix(fileName, null, ref loaded);
                if (_isLoadConfigFileSuccess)
                {
                    ScanBoardProp = loaded;
                }
                // A good load shows just the file name, e.g. "cfg.xml"; a failed one shows
                // "Loading failed: cfg.xml".
                _labelFile.Text = (_isLoadConfigFileSuccess ? "" : "Loading failed: ") + Path.GetFileName(fileName);
            }
            catch (Exception ex)
            {
                // A throwing load is logged with the file name and message and counts as a
                // failure, leaving ScanBoardProp unchanged.
                SystemLogCtrl.Error("Frm_SmartConfigScreen.LoadConfigFile " + fileName + ": " + ex.Message);
                _isLoadConfigFileSuccess = false;
                _labelFile.Text = "Loading failed: " + Path.GetFileName(fileName);
            }
            return _isLoadConfigFileSuccess;
        }

        /// <summary>Raises EnterAdvancedConfigModeEvent with what this window loaded.</summary>
        public void EnterAdvancedMode()
        {
            // With no subscriber nothing happens; the arguments carry ScanBoardProp even when no
            // file loaded.
            EnterAdvancedConfigModeEvent?.Invoke(this, CreateEnterAdvancedArgs(_isLoadConfigFileSuccess, ScanBoardProp));
        }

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

        /// <summary>Closing hides the window unless the main window closes it for good.</summary>
        public void SetCloseWindow(bool close)
        {
            // With true, the next user close goes through instead of hiding the window.
            _closeWindow = close;
        }

        private EnterAdvancedConfigModeEventArgs CreateEnterAdvancedArgs(bool loaded, ScanBoardProperty scanBoard)
        {
            EnterAdvancedConfigModeEventArgs args = new EnterAdvancedConfigModeEventArgs(loaded, scanBoard);
            // A partial method call is removed by the compiler when no part implements it; the
            // part shown here copies ScanBoardVersionInfo into the arguments.
            CompleteEnterAdvancedArgs(args);
            return args;
        }

        /// <summary>Adds the receiving-card versions when the data-side types are in the build.</summary>
        partial void CompleteEnterAdvancedArgs(EnterAdvancedConfigModeEventArgs args);
    }
}
