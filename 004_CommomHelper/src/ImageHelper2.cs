/*
 * Converts a color string, such as a hex code or a named color, into a WPF Color or into a
 * SolidColorBrush of that color.
 */
using System.Windows;
using System.Windows.Media;

namespace Commom.Helper
{
   public  class ImageHelper2
    {
        public static System.Windows.Media.Brush BurshFromRGF(string strrgb)

        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(strrgb));
        }
        public static System.Windows.Media.Color ColorFromRGF (string strrgb)
        {
            return(Color)ColorConverter.ConvertFromString(strrgb);
        }
    }
}
