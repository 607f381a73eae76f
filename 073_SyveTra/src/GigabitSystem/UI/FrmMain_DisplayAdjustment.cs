using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Lct.Framework.Common;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Brightness and display adjustment: lists the screens of the physical displays the main
    /// window hands over; closing it tells the main window (ColseDisplayAdjustFormEvent). The
    /// custom gamma page is hidden for plain users.
    /// </summary>
    public class FrmMain_DisplayAdjustment : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly ScanBoardProperty _scanBoardProp;
        private readonly SenderProperty _senderProp;
        private readonly NSCardType _hwCardType;
        private readonly List<PhysicalDisplayInfo> _physicalDisplayInfoList;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly Dictionary<string, SenderProperty> _senderPropDict;
        private readonly CheckBox _checkCustomGamma;

        public FrmMain_DisplayAdjustment(ILCTServerBaseProxy proxy, ScanBoardProperty scanBoardProp, SenderProperty senderProp, NSCardType hwCardType, List<PhysicalDisplayInfo> physicalDisplayInfoList, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, Dictionary<string, SenderProperty> senderPropDict)
            : base("Display adjustment")
        {
            _proxy = proxy;
            _scanBoardProp = scanBoardProp;
            _senderProp = senderProp;
            _hwCardType = hwCardType;
            _physicalDisplayInfoList = physicalDisplayInfoList;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            _senderRedundancyDic = senderRedundancyDic;
            _senderPropDict = senderPropDict;

            _checkCustomGamma = new CheckBox { Name = "checkBox_customGamma", Text = "Custom gamma", Dock = DockStyle.Bottom, Height = 24 };
            Controls.Add(_checkCustomGamma);
            FormClosed += (s, e) =>
            {
                EventHandler handler = ColseDisplayAdjustFormEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>Raised when the window closed.</summary>
        public event EventHandler ColseDisplayAdjustFormEvent;

        public SystemType CurSystemType { get; set; }

        /// <summary>True when a user above the plain one is logged in.</summary>
        public bool IsLogin { get; set; }

        /// <summary>What the main window saves to the hardware afterwards.</summary>
        public SaveDataToHWInfo SaveDataToHW { get; set; }

        public bool IsDemoMode { get; set; }

        public bool IsEnableAutoAdjust { get; set; }

        /// <summary>Hides (true) or shows the custom gamma setting.</summary>
        public void HideCustomGamma(bool hide)
        {
            _checkCustomGamma.Visible = !hide;
        }

        private void OnLoadJob()
        {
            FillScreenList(ScreensOf(_physicalDisplayInfoList));
        }
    }
}
