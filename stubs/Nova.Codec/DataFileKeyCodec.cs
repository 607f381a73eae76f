// Stand-in for the licence-file codec (the maker's key library, which can't be had here). It
// holds no key: nothing can be decrypted or encrypted, so a licence or run-time stamp reads as
// missing and the code's own refusal path decides.
namespace Nova.Codec.KeyCodec
{
    public static class DataFileKeyCodec
    {
        public static bool DecryptData(byte[] cipher, ref byte[] plaintext)
        {
            plaintext = null;
            return false;
        }

        public static bool DecryptFiletoData(string fileName, out byte[] plaintext)
        {
            plaintext = null;
            return false;
        }

        public static bool EncryptDatatoFile(byte[] plaintext, string fileName)
        {
            return false;
        }
    }
}
