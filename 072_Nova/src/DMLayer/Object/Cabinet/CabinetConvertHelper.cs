namespace Nova.DMLayer.Object.Cabinet
{
    /// <summary>
    /// Conversions between a cabinet and the receiving-card data; RecviverCardReadParam carries the
    /// raw blocks read back from a receiving card.
    /// </summary>
    public static class CabinetConvertHelper
    {
        /// <summary>Raw data blocks read from a receiving card, one array per address area.</summary>
        public class RecviverCardReadParam
        {
            /// <summary>Chip register groups (8 bytes each: R, G, B, VR little-endian words).</summary>
            public byte[] ChipRegGoupsData { get; set; }
        }
    }
}
