using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Reads the modulation settings of the sending cards (SenderModulationInfoObject) from the hardware on one communication port.</summary>
    public class SenderModulationInfoAccessor
    {
        private readonly ILCTServerBaseProxy _serverProxy;

        public SenderModulationInfoAccessor(ILCTServerBaseProxy serverProxy, NSCardType hwCardType, string selectedPortName)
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
        public void LoadSenderModulationInfoFromHW(LoadCommonInfoCompeleteCallBack callback)
        {
            CommonInfoReader.Run(this, () => new CommonInfoCompeleteArgs(
                CommonInfoReader.CanRead(_serverProxy, SelectedPortName) ? CommonInfoCompeleteResult.NoData : CommonInfoCompeleteResult.NoDevice, null), callback);
        }
    }
}
