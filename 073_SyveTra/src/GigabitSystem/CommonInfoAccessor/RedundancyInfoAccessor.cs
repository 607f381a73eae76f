using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Reads the redundancy pairs of the sending card's output ports (RedundancyInfoObject) from the hardware on one communication port.</summary>
    public class RedundancyInfoAccessor
    {
        private readonly ILCTServerBaseProxy _serverProxy;

        public RedundancyInfoAccessor(ILCTServerBaseProxy serverProxy, NSCardType hwCardType, string selectedPortName)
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
        public void LoadReduInfoFromHW(LoadCommonInfoCompeleteCallBack callback)
        {
            CommonInfoReader.Run(this, () => new CommonInfoCompeleteArgs(
                CommonInfoReader.CanRead(_serverProxy, SelectedPortName) ? CommonInfoCompeleteResult.NoData : CommonInfoCompeleteResult.NoDevice, null), callback);
        }
    }
}
