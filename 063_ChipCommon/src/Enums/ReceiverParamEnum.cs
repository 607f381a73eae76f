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
		// Spellings the plug-ins use for the same parameter.
		DCLK = DclkClock,
		DclkDuty = DclkDcuty,
		DriverDclkMode = DrivedDclkMode,
		BLANKTIME = BlankTime, BLANK_TIME = BlankTime, BalnkTime = BlankTime,
		Blank_Start_Time = BalnkStartTime,
		// Parameters the plug-ins name on their own (CBB: the chip's own register block).
		BalnkStartTimecbb = 11, BLANK_STAR_TIMECBB = BalnkStartTimecbb, CBBBALNKSTARTIME = BalnkStartTimecbb,
		RowCtrlEndCbb = 12, CBBLABTATAENDROWCTRL = RowCtrlEndCbb,
		RowChangPointEndLabCbb = 13, CBBLABTATAENDROWCHANGE = RowChangPointEndLabCbb, RowChange_LampEndCbb = RowChangPointEndLabCbb,
		BlankTimeCbb = 14,
		DeadTimeCbb = 15,
		ChangPointEndCtrlByRow = 16,
		ROW_MASK_END = 17,
		ROW_MASK_END_LABE = 18,
		BadPoint = 19,
		DclkFreMax = 20,
		DclkFreMin = 21,
		DclkUnitCycle = 22,
		PW1TimeRed = 23,
		ZMASK1TimeRed = 24,
		ScanblanMaxStartTime = 25,
		SendTime = 26,
		Max = 27,
		// Chinese spellings (001): the CBB blank time, blank start, end of row change point and of row control.
		消隐控制点 = BlankTime, 开消隐有效时 = BalnkStartTimecbb, 行变换点结束 = RowChangPointEndLabCbb, 行控制结束 = RowCtrlEndCbb,
	}
}
