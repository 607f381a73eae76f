namespace SyveTra.GigabitSystem.Files
{
    /// <summary>A card's gamma table as bytes.</summary>
    public static class GammaTableInfo
    {
        /// <summary>Two bytes an entry, low byte first (as ChipLSExtendProperty.GetGammaTable9935).</summary>
        public static byte[] GetGammaTableValue(int[] table)
        {
            byte[] bytes = new byte[table.Length * 2];
            for (int i = 0; i < table.Length; i++)
            {
                bytes[2 * i] = (byte)table[i];
                bytes[2 * i + 1] = (byte)(table[i] >> 8);
            }
            return bytes;
        }
    }
}
