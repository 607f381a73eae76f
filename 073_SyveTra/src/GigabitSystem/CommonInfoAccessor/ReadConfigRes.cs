namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>How a read of a sending-card setting ended.</summary>
    public enum ReadConfigRes
    {
        Success,
        /// <summary>The request could not be sent (no proxy, port not held).</summary>
        SendFailed,
        /// <summary>The card did not answer or answered too few bytes.</summary>
        ReadFailed
    }
}
