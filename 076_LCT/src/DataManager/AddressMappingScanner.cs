namespace LCT.DataManager
{
    /// <summary>
    /// Register addresses and lengths of the receiving (scan) card.
    /// </summary>
    public static class AddressMappingScanner
    {
        /// <summary>The card's 64-byte function table (version in bytes 0-1, then one flag a bit).</summary>
        public const uint ScannerFunctionTableAddr = 0x02000220;

        public const int ScannerFunctionLenth = 64;
    }
}
