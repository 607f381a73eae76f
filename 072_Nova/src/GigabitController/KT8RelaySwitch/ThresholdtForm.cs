using SyveTra.Message.Client;

namespace Nova.GigabitController.KT8RelaySwitch
{
    /// <summary>
    /// KT8 threshold setting: lists the sending cards the device service holds, whose switching
    /// thresholds it sets.
    /// </summary>
    public class ThresholdtForm : SenderListForm
    {
        public ThresholdtForm(ILCTServerBaseProxy proxy)
            : base("Threshold", proxy)
        {
        }
    }
}
