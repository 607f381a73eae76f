/*
 * Contract for a chip user control. Save, Send, RefreshData and DataSync report success as bool.
 * Init has three overloads that add a code chip name and a library version, and gain values can be
 * read and written.
 */
using ChipCommon.Enums;
using ChipCommon.Model;

namespace ChipCommon.Interfaces
{
	public interface IChipUserControl
	{
		bool Save();

		bool Send();

		bool RefreshData();

		bool DataSync();

		bool Init(string chipName, TransferState transferState);

		bool Init(string chipName, string codeChipName, TransferState transferState);

		bool Init(string chipName, string codeChipName, TransferState transferState, ChipLibVersion chipversion);

		GainValue GetGainValue();

		void SetGainValue(GainValue gainValue);
	}
}
