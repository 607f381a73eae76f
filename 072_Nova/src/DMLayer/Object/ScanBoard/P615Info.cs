namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// P615 registers of the card's driver chips.
    /// </summary>
    public class P615Info
    {
        public byte[] P615Regs { get; set; }
    }
}
