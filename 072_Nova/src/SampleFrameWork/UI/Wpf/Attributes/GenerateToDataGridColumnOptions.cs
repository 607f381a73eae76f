namespace Nova.SampleFrameWork.UI.Wpf.Attributes
{
    /// <summary>
    /// Kind of column generated for a property marked with <see cref="NovaGenDataGridColumnAttribute"/>.
    /// </summary>
    public enum GenerateToDataGridColumnOptions
    {
        Text,
        CheckBox,
        Template,
    }
}
