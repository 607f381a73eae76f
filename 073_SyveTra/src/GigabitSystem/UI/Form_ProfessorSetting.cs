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
    /// Advanced colour settings: lists the screens of the physical displays handed over;
    /// ReadDataFinishEvent tells the main window the screens were read.
    /// </summary>
    public class Form_ProfessorSetting : ScreenListForm
    {
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;

        public Form_ProfessorSetting(Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
            : base("Advanced colour settings")
        {
            _senderRedundancyDic = senderRedundancyDic;
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>Raised once the screens are read and shown.</summary>
        public event Action ReadDataFinishEvent;

        public bool IsDemoMode { get; set; }

        /// <summary>What the main window saves to the hardware afterwards.</summary>
        public SaveDataToHWInfo SaveInfoToHW { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The driver chips' built-in properties (gain steps per chip).</summary>
        public Dictionary<ChipType, ChipInfo> ScreenGainStepInfoDict { get; set; }

        public List<PhysicalDisplayInfo> PhysicalDisplayInfoList { get; set; }

        private void OnLoadJob()
        {
            FillScreenList(ScreensOf(PhysicalDisplayInfoList));
            Action handler = ReadDataFinishEvent;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
