using System.Drawing;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The cloud key window of the cloud service (the main window imports its static members; the
    /// cloud host cannot be had here).
    /// </summary>
    public class FrmCloudKey : Form
    {
        public FrmCloudKey()
        {
            Name = "FrmCloudKey";
            Text = "Cloud Key";
            Size = new Size(420, 220);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
