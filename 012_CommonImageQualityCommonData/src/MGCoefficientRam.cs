/*
 * Groups the R, G and B coefficient RAM byte arrays and a peak-max-gamma byte array. The
 * constructor stores the given references as they are, without copying or null checks.
 */
namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// MG 图像系数
    /// </summary>
    public class MGCoefficientRam
    {
        public byte[] RCoefRamByte { get; set; }

        public byte[] GCoefRamByte { get; set; }
        public byte[] BCoefRamByte { get; set; }
        public byte[] PeakMaxGamma { get; set; }

        public MGCoefficientRam(byte[] ramRByte, byte[] ramGByte, byte[] ramBByte, byte[] peakMaxGamma)
        {
            RCoefRamByte = ramRByte;
            GCoefRamByte = ramGByte;
            BCoefRamByte = ramBByte;
            PeakMaxGamma = peakMaxGamma;
        }

    }
}
