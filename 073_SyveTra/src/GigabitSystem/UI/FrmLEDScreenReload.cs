/*
 * Summarises a screen configuration package before it is sent and holds everything needed to send
 * it. The constructor stores the devices' current properties and three flags saying which parts
 * the package contains. Properties such as IsFromWeb, NodeStr and FilePath are set afterwards;
 * RefreshView reads them on Load, so they must be set before the window is shown. A text block
 * lists the port, source, package name and the three parts, a list shows each non-null screen's
 * type and size, and closing the window raises WhenCloseCall.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataBase;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Shows a screen configuration that came from the cloud (or a configuration package) before it
    /// is sent: which parts the package holds (sending card, receiving card, screen), the package,
    /// the node and the screens it describes. Closing raises WhenCloseCall so the main window
    /// re-reads the equipment.
    /// </summary>
    public class FrmLEDScreenReload : Form
    {
        private readonly Label _labelInfo;
        private readonly Label _labelNcpTip;
        private readonly ListBox _listScreens;

        public FrmLEDScreenReload(ILCTServerBaseProxy serverProxy, SenderProperty senderProp, ScanBoardProperty scanBoardProp,
            ModuleCabinetDataBase moduleCabinetDB, GraphicsDVIPortInfo graphicsDVIInfo, List<ILEDDisplayInfo> ledDisplayInfo,
            Dictionary<ChipType, ChipInfo> chipBuildInAttributeDict, NSCardType hwCardType, string selectedPortName,
            VersionConfig versionConfig, DirScannerPropertyGroup dirScannerPropertyGroup,
            bool existSenderCfgFile, bool existScanCfgFile, bool existScreenCfgFile)
        {
            Name = "FrmLEDScreenReload";
            Text = "Screen Configuration Reload";
            Size = new Size(560, 400);
            _labelInfo = new Label { Name = "label_info", Dock = DockStyle.Top, Height = 120 };
            _labelNcpTip = new Label { Name = "label_ncpTip", Dock = DockStyle.Top, Height = 24, Visible = false, Text = "The package holds NCP parameters." };
            _listScreens = new ListBox { Name = "listBox_screens", Dock = DockStyle.Fill };
            // The fill control goes in first and the top-docked labels last; because the
            // last-added control docks first, the info label sits at the very top, the NCP tip
            // below it, and the list fills the rest.
            Controls.Add(_listScreens);
            Controls.Add(_labelNcpTip);
            Controls.Add(_labelInfo);
            // The null-conditional invoke makes closing with no subscriber a no-op.
            FormClosed += (s, e) => WhenCloseCall?.Invoke(this, EventArgs.Empty);

            ServerProxy = serverProxy;
            SenderProp = senderProp;
            ScanBoardProp = scanBoardProp;
            ModuleCabinetDB = moduleCabinetDB;
            GraphicsDVIInfo = graphicsDVIInfo;
            // A null list becomes an empty one, so RefreshView can loop over it without a check.
            LEDDisplayInfo = ledDisplayInfo ?? new List<ILEDDisplayInfo>();
            ChipBuildInAttributeDict = chipBuildInAttributeDict;
            HWCardType = hwCardType;
            SelectedPortName = selectedPortName;
            VersionConfig = versionConfig;
            DirScannerPropertyGroup = dirScannerPropertyGroup;
            ExistSenderCfgFile = existSenderCfgFile;
            ExistScanCfgFile = existScanCfgFile;
            ExistScreenCfgFile = existScreenCfgFile;
            // Filling the view on Load rather than here lets the caller set the remaining
            // properties after construction.
            Load += (s, e) => RefreshView();
        }

        /// <summary>Raised when the window closed (the main window re-reads the equipment).</summary>
        public event EventHandler WhenCloseCall;

        /// <summary>
        /// Of these, RefreshView reads SelectedPortName, VersionConfig, LEDDisplayInfo and the
        /// three Exist flags; the rest are held for the caller.
        /// </summary>
        public ILCTServerBaseProxy ServerProxy { get; set; }
        public SenderProperty SenderProp { get; set; }
        public ScanBoardProperty ScanBoardProp { get; set; }
        public ModuleCabinetDataBase ModuleCabinetDB { get; set; }
        public GraphicsDVIPortInfo GraphicsDVIInfo { get; set; }
        public List<ILEDDisplayInfo> LEDDisplayInfo { get; set; }
        public Dictionary<ChipType, ChipInfo> ChipBuildInAttributeDict { get; private set; }
        public NSCardType HWCardType { get; set; }
        public string SelectedPortName { get; set; }
        public VersionConfig VersionConfig { get; private set; }
        public DirScannerPropertyGroup DirScannerPropertyGroup { get; private set; }
        public bool ExistSenderCfgFile { get; private set; }
        public bool ExistScanCfgFile { get; private set; }
        public bool ExistScreenCfgFile { get; private set; }
        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; } = new List<SenderRedundancyInfo>();
        public List<SenderModulationInfo> SenderModulationInfoList { get; set; } = new List<SenderModulationInfo>();
        public SaveDataToHWInfo SaveDataToHW { get; set; }
        public bool IsDemoMode { get; set; }

        /// <summary>The package came from the cloud web page (not a local file).</summary>
        public bool IsFromWeb { get; set; }

        /// <summary>Cloud node the package belongs to.</summary>
        public string NodeStr { get; set; }

        /// <summary>Local path of the package.</summary>
        public string FilePath { get; set; }

        public void SetNCPTipVisible(bool visible)
        {
            // The tip starts hidden, and nothing in this window shows it unless the caller asks.
            _labelNcpTip.Visible = visible;
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            // Only langFile is applied; protocolLangFile is not read here.
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            // A null font leaves the current one in place.
            if (font != null)
            {
                Font = font;
            }
        }

        private void RefreshView()
        {
            // The package line prefers VersionConfig's ZipFileName, then FilePath, then a dash;
            // the node is added in brackets only when NodeStr is non-empty, e.g. "Source: cloud
            // (node1)".
            _labelInfo.Text = string.Join(Environment.NewLine, new[]
            {
                "Port: " + (SelectedPortName ?? "-"),
                "Source: " + (IsFromWeb ? "cloud" : "file") + (string.IsNullOrEmpty(NodeStr) ? string.Empty : " (" + NodeStr + ")"),
                "Package: " + (VersionConfig?.ZipFileName ?? FilePath ?? "-"),
                "Sending card: " + (ExistSenderCfgFile ? "yes" : "no") + ", receiving card: " + (ExistScanCfgFile ? "yes" : "no")
                    + ", screen: " + (ExistScreenCfgFile ? "yes" : "no")
            });
            // Clearing first lets the view be refreshed again without duplicate entries.
            _listScreens.Items.Clear();
            // Screen numbers follow list positions, not shown rows: for [A, null, B] the list
            // shows Screen 1 and Screen 3.
            for (int i = 0; i < LEDDisplayInfo.Count; i++)
            {
                if (LEDDisplayInfo[i] != null)
                {
                    Size size = LEDDisplayInfo[i].GetScreenSize();
                    _listScreens.Items.Add(string.Format("Screen {0}: {1}, {2}x{3}", i + 1, LEDDisplayInfo[i].Type, size.Width, size.Height));
                }
            }
        }
    }
}
