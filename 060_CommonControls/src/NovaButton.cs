using System.Windows.Controls;

namespace Common.Controls
{
    /// <summary>
    /// The chip views' button (Set, Reset…), named by the chip XAML; it looks and works as a WPF Button.
    /// </summary>
    public class NovaButton : Button
    {
    }
}
