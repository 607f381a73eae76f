/*
 * Decoding chip plug-in contract: plug-in metadata plus the InitParam and AfterInitParam pair.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;

namespace ChipCommon.Interfaces
{
	public interface IDecodeChipCommon
	{
		void InitParam(TransferState transferState);

		ChipPluginAttribute ChipPlugin { get; set; }

		void AfterInitParam();
	}
}
