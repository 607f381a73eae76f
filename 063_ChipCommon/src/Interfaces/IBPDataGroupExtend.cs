/*
 * Contract for a parallel data group extension: InitParam by TransferState and AfterInitParam.
 * GetSendData yields a bool and three ints, and ParseData takes a flag and an int array.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;
using System;

namespace ChipCommon.Interfaces
{
	public interface IBPDataGroupExtend
	{
		void InitParam(TransferState transferState);

		ChipPluginAttribute ChipPlugin { get; set; }

		Tuple<bool, int, int, int> GetSendData();

		void AfterInitParam();

		void ParseData(bool enable, int[] data);
	}
}
