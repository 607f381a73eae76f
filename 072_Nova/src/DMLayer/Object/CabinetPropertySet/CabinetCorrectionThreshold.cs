/*
 * Holds plain auto-properties with no logic or checks, so each value stays at its type default (0,
 * 0.0 or false) until a caller sets it.
 */
namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Thresholds and coefficients of the cabinet's correction (per colour), written with the correction switches.
    /// </summary>
    public class CabinetCorrectionThreshold
    {
        /// <summary>
        /// The three transition values are ushort, so each ranges 0 to 65535.
        /// </summary>
        public ushort TransitionR { get; set; }
        public ushort TransitionG { get; set; }
        public ushort TransitionB { get; set; }
        public bool Enable { get; set; }
        public ushort R { get; set; }
        public ushort G { get; set; }
        public ushort B { get; set; }
        /// <summary>
        /// V is a byte, unlike R, G and B, so it only ranges 0 to 255.
        /// </summary>
        public byte V { get; set; }
        /// <summary>
        /// The coefficients are doubles, and nothing here limits their range.
        /// </summary>
        public double RCoef { get; set; }
        public double GCoef { get; set; }
        public double BCoef { get; set; }
        public double VCoef { get; set; }
        public int XR { get; set; }
        public int XG { get; set; }
        public int XB { get; set; }
        public bool WashPaintCorrctionEn { get; set; }

        /// <summary>
        /// Gamma and gray each get a high and a low value per colour, and nothing here checks that
        /// low stays below high.
        /// </summary>
        public int GammaWashPaintHighB { get; set; }
        public int GammaWashPaintHighG { get; set; }
        public int GammaWashPaintHighR { get; set; }
        public int GammaWashPaintLowB { get; set; }
        public int GammaWashPaintLowG { get; set; }
        public int GammaWashPaintLowR { get; set; }
        public int GrayWashPaintHighB { get; set; }
        public int GrayWashPaintHighG { get; set; }
        public int GrayWashPaintHighR { get; set; }
        public int GrayWashPaintLowB { get; set; }
        public int GrayWashPaintLowG { get; set; }
        public int GrayWashPaintLowR { get; set; }
        public int YRHigh { get; set; }
        public int YGHigh { get; set; }
        public int YBHigh { get; set; }
        /// <summary>
        /// Like V and VCoef, YVHigh adds a fourth channel beside R, G and B.
        /// </summary>
        public int YVHigh { get; set; }
    }
}
