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
    }
}
