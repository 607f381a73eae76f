namespace Common.ImageQuality.Enum
{
    /// <summary>
    /// Image-quality collection link a calibration was made with.
    /// </summary>
    public enum ImageLink
    {
        NoImageLink = 0,
        CR,
        CRHD,
        BCR,
        CoChipOnBoard,
        GammaCollect,
        GammaOnBoard,
        Gamma_32bit_24bit,
        IQE3,
        IQE4Point1,
        IQE4Point2,
        IQE4Point3,
        MG20Collect,
        MG2Point0,
        Magic20
    }
}
