/*
 * Holds two chip-describing attributes. ChipAttribute records the chip type and factory as enums,
 * plus name, version, description and creation time as strings. ChipTypeAttribute records only a
 * type string.
 */
using ChipCommon.Enums;
using System;

namespace ChipCommon.Attributes
{
	public class ChipAttribute: Attribute
	{
		/// <summary>
		/// Argument order differs from property order: the sixth argument, chipTime, lands in
		/// ChipCreateDateTime, and the name comes before the version.
		/// </summary>
		public ChipAttribute(ChipTypeEnum chipType, ChipFactoryEnum chipFactory, string chipName, string chipVersion, string chipDesc, string chipTime)
		{
			ChipType = chipType;
			ChipCreateDateTime = chipTime;
			ChipFactory = chipFactory;
			ChipVersion = chipVersion;
			ChipDesc = chipDesc;
			ChipName = chipName;
		}

		public ChipTypeEnum ChipType { get; set; }

		public string ChipCreateDateTime { get; set; }
		public ChipFactoryEnum ChipFactory { get; set; }
		
		public string ChipVersion { get; set; }

		public string ChipName { get; set; }

		public string ChipDesc { get; set; }
	}

	public class ChipTypeAttribute : Attribute
	{
		public string ChipType { get; set; }

		public ChipTypeAttribute(string chipType)
		{
			ChipType = chipType;
		}
	}
}
