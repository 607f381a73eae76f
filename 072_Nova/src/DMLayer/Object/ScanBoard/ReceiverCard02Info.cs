namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// The card's 0x02-block information as ReceiverCardOperate creates it when a card has none
    /// (ReceiverCard.Scanboard02Info).
    /// </summary>
    public class ReceiverCard02Info : Scanboard02Info
    {
    }
}
