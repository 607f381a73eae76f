namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// State of the push connection to the local controller service.
    /// </summary>
    public enum XxControllerConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
    }
}
