namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Whether the monitor program has valid monitoring data (false: nothing read yet or no device).</summary>
    public class MonitorIsValidInfo
    {
        public bool IsValid { get; set; }
    }
}
