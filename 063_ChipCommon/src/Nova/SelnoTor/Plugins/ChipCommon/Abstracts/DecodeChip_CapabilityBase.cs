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

        private int repeateDecodeEn;

        /// <summary>Repeat decoding of bad points on (1) or off (0).</summary>
        public int RepeateDecodeEn
        {
            get { return repeateDecodeEn; }
            set
            {
                repeateDecodeEn = value;
                RaisePropertyChanged(nameof(RepeateDecodeEn));
            }
        }

        private int icSerialNumber = 4;

        /// <summary>Decoder chips in series (8 channels each); 4 as DP32020ND starts.</summary>
        public int ICSerialNumber
        {
            get { return icSerialNumber; }
            set
            {
                icSerialNumber = value;
                RaisePropertyChanged(nameof(ICSerialNumber));
            }
        }
    }
}
