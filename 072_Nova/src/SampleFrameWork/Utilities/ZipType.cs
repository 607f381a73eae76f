namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>Archive format written by <see cref="ZipUtils"/>.</summary>
    public enum ZipType
    {
        Zip = 0,
    }
}
