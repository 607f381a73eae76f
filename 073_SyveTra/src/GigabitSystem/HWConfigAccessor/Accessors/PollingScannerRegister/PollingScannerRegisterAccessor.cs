using LCT.DataManager.CommonDataManager;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.HWConfigAccessor.Accessors.PollingScannerRegister
{
    /// <summary>
    /// The register-accessor form of the poll for the first receiving card of a screen that
    /// answers (HardWareFirstLink); its PackInfo is the one of
    /// SyveTra.GigabitSystem.PollingScannerRegister.PollingScannerRegisterAccessor.
    /// </summary>
    public class PollingScannerRegisterAccessor : SyveTra.GigabitSystem.PollingScannerRegister.PollingScannerRegisterAccessor
    {
        private readonly ILCTServerBaseProxy _serverProxy;

        public PollingScannerRegisterAccessor(ILCTServerBaseProxy serverProxy)
        {
            _serverProxy = serverProxy;
        }

        /// <summary>Polls the cards of display on portName; Then gets the first that answered, or null.</summary>
        public AliveScanPoll GetFirstAliveScan(string portName, ILEDDisplayInfo display)
        {
            return new AliveScanPoll(() => HardWareFirstLink.GetAliveScan(_serverProxy, portName, display));
        }
    }
}
