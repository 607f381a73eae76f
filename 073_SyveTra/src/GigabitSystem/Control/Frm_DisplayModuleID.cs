using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Control
{
    /// <summary>
    /// Module ID display: lists every screen of the physical displays whose receiving cards show
    /// their module IDs.
    /// </summary>
    public class Frm_DisplayModuleID : ScreenListForm
    {
        public Frm_DisplayModuleID()
            : base("Module ID")
        {
            Load += (s, e) => OnLoadJob();
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The physical displays whose screens are listed.</summary>
        public List<PhysicalDisplayInfo> PhyDisplayInfoList { get; set; }

        private void OnLoadJob()
        {
            FillScreenList(ScreensOf(PhyDisplayInfoList));
        }
    }
}
