using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS6850's template file, after its sibling ChipLS9025Core (002): the PM template in the PM
    /// data folder, one for every data-combination type.
    /// </summary>
    public static class ChipLS6850Core
    {
        /// <summary>Path of the LS6850 PM template (pm_6850.dat, as pm_9025.dat for LS9025).</summary>
        internal static string SelectTemplate()
        {
            return Constants.PMDataFolder + "pm_6850.dat";
        }
    }
}
