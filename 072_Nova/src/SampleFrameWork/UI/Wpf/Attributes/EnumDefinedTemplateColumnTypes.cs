namespace Nova.SampleFrameWork.UI.Wpf.Attributes
{
    /// <summary>
    /// Cell templates of the library grids (operation column of each grid).
    /// </summary>
    public enum EnumDefinedTemplateColumnTypes
    {
        CabinetLib,
        ModuleLib,
        HistoryRealse_Chip,
    }
}
