namespace Nova.DMLayer.Object.TemperatureCalibration
{
    /// <summary>
    /// Temperature calibration of a receiving card (old format): the calibration table read from
    /// or written to the card, the file it came from and its switches.
    /// </summary>
    public class TemperatureCalibrationInfo
    {
        /// <summary>The calibration table as written to the card.</summary>
        public byte[] Data { get; set; }

        /// <summary>The file the table was loaded from.</summary>
        public string FileName { get; set; }

        /// <summary>Whether temperature calibration is on, and the flag byte written for it.</summary>
        public bool IsThermaCalEn { get; set; }
        public byte ThermaCalEn { get; set; }

        /// <summary>Whether the switch may be changed (the card holds a calibration).</summary>
        public bool IsSwitchEnable { get; set; }

        /// <summary>
        /// Takes the calibration state from the card's capability block: the switch flag is
        /// 0x51 when calibration is on (0x50 off).
        /// </summary>
        public void BytesToTemperatureCalibrationInfo(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }
            ThermaCalEn = data[0];
            IsThermaCalEn = data[0] == 0x51;
            IsSwitchEnable = data[0] == 0x51 || data[0] == 0x50;
        }

        public byte ThermaCalBlendPara { get; set; }
    }
}
