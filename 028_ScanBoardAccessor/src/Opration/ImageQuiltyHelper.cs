using System;
using System.Collections.Generic;
using Common.ImageQuality.CommonData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nova.DMLayer.Object.ScanBoard;

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// The card's image-quality (image engine) data in typed form. A card read from a file holds
    /// these as JSON (ReceiverCard.ChipListImageQuality keys and values, ModelCommonParams
    /// entries); a card set up in the program holds the objects themselves.
    /// </summary>
    public static class ImageQuiltyHelper
    {
        /// <summary>
        /// The collected image-engine data per mode: each ChipListImageQuality entry as a
        /// CollectModelParent key and its ImageEngineCollectInfo. Entries that are neither the
        /// objects nor their JSON are left out.
        /// </summary>
        public static Dictionary<CollectModelParent, ImageEngineCollectInfo> GetConfigByJson(ReceiverCard card)
        {
            var result = new Dictionary<CollectModelParent, ImageEngineCollectInfo>();
            if (card?.ChipListImageQuality == null)
            {
                return result;
            }
            foreach (var entry in card.ChipListImageQuality)
            {
                var key = As<CollectModelParent>(entry.Key);
                var value = As<ImageEngineCollectInfo>(entry.Value);
                if (key != null && !result.ContainsKey(key))
                {
                    result.Add(key, value);
                }
            }
            return result;
        }

        /// <summary>
        /// The common image parameters of each mode (mode name and its ModelCommonParam) from
        /// ReceiverCard.ModelCommonParams, into <paramref name="modelCommonParams"/>; a list that
        /// is null becomes a new one.
        /// </summary>
        public static void GetModelCommonParams(ReceiverCard card, ref List<Tuple<string, ModelCommonParam>> modelCommonParams)
        {
            if (modelCommonParams == null)
            {
                modelCommonParams = new List<Tuple<string, ModelCommonParam>>();
            }
            if (card?.ModelCommonParams == null)
            {
                return;
            }
            foreach (var item in card.ModelCommonParams)
            {
                var tuple = As<Tuple<string, ModelCommonParam>>(item);
                if (tuple != null)
                {
                    modelCommonParams.Add(tuple);
                }
            }
        }

        private static T As<T>(object value) where T : class
        {
            if (value is T typed)
            {
                return typed;
            }
            try
            {
                if (value is JToken token)
                {
                    return token.ToObject<T>();
                }
                if (value is string json)
                {
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
            catch (JsonException)
            {
            }
            return null;
        }
    }
}
