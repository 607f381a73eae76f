/*
 * Holds the three-byte cabinet layout record exchanged with scanner cards, with ToBytes and
 * FromBytes as its wire form, plus a data-contract class for average coefficient matrix files.
 */
namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    public class CabinetOverwriteInfo
    {
        public bool IsValid { get; set; }

        public byte ModuleRowCount { get; set; }

        public byte ModuleColumnCount { get; set; }

        /// <summary>
        /// Byte order is flag, rows, columns, and the length of 3 matches CabinetOverwriteLength. A
        /// valid record starts with 0x05 and an invalid one with 0x00.
        /// </summary>
        public byte[] ToBytes()
        {
            return new[]
            {
                IsValid ? (byte)0x05 : (byte)0x00,
                ModuleRowCount,
                ModuleColumnCount,
            };
        }

        public static CabinetOverwriteInfo FromBytes(byte[] data)
        {
            var info = new CabinetOverwriteInfo();
            // Null or short input yields a default record: invalid, zero rows, zero columns. Any
            // first byte other than 0x05 reads back as invalid.
            if (data == null || data.Length < 3)
                return info;

            info.IsValid = data[0] == 0x05;
            info.ModuleRowCount = data[1];
            info.ModuleColumnCount = data[2];
            return info;
        }
    }

    /// <summary>
    /// Avg matrix file format.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class AvgCoefficientMatrix
    {
        [System.Runtime.Serialization.DataMember(Name = "Version", Order = 1)]
        public float Version { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "Data", Order = 2)]
        public int[] Data { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "DataV3", Order = 3)]
        public string DataV3 { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "Source", Order = 4)]
        public string Source { get; set; }

        public AvgCoefficientMatrix()
        {
            Version = 4.0f; // default to V4
            Data = new int[9];
            DataV3 = null;
            Source = "LCT";
        }
    }
}
