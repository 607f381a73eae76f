namespace Common.Params
{
    /// <summary>
    /// Bit8 is 0, so an unset value reads as an 8-bit source.
    /// </summary>
    public enum VideoSourceFormatEnum
    {
        /// <summary>
        /// 8位视频源
        /// </summary>
        Bit8,

        /// <summary>
        /// 10位视频源
        /// </summary>
        Bit10,

        Simple,
    }
}
