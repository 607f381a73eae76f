/*
 * A value struct holding three byte properties named r, g and b.
 */
namespace ChipCommon.Native
{
    public struct califor9937
    {
        public byte r { get; set; }

        public byte g { get; set; }

        public byte b { get; set; }
    }
}
