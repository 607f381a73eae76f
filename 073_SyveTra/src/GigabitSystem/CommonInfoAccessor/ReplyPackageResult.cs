namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>How a synchronous read of common information (ResultData) ended.</summary>
    public enum ReplyPackageResult
    {
        Success,
        /// <summary>No proxy, the service is not registered or the port holds no sending card.</summary>
        NoDevice,
        /// <summary>The sending card did not answer.</summary>
        ReadFailed,
        /// <summary>The card answered with bytes that hold no information of this kind.</summary>
        NoData
    }
}
