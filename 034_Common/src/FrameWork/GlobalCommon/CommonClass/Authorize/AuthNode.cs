/*
 * Holds one node of a permission tree: a code, an ordering index, Chinese and English names and
 * descriptions, allow and show flags and extra display data, with each JSON key equal to its
 * property name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FrameWork.GlobalCommon.CommonClass.Authorize
{
    public class AuthNode
    {
        [JsonProperty("NodeCode")]
        public string NodeCode { get; set; }

        [JsonProperty("Index")]
        public int Index { get; set; }

        [JsonProperty("NodeName")]
        public string NodeName { get; set; }

        [JsonProperty("NodeEnName")]
        public string NodeEnName { get; set; }

        [JsonProperty("NodeDesc")]
        public string NodeDesc { get; set; }

        [JsonProperty("NodeDescEn")]
        public string NodeDescEn { get; set; }

        /// <summary>
        /// Nests nodes of the same type, so a whole menu tree round-trips through JSON as nested
        /// arrays.
        /// </summary>
        [JsonProperty("Children")]
        public List<AuthNode> Children { get; set; }

        [JsonProperty("IsAllowed")]
        public bool IsAllowed { get; set; } 

        [JsonProperty("IsShowControl")]
        public bool IsShowControl { get; set; }

        [JsonProperty("AdditionalInformation")]
        public AdditionalInformation AdditionalInformation { get; set; }
    }
}
