namespace Common.Public.Enums
{
    /// <summary>
    /// Tokens of MvvmLight messages sent between parts.
    /// </summary>
    public static class MessengerToken
    {
        /// <summary>The controller's frame rate changed (payload: the new rate, a double).</summary>
        public const string UpdateControllerFrameRateToken = "UpdateControllerFrameRateToken";
    }
}
