/*
 * Derives receiver card values, passed by ref, from a target frequency preset and reports success
 * as bool.
 */
using ChipCommon.Model;

namespace ChipCommon.Interfaces
{
	public interface IFrequencyParamDerive
	{
		bool FrequencyParamDerive(AddFrequencyModel targetFre, ref Nova.DMLayer.Object.ScanBoard.ReceiverCard reciverCard);
	}
}
