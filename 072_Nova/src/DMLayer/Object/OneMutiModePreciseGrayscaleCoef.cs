using System.Collections.Generic;

namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Precise grayscale coefficients of one mode, one entry per frame-rate preset.
    /// </summary>
    public class OneMutiModePreciseGrayscaleCoef
    {
        public string ModeName { get; set; }
        public List<PreciseGrayscaleCoef> PreciseGrayscaleCoefsList { get; set; } = new List<PreciseGrayscaleCoef>();
    }
}
