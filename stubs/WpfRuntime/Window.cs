// Stand-in for WPF (PresentationFramework), which Mono lacks. It is copied beside the program so
// that classes holding WPF-typed fields can load under Mono; on Windows the real assembly in the
// GAC is used. It holds only the types those classes name, with no behaviour: no WPF view runs.
namespace System.Windows
{
    public class Window
    {
    }
}
