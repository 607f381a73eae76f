using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Capability of the receiving cards with the 5036 chip. The main window hands it the OE
    /// (output enable) descriptions it loads at start, as it does to the screen configuration.
    /// </summary>
    public class ScanBoard5036Capability
    {
        /// <summary>The OE descriptions the capability offers; empty until the main window loads them.</summary>
        public static List<OEDiscriptionItem> OEDiscriptionItemList { get; set; } = new List<OEDiscriptionItem>();
    }
}
