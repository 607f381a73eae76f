using System.Collections.Generic;
using SyveTra.GigabitSystem.UI;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Unpacks the screen information a system configuration file keeps in the card's software
    /// space layout (SystemParameterConfig.ScreenCfgInfo).
    /// </summary>
    public static class SoftWareSpaceAnalyser
    {
        /// <summary>
        /// Fills the graphics (DVI) area, the redundancy type, the screens and the layout version
        /// from data. The software space layout of the screen block appears nowhere in the code,
        /// so nothing is unpacked yet: graphicsDVIInfo and ledDisplayInfo stay as they were, the
        /// outputs are 0 and the result is false (also for no data).
        /// </summary>
        public static bool ArrayToDviScreenInfo(byte[] data, ref GraphicsDVIPortInfo graphicsDVIInfo, out ushort redundancyType,
            ref List<ILEDDisplayInfo> ledDisplayInfo, out ushort screenConfigVersion)
        {
            redundancyType = 0;
            screenConfigVersion = 0;
            if (data == null || data.Length == 0)
            {
                return false;
            }
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Info("ArrayToDviScreenInfo: the software space layout is not known; " + data.Length + " bytes not unpacked.");
            return false;
        }
    }
}
