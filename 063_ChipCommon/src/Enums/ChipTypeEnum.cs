/*
 * Chip categories stored in a byte. Unknown, 0, is the default and shares ChipFactoryEnum's
 * Unknown Description string.
 */
using System.ComponentModel;

namespace ChipCommon.Enums
{
	public enum ChipTypeEnum : byte
	{
		[Description("Module_unknown_Commpany")]
		Unknown = 0,
		[Description("Lib_driverChip")]
		DriverChip = 1,
		[Description("Lib_decodingChip")]
		DecodingChip = 2,
	}
}
