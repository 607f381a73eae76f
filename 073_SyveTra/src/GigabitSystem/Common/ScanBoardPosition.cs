namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Where a receiving card sits: sending card, output port and card on that port. 255, 255,
    /// 65535 address every card.
    /// </summary>
    public class ScanBoardPosition
    {
        public int SenderIndex { get; set; }

        public int PortIndex { get; set; }

        public int ScanBdIndex { get; set; }
    }
}
