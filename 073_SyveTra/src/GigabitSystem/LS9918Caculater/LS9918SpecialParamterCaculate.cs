using System;
using SyveTra.GigabitSystem.DataClass;

namespace SyveTra.GigabitSystem.LS9918Caculater
{
    /// <summary>Works out the LS9918 parameters from its PM data.</summary>
    public class LS9918SpecialParamterCaculate
    {
        public LS9918Data ls9918Data = new LS9918Data();

        /// <summary>
        /// Reads the register words from the PM data. Without refresh a block of odd length is
        /// refused; with refresh the last odd byte is dropped.
        /// </summary>
        public void ReadParamaters(bool refresh)
        {
            byte[] pm = ls9918Data.PmData ?? new byte[0];
            if (pm.Length % 2 != 0 && !refresh)
            {
                throw new ArgumentException("LS9918 PM data has an odd length");
            }
            ushort[] words = new ushort[pm.Length / 2];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = BitConverter.ToUInt16(pm, i * 2);
            }
            ls9918Data.Registers = words;
        }
    }
}
