using System;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.HWPointDetect
{
    /// <summary>
    /// Runs the receiving cards' hardware point detection of one screen on the selected port, with
    /// the chips' RAM table (ChipRamTable.xml) for the detection registers.
    /// No code of the repository shows the detection command sequence (registers, result block),
    /// so DetectPoint checks what it is handed and ends with DetectCompleted(false) instead of
    /// sending anything.
    /// </summary>
    public class DetectPointPerformer
    {
        public DetectPointPerformer(string chipRamTableFile)
        {
            ChipRamTableFile = chipRamTableFile;
        }

        /// <summary>Raised when a detection ended: the screen and whether it ran.</summary>
        public event Action<ILEDDisplayInfo, bool> DetectCompleted;

        public string ChipRamTableFile { get; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public string SelectedPortName { get; set; }

        public void DetectPoint(ILEDDisplayInfo display, DetectConfigParams config)
        {
            if (ServerProxy == null || display == null || config == null || string.IsNullOrEmpty(SelectedPortName))
            {
                SystemLogCtrl.Error("DetectPoint: no device, screen or settings.");
            }
            else
            {
                SystemLogCtrl.Error("DetectPoint " + SelectedPortName + ": the hardware detection sequence is not known; nothing sent.");
            }
            DetectCompleted?.Invoke(display, false);
        }
    }
}
