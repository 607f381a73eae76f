// Stand-in (see Window.cs): the capabilities look up frame-rate page controls (Control) and mark a
// choice (the Nova combo box, a ComboBox) in error; without a page none is found.
namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ComboBox : Control
    {
    }
}
