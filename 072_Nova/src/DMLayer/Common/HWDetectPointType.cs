namespace Nova.DMLayer.Common
{
    /// <summary>
    /// Where the card's point detection runs: the low 7 bits of the soft space's detect-point byte.
    /// </summary>
    public enum HWDetectPointType
    {
        ScanDriveMol = 0,
        RvBoardDriverMol = 1,
        RvBoardPower = 2,
        RvBoardModule = 3,
    }
}
