using SyveTra.Message.Client;

namespace Nova.GigabitController.KT8RelaySwitch
{
    /// <summary>
    /// KT8 relay switch of the sending cards: lists the sending cards the device service holds,
    /// whose relays it switches.
    /// </summary>
    public class RelayForm : SenderListForm
    {
        public RelayForm(ILCTServerBaseProxy proxy)
            : base("Sender relay", proxy)
        {
        }
    }
}
