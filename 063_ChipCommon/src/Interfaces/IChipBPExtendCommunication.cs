/*
 * Builds packages of a caller-chosen type for a receiver card and analyzes read-back data group
 * extension data for one.
 */
using System.Collections.Generic;

namespace ChipCommon.Interfaces
{
	public interface IChipBPExtendCommunication
	{
		List<TSource> GetPackages<TSource>(Nova.DMLayer.Object.ScanBoard.ReceiverCard card);

		void AnalysisDataGroupExtendData(Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, Nova.DMLayer.Object.ScanBoard.ReceiverCard card);
	}
}
