/*
 * Value passed to InitParam of IChipCommon, IBPDataGroupExtend and IDecodeChipCommon and to Init
 * of IChipUserControl. Only the first six members, 0 to 5, carry a Description. Members 6 to 53
 * have none and are numbered consecutively in name order.
 */
using System.ComponentModel;

namespace ChipCommon.Enums
{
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
		// Operations the plug-ins and hosts name on their own.
		ALLDATA = 6,
		/// <summary>
		/// Values are explicit, so adding a member in name order must not shift these numbers; give
		/// a new one 54.
		/// </summary>
		AddFrame = 7,
		AddFrequency = 8,
		AppAfterDecode = 9,
		AppAfterWrite = 10,
		AppBeforWrite = 11,
		Apply = 12,
		BaseParamSettingChanged = 13,
		CabinetModeData = 14,
		ConstructionParameter = 15,
		ExtensionState = 16,
		Family = 17,
		FirstLoadChipsLoader = 18,
		FitsStartup = 19,
		Frequency = 20,
		IdentificationState = 21,
		ImportFromFile = 22,
		InstallationParamToReceiverData = 23,
		LastState = 24,
		LaterLoadChipsLoaders = 25,
		MultiModeParamChanged = 26,
		New = 27,
		Nomal = 28,
		NotifyUpdateCapability = 29,
		OK = 30,
		PlugAndPlay = 31,
		PowerState = 32,
		ReadBox = 33,
		ReadFromScanbord = 34,
		Received = 35,
		ReceiverDataToInstallationParam = 36,
		ReceiverDataToUIParam = 37,
		ReflashScanBoard = 38,
		RefreshDisplay = 39,
		Reset = 40,
		RestoreVsModeToDefalut = 41,
		SaveData = 42,
		ScanBoard = 43,
		Serialization = 44,
		Step3 = 45,
		Test = 46,
		UiParamToReceiverData = 47,
		UiParamToReceiverDataForSmartSetting = 48,
		Undefine = 49,
		UpdateParam = 50,
		ViewState = 51,
		WillParamAssign = 52,
		WriteFile = 53,
	}
}
