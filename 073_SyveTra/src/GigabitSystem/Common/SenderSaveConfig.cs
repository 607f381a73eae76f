using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>The sending card part of a configuration backup (sender.cfg): its redundancy settings.</summary>
    public class SenderSaveConfig
    {
        public List<SenderRedundancyInfo> Redus { get; set; } = new List<SenderRedundancyInfo>();
    }
}
