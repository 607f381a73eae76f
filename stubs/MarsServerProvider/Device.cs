// Stand-in for MarsServerProvider.exe (device service): the sending cards it holds, the
// receiving cards behind them and how requests reach them. Loaded from MarsServerProvider.data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MarsServerProvider
{
    internal class Target
    {
        public string PortName;
        public byte SenderIndex;
        public byte DeviceType;
        public byte PortIndex;
        public ushort CardIndex;
    }

    internal class ReceivingCard
    {
        public byte PortIndex;
        public ushort CardIndex;
        public readonly RegisterMemory Registers = new RegisterMemory();
    }

    internal class Sender
    {
        public string PortName;
        public string Name;
        public ushort ModelId;
        public string SerialNumber;
        public int MaxPackageSize;
        public byte Index;
        public readonly RegisterMemory Registers = new RegisterMemory();
        public readonly List<ReceivingCard> ReceivingCards = new List<ReceivingCard>();
    }

    internal class Device
    {
        private const byte StatusOk = 0;
        private const byte StatusUnknownPort = 1;
        private const byte StatusNoResponse = 2;

        private const byte BroadcastSender = 0xFF;
        private const byte BroadcastPort = 0xFF;
        private const ushort BroadcastCard = 0xFFFF;
        private const byte DeviceSender = 0;

        /// <summary>The receiving cards' store command (erase, then store to flash).</summary>
        private const uint StoreAddress = 0x01000011;

        /// <summary>Where a store command keeps every card's registers, read again at the next start.</summary>
        public string FlashFile;

        public string Version = "0.0.0.0";
        public int BytesPerSecond = 1000000;
        public readonly List<Sender> Senders = new List<Sender>();

        public int LineMilliseconds(int length)
        {
            return (int)((long)length * 1000 / Math.Max(1, BytesPerSecond));
        }

        /// <summary>Stores data in every addressed card; a broadcast reaches every card it names.</summary>
        public byte Write(Target target, uint address, byte[] data)
        {
            List<RegisterMemory> memories;
            byte status = Find(target, out memories);
            if (status == StatusOk)
            {
                foreach (RegisterMemory memory in memories)
                {
                    memory.Write(address, data);
                }
                if (address == StoreAddress && FlashFile != null)
                {
                    using (BinaryWriter writer = new BinaryWriter(File.Create(FlashFile)))
                    {
                        AllMemories().ForEach(m => m.Save(writer));
                    }
                }
            }
            return status;
        }

        /// <summary>Takes back the registers the last store command kept, as a card keeps its flash across a restart.</summary>
        public void LoadFlash()
        {
            if (File.Exists(FlashFile))
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(FlashFile)))
                {
                    AllMemories().ForEach(m => m.Load(reader));
                }
            }
        }

        private List<RegisterMemory> AllMemories()
        {
            return Senders.SelectMany(s => new[] { s.Registers }.Concat(s.ReceivingCards.Select(c => c.Registers))).ToList();
        }

        /// <summary>Returns what the addressed card stores; for a broadcast, the first card that answers.</summary>
        public byte Read(Target target, uint address, int length, out byte[] data)
        {
            data = null;
            List<RegisterMemory> memories;
            byte status = Find(target, out memories);
            if (status == StatusOk)
            {
                data = memories[0].Read(address, length);
            }
            return status;
        }

        private byte Find(Target target, out List<RegisterMemory> memories)
        {
            memories = new List<RegisterMemory>();
            List<Sender> senders = Senders.Where(s => s.PortName == target.PortName).ToList();
            if (senders.Count == 0)
            {
                return StatusUnknownPort;
            }
            foreach (Sender sender in senders.Where(s => target.SenderIndex == BroadcastSender || s.Index == target.SenderIndex))
            {
                if (target.DeviceType == DeviceSender)
                {
                    memories.Add(sender.Registers);
                    continue;
                }
                memories.AddRange(sender.ReceivingCards
                    .Where(c => (target.PortIndex == BroadcastPort || c.PortIndex == target.PortIndex)
                             && (target.CardIndex == BroadcastCard || c.CardIndex == target.CardIndex))
                    .Select(c => c.Registers));
            }
            // No card at that position: nothing answers on the line.
            return memories.Count == 0 ? StatusNoResponse : StatusOk;
        }

        /// <summary>
        /// Reads the data file. Lines: "version V", "line BYTES_PER_SECOND",
        /// "sender PORT NAME MODEL_ID SN MAX_PACKAGE", "card PORT OUTPUT_PORT CARD_INDEX",
        /// "set sender|cards PORT ADDRESS LENGTH OFFSET=HEX… OFFSET=ascii:TEXT…" (seeds a block of
        /// LENGTH zero bytes with the given bytes), "set card PORT OUTPUT_PORT CARD_INDEX ADDRESS
        /// LENGTH …" (the same for one card). '#' starts a comment.
        /// </summary>
        public static Device Load(string path)
        {
            Device device = new Device();
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                switch (f[0])
                {
                    case "version":
                        device.Version = f[1];
                        break;
                    case "line":
                        device.BytesPerSecond = int.Parse(f[1]);
                        break;
                    case "sender":
                        device.Senders.Add(new Sender
                        {
                            PortName = f[1],
                            Name = f[2],
                            ModelId = (ushort)Number(f[3]),
                            SerialNumber = f[4],
                            MaxPackageSize = (int)Number(f[5]),
                            Index = (byte)device.Senders.Count(s => s.PortName == f[1])
                        });
                        break;
                    case "card":
                        device.Senders.First(s => s.PortName == f[1]).ReceivingCards.Add(new ReceivingCard { PortIndex = (byte)Number(f[2]), CardIndex = (ushort)Number(f[3]) });
                        break;
                    case "set" when f[1] == "card":
                        // One card only: "set card PORT OUTPUT_PORT CARD_INDEX ADDRESS LENGTH …".
                        string[] g = f.Take(3).Concat(f.Skip(5)).ToArray();
                        device.Senders.First(s => s.PortName == f[2]).ReceivingCards
                            .First(c => c.PortIndex == Number(f[3]) && c.CardIndex == Number(f[4]))
                            .Registers.Write(Number(g[3]), Block(g));
                        break;
                    case "set":
                        Sender owner = device.Senders.First(s => s.PortName == f[2]);
                        byte[] block = Block(f);
                        uint address = Number(f[3]);
                        if (f[1] == "sender")
                        {
                            owner.Registers.Write(address, block);
                        }
                        else
                        {
                            owner.ReceivingCards.ForEach(c => c.Registers.Write(address, block));
                        }
                        break;
                    default:
                        throw new InvalidDataException("Unknown line in " + path + ": " + rawLine);
                }
            }
            return device;
        }

        private static byte[] Block(string[] f)
        {
            byte[] block = new byte[Number(f[4])];
            for (int i = 5; i < f.Length; i++)
            {
                int eq = f[i].IndexOf('=');
                int offset = (int)Number(f[i].Substring(0, eq));
                string value = f[i].Substring(eq + 1);
                byte[] bytes = value.StartsWith("ascii:")
                    ? Encoding.ASCII.GetBytes(value.Substring(6))
                    : Enumerable.Range(0, value.Length / 2).Select(k => byte.Parse(value.Substring(k * 2, 2), NumberStyles.HexNumber)).ToArray();
                bytes.CopyTo(block, offset);
            }
            return block;
        }

        private static uint Number(string text)
        {
            return text.StartsWith("0x") ? uint.Parse(text.Substring(2), NumberStyles.HexNumber) : uint.Parse(text);
        }
    }
}
