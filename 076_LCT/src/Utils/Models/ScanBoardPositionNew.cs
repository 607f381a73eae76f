namespace LCT.Utils.Models
{
    /// <summary>
    /// Where a receiving (scan) card sits: the sending card's port name, the sending card index,
    /// its output port and the card's index on that port.
    /// </summary>
    public class ScanBoardPositionNew
    {
        public string SelectedPortName { get; set; }

        public int SenderIndex { get; set; }

        public int PortIndex { get; set; }

        public int ScanBdIndex { get; set; }
    }
}
