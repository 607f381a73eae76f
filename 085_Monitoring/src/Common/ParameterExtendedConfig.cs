namespace Monitoring.Common
{
    /// <summary>Per receiving card setting of a monitored parameter.</summary>
    public class ParameterExtendedConfig
    {
        public int ReceiveCardId { get; set; }

        public int ParameterCount { get; set; }
    }
}
