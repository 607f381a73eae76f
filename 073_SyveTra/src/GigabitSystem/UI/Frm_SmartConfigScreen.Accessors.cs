using BaseDataManager.Mode.ScanBorad;

namespace SyveTra.GigabitSystem.UI
{
    // The member typed by the data side (ScanBoardCardVer).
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
