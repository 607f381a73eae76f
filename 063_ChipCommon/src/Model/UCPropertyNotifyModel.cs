using ChipCommon.Interfaces;

namespace ChipCommon.Model
{
    /// <summary>
    /// A change the chip view reports: write Value into bits StartBitIndex..EndBitIndex of the
    /// RGBType word of register Index (RegisterModel applies it).
    /// </summary>
    public class UCPropertyNotifyModel
    {
        public int Index { get; set; }

        public RGBType RGBType { get; set; }

        public int StartBitIndex { get; set; }

        public int EndBitIndex { get; set; }

        public int Value { get; set; }
    }
}
