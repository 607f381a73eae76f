using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Limits of the LS library's parameters that the LS panels (053, 057) apply to their boxes, by
    /// slot. The native library offers no range call, so the table holds the limits the panels'
    /// designers give those boxes; slots no panel reads stay 0~0.
    /// </summary>
    public static class SDKRange
    {
        private const int SlotCount = 35;

        public static ValueRange[] GetMinMaxValueArr()
        {
            ValueRange[] arr = new ValueRange[SlotCount];
            arr[1] = new ValueRange(0, 63);      // compensation (capability panel)
            arr[2] = new ValueRange(9, 65535);   // row shadow
            arr[3] = new ValueRange(9, 8191);    // shadow zone
            arr[4] = new ValueRange(0, 31);      // shadow three
            arr[5] = new ValueRange(0, 7);       // row eliminate voltage points
            arr[6] = new ValueRange(0, 7);       // row down clamp
            arr[16] = new ValueRange(1, 255);    // gamma shift
            arr[17] = new ValueRange(1, 4);      // gamma value
            arr[18] = new ValueRange(0, 65535);  // line charge
            arr[20] = new ValueRange(0, 3);      // current threshold voltage
            arr[21] = new ValueRange(0, 3);      // mode pin control
            arr[22] = new ValueRange(0, 3);      // start color
            arr[24] = new ValueRange(0, 3);      // row merge mode
            arr[25] = new ValueRange(0, 63);     // line clock phase
            arr[26] = new ValueRange(0, 3);      // line output delay
            arr[28] = new ValueRange(0, 3);      // first line
            arr[29] = new ValueRange(0, 2);      // time division open
            arr[30] = new ValueRange(24, 240);   // frame
            arr[32] = new ValueRange(0, 16);     // fix value
            arr[33] = new ValueRange(0, 9999);   // compensation (extend panel)
            arr[34] = new ValueRange(0, 3);      // open test grade
            return arr;
        }

        /// <summary>The limits as the panels' range labels show them, "(min~max)".</summary>
        public static string[] GetRangeStrArr(ChipType chipType)
        {
            ValueRange[] arr = GetMinMaxValueArr();
            string[] strArr = new string[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                strArr[i] = "(" + arr[i].Min + "~" + arr[i].Max + ")";
            }
            return strArr;
        }
    }
}
