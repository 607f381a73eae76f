/*
 * Names the three frequency-preset operations, add, edit and copy, numbered 0 to 2.
 */
using System.ComponentModel;

namespace ChipCommon.Enums
{
	public enum FrequencyEnum
	{
		[Description("新增帧频预设")]
		Add = 0,
		[Description("编辑帧频预设")]
		Edit = 1,
		[Description("复制帧频预设")]
		Copy = 2,
	}
}
