using SyveTra.GigabitSystem.CommonInfoAccessor;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor
{
    /// <summary>Reads the screens configured on the sending card of one port, waiting for the answer.</summary>
    public class ScreenInfoAccessorNew
    {
        private readonly ILCTServerBaseProxy _serverProxy;
        private readonly string _portName;

        /// <param name="hwCardType">The NSCardType of the sending card, as a number.</param>
        public ScreenInfoAccessorNew(ILCTServerBaseProxy serverProxy, int hwCardType, string portName)
        {
            _serverProxy = serverProxy;
            HWCardType = hwCardType;
            _portName = portName;
        }

        public int HWCardType { get; }

        /// <summary>
        /// Reads the screen block of the port's first sending card as ScreenInfoAccessor does:
        /// Success with a ScreenDviInfoObj (no screens for a blank block), NoDevice when the port
        /// holds no sending card, ReadFailed without an answer, NoData for a short or corrupt block.
        /// </summary>
        public ResultData LoadDviScreenInfoFromHW()
        {
            System.Collections.Generic.List<SyveTra.GigabitSystem.Common.ILEDDisplayInfo> screens;
            switch (ScreenInfoAccessor.ReadScreenBlock(_serverProxy, _portName, out screens))
            {
                case CommonInfoCompeleteResult.SUCCESS:
                    return new ResultData(ReplyPackageResult.Success, new ScreenDviInfoObj { DisplayInfoList = screens });
                case CommonInfoCompeleteResult.NoDevice:
                    return new ResultData(ReplyPackageResult.NoDevice, null);
                case CommonInfoCompeleteResult.ReadFailed:
                    return new ResultData(ReplyPackageResult.ReadFailed, null);
                default:
                    return new ResultData(ReplyPackageResult.NoData, null);
            }
        }
    }
}
