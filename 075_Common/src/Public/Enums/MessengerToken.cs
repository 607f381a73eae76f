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

        /// <summary>A parameter common to all frame-rate presets changed (payload: the ReceiverParamEnum); the chip copies it into each.</summary>
        public const string SyncFrePar = "SyncFrePar";

        /// <summary>The selected preset's frame rate to show (payload: the rate, a float).</summary>
        public const string UpdateVSValue = "UpdateVSValue";

        /// <summary>A capability parameter that changes the brightness efficiency changed (payload: the ReceiverParamEnum).</summary>
        public const string UpdateBrightEfficiency = "UpdateBrightEfficiency";

        /// <summary>A chip register changed that moves the capability (payload: the frame rate of the selected preset).</summary>
        public const string UpdateCapability = "UpdateCapability";

        /// <summary>A chip capability parameter changed (payload: the ReceiverParamEnum).</summary>
        public const string UpdateCapabilityParam = "UpdateCapabilityParam";

        /// <summary>The driver's DCLK mode changed (payload: the ReceiverParamEnum).</summary>
        public const string UpdateDriverDclkMode = "UpdateDriverDclkMode";
    }
}
