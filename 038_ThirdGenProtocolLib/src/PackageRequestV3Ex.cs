using System;
using System.Collections.Generic;
using System.IO;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// Packs requests into one bin package, the form the bin routes (rvcardbin upload, Mars,
    /// U-Server, X-Center) carry. The bin package's DataThree holds, for each request in order,
    /// a record: ScanboardAddr (4 bytes, little endian), data length (4 bytes, little endian),
    /// SleepTime, Timeout, AfterTimeout (4 bytes each, little endian), then the data bytes.
    /// The timing of the whole bin is the sum of the requests' timings.
    /// </summary>
    public static class PackageRequestV3Ex
    {
        /// <summary>Bytes of a record's header (address, length, three timings) before its data.</summary>
        public const int RecordHeaderLength = 20;

        public static PackageRequestV3 ToBinPackage(this PackageRequestV3 package)
        {
            return ToBinPackage(new List<PackageRequestV3> { package });
        }

        public static PackageRequestV3 ToBinPackage(this List<PackageRequestV3> packages)
        {
            var bin = new PackageRequestV3();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (var package in packages)
                {
                    if (package == null)
                        continue;
                    var data = package.DataThree ?? new byte[0];
                    writer.Write(package.ScanboardAddr);
                    writer.Write(data.Length);
                    writer.Write(package.SleepTime);
                    writer.Write(package.Timeout);
                    writer.Write(package.AfterTimeout);
                    writer.Write(data);
                    bin.SleepTime += Math.Max(0, package.SleepTime);
                    bin.Timeout += Math.Max(0, package.Timeout);
                    bin.AfterTimeout += Math.Max(0, package.AfterTimeout);
                }
                writer.Flush();
                bin.DataThree = stream.ToArray();
            }
            return bin;
        }

        /// <summary>
        /// Splits a bin package made by ToBinPackage back into its requests, in order. A
        /// truncated record ends the list.
        /// </summary>
        public static List<PackageRequestV3> FromBinPackage(this PackageRequestV3 bin)
        {
            var list = new List<PackageRequestV3>();
            byte[] data = bin?.DataThree;
            int offset = 0;
            while (data != null && offset + RecordHeaderLength <= data.Length)
            {
                int length = BitConverter.ToInt32(data, offset + 4);
                if (length < 0 || offset + RecordHeaderLength + length > data.Length)
                {
                    break;
                }
                var payload = new byte[length];
                Array.Copy(data, offset + RecordHeaderLength, payload, 0, length);
                list.Add(new PackageRequestV3
                {
                    ScanboardAddr = BitConverter.ToUInt32(data, offset),
                    DataThree = payload,
                    SleepTime = BitConverter.ToInt32(data, offset + 8),
                    Timeout = BitConverter.ToInt32(data, offset + 12),
                    AfterTimeout = BitConverter.ToInt32(data, offset + 16),
                });
                offset += RecordHeaderLength + length;
            }
            return list;
        }
    }
}
