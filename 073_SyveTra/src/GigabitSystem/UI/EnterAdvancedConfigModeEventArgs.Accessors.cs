using BaseDataManager.Mode.ScanBorad;

namespace SyveTra.GigabitSystem.UI
{
    // The member typed by the data side (ScanBoardCardVer).
    public partial class EnterAdvancedConfigModeEventArgs
    {
        public ScanBoardCardVer ScanBoardVersionInfo { get; set; }
    }
}
