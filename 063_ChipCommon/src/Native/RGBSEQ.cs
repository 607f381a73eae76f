namespace ChipCommon.Native
{
    /// <summary>Colour output order of a 9929 chip as the native LS SDK reports it (kept as its integer value).</summary>
    public enum RGBSEQ
    {
    }
}
