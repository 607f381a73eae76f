using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CorrectionConfig;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Calibration: lists the screens of every port (or of the physical displays) whose calibration
    /// coefficients are switched and uploaded; it reports switch changes and automatic upload
    /// settings to the main window through its two events.
    /// </summary>
    public class Frm_CorrectionConfig : Form
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly List<ILEDDisplayInfo> _ledDisplayInfoList;
        private readonly NSCardType _hwCardType;
        private readonly string _selectedPortName;
        private readonly ListView _listScreens;

        public Frm_CorrectionConfig(ILCTServerBaseProxy proxy, List<ILEDDisplayInfo> ledDisplayInfoList, NSCardType hwCardType, string selectedPortName)
        {
            _proxy = proxy;
            _ledDisplayInfoList = ledDisplayInfoList;
            _hwCardType = hwCardType;
            _selectedPortName = selectedPortName;
            Text = "Calibration";
            Size = new Size(640, 400);
            ServerProxy = proxy;

            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position" })
            {
                _listScreens.Columns.Add(column, 110);
            }
            Controls.Add(_listScreens);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The driver chips' built-in properties.</summary>
        public static Dictionary<ChipType, ChipInfo> ChipBuildInAttributeDict { get; set; }

        /// <summary>The selected port's sending card.</summary>
        public static SenderProperty SenderProp { get; set; }

        /// <summary>Path of the product description file shown with the image-quality tools.</summary>
        public static string PRODUCT_INFOFILE { get; set; }

        public event EventHandler<CorrectionSwitchChangeEventArgs> CorrectionSwitchChangeEvent;

        public event EventHandler<AutoCorrectLightUploadEventArgs> CorrectionAutoCorrectLightUploadEvent;

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public List<PhysicalDisplayInfo> PhyDisplayInfoList { get; set; }

        public bool IsDemoMode { get; set; }

        /// <summary>False until InitialForm ran.</summary>
        public bool IsInitialize { get; set; }

        /// <summary>Shows the screens: those of every port, else those of the physical displays, else the list handed to the constructor.</summary>
        public void InitialForm()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = AllCommPortLedDisplayDic;
            if (displays == null || displays.Count == 0)
            {
                displays = ScreensOf(PhyDisplayInfoList);
            }
            if (displays.Count == 0 && _ledDisplayInfoList != null)
            {
                displays = new Dictionary<string, List<ILEDDisplayInfo>> { { _selectedPortName ?? string.Empty, _ledDisplayInfoList } };
            }
            FillScreenList(displays);
            IsInitialize = true;
        }

        /// <summary>One row per screen of each port: port, screen number, type, receiving cards, position.</summary>
        private void FillScreenList(Dictionary<string, List<ILEDDisplayInfo>> displays)
        {
            _listScreens.Items.Clear();
            if (displays == null)
            {
                return;
            }
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in displays)
            {
                if (port.Value == null)
                {
                    continue;
                }
                for (int i = 0; i < port.Value.Count; i++)
                {
                    ILEDDisplayInfo info = port.Value[i];
                    if (info == null)
                    {
                        continue;
                    }
                    Point position = info.GetScreenPosition();
                    _listScreens.Items.Add(new ListViewItem(new[] { port.Key, (i + 1).ToString(), info.Type.ToString(), info.ScannerCount.ToString(), position.X + ", " + position.Y }));
                }
            }
        }

        /// <summary>The screens of every physical display, grouped by port.</summary>
        private static Dictionary<string, List<ILEDDisplayInfo>> ScreensOf(List<PhysicalDisplayInfo> physicalDisplays)
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            if (physicalDisplays == null)
            {
                return displays;
            }
            foreach (PhysicalDisplayInfo physical in physicalDisplays)
            {
                if (physical == null || physical.LedInfoDic == null)
                {
                    continue;
                }
                foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in physical.LedInfoDic)
                {
                    if (!displays.ContainsKey(port.Key))
                    {
                        displays.Add(port.Key, new List<ILEDDisplayInfo>());
                    }
                    if (port.Value != null)
                    {
                        displays[port.Key].AddRange(port.Value);
                    }
                }
            }
            return displays;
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

        private void OnLoadJob()
        {
            InitialForm();
        }
    }
}
