using Newtonsoft.Json;

namespace Nova.ProductPlatform.Common.Helper
{
    /// <summary>
    /// JSON reading for types known only at run time: the chip factories find FromJson by name
    /// (so it has a single overload) and close it over the plug-in's chip type.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>The object of type T the JSON text describes; default(T) for empty text.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                MissingMemberHandling = MissingMemberHandling.Ignore
            });
        }

        /// <summary>
        /// JSON text of the object (the keys and values of ReceiverCard.ChipListImageQuality);
        /// indented when asked.
        /// </summary>
        public static string ToJson(object obj, bool isIndented = false)
        {
            return JsonConvert.SerializeObject(obj, isIndented ? Formatting.Indented : Formatting.None);
        }
    }
}
