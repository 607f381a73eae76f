using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>The advanced window hands back to the quick configuration with the receiving-card data it holds.</summary>
    public delegate void ReturnToQuickConfigModeEventHandler(object sender, ScanBoardProperty scanBoard);
}
