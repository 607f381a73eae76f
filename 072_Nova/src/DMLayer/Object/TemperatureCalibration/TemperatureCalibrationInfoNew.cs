namespace Nova.DMLayer.Object.TemperatureCalibration
{
    /// <summary>
    /// Temperature calibration of a receiving card (new format).
    /// </summary>
    public class TemperatureCalibrationInfoNew
    {

        public int BlendMode { get; set; }
        public bool CalcSuccess { get; set; }
        public int InAplVarMin { get; set; }
        public int InCfgFixedTbase { get; set; }
        public int InDeltaTempPara { get; set; }
        public int InHeatBalanceParaB { get; set; }
        public int InHeatBalanceParaG { get; set; }
        public int InHeatBalanceParaR { get; set; }
        public int InHeatBalanceTempBase { get; set; }
        public int InLumColorCompCoefDataB { get; set; }
        public int InLumColorCompCoefDataG { get; set; }
        public int InLumColorCompCoefDataR { get; set; }
        public int InLumLossRatioByTempB { get; set; }
        public int InLumLossRatioByTempG { get; set; }
        public int InLumLossRatioByTempR { get; set; }
        public int InLumLossRatio_B { get; set; }
        public int InLumLossRatio_G { get; set; }
        public int InLumLossRatio_R { get; set; }
        public int InMaxDiff { get; set; }
        public int InScaleRatio { get; set; }
        public int InStaHeightBit { get; set; }
        public int InStaWidthBit { get; set; }
        public int InTempChangeRate0 { get; set; }
        public int InTempChangeRate1 { get; set; }
        public int InTempChangeRate2 { get; set; }
        public int InTempChangeRate3 { get; set; }
        public int InTempChangeRateBitbase { get; set; }
        public int InTempChangeRatePoit { get; set; }
        public int InTempIncManualSet { get; set; }
        public bool IsSwitch { get; set; }
        public TemperatureCorrectionParam correctionParm { get; set; } = new TemperatureCorrectionParam();

        public bool AutoMode { get; set; }
        public byte[] Data { get; set; }
        public bool IsPullRod { get; set; }
        public byte ThermaCalBlendPara { get; set; }
    }
}
