/*
 * Version data attached to a chip: an id, a main version that the catalogue queries match against,
 * and sub-versions written as SubVers/SubVer elements with Version, Revision and Notice
 * attributes. Two holder classes of plain values follow.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ChipCommon.Model
{
    public class ChipVersion
    {
        [XmlElement]
        public int ChipID { get; set; }

        [XmlElement]
        public MainVersion Version { get; set; }

        [XmlArray("SubVers")]
        [XmlArrayItem("SubVer")]
        public List<SubVersionInfo> SubVers { get; set; }

        [XmlElement]
        public bool IsFirstVer { get; set; } = true;
    }

    public class SubVersionInfo
    {
        [XmlAttribute("Version")]
        public int Version { get; set; }

        [XmlAttribute("Revision")]
        public int Revision { get; set; }

        [XmlAttribute("Notice")]
        public string Notice { get; set; }
    }

    public class ChipLibVersion
    {
        public int MainVer { get; set; }

        public int SubVer { get; set; }

        public int Revision { get; set; }
    }

    public class ChipsVersionInfo
    {
        public bool IsSupport { get; set; }

        public List<ChipVersion> ChipsVersion { get; set; }
    }
}
