using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A receiving-card register address: block (high 16 bits) and offset (low 16 bits).</summary>
    [Serializable]
    public class RegisterAddress
    {
        public ushort HightAddress { get; set; }

        public ushort LowAddress { get; set; }

        /// <summary>The 32-bit address, e.g. 0x0200018E for block 0x200, offset 398.</summary>
        public uint Address
        {
            get { return ((uint)HightAddress << 16) | LowAddress; }
        }
    }
}
