namespace Nova.SILayer.HardwareWrapper
{
    /// <summary>
    /// A decoder chip that fills its part of the receiving card's decode RAM table.
    /// </summary>
    public interface IDecodeCbbInterface
    {
        /// <summary>The RAM table with the chip's bytes written into it (a new one when ramtable is null).</summary>
        byte[] GetDecodeRamTable(byte[] ramtable = null, bool issmart = false);
    }
}
