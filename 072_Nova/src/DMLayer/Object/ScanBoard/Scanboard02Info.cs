namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// Cabinet information of a receiving card's 0x02 block.
    /// </summary>
    public class Scanboard02Info
    {
        /// <summary>Whether the cabinet is an irregular (5G) one.</summary>
        public bool IsIrRegularNew { get; set; }

        public byte[] SendDataDisplay { get; set; }
    }
}
