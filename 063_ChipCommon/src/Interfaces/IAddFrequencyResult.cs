/*
 * Exposes a callback that receives a flag and an AddFrequencyModel.
 */
using ChipCommon.Model;
using System;

namespace ChipCommon.Interfaces
{
	public interface IAddFrequencyResult
	{
		Action<bool, AddFrequencyModel> ReturnResult { get; set; }
	}
}
