namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Direction in which modules are cascaded in a cabinet.</summary>
    public enum ModuleCascadeDiretion
    {
        MCD_LeftToRight = 0,
        Horizontal = MCD_LeftToRight,
        Vertical = 1,
    }
}
