using BaseDataManager.Mode.ScanBorad;

namespace SyveTra.GigabitSystem.UI
{
    // Takes the data-side ScanBoardCardVer (H4c); in the build with it (see 009's project).
    public partial class EnterAdvancedConfigModeEventArgs
    {
        public ScanBoardCardVer ScanBoardVersionInfo { get; set; }
    }
}
