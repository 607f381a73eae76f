/*
 * Contract for chip performance logic set up by Init with a register list and an
 * AddFrequencyModel. It moves values between UI parameters and the receiver card and builds header
 * byte arrays.
 */
using ChipCommon.Model;
using System.Collections.Generic;

namespace ChipCommon.Interfaces
{
	public interface ICapabilityBase
	{
		void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true);

		void SaveUIParamToReceiverCard();

		void UpdateReceiverCardToUIParam();

		void UpdateDecodeParamRange();

		/// <summary>
		/// Optional-parameter defaults come from the declaration the caller compiles against. Calls
		/// through this interface therefore get index 0, bits 5 to 0 and vsfreq -1, whatever the
		/// implementation declares.
		/// </summary>
		void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0);

		void UpdateCapability(float vsfreq = -1f);

		byte[] HeadToArray(int index);

		AddFrequencyModel GetFrequencyModel();

		void SetControlStatus();

		void SetParamStatus();

		bool CtrEndPointVisibility { get; set; }

		bool RowChangPointVisibility { get; set; }

		bool RowBlankingTimeVisibility { get; set; }

		void ClearReference();

		void UpdateDecodeRamTable();

		byte[] CbbHeadToArray(float fre);

		byte[] CbbHeadToArrayOf3_1(int index);
	}
}
