// Stand-in for the receiving cards behind an Ethernet LED controller: their register space,
// kept in memory. Everything not written reads as zeros.
using System.Collections.Generic;

namespace XController
{
    /// <summary>
    /// The register bytes of each receiving card, keyed by the card's cabinet id.
    /// </summary>
    public class CardMemory
    {
        private readonly Dictionary<ulong, Dictionary<uint, byte>> _cards = new Dictionary<ulong, Dictionary<uint, byte>>();
        private readonly object _lock = new object();

        public void Write(ulong cabinetId, uint address, byte[] data)
        {
            lock (_lock)
            {
                Dictionary<uint, byte> memory;
                if (!_cards.TryGetValue(cabinetId, out memory))
                {
                    memory = new Dictionary<uint, byte>();
                    _cards[cabinetId] = memory;
                }
                for (int i = 0; i < data.Length; i++)
                {
                    memory[address + (uint)i] = data[i];
                }
            }
        }

        public byte[] Read(ulong cabinetId, uint address, int length)
        {
            var data = new byte[length];
            lock (_lock)
            {
                Dictionary<uint, byte> memory;
                if (_cards.TryGetValue(cabinetId, out memory))
                {
                    for (int i = 0; i < length; i++)
                    {
                        byte value;
                        if (memory.TryGetValue(address + (uint)i, out value))
                        {
                            data[i] = value;
                        }
                    }
                }
            }
            return data;
        }
    }
}
