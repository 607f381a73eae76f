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

        /// <summary>Offset of the switch byte in the capability block (0x020001F9, as 028's SendThermal writes it).</summary>
        public const int SwitchOffset = 0x1F9;

        /// <summary>
        /// Takes the calibration state from the card's capability block (0x02000000): the switch
        /// byte at SwitchOffset is 0x51 when calibration is on (0x50 off), bit 0x02 the low-grey
        /// correction on top of either.
        /// </summary>
        public void BytesToTemperatureCalibrationInfo(byte[] data)
        {
            if (data == null || data.Length <= SwitchOffset)
            {
                return;
            }
            ThermaCalEn = data[SwitchOffset];
            byte flag = (byte)(ThermaCalEn & 0xFD);
            IsThermaCalEn = flag == 0x51;
            IsSwitchEnable = flag == 0x51 || flag == 0x50;
        }

        public byte ThermaCalBlendPara { get; set; }
    }
}
