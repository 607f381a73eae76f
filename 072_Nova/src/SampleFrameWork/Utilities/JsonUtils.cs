using Newtonsoft.Json;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// JSON text to and from objects (Newtonsoft.Json).
    /// </summary>
    public static class JsonUtils
    {
        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static string ToJsonAndFormat(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }

        /// <summary>
        /// The object the JSON text describes; default(T) for empty text.
        /// </summary>
        public static T ToObject<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
