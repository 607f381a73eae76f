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
    /// Global settings of the screens on the selected sending card port: lists the screens the main
    /// window hands over (type, receiving cards, position) for the settings that apply to all of
    /// them.
    /// </summary>
    public class Frm_GlobalSetting : ScreenListForm
    {
        private readonly List<ILEDDisplayInfo> _ledDisplayInfoList;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;

        public Frm_GlobalSetting(List<ILEDDisplayInfo> ledDisplayInfoList, ILCTServerBaseProxy proxy, string selectedPortName)
            : base("Global settings")
        {
            _ledDisplayInfoList = ledDisplayInfoList;
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>No hardware: nothing is sent.</summary>
        public bool IsDemoMode { get; set; }

        private void OnLoadJob()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            displays[_selectedPortName ?? string.Empty] = _ledDisplayInfoList;
            FillScreenList(displays);
        }
    }
}
