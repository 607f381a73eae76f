using System.Collections.Generic;

namespace SyveTra.GigabitSystem.HWConfigAccessor
{
    /// <summary>Which output ports of one sending card have receiving cards connected.</summary>
    public class SenderPortStatus
    {
        public int SenderIndex { get; set; }

        /// <summary>One entry an output port, from port 0: true when cards are connected.</summary>
        public List<bool> LinkList { get; set; } = new List<bool>();
    }
}
