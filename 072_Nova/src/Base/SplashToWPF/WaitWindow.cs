using System.Windows;
using System.Windows.Controls;

namespace Nova.Base.SplashToWPF
{
    /// <summary>A borderless "please wait" window showing the splash status text.</summary>
    public class WaitWindow : Window
    {
        private readonly TextBlock _text = new TextBlock { Margin = new Thickness(24), TextWrapping = TextWrapping.Wrap };

        public WaitWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowInTaskbar = false;
            Content = _text;
        }

        public string StatusText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }
    }
}
