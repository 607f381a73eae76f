using System;
using SyveTra.GigabitSystem.DataClass;

namespace SyveTra.GigabitSystem.LS9960Caculater
{
    /// <summary>Works out the LS9960 parameters from its PM data.</summary>
    public class LS9960SpecialParamterCaculate
    {
        public LS9960Data LS9960Data { get; set; } = new LS9960Data();

        /// <summary>
        /// Reads the register words from the PM data. Without refresh a block of odd length is
        /// refused; with refresh the last odd byte is dropped.
        /// </summary>
        public void ReadParamaters(bool refresh)
        {
            byte[] pm = LS9960Data.PmData ?? new byte[0];
            if (pm.Length % 2 != 0 && !refresh)
            {
                throw new ArgumentException("LS9960 PM data has an odd length");
            }
            ushort[] words = new ushort[pm.Length / 2];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = BitConverter.ToUInt16(pm, i * 2);
            }
            LS9960Data.Registers = words;
        }
    }
}
