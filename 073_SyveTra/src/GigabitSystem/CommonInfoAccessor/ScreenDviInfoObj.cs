using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>The screens configured on a sending card.</summary>
    public class ScreenDviInfoObj
    {
        public List<ILEDDisplayInfo> DisplayInfoList { get; set; } = new List<ILEDDisplayInfo>();
    }
}
