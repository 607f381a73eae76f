/*
 * Holds the switches a fourth-generation cabinet's correction uses, all false on a new set, plus
 * one threshold object.
 */
namespace Nova.DMLayer.Object.CabinetPropertySet
{
    /// <summary>
    /// Correction switches of a fourth-generation cabinet.
    /// </summary>
    public class CabinetFourthCorrectParameter
    {
        public bool LowGrayCorrectEn { get; set; }
        /// <summary>
        /// Created with the set, so it is non-null unless a caller assigns null.
        /// </summary>
        public CabinetCorrectionThreshold CorrectionThreshold { get; set; } = new CabinetCorrectionThreshold();
        public bool ChromaCorrectEn { get; set; }
        public bool BrightnessEn { get; set; }
        public bool EdgeCorrectionSwitch { get; set; }
        public bool GrayCorrectEn { get; set; }
        public bool AutoCorrectionWEn { get; set; }
    }
}
