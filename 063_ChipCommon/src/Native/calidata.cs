/*
 * A value struct holding three float properties named r, g and b.
 */
namespace ChipCommon.Native
{
    public struct calidata
    {
        public float r { get; set; }

        public float g { get; set; }

        public float b { get; set; }
    }
}
