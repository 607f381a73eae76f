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
		// Spellings the plug-ins use for the same group.
		Common = Global,
		CapabilityGroup = PerformanceParam,
		// Groups the plug-ins name on their own.
		BasicParam = 4,
		ChipParams = 5,
		DisplayParam = 6,
		DriverInfo = 7,
		G2 = 8,
		Group3 = 9, Grp_3 = Group3,
		GroupRefresh = 10,
		Line3 = 11,
		Line4_5_6 = 12,
		Normal = 13,
		PWM = 14,
	}
}
