namespace LCT.Utils.Models
{
    /// <summary>
    /// The light-plank (module) topology a receiving card keeps in flash. Layout of the block read
    /// from AddressMappingScanner.Scanner_LightPlankFlashTopologyAddr: byte 0 and 1 the validity
    /// markers (0x02, 0x05 when written), bytes 2-3 the module rows and 4-5 the module columns,
    /// low byte first.
    /// </summary>
    public class FlashTopology
    {
        private const int PUB_TOPOLOGY_LENGTH = 6;

        public FlashPubTopology FlashPubTopology { get; set; }

        /// <summary>Decodes the block; null when it is too short.</summary>
        public static FlashTopology LightPlankFlashTopologyByteChangeValue(byte[] data)
        {
            if (data == null || data.Length < PUB_TOPOLOGY_LENGTH)
            {
                return null;
            }
            return new FlashTopology
            {
                FlashPubTopology = new FlashPubTopology
                {
                    TopoInfoValidL = data[0],
                    TopoInfoValidH = data[1],
                    FlashRows = (ushort)(data[2] | (data[3] << 8)),
                    FlashCols = (ushort)(data[4] | (data[5] << 8))
                }
            };
        }
    }
}
