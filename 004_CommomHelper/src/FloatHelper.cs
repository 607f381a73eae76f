using System;
using System.Globalization;

namespace Commom.Helper
{
    public static class FloatHelper
    {
        /// <summary>
        /// Returns the first two fractional digits as hundredths, for example 2.5 gives "5" and then
        /// 50, and 0.75 gives 75. A whole number, whose text has no '.', gives 0.
        /// </summary>
        public static byte DecimalToByte(float data)
        {
            string strData = data.ToString(CultureInfo.InvariantCulture);
            if (strData.IndexOf('.') == -1)
            {
                //如果为整数,则小数部分就为0
                return 0;
            }
            else
            {
                //拿到小数部分
                strData = strData.Substring(strData.IndexOf('.') + 1);
                return Convert.ToByte(strData.PadRight(2, '0').Substring(0, 2));
            }
        }   
        public static string ChangePointDotation(this string Value)
        {
            // Only a culture whose separator is a comma changes the text, for example "1.5"
            // becomes "1,5". Any other culture returns the input unchanged.
            string dot = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            if (dot == ",") return Value = Value.Replace('.', ',');
            else
                return Value;
        }
    }
}
