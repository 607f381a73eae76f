using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// How the flash chips of a cabinet's light boards (modules) are chained: the topology block
    /// (0x03002000) and its extension (0x03005000) as the card holds them, and the write speed.
    /// </summary>
    [Serializable]
    public class FlashTopology
    {
        /// <summary>The topology block.</summary>
        public byte[] TopologyData { get; set; } = new byte[0];

        /// <summary>The extension block.</summary>
        public byte[] ExtendData { get; set; } = new byte[0];

        public float FlashWriteSpeed { get; set; }

        /// <summary>A topology from the light-board topology block (copied).</summary>
        public static FlashTopology LightPlankFlashTopologyByteChangeValue(byte[] data)
        {
            return new FlashTopology { TopologyData = data == null ? new byte[0] : (byte[])data.Clone() };
        }

        /// <summary>Adds the extension block to topology.</summary>
        public static void FlashTopologyValuePrase1(byte[] data, FlashTopology topology)
        {
            if (topology != null)
            {
                topology.ExtendData = data == null ? new byte[0] : (byte[])data.Clone();
            }
        }

        /// <summary>The common part decoded from the topology block (null when the block is too short).</summary>
        public FlashPubTopology FlashPubTopology
        {
            get { return FlashPubTopology.FromBytes(TopologyData); }
        }
    }
}
