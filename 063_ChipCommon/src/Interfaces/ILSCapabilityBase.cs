/*
 * Contract for LS extension logic. Init takes the extension property and decode type. The property
 * can be pushed to the UI or synced to the receiver card, and the field frequency can be updated.
 */
using ChipCommon.Model.LSExtend;
using Nova.DMLayer.Common;
using System.IO;

namespace ChipCommon.Interfaces
{
	public interface ILSCapabilityBase
	{
		ChipLSExtendProperty ChipLSExtend { get; set; }

		void Init(ChipLSExtendProperty chipLSExtend, ModuleDecodeType decodeType, bool isFirstLoad = true, int chipIP = 0);

		StreamReader GetStreamReader(ModuleDecodeType decodeType);

		void UpdateLSExtendPropertyToUI(ChipLSExtendProperty chipLSExtend);

		void SynLSExtendToReceiverCard();

		void UpdateFieldFrequence(float fieldFrequency);
	}
}
