/*
 * Gives static entry points that encrypt and decrypt byte arrays and files by forwarding to the
 * hybrid AES-plus-RSA routines in RSAHelper. Only EncryptFiletoData does work of its own: it reads
 * a whole file into memory, then hands the bytes on. Every method reports success as a bool, and a
 * null key makes RSAHelper use its built-in key.
 */
using Common.Log;
using System;
using System.IO;

namespace SelnoTor.Security
{
    public class DataFileKeyCode
    {
     
        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="bySorData"></param>
        /// <param name="byDesData"></param>
        /// <param name="KeyXml"></param>
        /// <returns></returns>
        public static bool EncryptData(byte[] bySorData, out byte[] byDesData, string KeyXml = null)
        {
            // keyXml is an RSA public key in XML form. The output holds a 4-byte length, then the
            // RSA-wrapped AES key and IV, then the AES ciphertext, so DecryptData or
            // DecryptFiletoFile reads it back.
            return SelnoTor.Security.RSAHelper.EncryptDataUnion(bySorData, out byDesData, KeyXml);
        }
        /// <summary>
        /// 加密文件到数据
        /// </summary>
        /// <param name="sSorFilePath"></param>
        /// <param name="DesData"></param>
        /// <param name="keyXml"></param>
        /// <returns></returns>
        public static bool EncryptFiletoData(string sSorFilePath, out byte[] DesData, string keyXml = null)
        {
            FileStream fSor = null;
            FileStream fDes = null;
            DesData = null;
            try
            {
                fSor = new FileStream(sSorFilePath, FileMode.Open, FileAccess.Read);
                byte[] byData = new byte[fSor.Length];
                fSor.Read(byData, 0, byData.Length);
                fSor.Close();
                if (EncryptData(byData, out DesData, keyXml))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("DataFileKeyCode.EncryptFiletoData", ex, ErrLevel.Error);

                return false;
            }
            finally
            {
                // This only matters when an exception is thrown before the earlier Close; closing
                // a FileStream that is already closed has no effect.
                if (fSor != null) fSor.Close();
                if (fDes != null) fDes.Close();
            }
        }

        public static bool EncryptFiletoFile(string sSorFilePath, string sDesFilePath, string keyXml = null)
        {
            return SelnoTor.Security.RSAHelper.EncryptFileUnion(sSorFilePath, sDesFilePath, keyXml);
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="bySorData"></param>
        /// <param name="byDesData"></param>
        /// <param name="keyXml"></param>
        /// <returns></returns>
        public static bool DecryptData(byte[] bySorData, out byte[] byDesData, string keyXml = null)
        {
            // keyXml must hold the private key that matches the encrypting public key. Input that
            // is not in the hybrid layout is decrypted instead as plain block-wise RSA output.
            return SelnoTor.Security.RSAHelper.DecryptDataUnion(bySorData, out byDesData, keyXml);
        }

        public static bool DecryptFiletoFile(string sSorFilePath, string sDesFilePath, string keyXml = null)
        {
            return SelnoTor.Security.RSAHelper.DecryptFileUnion(sSorFilePath, sDesFilePath, keyXml);
        }
    }
}
