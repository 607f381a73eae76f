/*
 * Window that loads its XAML view from a component pack URI in its constructor and then sets
 * Topmost so it stays above other windows.
 */
using System.Windows;

namespace Controls.MessageBox
{
    /// <summary>
    /// Interaction logic for CommonProgressDialog.xaml
    /// </summary>
    public partial class CommonProgressDialog : Window
    {
        public CommonProgressDialog()
        {
            this.LoadViewFromUri("/Controls.MessageBox;component/CommonProgressDialog.xaml");
            Topmost = true;
        }


    }
}
