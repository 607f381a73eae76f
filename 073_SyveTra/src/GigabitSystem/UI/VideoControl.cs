using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Video control: lists the screens of every port (the video source each shows is set per
    /// screen).
    /// </summary>
    public class VideoControl : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;

        public VideoControl(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic)
            : base("Video control")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            Load += (s, e) => OnLoadJob();
        }

        private void OnLoadJob()
        {
            FillScreenList(_allCommPortLedDisplayDic);
        }
    }
}
