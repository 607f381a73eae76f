using Nova.SILayer.HardwareWrapper;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of a decoder chip that fills the receiving card's decode RAM table
    /// (IDecodeCbbInterface); by default the table is passed through unchanged.
    /// </summary>
    public abstract class DecodeChip_CapabilityBase : CodeChipAbstract, IDecodeCbbInterface
    {
        public virtual byte[] GetDecodeRamTable(byte[] ramtable = null, bool issmart = false)
        {
            return ramtable;
        }

        /// <summary>Hook: the chip's table recomputed from its parameters.</summary>
        public virtual void UpdateDecodeRamTable()
        {
        }
    }
}
