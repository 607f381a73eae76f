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
        /// NoDevice when the port holds no sending card. The byte layout in which the card keeps
        /// its screens appears nowhere in the code, so a held port answers NoData (as
        /// ScreenInfoAccessor does) until it is known.
        /// </summary>
        public ResultData LoadDviScreenInfoFromHW()
        {
            bool held = _serverProxy != null && _serverProxy.IsRegisted && !string.IsNullOrEmpty(_portName)
                && _serverProxy.EquipmentTable != null && _serverProxy.EquipmentTable.ContainsKey(_portName);
            return new ResultData(held ? ReplyPackageResult.NoData : ReplyPackageResult.NoDevice, null);
        }
    }
}
