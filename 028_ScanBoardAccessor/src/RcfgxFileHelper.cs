using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using ThirdGenProtocolLib;

namespace ScanBoardAccessor
{
    /// <summary>
    /// Reads a receiving-card configuration file (.rcfgx): a zip archive holding the card's
    /// parameter bin (the V3 packets as ToBinPackage writes them, one record per register block)
    /// and an xml description of the module. ProtocolLibV3ReadCommand then reads the card's blocks
    /// from the bin instead of from the device.
    /// </summary>
    public static class RcfgxFileHelper
    {
        public class RcfgxFileReadParam
        {
            /// <summary>The register blocks a parameter bin has been seen to hold; reads of other
            /// addresses are not taken from the bin.</summary>
            public static List<uint> AddressList = new List<uint>();

            /// <summary>Whether the blocks come from a file (an .rcfgx or a bin) rather than the card.</summary>
            public bool IsRcfgxFile { get; set; }

            /// <summary>The bin's blocks by register address.</summary>
            public Dictionary<uint, byte[]> binData { get; set; }

            /// <summary>The file's xml part.</summary>
            public byte[] xmlData { get; set; }

            /// <summary>The module name the xml gives (the file name when it gives none).</summary>
            public string ModuleName { get; set; }
        }

        /// <summary>
        /// Reads an .rcfgx file. A missing name or file, or another extension, gives a parameter
        /// with IsRcfgxFile false (the card itself is read); a file without a bin or an xml entry
        /// leaves that part null, which the caller refuses.
        /// </summary>
        public static RcfgxFileReadParam ReadRcfgxFile(string fileName)
        {
            var param = new RcfgxFileReadParam();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)
                || !string.Equals(Path.GetExtension(fileName), ".rcfgx", StringComparison.OrdinalIgnoreCase))
            {
                return param;
            }
            param.IsRcfgxFile = true;
            param.ModuleName = Path.GetFileNameWithoutExtension(fileName);
            try
            {
                using (var archive = ZipFile.OpenRead(fileName))
                {
                    foreach (var entry in archive.Entries)
                    {
                        string extension = Path.GetExtension(entry.Name).ToLowerInvariant();
                        if (extension == ".bin" && param.binData == null)
                        {
                            param.binData = ParseBinData(ReadEntry(entry));
                        }
                        else if (extension == ".xml" && param.xmlData == null)
                        {
                            param.xmlData = ReadEntry(entry);
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                // Not a zip: neither part is there.
                return param;
            }
            string moduleName = GetModuleName(param.xmlData);
            if (!string.IsNullOrEmpty(moduleName))
            {
                param.ModuleName = moduleName;
            }
            return param;
        }

        /// <summary>
        /// The blocks of a parameter bin by register address (a later record for the same address
        /// replaces the earlier one); each address found joins AddressList.
        /// </summary>
        public static Dictionary<uint, byte[]> ParseBinData(byte[] bin)
        {
            var result = new Dictionary<uint, byte[]>();
            foreach (var package in new PackageRequestV3 { DataThree = bin }.FromBinPackage())
            {
                result[package.ScanboardAddr] = package.DataThree;
                lock (RcfgxFileReadParam.AddressList)
                {
                    if (!RcfgxFileReadParam.AddressList.Contains(package.ScanboardAddr))
                    {
                        RcfgxFileReadParam.AddressList.Add(package.ScanboardAddr);
                    }
                }
            }
            return result;
        }

        private static byte[] ReadEntry(ZipArchiveEntry entry)
        {
            using (var stream = entry.Open())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>The first ModuleName element or attribute of the xml, or null.</summary>
        private static string GetModuleName(byte[] xmlData)
        {
            if (xmlData == null || xmlData.Length == 0)
            {
                return null;
            }
            try
            {
                using (var stream = new MemoryStream(xmlData))
                {
                    var document = XDocument.Load(stream);
                    var element = document.Descendants().FirstOrDefault(e => e.Name.LocalName == "ModuleName");
                    if (element != null)
                    {
                        return element.Value;
                    }
                    return document.Descendants().Attributes().FirstOrDefault(a => a.Name.LocalName == "ModuleName")?.Value;
                }
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }
    }
}
