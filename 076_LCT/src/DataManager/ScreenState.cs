namespace LCT.DataManager
{
    /// <summary>Whether ScreenManager.SendScreen could start; only Init means the send runs and its callback will come.</summary>
    public enum ScreenState
    {
        Init,
        /// <summary>No proxy, the service is not registered or the port holds no sending card.</summary>
        NoDevice,
        /// <summary>No screen to send.</summary>
        NoScreen,
        /// <summary>The sending card cannot take this screen information.</summary>
        NotSupported
    }
}
