using System.Windows;
using System.Windows.Controls;

namespace Nova.SampleFrameWork.UI.Wpf.Controls
{
    /// <summary>
    /// A figure of the frame-rate page (description, value, unit) that the page template shows. A capability sets IsError when the figure is out of range (the style shows it in red);
    /// DescWidth is the width of its description column and Unit the unit text after the value.
    /// </summary>
    public class NovaTextBlock : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty IsErrorProperty =
            DependencyProperty.Register(nameof(IsError), typeof(bool), typeof(NovaTextBlock), new PropertyMetadata(false));

        public static readonly DependencyProperty DescWidthProperty =
            DependencyProperty.Register(nameof(DescWidth), typeof(GridLength), typeof(NovaTextBlock), new PropertyMetadata(GridLength.Auto));

        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register(nameof(Unit), typeof(string), typeof(NovaTextBlock), new PropertyMetadata(string.Empty));

        public bool IsError
        {
            get => (bool)GetValue(IsErrorProperty);
            set => SetValue(IsErrorProperty, value);
        }

        public GridLength DescWidth
        {
            get => (GridLength)GetValue(DescWidthProperty);
            set => SetValue(DescWidthProperty, value);
        }

        public string Unit
        {
            get => (string)GetValue(UnitProperty);
            set => SetValue(UnitProperty, value);
        }
    }
}
