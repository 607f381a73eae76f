using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Decoder-chip part of a receiving card's parameters (ScanBoardProperty.DecodeChipParamExtendProp).
    /// A decoder class derives from it, is marked [NeedReflect] and is found by its DecType.
    /// </summary>
    [Serializable]
    public class DecodeChipParamBase
    {
        public DecodeType DecType { get; set; }

        /// <summary>Whether the decoder's values are read from the 0x02000000 block (FromArray).</summary>
        public virtual bool IsNewDecodeType
        {
            get { return false; }
        }

        /// <summary>Reads the decoder's values from the 0x02000000 block; the base class has none.</summary>
        public virtual void FromArray(byte[] data, ref ScanBoardProperty scanProp)
        {
        }
    }
}
