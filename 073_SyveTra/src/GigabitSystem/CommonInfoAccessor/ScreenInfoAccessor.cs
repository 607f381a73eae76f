using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Reads the screens configured on the sending card (ScreenDviInfoObj) from the hardware on one communication port.</summary>
    public class ScreenInfoAccessor
    {
        private readonly ILCTServerBaseProxy _serverProxy;

        public ScreenInfoAccessor(ILCTServerBaseProxy serverProxy, NSCardType hwCardType, string selectedPortName)
        {
            _serverProxy = serverProxy;
            HWCardType = hwCardType;
            SelectedPortName = selectedPortName;
        }

        public string SelectedPortName { get; }

        public NSCardType HWCardType { get; }

        /// <summary>
        /// Starts the read; callback is called once, off the caller's thread, with this accessor as
        /// sender. NoDevice when the port holds no sending card. The byte layout in which the card
        /// keeps this information appears nowhere in the code, so a held port ends in NoData until
        /// it is known.
        /// </summary>
        public void LoadDviScreenInfoFromHW(LoadCommonInfoCompeleteCallBack callback)
        {
            CommonInfoReader.Run(this, () => new CommonInfoCompeleteArgs(
                CommonInfoReader.CanRead(_serverProxy, SelectedPortName) ? CommonInfoCompeleteResult.NoData : CommonInfoCompeleteResult.NoDevice, null), callback);
        }

        /// <summary>
        /// Reads the screens and the graphics (DVI) area of a configuration backup's screen file
        /// (screen.scr) into ledDisplayInfo and graphicsDVIInfo. The file holds the card's
        /// screen information in the card's own byte layout, which appears nowhere in the code,
        /// so nothing is read yet: the values stay as they were and the result is false (also
        /// when the file is missing).
        /// </summary>
        public bool LoadDviScreenInfoFromFile(string fileName, ref System.Collections.Generic.List<ILEDDisplayInfo> ledDisplayInfo, ref SyveTra.GigabitSystem.UI.GraphicsDVIPortInfo graphicsDVIInfo)
        {
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                return false;
            }
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Info("LoadDviScreenInfoFromFile: the layout of " + System.IO.Path.GetFileName(fileName) + " is not known; nothing read.");
            return false;
        }
    }
}
