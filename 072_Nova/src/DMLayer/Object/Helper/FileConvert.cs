using Newtonsoft.Json;

namespace Nova.DMLayer.Object.Helper
{
    /// <summary>JSON to object for data-model files.</summary>
    public static class FileConvert
    {
        /// <summary>default(T) for null or empty text.</summary>
        public static T ToObject<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
