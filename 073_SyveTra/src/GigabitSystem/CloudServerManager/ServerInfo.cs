namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>A node of the cloud service: the name shown (label) and its address (node).</summary>
    public class ServerInfo
    {
        public string label { get; set; }

        public string node { get; set; }
    }
}
