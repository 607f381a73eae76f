using System.ComponentModel;

namespace ChipCommon.Enums
{
	/// <summary>
	/// Passed to InitParam and Init to say which operation is starting.
	/// </summary>
	public enum TransferState
	{
		[Description("新增")]
		Add = 0,
		[Description("编辑")]
		Edit = 1,
		[Description("刷新")]
		Refresh = 2,
		[Description("数据同步")]
		DataSync = 3,
		[Description("数据更新")]
		Update = 4,
		[Description("LCT数据更新")]
		LCTDataUpdate = 5,
	}
}
