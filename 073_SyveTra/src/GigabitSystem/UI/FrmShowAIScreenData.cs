using System.Drawing;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Shows the AI screen data of the cloud service (the main window imports its static members;
    /// the cloud host cannot be had here).
    /// </summary>
    public class FrmShowAIScreenData : Form
    {
        public FrmShowAIScreenData()
        {
            Name = "FrmShowAIScreenData";
            Text = "AI Screen Data";
            Size = new Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
