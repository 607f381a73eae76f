using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;

namespace LCT.DataManager
{
    /// <summary>Everything ScreenManager needs to send a screen configuration to a port's sending cards.</summary>
    public class ScreenSendInfo
    {
        public ILCTServerBaseProxy ServerProxy { get; set; }

        public string SelectedPortName { get; set; }

        public GraphicsDVIPortInfo GraphicsDviInf { get; set; }

        public NSCardType HwDeviceType { get; set; }

        public SenderProperty SenderProp { get; set; }

        public List<ILEDDisplayInfo> DisplayList { get; set; }

        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; }

        /// <summary>The sending card routes receiving cards freely (SendFunction.FUNSEND_FREE_ROUTING).</summary>
        public bool IsFreeRouting { get; set; }

        public bool SupportHDR10ScanGamma { get; set; }

        public bool SupportScanHDR10BitGamma { get; set; }
    }
}
