namespace Nova.DMLayer.Object.TemperatureCalibration
{
    /// <summary>
    /// Temperature calibration of a receiving card (new format): the 86-byte table written at
    /// 0x45000200 (ProtocolLibV3Command.SendDataToTempFor3_0 builds it, 16-bit fields low byte first)
    /// and the prediction (division) table at 0x45000000.
    /// </summary>
    public class TemperatureCalibrationInfoNew
    {
        // Fields of the 86-byte table (SendDataToTempFor3_0) and its switches; Data is the calibration
        // file as a zip (SendThermal uploads its first entry), not the table read from the card.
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

        /// <summary>
        /// Takes the prediction table read from 0x45000000: 16-bit entries, low byte first.
        /// </summary>
        public void BytesToInDivisionLutRdData(byte[] data)
        {
            if (data == null)
            {
                return;
            }
            var table = new int[data.Length / 2];
            for (int i = 0; i < table.Length; i++)
            {
                table[i] = data[2 * i] | (data[2 * i + 1] << 8);
            }
            if (correctionParm == null)
            {
                correctionParm = new TemperatureCorrectionParam();
            }
            correctionParm.InDivisionLutRdData = table;
        }

        /// <summary>
        /// Takes the 86-byte table read from 0x45000200, field by field as SendDataToTempFor3_0
        /// lays it out. Mode byte 0x88 is blend mode 1, 0x8A mode 2, anything else mode 0; the
        /// calculation counts as done unless the correction words at 74-79 hold the 0x0800
        /// defaults written without one.
        /// </summary>
        public void BytesToTemperatureCalibrationInfoNew(byte[] data)
        {
            if (data == null || data.Length < 80)
            {
                return;
            }
            int U16(int index) => data[index] | (data[index + 1] << 8);
            BlendMode = data[0] == 0x88 ? 1 : data[0] == 0x8A ? 2 : 0;
            InStaWidthBit = data[3] & 0x0F;
            InStaHeightBit = data[3] >> 4;
            InScaleRatio = U16(4);
            InMaxDiff = data[6];
            InHeatBalanceParaR = U16(7);
            InHeatBalanceParaG = U16(9);
            InHeatBalanceParaB = U16(11);
            InTempChangeRate0 = U16(13);
            InTempChangeRate1 = U16(15);
            InTempChangeRate2 = U16(17);
            InTempChangeRate3 = U16(19);
            InTempChangeRateBitbase = data[21];
            InDeltaTempPara = U16(22);
            InTempChangeRatePoit = U16(24);
            InAplVarMin = data[26];
            InTempIncManualSet = U16(27);
            InHeatBalanceTempBase = U16(30);
            InLumLossRatioByTempR = U16(43);
            InLumLossRatioByTempG = U16(45);
            InLumLossRatioByTempB = U16(47);
            InLumColorCompCoefDataR = U16(49);
            InLumColorCompCoefDataG = U16(51);
            InLumColorCompCoefDataB = U16(53);
            InLumLossRatio_R = U16(55);
            InCfgFixedTbase = U16(68);
            InLumLossRatio_G = U16(70);
            InLumLossRatio_B = U16(72);
            CalcSuccess = !(U16(74) == 0x0800 && U16(76) == 0x0800 && U16(78) == 0x0800);
        }
    }
}
