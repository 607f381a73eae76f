using System.Text;
using Commom.Helper;
using FrameWork.GlobalCommon.CommonClass.Authorize;
using Nova.Codec.KeyCodec;

namespace Common.Params.AuthorizeHelper
{
    /// <summary>
    /// Reads and writes the encrypted licence file through the key codec.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// The licence in the file, or null when the file can't be decrypted or read.
        /// </summary>
        public static LicenseData GetLicenseFileV2(string fileName, bool isJson)
        {
            if (!DataFileKeyCodec.DecryptFiletoData(fileName, out byte[] plaintext) || plaintext == null)
            {
                return null;
            }
            return Encoding.UTF8.GetString(plaintext).FromJsonSafe<LicenseData>();
        }

        public static LicenseFile ConvetToLicenseFile(LicenseData licenseData)
        {
            return new LicenseFile
            {
                FileGUID = licenseData.FileGUID,
                LimitedModule = licenseData.LimitedModule,
                EndTime = licenseData.EndTime
            };
        }

        public static bool EncryptDataToFile(byte[] content, string filePath)
        {
            return DataFileKeyCodec.EncryptDatatoFile(content, filePath);
        }
    }
}
