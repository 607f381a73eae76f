/*
 * Saves and loads objects of any XML-serializable type as encrypted files. Saving serializes the
 * object to a plaintext temp file, encrypts it with the key store's public key into the target
 * path, then removes the temp file. Loading decrypts with the private key into another temp file,
 * deserializes it, then removes that file. Both public methods first create any missing folders.
 * Serialization errors are logged and reported as false.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using SelnoTor;
using System;
using System.IO.Compression;
using System.Windows.Forms;
using Common.Log;
using SelnoTor.Security;

namespace SelnoTor.LibManage.FileOperation
{
    public class XmlOperationEnc
    {

        /// <summary>
        /// Saving and loading use separate temp names, so each direction writes its plaintext to
        /// its own file under the encryption temp folder.
        /// </summary>
        static string tempSFile = LibCommon.EncryTempFolder + "~tempSXML";
        static string tempLFile = LibCommon.EncryTempFolder + "~tempLXML";
        /// <summary>
        /// 加载/解密
        /// </summary>
        /// <param name="openFilePath"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static bool LoadConfigFile<T>(string openFilePath, ref T config)
        {
            // The temp folder and the source file's folder are both created if missing, before any
            // file is opened.
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(tempLFile)))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(tempLFile));
            }
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(openFilePath)))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(openFilePath));
            }
            KeySingleton KS = KeySingleton.GetInstance();

            // Decryption writes the plaintext to the temp file; if it fails, the method returns
            // false and config keeps its previous value.
            bool hr = DataFileKeyCode.DecryptFiletoFile(openFilePath, tempLFile, KS.GetPrivateKey());
            if (hr == false)
            {
                return false;
            }
            else
            {
                try
                {
                    return GetConfig(tempLFile, ref config);
                }
                finally
                {
                    // The decrypted plaintext is deleted once read, so it does not stay in the temp folder.
                    File.Delete(tempLFile);
                }
            }
        }
        /// <summary>
        /// Deserializes the XML at the given path into config. It returns false and leaves config
        /// unchanged when the content does not match type T or when any step throws; the exception
        /// is logged.
        /// </summary>
        private static bool GetConfig<T>(string openFilePath, ref T config)
        {
            XmlSerializer xmlSerializer;
            StreamReader streamReader = null;
            XmlReader reader = null;

            try
            {
                xmlSerializer = new XmlSerializer(typeof(T));
                streamReader = new StreamReader(openFilePath);
                //Loading
                reader = XmlReader.Create(streamReader);

                // CanDeserialize checks the current element against T, so a file holding another
                // type is rejected before Deserialize is tried.
                if (xmlSerializer.CanDeserialize(reader) == false)
                {
                    reader.Close();
                    streamReader.Close();
                    return false;
                }
                config = (T)xmlSerializer.Deserialize(reader);

                if (null != streamReader)
                    streamReader.Close();
                if (streamReader != null)
                    streamReader.Dispose();
                if (reader != null)
                    reader.Close();
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("XmlOperationEnc.GetConfig", e);
                if (null != streamReader)
                    streamReader.Close();
                if (streamReader != null)
                    streamReader.Dispose();
                if (reader != null)
                    reader.Close();
                return false;
            }
        }

        /// <summary>
        /// 序列化/加密
        /// </summary>
        /// <param name="saveFilePath"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static bool SaveConfigFile<T>(string saveFilePath, T config)
        {
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(tempSFile)))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(tempSFile));
            }
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(saveFilePath)))
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(saveFilePath));
            }
            //序列化
            if (SetConfig(tempSFile, ref config))
            {
                KeySingleton KS = KeySingleton.GetInstance();
                try
                {
                    return DataFileKeyCode.EncryptFiletoFile(tempSFile, saveFilePath, KS.GetPublicKey());
                }
                finally
                {
                    // The plaintext is deleted once encrypted, so it does not stay in the temp folder.
                    File.Delete(tempSFile);
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes config as XML to the given path, replacing any earlier content. On any exception
        /// it logs the error, closes the writer and deletes the file so no partial XML is left,
        /// then returns false.
        /// </summary>
        private static bool SetConfig<T>(string saveFilePath, ref T config)
        {
            //序列化
            XmlSerializer xmlSerializer;
            StreamWriter streamWriter = null;
            try
            {

                xmlSerializer = new XmlSerializer(typeof(T));
                // A missing file is created through File.Create; an existing file is opened by
                // StreamWriter, which overwrites it rather than appending.
                if (!File.Exists(saveFilePath))
                {
                    FileStream fs = File.Create(saveFilePath);
                    streamWriter = new StreamWriter(fs);
                }
                else
                {
                    //写入到xml文件子节点。
                    streamWriter = new StreamWriter(saveFilePath);
                }
                xmlSerializer.Serialize(streamWriter, config);
                streamWriter.Close();
                if (streamWriter != null)
                    streamWriter.Dispose();
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("XmlOperationEnc.SetConfig", e);
                if (null != streamWriter)
                    streamWriter.Close();
                if (streamWriter != null)
                    streamWriter.Dispose();
                if (File.Exists(saveFilePath))
                {
                    File.Delete(saveFilePath);
                }
                return false;
            }
        }
    }
}
