using System.Windows.Controls;

namespace Common.Controls
{
    /// <summary>
    /// The chip views' check box, named by the chip XAML; it looks and works as a WPF CheckBox.
    /// </summary>
    public class NovaCheckbox : CheckBox
    {
    }
}
