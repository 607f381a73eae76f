namespace ChipCommon.Native
{
    /// <summary>
    /// Calibration table the native LS SDK fills in LS9937TransDataV2 (passed by reference; the
    /// program only hands it through).
    /// </summary>
    public struct calitbl
    {
    }
}
