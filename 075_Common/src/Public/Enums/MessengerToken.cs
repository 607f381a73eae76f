namespace Common.Public.Enums
{
    /// <summary>
    /// Tokens of MvvmLight messages sent between parts.
    /// </summary>
    public static class MessengerToken
    {
        /// <summary>A cabinet was saved to the library (payload: the library entry and the cabinet).</summary>
        public const string SaveLibSuccess = "SaveLibSuccess";
    }
}
