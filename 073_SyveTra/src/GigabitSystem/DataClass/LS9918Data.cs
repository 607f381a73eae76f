using System;

namespace SyveTra.GigabitSystem.DataClass
{
    /// <summary>
    /// LS9918 parameter (PM) data as the receiving card holds it, and the register words the
    /// calculator reads from it (LS9918SpecialParamterCaculate.ReadParamaters).
    /// </summary>
    [Serializable]
    public class LS9918Data : ICloneable
    {
        public byte[] PmData { get; set; } = new byte[0];

        /// <summary>The PM data as 16-bit little-endian register words.</summary>
        public ushort[] Registers { get; set; } = new ushort[0];

        public object Clone()
        {
            LS9918Data copy = new LS9918Data();
            CopyTo(copy);
            return copy;
        }

        public void CopyTo(LS9918Data des)
        {
            des.PmData = PmData == null ? null : (byte[])PmData.Clone();
            des.Registers = Registers == null ? null : (ushort[])Registers.Clone();
        }
    }
}
