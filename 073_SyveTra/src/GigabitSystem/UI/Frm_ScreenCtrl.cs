using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Picture control of the physical displays: lists every screen of each physical display (port,
    /// type, receiving cards, position) the main window hands over; ReLoadUI shows the current list
    /// again.
    /// </summary>
    public class Frm_ScreenCtrl : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly NSCardType _hwCardType;
        private readonly List<PhysicalDisplayInfo> _physicalDisplayInfoList;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;

        public Frm_ScreenCtrl(ILCTServerBaseProxy proxy, NSCardType hwCardType, List<PhysicalDisplayInfo> physicalDisplayInfoList, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
            : base("Picture control")
        {
            _proxy = proxy;
            _hwCardType = hwCardType;
            _physicalDisplayInfoList = physicalDisplayInfoList;
            _senderRedundancyDic = senderRedundancyDic;
            PhysicalDisplayInfoList = physicalDisplayInfoList;
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The physical displays shown; the main window replaces it when the screens change.</summary>
        public List<PhysicalDisplayInfo> PhysicalDisplayInfoList { get; set; }

        /// <summary>Shows PhysicalDisplayInfoList again.</summary>
        public void ReLoadUI()
        {
            FillScreenList(ScreensOf(PhysicalDisplayInfoList));
        }

        private void OnLoadJob()
        {
            ReLoadUI();
        }
    }
}
