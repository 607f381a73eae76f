// Stand-in (see Window.cs): the chip plug-in bases (063's ChipAbstract) and RegisterModel hold
// UserControl-typed properties (the chip's views).
namespace System.Windows.Controls
{
    public class UserControl : Control
    {
    }
}
