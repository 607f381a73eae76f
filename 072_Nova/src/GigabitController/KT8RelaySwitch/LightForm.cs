using SyveTra.Message.Client;

namespace Nova.GigabitController.KT8RelaySwitch
{
    /// <summary>
    /// KT8 light control: lists the sending cards the device service holds, whose light output it
    /// sets.
    /// </summary>
    public class LightForm : SenderListForm
    {
        public LightForm(ILCTServerBaseProxy proxy)
            : base("Light", proxy)
        {
        }
    }
}
