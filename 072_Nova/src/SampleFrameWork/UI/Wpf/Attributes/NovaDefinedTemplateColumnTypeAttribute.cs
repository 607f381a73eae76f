using System;

namespace Nova.SampleFrameWork.UI.Wpf.Attributes
{
    /// <summary>
    /// Names the cell template of a <see cref="GenerateToDataGridColumnOptions.Template"/> column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NovaDefinedTemplateColumnTypeAttribute : Attribute
    {
        public NovaDefinedTemplateColumnTypeAttribute(EnumDefinedTemplateColumnTypes templateType)
        {
            TemplateType = templateType;
        }

        public EnumDefinedTemplateColumnTypes TemplateType { get; }
    }
}
