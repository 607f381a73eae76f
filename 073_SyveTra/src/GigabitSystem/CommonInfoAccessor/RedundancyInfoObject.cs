using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>The output-port redundancy pairs configured on a sending card.</summary>
    public class RedundancyInfoObject
    {
        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; } = new List<SenderRedundancyInfo>();
    }
}
