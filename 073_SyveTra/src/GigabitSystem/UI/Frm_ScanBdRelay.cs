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
    /// Receiving card relay: lists the screens of every port whose receiving cards switch their
    /// relays.
    /// </summary>
    public class Frm_ScanBdRelay : ScreenListForm
    {
        public Frm_ScanBdRelay()
            : base("Receiving card relay")
        {
            Load += (s, e) => OnLoadJob();
        }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        private void OnLoadJob()
        {
            FillScreenList(AllCommPortLedDisplayDic);
        }
    }
}
