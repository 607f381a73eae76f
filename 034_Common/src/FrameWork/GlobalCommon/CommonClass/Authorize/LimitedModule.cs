/*
 * Mirrors the switches and counts of Authorizing with explicit JSON keys, plus an EditTemplate
 * flag that Authorizing lacks. No property has an initializer, so a key missing from the JSON
 * gives false or 0 here where Authorizing would give true, -1, 4 or 2.
 */
using Newtonsoft.Json;

namespace FrameWork.GlobalCommon.CommonClass.Authorize
{
    public class LimitedModule
    {
        [JsonProperty("StartEnable")]
        public bool StartEnable { get; set; }
        [JsonProperty("LinkEnable")]
        public bool LinkEnable { get; set; }
        [JsonProperty("LinkNum")]
        public int LinkNum { get; set; }

        [JsonProperty("SampleCheckEnable")]
        public bool SampleCheckEnable { get; set; }

        [JsonProperty("SampleCheckNum")]
        public int SampleCheckNum { get; set; }

        [JsonProperty("SampleSolidifyEnable")]
        public bool SampleSolidifyEnable { get; set; }

        [JsonProperty("SampleSolidifyNum")]
        public int SampleSolidifyNum { get; set; }

        [JsonProperty("CreateProjectEnable")]
        public bool CreateProjectEnable { get; set; }
        [JsonProperty("CreateNCPEnable")]
        public bool CreateNCPEnable { get; set; }
        [JsonProperty("EditFactoryNameEnable")]
        public bool EditFactoryNameEnable { get; set; }

        [JsonProperty("FactoryName")]
        public string FactoryName { get; set; }
        /// <summary>
        /// Key and type match Authorizing.AllowNumLicNum, but the default here is 0 instead of 2.
        /// </summary>
        [JsonProperty("AllowNumLicNum")]
        public int AllowNumLicNum { get; set; } //允许开发Num使用

        [JsonProperty("UserName")]
        public string UserName { get; set; }

        [JsonProperty("UserPhoneNumber")]
        public string UserPhoneNumber { get; set; }

        [JsonProperty("EditTemplate")]
        public bool EditTemplate { get; set; }
    }
}
