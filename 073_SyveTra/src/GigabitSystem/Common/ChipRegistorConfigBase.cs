using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// A chip's configuration register block: turns the chip settings into the block's bytes and
    /// back, and builds its mask. A chip's config overrides what its chip has; the second and
    /// third registers are no chip's here, so the base reads and builds none of them.
    /// </summary>
    public abstract class ChipRegistorConfigBase
    {
        /// <summary>
        /// Bytes of a register block: the chip byte, two 0xFF bytes and four 16-bit words (the
        /// layout of ChipGS6112RGBVExtendProperty.BuildConfigRegisterBytes).
        /// </summary>
        protected const int DATA_LEN_THIRD_REG = 11;

        /// <summary>Whether the block is parsed from more than one register.</summary>
        protected bool _isMultiParseData;

        protected bool _isUseThreshold;

        protected ThresholdType _threshold;

        protected int _thresholdGradeCount;

        protected bool _isClearGhost;

        protected bool _isSupportGhostClear;

        public abstract byte[] ToBytes();

        public abstract bool FromBytes(byte[] data);

        public abstract bool GetMask(out byte[] data);

        public abstract byte[] ToBytesThirdReg();

        public abstract bool FormMultiParseData(byte[] firstReg, byte[] secondReg);

        public abstract bool FormMultiParseDataPer(byte[] firstReg, byte[] secondReg);

        public abstract bool GetThresholdByte(out byte[] data);

        public abstract void SetConfigChipType();

        /// <summary>Reads the second register; the base config has none (false).</summary>
        public virtual bool FromBytesSecondReg(byte[] data)
        {
            return false;
        }

        /// <summary>Reads the third register; the base config has none (false).</summary>
        public virtual bool FromBytesThirdReg(byte[] data)
        {
            return false;
        }

        /// <summary>Mask of the second register; the base config has none (null, false).</summary>
        public virtual bool GetMaskSecondReg(out byte[] data)
        {
            data = null;
            return false;
        }
    }
}
