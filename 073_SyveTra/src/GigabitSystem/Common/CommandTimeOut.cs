namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Timeouts (ms) of requests to the sending card.</summary>
    public static class CommandTimeOut
    {
        /// <summary>A plain read or write.</summary>
        public const int SENDER_SIMPLYCOMMAND_TIMEOUT = 1000;

        /// <summary>Saving parameters to flash, which the card acknowledges only when done.</summary>
        public const int SENDER_SAVEPARAMS_TIMEOUT = 10000;
    }
}
