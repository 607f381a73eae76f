namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>How a write of configuration to the cards ended.</summary>
    public enum WriteConfigRes
    {
        WriteSuccess,
        /// <summary>The request could not be sent (no proxy, port not held).</summary>
        SendFailed,
        /// <summary>A card did not acknowledge the write.</summary>
        WriteFailed
    }
}
