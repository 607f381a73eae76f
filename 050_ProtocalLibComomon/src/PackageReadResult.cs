/*
 * Holds the outcome of a read: its state, the bytes read, and a failure type that defaults to
 * unKnown.
 */
namespace ProtocalLibComomon
{
    public class PackageReadResult
    {
        public PackageResult State
        {
            get;
            set;
        }

        public byte[] Data
        {
            get;
            set;
        }

        public ReadFailType ReadFailParamType
        {
            get;
            set;
        } = ReadFailType.unKnown;
    }
}
