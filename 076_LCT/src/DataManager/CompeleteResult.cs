namespace LCT.DataManager
{
    /// <summary>How a screen send ended.</summary>
    public enum CompeleteResult
    {
        WriteCompete,
        WriteFailed
    }
}
