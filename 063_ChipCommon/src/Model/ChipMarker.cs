/*
 * Shapes of the chip catalogue XML: Drive and Decode each hold Marker elements, a marker holds
 * Serie elements, and a series holds ChipConfig elements, with text, name, hide and memo stored as
 * attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ChipCommon.Model
{
    public class Drive
    {
        [XmlElement("Marker")]
        public List<ChipMarker> Markers { get; set; }
    }

    public class Decode
    {
        [XmlElement("Marker")]
        public List<ChipMarker> Markers { get; set; }
    }

    public class ChipMarker
    {
        [XmlAttribute("text")]
        public string Text { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("hide")]
        public int Hide { get; set; }

        [XmlElement("Serie")]
        public List<Serie> Series { get; set; }
    }

    public class Serie
    {
        [XmlAttribute("text")]
        public string Text { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("hide")]
        public int Hide { get; set; }

        [XmlAttribute("memo")]
        public string Memo { get; set; }

        [XmlElement("ChipConfig")]
        public List<ChipConfig> ChipConfigs { get; set; }

        /// <summary>
        /// 未隐藏且至少有一个启用的芯片
        /// </summary>
        [XmlIgnore]
        public bool IsEnable
        {
            get
            {
                // Computed and not serialized. A series with no ChipConfig list counts as
                // disabled, and the owning marker's hide attribute is not consulted.
                return Hide == 0 && ChipConfigs != null && ChipConfigs.Exists(p => p.IsEnable);
            }
        }
    }
}
