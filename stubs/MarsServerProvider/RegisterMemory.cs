// Stand-in for MarsServerProvider.exe (device service): the register space of one card, kept
// in memory. A write stores the bytes; a read returns what is stored (zero where nothing was).
using System;
using System.Collections.Generic;
using System.IO;

namespace MarsServerProvider
{
    internal class RegisterMemory
    {
        private const int PAGE = 256;
        private readonly Dictionary<uint, byte[]> _pages = new Dictionary<uint, byte[]>();

        public void Write(uint address, byte[] data)
        {
            lock (_pages)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    uint at = unchecked(address + (uint)i);
                    byte[] page;
                    if (!_pages.TryGetValue(at / PAGE, out page))
                    {
                        page = new byte[PAGE];
                        _pages[at / PAGE] = page;
                    }
                    page[at % PAGE] = data[i];
                }
            }
        }

        /// <summary>Writes the stored pages (the card's flash).</summary>
        public void Save(BinaryWriter writer)
        {
            lock (_pages)
            {
                writer.Write(_pages.Count);
                foreach (KeyValuePair<uint, byte[]> page in _pages)
                {
                    writer.Write(page.Key);
                    writer.Write(page.Value);
                }
            }
        }

        /// <summary>Takes back the pages Save wrote.</summary>
        public void Load(BinaryReader reader)
        {
            lock (_pages)
            {
                for (int count = reader.ReadInt32(); count > 0; count--)
                {
                    _pages[reader.ReadUInt32()] = reader.ReadBytes(PAGE);
                }
            }
        }

        public byte[] Read(uint address, int length)
        {
            byte[] data = new byte[length];
            lock (_pages)
            {
                for (int i = 0; i < length; i++)
                {
                    uint at = unchecked(address + (uint)i);
                    byte[] page;
                    if (_pages.TryGetValue(at / PAGE, out page))
                    {
                        data[i] = page[at % PAGE];
                    }
                }
            }
            return data;
        }
    }
}
