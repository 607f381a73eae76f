/*
 * Holds a temperature calibration's computed correction values as plain settable properties.
 * TemperatureCalibrationInfoNew keeps one in correctionParm, and its prediction-table reader
 * replaces InDivisionLutRdData with one int per 16-bit low-byte-first entry. That array's length
 * then follows the byte count read (half of it), not the default 256.
 */
namespace Nova.DMLayer.Object.TemperatureCalibration
{
    /// <summary>
    /// Correction parameters of a temperature calibration (what the calibration computed), written to the card's temperature blocks.
    /// </summary>
    public class TemperatureCorrectionParam
    {
        public bool IsCabinetCorrect { get; set; }
        public bool IsCabinetCorrect3_1FromFile { get; set; }
        /// <summary>The prediction (division) table, 256 16-bit entries at 0x45000000; zeros until calibrated.</summary>
        public int[] InDivisionLutRdData { get; set; } = new int[256];
        public string Version { get; set; }
        /// <summary>
        /// TemperatureCalibrationInfoNew fills its fields of the same names from the low and high
        /// nibble of table byte 3, so such values fall in 0-15; for example byte 0x52 gives width 2
        /// and height 5.
        /// </summary>
        public int InStaWidthBit { get; set; }
        public int InStaHeightBit { get; set; }
        public int InScaleRatio { get; set; }
        public int InHeatBalanceParaR { get; set; }
        public int InHeatBalanceParaG { get; set; }
        public int InHeatBalanceParaB { get; set; }
        public int InTempChangeRate0 { get; set; }
        public int InTempChangeRate1 { get; set; }
        public int InTempChangeRate2 { get; set; }
        public int InTempChangeRate3 { get; set; }
        public int InTempChangeRateBitbase { get; set; }
        public int InDeltaTempPara { get; set; }
        public int InTempChangeRatePoit { get; set; }
        public int InHeatBalanceTempBase { get; set; }
        public int InLumLossRatioByTempR { get; set; }
        public int InAmbTempCompCoefDataR { get; set; }
        public int InAmbTempCompCoefDataG { get; set; }
        public int InAmbTempCompCoefDataB { get; set; }
        public int InAmbLossRatio { get; set; }
        public int InLumLossRatioByTempG { get; set; }
        public int InLumLossRatioByTempB { get; set; }
        public int InLumColorCompCoefDataR { get; set; }
        public int InLumColorCompCoefDataG { get; set; }
        public int InLumColorCompCoefDataB { get; set; }
        /// <summary>
        /// These names have no underscore, unlike InLumLossRatio_R, _G and _B of
        /// TemperatureCalibrationInfoNew, which come from table offsets 55, 70 and 72.
        /// </summary>
        public int InLumLossRatioR { get; set; }
        public int InLumLossRatioG { get; set; }
        public int InLumLossRatioB { get; set; }
        public int InAmbTemp { get; set; }
        public int InHeatBalanceRecTemp { get; set; }
        public int InHeatBalanceCabinetTmp { get; set; }
        public int InCorrectParaR { get; set; }
        public int InCorrectParaG { get; set; }
        public int InCorrectParaB { get; set; }
        public int InCfgFixedTbase { get; set; }
    }
}
