using System.IO;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.HWPointDetect
{
    /// <summary>
    /// Runs the receiving cards' own point detection on one screen of a port; the driver chips'
    /// register tables come from the chip RAM table file it is given.
    /// </summary>
    public class DetectPointPerformer
    {
        private readonly string _chipRamTableFile;

        public DetectPointPerformer(string chipRamTableFile)
        {
            _chipRamTableFile = chipRamTableFile;
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public string SelectedPortName { get; set; }

        /// <summary>
        /// Starts a detection on the screen; false when it cannot start: no screen or settings, no
        /// reachable sending card on SelectedPortName, or no chip RAM table file. The detection
        /// command and its registers appear nowhere in the code, so a reachable screen also gets
        /// false until they are known.
        /// </summary>
        public bool DetectPoint(ILEDDisplayInfo ledDisplayInfo, DetectConfigParams configParams)
        {
            if (ledDisplayInfo == null || configParams == null || ServerProxy == null || !ServerProxy.IsRegisted
                || string.IsNullOrEmpty(SelectedPortName) || ServerProxy.EquipmentTable == null || !ServerProxy.EquipmentTable.ContainsKey(SelectedPortName))
            {
                return false;
            }
            if (string.IsNullOrEmpty(_chipRamTableFile) || !File.Exists(_chipRamTableFile))
            {
                return false;
            }
            return false;
        }
    }
}
