namespace Common.Params
{
    /// <summary>Default values of the scan-board parameters.</summary>
    public static class ConstValueOfScanParams
    {
        /// <summary>Default gamma: 2.8, the value the scan-board property defaults write in tenths (28, 0x1C).</summary>
        public const float GammaValue = 2.8f;
    }
}
