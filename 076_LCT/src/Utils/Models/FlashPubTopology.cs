namespace LCT.Utils.Models
{
    /// <summary>The common part of a <see cref="FlashTopology"/>: validity markers and the module grid.</summary>
    public class FlashPubTopology
    {
        public byte TopoInfoValidL { get; set; }

        public byte TopoInfoValidH { get; set; }

        public ushort FlashRows { get; set; }

        public ushort FlashCols { get; set; }
    }
}
