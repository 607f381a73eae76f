using System;

namespace Nova.SampleFrameWork.UI.Wpf.Attributes
{
    /// <summary>
    /// Marks a property of a grid-row model as a column of a generated data grid: header text,
    /// whether it is shown, its width and the kind of column to generate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NovaGenDataGridColumnAttribute : Attribute
    {
        public NovaGenDataGridColumnAttribute(string header, bool isVisible, double width)
            : this(header, isVisible, width, GenerateToDataGridColumnOptions.Text)
        {
        }

        public NovaGenDataGridColumnAttribute(string header, bool isVisible, double width, GenerateToDataGridColumnOptions option)
        {
            Header = header;
            IsVisible = isVisible;
            Width = width;
            Option = option;
        }

        public string Header { get; }

        public bool IsVisible { get; }

        public double Width { get; }

        public GenerateToDataGridColumnOptions Option { get; }
    }
}
