using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Start-up splash: a borderless window showing the picture the main window sets as its
    /// BackgroundImage (Resource\main.jpg), sized to it, until the main window closes it.
    /// </summary>
    public class FrmInitial : Form
    {
        public FrmInitial()
        {
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(480, 300);
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            base.OnBackgroundImageChanged(e);
            if (BackgroundImage != null)
            {
                ClientSize = BackgroundImage.Size;
            }
        }
    }
}
