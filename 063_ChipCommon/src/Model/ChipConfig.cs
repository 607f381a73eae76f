/*
 * XML-serialized settings for one chip, read from the catalogue's ChipConfig elements; the codes,
 * flags and names are plain data, and the only logic is the string form.
 */
using System.Xml.Serialization;

namespace ChipCommon.Model
{
    public class ChipConfig
    {
        public int ChipCode { get; set; }

        public int GroupCode { get; set; }

        public byte DriverTypePro { get; set; }

        public string ChipName { get; set; }

        public string ChipDisplayName { get; set; }

        public string ChipConvertName { get; set; }

        public bool IsEnable { get; set; }

        public bool IsPWMChip { get; set; }

        public string NumberOfCoincidenceAddr { get; set; }

        public byte DecodeTypePro { get; set; }

        public bool IsDecodeTypeCbb { get; set; }

        [XmlElement]
        public ChipVersion ChipVersion { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so a config without this element reads back
        /// as "".
        /// </summary>
        public string DecodeChipType { get; set; } = "";

        public bool IsSupportSmartSetting { get; set; } = false;

        public bool SupportLowGrayCorrection { get; set; } = false;

        public bool IsRowAndColumnIc { get; set; } = false;

        public bool IsMatchFirmWare { get; set; } = false;

        public bool IsSingleOrDoubleEdgeSelect { get; set; } = false;

        /// <summary>
        /// List and combo controls that call ToString show the display name.
        /// </summary>
        public override string ToString()
        {
            return ChipDisplayName;
        }
    }
}
