/*
 * Defines the JSON shapes hanging off an AuthNode: AdditionalInformation adds bilingual
 * descriptions, an integer DebuggEffects and tab items, each naming a cabinet tab and the tab
 * items it depends on; AuthInfo pairs a type with a value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace FrameWork.GlobalCommon.CommonClass.Authorize
{
    public class AuthInfo
    {
        public string AuthType { get; set; }
        public string AuthValue { get; set; }
    }

    public class CabinetTab
    {
        [JsonProperty("TabIndex")]
        public int TabIndex { get; set; }

        /// <summary>
        /// The JSON key CabinetTab maps to CabinetTabName, so renaming the property does not change
        /// the file format.
        /// </summary>
        [JsonProperty("CabinetTab")]
        public string CabinetTabName { get; set; }
    }

    public class TabItem
    {
        [JsonProperty("cabinetTab")]
        public CabinetTab CabinetTab { get; set; }

        [JsonProperty("TabItemsDependency")]
        public List<string> TabItemsDependency { get; set; }
    }

    public class AdditionalInformation
    {
        [JsonProperty("NodeDescription")]
        public string NodeDescription { get; set; }

        [JsonProperty("NodeEnDescription")]
        public string NodeEnDescription { get; set; }


        [JsonProperty("DebuggEffects")]
        public int DebuggEffects { get; set; }


        [JsonProperty("CabinetTabItems")]
        public List<TabItem> CabinetTabItems { get; set; }


    }
}
