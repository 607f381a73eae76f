/*
 * Categories used by DataTypeAttribute. IChipCommon tags its register list DriveRegister and both
 * code-register lists CodingRegister.
 */
using System.ComponentModel;

namespace ChipCommon.Enums
{
	public enum DataTypeEnum
	{
		[Description("接收卡参数")]
		ReceiveCardParam = 0,
		[Description("驱动寄存器")]
		DriveRegister = 1,
		[Description("译码寄存器")]
		CodingRegister = 2,
		[Description("并行数据组扩展")]
		BPDataGroupExtendParam = 3,
	}
}
