using SelnoTor.LibManage.Provider;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// The library lists held in memory: the cabinet index (<see cref="CabinetLibProvider.CFileInfo"/>)
    /// and the module list (<see cref="LibAccessor.LedList"/>), dropped after the library files are removed.
    /// </summary>
    public static class LibListOperate
    {
        public static void ClearCache(bool clearCabinet, bool clearModule)
        {
            if (clearCabinet)
            {
                CabinetLibProvider.CFileInfo = new CabinetLibInfos();
            }
            if (clearModule)
            {
                LibAccessor.LedList.Clear();
            }
        }
    }
}
