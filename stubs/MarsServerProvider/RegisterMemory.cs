// Stand-in for MarsServerProvider.exe (device service): the register space of one card, kept
// in memory. A write stores the bytes; a read returns what is stored (zero where nothing was).
using System;
using System.Collections.Generic;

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
