namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Time (ms) a request to the sending card may take before it counts as failed.</summary>
    public static class CommandTimeOut
    {
        /// <summary>A short register write or read.</summary>
        public const int SENDER_SIMPLYCOMMAND_TIMEOUT = 1000;
    }
}
