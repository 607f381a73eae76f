/*
 * Contract for current gain. It reads and writes a GainInfo, returns default gain and step info,
 * and exposes the register models transferred for it.
 */
using ChipCommon.Model;
using System.Collections.Generic;

namespace ChipCommon.Interfaces
{
	public interface IChipCurrentGain
	{
		List<RegisterModel> ListTransfer { get; set; }

		void SetGainInfo(Nova.DMLayer.Object.XxController.GainInfo gainInfo);

		Nova.DMLayer.Object.XxController.GainInfo GetGainInfo();

		Nova.DMLayer.Object.ChipCommonData.CurrentGainStepInfo CreateDefineCurrentGainStepInfo();

		Nova.DMLayer.Object.ChipCommonData.CurrentGainStepInfo GetGainStepInfo();

		Nova.DMLayer.Object.XxController.DefaultGain GetDefaultGain();
	}
}
