using LCT.Global.Global;
using SyveTra.Message.Client;

namespace LCT.DataManager.TGDataManager
{
    /// <summary>
    /// The merge-load (220万 sending) form of the work-mode read that the configuration restore
    /// uses: the same register as TwoMillionContext, the mode handed back by reference.
    /// </summary>
    public class MargeLoadContext
    {
        private readonly TwoMillionContext _context;

        public MargeLoadContext(ILCTServerBaseProxy proxy, string portName)
        {
            _context = new TwoMillionContext(proxy, portName);
        }

        /// <summary>Sets mode to the card's mode when it can be read; otherwise leaves mode as it was and returns false.</summary>
        public bool GetSendWorkMode(ref CurWorkMode mode)
        {
            CurWorkMode read;
            if (!_context.GetSendWorkMode(out read))
            {
                return false;
            }
            mode = read;
            return true;
        }
    }
}
