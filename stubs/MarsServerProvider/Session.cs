// Stand-in for MarsServerProvider.exe (device service): one client connection. Frames are a
// 4-byte little-endian length and a body; the body layout matches the program's
// SyveTra.Message.Client.MarsServiceFrame.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace MarsServerProvider
{
    internal class Session
    {
        private const byte OpHello = 1;
        private const byte OpListEquipment = 2;
        private const byte OpWrite = 3;
        private const byte OpRead = 4;

        private const byte StatusOk = 0;
        private const byte StatusBadRequest = 3;

        private readonly TcpClient _client;
        private readonly Device _device;

        public Session(TcpClient client, Device device)
        {
            _client = client;
            _device = device;
        }

        public void Run()
        {
            using (_client)
            using (NetworkStream stream = _client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte[] lengthBytes = ReadExactly(stream, 4);
                        if (lengthBytes == null)
                        {
                            return;
                        }
                        byte[] body = ReadExactly(stream, BitConverter.ToInt32(lengthBytes, 0));
                        if (body == null)
                        {
                            return;
                        }
                        byte[] reply = Answer(new BinaryReader(new MemoryStream(body)));
                        byte[] frame = new byte[4 + reply.Length];
                        BitConverter.GetBytes(reply.Length).CopyTo(frame, 0);
                        reply.CopyTo(frame, 4);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        private byte[] Answer(BinaryReader request)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            byte op = request.ReadByte();
            switch (op)
            {
                case OpHello:
                    request.ReadString();
                    w.Write(StatusOk);
                    w.Write(_device.Version);
                    break;
                case OpListEquipment:
                    w.Write(StatusOk);
                    w.Write(_device.Senders.Count);
                    foreach (Sender s in _device.Senders)
                    {
                        w.Write(s.PortName);
                        w.Write(s.Name);
                        w.Write(s.ModelId);
                        w.Write(s.SerialNumber);
                        w.Write(s.MaxPackageSize);
                        w.Write(s.ReceivingCards.Count);
                    }
                    break;
                case OpWrite:
                case OpRead:
                    Target target = new Target
                    {
                        PortName = request.ReadString(),
                        SenderIndex = request.ReadByte(),
                        DeviceType = request.ReadByte(),
                        PortIndex = request.ReadByte(),
                        CardIndex = request.ReadUInt16()
                    };
                    uint address = request.ReadUInt32();
                    int length = request.ReadInt32();
                    if (length <= 0)
                    {
                        w.Write(StatusBadRequest);
                        w.Write((byte)0);
                        break;
                    }
                    // The line to the cards carries the data at its own rate.
                    Thread.Sleep(_device.LineMilliseconds(length));
                    if (op == OpWrite)
                    {
                        byte status = _device.Write(target, address, request.ReadBytes(length));
                        w.Write(status);
                        w.Write((byte)0);
                    }
                    else
                    {
                        byte[] data;
                        byte status = _device.Read(target, address, length, out data);
                        w.Write(status);
                        w.Write((byte)0);
                        if (status == StatusOk)
                        {
                            w.Write(data.Length);
                            w.Write(data);
                        }
                    }
                    break;
                default:
                    w.Write(StatusBadRequest);
                    w.Write((byte)0);
                    break;
            }
            w.Flush();
            return body.ToArray();
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    return null;
                }
                offset += read;
            }
            return buffer;
        }
    }
}
