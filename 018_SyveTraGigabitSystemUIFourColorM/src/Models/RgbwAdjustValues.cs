/*
 * Holds thirteen RGBW adjustment values: a white main value plus red, green and blue contributions
 * for white and for each primary. Two snapshots of these values become a 21-entry delta matrix.
 * The reset methods zero groups of fields and Clone takes a snapshot. BuildInputMatrix21 subtracts
 * the last snapshot from the current one, and IsInputMatrixEmpty tells whether that delta changes
 * anything.
 */
namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    public class RgbwAdjustValues
    {
        public int WhiteMain { get; set; }
        public int WhiteR { get; set; }
        public int WhiteG { get; set; }
        public int WhiteB { get; set; }

        public int RedR { get; set; }
        public int RedG { get; set; }
        public int RedB { get; set; }

        public int GreenG { get; set; }
        public int GreenR { get; set; }
        public int GreenB { get; set; }

        public int BlueB { get; set; }
        public int BlueR { get; set; }
        public int BlueG { get; set; }

        /// <summary>
        /// Reset mode: zero-out white matrix (main + all sub)
        /// </summary>
        public void ResetWhite()
        {
            WhiteR = WhiteG = WhiteB = 0; WhiteMain = 0;
        }

        /// <summary>
        /// Reset mode: zero-out one primary color matrix (R+G+B sub)
        /// </summary>
        public void ResetPrimary(FourColorPrimary primary)
        {
            // Any value other than Red, Green or Blue falls to the default branch and clears the
            // white group, WhiteMain included.
            switch (primary)
            {
                case FourColorPrimary.Red:
                    RedR = RedG = RedB = 0;
                    break;
                case FourColorPrimary.Green:
                    GreenR = GreenG = GreenB = 0;
                    break;
                case FourColorPrimary.Blue:
                    BlueR = BlueG = BlueB = 0;
                    break;
                default:
                    ResetWhite();
                    break;
            }
        }

        /// <summary>
        /// Reset mode: zero-out every matrix, white included.
        /// </summary>
        public void ResetAll()
        {
            ResetWhite();
            RedR = RedG = RedB = 0;
            GreenR = GreenG = GreenB = 0;
            BlueR = BlueG = BlueB = 0;
        }

        /// <summary>
        /// Field-by-field copy of all thirteen values, suitable as the last argument to
        /// BuildInputMatrix21.
        /// </summary>
        public RgbwAdjustValues Clone()
        {
            return new RgbwAdjustValues
            {
                WhiteMain = this.WhiteMain,
                WhiteR = this.WhiteR, WhiteG = this.WhiteG, WhiteB = this.WhiteB,
                RedR = this.RedR, RedG = this.RedG, RedB = this.RedB,
                GreenG = this.GreenG, GreenR = this.GreenR, GreenB = this.GreenB,
                BlueB = this.BlueB, BlueR = this.BlueR, BlueG = this.BlueG,
            };
        }

        public static int[] BuildInputMatrix21(RgbwAdjustValues last, RgbwAdjustValues current)
        {
            // A null snapshot counts as all zeros, so a null last makes the matrix hold the
            // current absolute values.
            if (last == null) last = new RgbwAdjustValues();
            if (current == null) current = new RgbwAdjustValues();

            // Three rows of seven, one per R, G, B component, each holding the red, green and blue
            // primaries, three zero slots, then white. Example: last.RedR 10 and current.RedR 15
            // put 5 at index 0, and current.WhiteG 4 over last 7 puts -3 at index 13. WhiteMain
            // has no slot.
            return new[]
            {
                current.RedR - last.RedR,
                current.GreenR - last.GreenR,
                current.BlueR - last.BlueR,
                0,
                0,
                0,
                current.WhiteR - last.WhiteR,
                current.RedG - last.RedG,
                current.GreenG - last.GreenG,
                current.BlueG - last.BlueG,
                0,
                0,
                0,
                current.WhiteG - last.WhiteG,
                current.RedB - last.RedB,
                current.GreenB - last.GreenB,
                current.BlueB - last.BlueB,
                0,
                0,
                0,
                current.WhiteB - last.WhiteB,
            };
        }

        public static bool IsInputMatrixEmpty(int[] input)
        {
            // Null and zero-length arrays both count as empty, as does any array of all zeros.
            if (input == null)
                return true;
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] != 0)
                    return false;
            }
            return true;
        }
    }
}
