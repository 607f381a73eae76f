namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The common part at the start of a <see cref="FlashTopology"/> block: byte 0 and 1 the
    /// validity markers (0x02, 0x05 once written), bytes 2-3 the module rows and 4-5 the module
    /// columns, low byte first.
    /// </summary>
    public class FlashPubTopology
    {
        private const int LENGTH = 6;

        public byte TopoInfoValidL { get; set; }

        public byte TopoInfoValidH { get; set; }

        public ushort FlashRows { get; set; }

        public ushort FlashCols { get; set; }

        /// <summary>Decodes the start of a topology block; null when it is too short.</summary>
        public static FlashPubTopology FromBytes(byte[] data)
        {
            if (data == null || data.Length < LENGTH)
            {
                return null;
            }
            return new FlashPubTopology
            {
                TopoInfoValidL = data[0],
                TopoInfoValidH = data[1],
                FlashRows = (ushort)(data[2] | (data[3] << 8)),
                FlashCols = (ushort)(data[4] | (data[5] << 8))
            };
        }
    }
}
