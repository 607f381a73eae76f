/*
 * Versions 1 to 3, written by XmlSerializer as the strings "1" to "3"; no member is 0, the enum's
 * default value.
 */
using System.Xml.Serialization;

namespace ChipCommon.Model
{
	public enum MainVersion
	{
		[XmlEnum("1")]
		Normal = 1,
		[XmlEnum("2")]
		ScanCBB = 2,
		[XmlEnum("3")]
		P615 = 3,
	}
}
