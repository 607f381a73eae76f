using System.Windows.Forms;

namespace TestTool
{
    /// <summary>Display test window of the test tool; the main window only closes it.</summary>
    public class Form_PlutoDisplayTest : Form
    {
    }
}
