/*
 * Main contract of a driver chip plug-in. It covers its UserControls, plug-in metadata, register
 * and code register lists, frequency presets and the selected index. It also has the InitParam and
 * AfterInitParam setup pair and cleanup through ClearReference and ClearCapabilityBase.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ChipCommon.Interfaces
{
	public interface IChipCommon
	{
		/// <summary>
		/// MainWindow carries JsonIgnore; AddFrequency, also a UserControl, does not.
		/// </summary>
		[JsonIgnore]
		UserControl MainWindow { get; set; }

		UserControl AddFrequency { get; set; }

		ChipPluginAttribute ChipPlugin { get; set; }

		void InitParam(TransferState transferState);

		void AfterInitParam();

		/// <summary>
		/// AddItem, EditItem and CopyItem match the three FrequencyEnum operations; RemoveItem
		/// works by index instead of by model.
		/// </summary>
		void AddItem(AddFrequencyModel addFrequencyModel);

		void RemoveItem(int index);

		List<AddFrequencyModel> FrequencyDefaults { get; set; }

		/// <summary>
		/// The DataType tags sort these lists: Register is drive register data, while CodeRegister
		/// and CodeChipList are coding register data.
		/// </summary>
		[DataType(DataTypeEnum.DriveRegister)]
		List<RegisterModel> Register { get; set; }

		[DataType(DataTypeEnum.CodingRegister)]
		List<List<CodeRegister>> CodeRegister { get; set; }

		[DataType(DataTypeEnum.CodingRegister)]
		List<object> CodeChipList { get; set; }

		int SelectIndex { get; set; }

		float VsFreqVersion { get; }

		void EditItem(AddFrequencyModel addFrequencyModel);

		void CopyItem(AddFrequencyModel addFrequencyModel);

		void EditFrequency(AddFrequencyModel addFrequencyModel);

		string ModeName { get; set; }

		object BPDataGroupExtendV3 { get; set; }

		List<object> BPDataGroupExtend { get; set; }

		Dictionary<string, object> GetCurrentModelNCPParam();

		Dictionary<string, object> GetCurrentModelNCPParam(int index);

		void ClearReference();

		void ClearCapabilityBase();

		void SyncRegisterAddressesForDisplay();
	}
}
