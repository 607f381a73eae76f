using System.Drawing;
using System.Windows.Forms;

namespace ImagequalityEngine
{
    /// <summary>
    /// The in-process image-quality engine window. The main window now starts the engine as the
    /// external ImageQualityWindow.exe and keeps only a reference of this type, cleared when the
    /// engine closes; nothing of the engine itself is in the repository.
    /// </summary>
    public class ImagequalityEdit : Form
    {
        public ImagequalityEdit()
        {
            Name = "ImagequalityEdit";
            Text = "Image Quality Engine";
            Size = new Size(640, 480);
        }
    }
}
