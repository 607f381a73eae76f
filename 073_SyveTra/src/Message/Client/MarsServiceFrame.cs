using System;
using System.IO;
using System.Net.Sockets;

namespace SyveTra.Message.Client
{
    /// <summary>
    /// Wire format between the proxy and the device service over loopback TCP: every frame is a
    /// 4-byte little-endian body length followed by the body. A request body starts with its
    /// operation byte; a reply body starts with a status byte (Status*).
    /// </summary>
    internal static class MarsServiceFrame
    {
        public const byte OpHello = 1;
        public const byte OpListEquipment = 2;
        public const byte OpWrite = 3;
        public const byte OpRead = 4;

        public const byte StatusOk = 0;
        public const byte StatusUnknownPort = 1;
        public const byte StatusNoResponse = 2;
        public const byte StatusBadRequest = 3;

        /// <summary>Sends one frame made by build.</summary>
        public static void Send(NetworkStream stream, Action<BinaryWriter> build)
        {
            using (MemoryStream body = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(body))
                {
                    build(writer);
                    writer.Flush();
                    byte[] bytes = body.ToArray();
                    byte[] frame = new byte[4 + bytes.Length];
                    BitConverter.GetBytes(bytes.Length).CopyTo(frame, 0);
                    bytes.CopyTo(frame, 4);
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }

        /// <summary>Reads one whole frame; throws IOException on a closed connection or timeout.</summary>
        public static BinaryReader Receive(NetworkStream stream)
        {
            int length = BitConverter.ToInt32(ReadExactly(stream, 4), 0);
            if (length < 0)
            {
                throw new IOException("Bad frame length " + length);
            }
            return new BinaryReader(new MemoryStream(ReadExactly(stream, length)));
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    throw new IOException("Connection closed by the service");
                }
                offset += read;
            }
            return buffer;
        }
    }
}
