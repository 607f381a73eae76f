namespace Common.Public.Enums
{
    /// <summary>
    /// Tokens of MvvmLight messages sent between parts.
    /// </summary>
    public static class MessengerToken
    {
        /// <summary>A cabinet was saved to the library (payload: the library entry and the cabinet).</summary>
        public const string SaveLibSuccess = "SaveLibSuccess";

        /// <summary>The controller's frame rate changed (payload: the new rate, a double).</summary>
        public const string UpdateControllerFrameRateToken = "UpdateControllerFrameRateToken";

        /// <summary>A capability parameter that moves the refresh end (the DCLK clock) changed (payload: the ReceiverParamEnum).</summary>
        public const string RefreshEndChanged = "RefreshEndChanged";
    
        /// <summary>A chip capability parameter changed (payload: the ReceiverParamEnum).</summary>
        public const string UpdateCapabilityParam = "UpdateCapabilityParam";

        /// <summary>The driver's DCLK mode changed (payload: the ReceiverParamEnum).</summary>
        public const string UpdateDriverDclkMode = "UpdateDriverDclkMode";
}
}
