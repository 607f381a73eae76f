/*
 * Converts read scan board data into a receiver card passed by ref, so the implementation may
 * replace the caller's reference.
 */
namespace ChipCommon.Interfaces
{
	public interface IConvertChipReadDataFromScanBoard
	{
		void AnalysisChipRelatedData(Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref Nova.DMLayer.Object.ScanBoard.ReceiverCard card);
	}
}
