namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>How a read of common (screen, redundancy, modulation) information from the hardware ended.</summary>
    public enum CommonInfoCompeleteResult
    {
        SUCCESS,
        /// <summary>No proxy, the service is not registered or the port holds no sending card.</summary>
        NoDevice,
        /// <summary>The sending card did not answer the read.</summary>
        ReadFailed,
        /// <summary>The card answered with bytes that hold no information of this kind.</summary>
        NoData
    }
}
