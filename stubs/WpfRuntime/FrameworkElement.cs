// Stand-in (see Window.cs): the chip views set their view model as DataContext, which the plug-in
// classes and 066's helpers read back.
namespace System.Windows
{
    public class FrameworkElement
    {
        public object DataContext { get; set; }
    }
}
