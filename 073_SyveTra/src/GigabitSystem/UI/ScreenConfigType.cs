namespace SyveTra.GigabitSystem.UI
{
    /// <summary>Which screen configuration FrmSysConfigMode leads to.</summary>
    public enum ScreenConfigType
    {
        AdvancedScreenConfig,
        QuickScreenConfig,
        ModuleCabinetScreenConfig
    }
}
