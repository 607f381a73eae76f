using System.ComponentModel;

namespace ChipCommon.Enums
{
	/// <summary>
	/// Groups FrequencyAttribute parameters. IGetFrequencyControl looks controls up by this group
	/// plus a name.
	/// </summary>
	public enum FreqyencyGroupEnum
	{
		[Description("全局参数")]
		Global = 0,
		[Description("行译码")]
		RowDecoding = 1,
		[Description("性能参数")]
		PerformanceParam = 2,
		[Description("译码参数")]
		DecodePerformanceParam = 3,
	}
}
