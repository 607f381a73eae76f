using Nova.DMLayer.Object.ScanBoard;

namespace SelnoTor.Send
{
    /// <summary>
    /// Fills a card's NCP soft space from the card's own data (cabinet name, order number,
    /// receiving-card model, maker).
    /// </summary>
    public static class ConvertMode
    {
        /// <summary>Fields already set in the soft space are overwritten; the maker is kept when one is set.</summary>
        public static void UpdateCardSoft(ReceiverCard card)
        {
            if (card?.NcpSpace == null)
            {
                return;
            }
            var file = card.ConstData?.CabinetConstructionInfo?.FilePropertySet;
            card.NcpSpace.CabinetName = file?.Name;
            card.NcpSpace.OrderNo = file?.ClientOrderNo;
            card.NcpSpace.ReceiveCardName = card.Program?.FileModel;
            if (string.IsNullOrEmpty(card.NcpSpace.ManufactureName))
            {
                card.NcpSpace.ManufactureName = card.ConstData?.FactoryInfo?.Manufacture;
            }
        }
    }
}
