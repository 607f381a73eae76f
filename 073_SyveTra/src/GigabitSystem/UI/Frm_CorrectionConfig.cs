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
    public class Frm_CorrectionConfig : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly List<ILEDDisplayInfo> _ledDisplayInfoList;
        private readonly NSCardType _hwCardType;
        private readonly string _selectedPortName;

        public Frm_CorrectionConfig(ILCTServerBaseProxy proxy, List<ILEDDisplayInfo> ledDisplayInfoList, NSCardType hwCardType, string selectedPortName)
            : base("Calibration")
        {
            _proxy = proxy;
            _ledDisplayInfoList = ledDisplayInfoList;
            _hwCardType = hwCardType;
            _selectedPortName = selectedPortName;
            ServerProxy = proxy;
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

        private void OnLoadJob()
        {
            InitialForm();
        }
    }
}
