using BaseDataManager.Mode.ScanBorad;

namespace SyveTra.GigabitSystem.UI
{
    // Takes the data-side ScanBoardCardVer (H4c); in the build with it (see 009's project).
    public partial class Frm_SmartConfigScreen
    {
        /// <summary>Versions of the receiving cards, handed on with the switch to the advanced mode.</summary>
        public ScanBoardCardVer ScanBoardVersionInfo { get; set; }

        partial void CompleteEnterAdvancedArgs(EnterAdvancedConfigModeEventArgs args)
        {
            args.ScanBoardVersionInfo = ScanBoardVersionInfo;
        }
    }
}
