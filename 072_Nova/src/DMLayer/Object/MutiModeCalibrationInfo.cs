namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Precise grayscale coefficients of every mode of the card.
    /// </summary>
    public class MutiModeCalibrationInfo
    {
        public System.Collections.Generic.List<OneMutiModePreciseGrayscaleCoef> PreciseGrayscaleCoefsList { get; set; } = new System.Collections.Generic.List<OneMutiModePreciseGrayscaleCoef>();
    }
}
