using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_MBI5264_Pro.CommonClass
{
    /// <summary>
    /// The MBI5264 GCLK PLL presets the capability offers (PMN list). A preset's key R is the ratio
    /// M/(N·DIV) of GCLK to DCLK; the capability picks the row whose R equals the chosen key and
    /// writes its M, N and DIV (M 7 bits, N 5 bits, DIV 1/2/4/8). Rows are the capability's own
    /// example (M 24, N 4, DIV 1 gives 6): M = 4·R, N = 4, DIV = 1.
    /// </summary>
    public static class CommonFunc
    {
        /// <summary>Ratios 8..12, offered when DCLK is at most 8.33 MHz.</summary>
        public static readonly PMNRStruct[] PMNRStruct4to8Data = Rows(8, 12);

        /// <summary>Ratios 1..6, offered when DCLK is above 8.33 MHz.</summary>
        public static readonly PMNRStruct[] PMNRStruct8to12Data = Rows(1, 6);

        private static PMNRStruct[] Rows(int first, int last)
        {
            var rows = new PMNRStruct[last - first + 1];
            for (int r = first; r <= last; r++)
            {
                rows[r - first] = new PMNRStruct { R = r, M = (byte)(4 * r), N = 4, DIV = 1 };
            }
            return rows;
        }
    }
}
