namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Fine-gray (PUS) mode a receiving card supports, from its function table.
    /// </summary>
    public enum PusMode
    {
        Null = 0,
        PUS18 = 18,
        PUS20 = 20,
        PUS22 = 22,
        PUS24 = 24,
        MX20 = 120
    }
}
