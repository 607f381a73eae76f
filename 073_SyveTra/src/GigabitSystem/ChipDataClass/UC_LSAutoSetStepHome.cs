using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// First smart-setting page of an LS chip: the base page with the LS chip's facts, which the
    /// chip's page sets with its SelectChipType.
    /// </summary>
    public class UC_LSAutoSetStepHome : UC_AutoSetStepHomeBase
    {
        /// <summary>Facts of the page's LS chip.</summary>
        protected ChipInfoBase _chipInfo;
    }
}
