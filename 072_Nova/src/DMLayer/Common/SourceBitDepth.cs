namespace Nova.DMLayer.Common
{
    /// <summary>Bit depth of the video source a gamma table is built for; each value is its bit count.</summary>
    public enum SourceBitDepth
    {
        RGB8 = 8,
        EighteenBit = 18
    }
}
