/*
 * Contract for chip timing figures: unit, GCLK and transfer counts per subfield, scan or VS,
 * brightness efficiency and gray depth. Some of these are computed from a receiver card.
 */
namespace ChipCommon.Interfaces
{
	public interface ICommonCaculator
	{
		int GetTotalUnitNumPerSubfield();

		int GetRefNumPerVs(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard);

		int GetTotalGclkUnitNumPerScan();

		float GetBrightEfficiency();

		int GetM1TranCntNum();

		int GetM2TranCntNum();

		int GetGclkUnitNumPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard);

		int GetGclkNumPerScan(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard);

		byte GetGrayDepth(Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard);
	}
}
