namespace Nova.DMLayer.Object.DisplayParam
{
    /// <summary>
    /// One colour's gamma: the gamma value and the table the chip script built for it
    /// (GammaOperate), sent to the card at 0x05000000 as TwoToByte(2).
    /// </summary>
    public class GammaInfo
    {
        public float Value { get; set; }

        public uint[] GammaTable { get; set; }

        /// <summary>
        /// The table as bytes, byteCount bytes an entry, least significant first (the card's
        /// 16-bit values are little-endian throughout 028); an empty array for no table.
        /// </summary>
        public byte[] TwoToByte(int byteCount)
        {
            if (GammaTable == null || byteCount <= 0)
            {
                return new byte[0];
            }
            byte[] data = new byte[GammaTable.Length * byteCount];
            for (int i = 0; i < GammaTable.Length; i++)
            {
                for (int b = 0; b < byteCount && b < 4; b++)
                {
                    data[i * byteCount + b] = (byte)(GammaTable[i] >> (8 * b));
                }
            }
            return data;
        }
    }
}
