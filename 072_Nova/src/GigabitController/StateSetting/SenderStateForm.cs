using SyveTra.Message.Client;

namespace Nova.GigabitController.StateSetting
{
    /// <summary>
    /// Equipment state setting: lists the state of every sending card the device service holds
    /// (port, name, model, serial number, receiving cards).
    /// </summary>
    public class SenderStateForm : SenderListForm
    {
        public SenderStateForm(ILCTServerBaseProxy proxy)
            : base("Equipment state", proxy)
        {
        }
    }
}
