using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Calibration settings of a receiving card: brightness thresholds and common coefficients,
    /// four 16-bit little-endian values each (red, green, blue, virtual red), and the state byte.
    /// </summary>
    [Serializable]
    public class ScanBoardCorrectParams
    {
        public ushort[] LowThreshold { get; set; } = new ushort[4];

        public ushort[] HighThreshold { get; set; } = new ushort[4];

        public ushort[] CorrectionCommCoef { get; set; } = new ushort[4];

        /// <summary>Paint thresholds, kept as the card gives them.</summary>
        public byte[] CorrectionPaintThresholdValue { get; set; } = new byte[0];

        /// <summary>Calibration on/off and coefficient kind (byte 244 of 0x02000400).</summary>
        public byte CorrectionInfoState { get; set; }

        public void SetLowThresholdInfo(byte[] data)
        {
            LowThreshold = ToWords(data);
        }

        public void SetHighThresholdInfo(byte[] data)
        {
            HighThreshold = ToWords(data);
        }

        public void SetCorrectionCommCoefInfo(byte[] data)
        {
            CorrectionCommCoef = ToWords(data);
        }

        public void SetCorrectionInfoState(byte state)
        {
            CorrectionInfoState = state;
        }

        public void SetCorrectionPaintThresholdValue(byte[] data)
        {
            CorrectionPaintThresholdValue = (byte[])data.Clone();
        }

        private static ushort[] ToWords(byte[] data)
        {
            ushort[] words = new ushort[data.Length / 2];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = BitConverter.ToUInt16(data, i * 2);
            }
            return words;
        }
    }
}
