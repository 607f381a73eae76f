namespace ChipCommon.Enums
{
	public enum ReceiverParamEnum
	{
		/// <summary>
		/// All is zero, so an unset value of this enum means All.
		/// </summary>
		All = 0,
		DclkClock = 1,
		DclkPhase = 2,
		DclkDcuty = 3,
		DrivedDclkMode = 4,
		BlankTime = 5,
		RowCtrlEnd = 6,
		RowChangeTime = 7,
		BalnkStartTime = 8,
		BrightEfficiency = 9,
		TwelveBitForTBSBaseOnMGEnable = 10,
	}
}
