using Newtonsoft.Json;

namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>Where the cloud keeps the latest system-configuration backup of a card ("" when none).</summary>
    public class BackUpFileDownloadRes
    {
        public string filePath { get; set; } = string.Empty;

        public string ToJson() => JsonConvert.SerializeObject(this);
    }
}
