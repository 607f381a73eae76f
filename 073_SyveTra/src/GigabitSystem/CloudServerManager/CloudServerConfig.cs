namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>The cloud hosts of config\CloudServerConfig.xml.</summary>
    public class CloudServerConfig
    {
        /// <summary>Host of the cloud care service (backups, nodes).</summary>
        public string ICareHost { get; set; } = string.Empty;

        /// <summary>Host of the cloud receiving-card configuration files.</summary>
        public string RcfgxHost { get; set; } = string.Empty;
    }
}
