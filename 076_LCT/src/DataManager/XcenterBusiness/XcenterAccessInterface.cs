namespace LCT.DataManager.XcenterBusiness
{
    /// <summary>What the program asks of the XCenter service about the devices it also serves.</summary>
    public class XcenterAccessInterface
    {
        /// <summary>
        /// Asks XCenter to read the receiving cards of comport again (after a program update).
        /// No XCenter request for a serial-port device appears in the code, so this answers
        /// false (not refreshed) and XCenter keeps its own schedule.
        /// </summary>
        public bool RefreshRvCard(string comport)
        {
            return false;
        }
    }
}
