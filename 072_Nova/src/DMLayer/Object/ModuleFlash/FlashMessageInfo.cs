using System.Collections.Generic;

namespace Nova.DMLayer.Object.ModuleFlash
{
    /// <summary>
    /// One module flash of the light-board flash topology: whether it is present, its bus, its
    /// place on the bus, its position and size in pixels and its group. ReceiverCardOperate packs
    /// each one into a 13-byte record (the 16-bit values little-endian); 0xFF marks an unset byte.
    /// </summary>
    public class FlashMessageInfo
    {
        public bool FlashExist { get; set; }

        public byte BusIndex { get; set; }

        public byte TotalFlashInBus { get; set; }

        public byte NumOnThisBus { get; set; }

        public int FlashX { get; set; }

        public int FlashY { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public byte GroupNum { get; set; }

        /// <summary>The data groups this flash drives, in the order they are written (at most 12 per record of 0x03005000).</summary>
        public List<int> AllDataGroups { get; set; } = new List<int>();
    }
}
