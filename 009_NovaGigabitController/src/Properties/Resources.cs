using System.Drawing;

namespace Nova.GigabitController.Properties
{
    /// <summary>
    /// The program's built-in resources: its build version and images. The images are blank
    /// placeholders of the sizes the windows show them at.
    /// </summary>
    internal static class Resources
    {
        /// <summary>Build version shown with the product version.</summary>
        internal static string BUILD_VERSION => "1.0.0";

        internal static Bitmap littleYellowPoint => Blank(8, 8, Color.Yellow);
        internal static Bitmap SyveTra_ZH => Blank(120, 120, Color.White);
        internal static Bitmap SyveTra_EN => Blank(120, 120, Color.White);
        internal static Bitmap PingBossTipCN => Blank(200, 60, Color.White);
        internal static Bitmap PingBossTipCHT => Blank(200, 60, Color.White);
        internal static Bitmap PingBossTipEN => Blank(200, 60, Color.White);
        /// <summary>Toolbar icon of the cloud registration button (注册, "register").</summary>
        internal static Bitmap 注册 => Blank(32, 32, Color.White);

        private static Bitmap Blank(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
            }
            return bmp;
        }
    }
}
