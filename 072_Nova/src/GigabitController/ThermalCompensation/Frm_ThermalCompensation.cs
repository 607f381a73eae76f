using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;

namespace Nova.GigabitController.ThermalCompensation
{
    /// <summary>
    /// Thermal compensation: lists the screens of every port (or, without those, the selected
    /// port's screens) whose brightness is compensated for cabinet temperature.
    /// </summary>
    public class Frm_ThermalCompensation : ScreenListForm
    {
        public Frm_ThermalCompensation()
            : base("Thermal compensation")
        {
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The screens of the selected port.</summary>
        public List<ILEDDisplayInfo> LEDDisplayInfo { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        private void OnLoadJob()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = AllCommPortLedDisplayDic;
            if ((displays == null || displays.Count == 0) && LEDDisplayInfo != null)
            {
                displays = new Dictionary<string, List<ILEDDisplayInfo>> { { string.Empty, LEDDisplayInfo } };
            }
            FillScreenList(displays);
        }
    }
}
