/*
 * Reads and writes key-value settings in INI files through the Win32 private-profile API. Section,
 * key and value are passed as zero-terminated UTF-8 bytes, so non-ASCII text survives the ANSI
 * entry points. GetSettingValue and PutSetting each call the API directly with the given path and
 * do no caching. GetSections parses the whole file itself, line by line, into Section objects
 * holding Item pairs, and GetItems picks one section from that parse. The only instance state is
 * the read buffer size, fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using Common.Log;

namespace Commom.Helper
{
    /// <summary>
    /// 用于管理ini配置文件（key-value）
    /// 将ini读写转移到helper下，DLL读写在VC++下不会触发配置文件被篡改
    /// </summary>
    public class ConfigIni
    {
        #region ini文件操作

        /// <summary>
        /// 读取ini文件指定键名的值
        /// </summary>
        /// <param name="sectionName">章节名</param>
        /// <param name="key">键名</param>
        /// <param name="filePath">ini路径，包含文件名</param>
        /// <returns>value</returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string sectionName, string key, string defaultValue, System.Text.StringBuilder returnBuffer, int size, string filePath);
        /// <summary>
        /// This overload takes raw byte arrays, so the caller's zero-terminated UTF-8 bytes reach
        /// the ANSI function without any code-page conversion; the file path is still marshaled as
        /// an ANSI string.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(byte[] sectionName, byte[] key, byte[] defaultValue, byte[] returnBuffer, int size, string filePath);

        /// <summary>
        /// 写入ini文件指定键名的内容
        /// </summary>
        /// <param name="sectionName">章节名</param>
        /// <param name="key">键名</param>
        /// <param name="value">键值</param>
        /// <param name="filePath">ini文件路径</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string sectionName, string key, string value, string filePath);
        /// <summary>
        /// The write side uses the same byte-array approach, so values stored by PutSetting are
        /// UTF-8 bytes that GetSettingValue decodes back.
        /// </summary>
        [DllImport("kernel32", EntryPoint= "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(byte[] sectionName, byte[] key, byte[] value, string filePath);

        /// <summary>
        /// Size in bytes of the read buffer used by GetSettingValue; it is set once in the
        /// constructor and is 512 by default.
        /// </summary>
        public int MaxIniBufferSize { get; private set; }

        public ConfigIni(int maxIniBufferSize = 512)
        {
            this.MaxIniBufferSize = maxIniBufferSize;

        }

        /// <summary>
        /// The MaxIniBufferSize-byte buffer limits the UTF-8 value to one byte less. A missing key or file
        /// yields an empty string, and an exception is logged and also leaves value empty.
        /// </summary>
        public void GetSettingValue(string sectionName, string key, string filePath, out string value)
        {
            value = string.Empty;
            try
            {
                byte[] m_strReturn = new byte[MaxIniBufferSize];
                // The function returns the count of bytes copied, excluding the terminator, so
                // only that many bytes are decoded; a stored "abc" returns 3 and decodes bytes 0
                // to 2. The empty default string is why a missing key reads as empty.
                int length = GetPrivateProfileString(ToZeroTerminatedUtf8(sectionName), ToZeroTerminatedUtf8(key), ToZeroTerminatedUtf8(""), m_strReturn, MaxIniBufferSize, filePath);
                value = Encoding.UTF8.GetString(m_strReturn, 0, length);
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("读取ini配置", "文件路径：" + filePath + "；键名：" + key + "错误信息：" + e.ToString());
            }
        }

        /// <summary>
        /// 指定章节写入ini指定章节名、键名、键值
        /// </summary>
        /// <param name="sectionName">章节名</param>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        /// <param name="fileName">文件名</param>
        public void PutSetting(string sectionName, string key, string value, string filePath)
        {
          
            // A relative path is resolved against the current directory first, because the Win32
            // profile functions look in the Windows directory when the name has no directory part.
            string path = new System.IO.FileInfo(filePath).FullName;
            WritePrivateProfileString(ToZeroTerminatedUtf8(sectionName), ToZeroTerminatedUtf8(key), ToZeroTerminatedUtf8(value), path);
        }

        private static byte[] ToZeroTerminatedUtf8(string text)
        {
            // Null passes through as null rather than as an empty array; for the write call, Win32
            // treats a null value as deleting the key and a null key as deleting the whole
            // section.
            return text == null ? null : Encoding.UTF8.GetBytes(text + "\0");
        }

        #endregion

        #region 获取INI详细内容结构

        /// <summary>
        /// ini内容章节
        /// </summary>
        public class Section
        {
            public Section(string name)
            {
                this.Name = name;
            }

            /// <summary>
            /// 章节名称
            /// </summary>
            public string Name { get; }

            /// <summary>
            /// 章节下键值
            /// </summary>
            public List<Item> Items { get; } = new List<Item>();
        }

        /// <summary>
        /// 键值
        /// </summary>
        public struct Item
        {
            public Item(string key, string val)
            {
                this.Key = key;
                this.Value = val;
            }
            /// <summary>
            /// ini文件章节下键名
            /// </summary>
            public string Key { get; set; }

            /// <summary>
            /// ini文件章节下键值
            /// </summary>
            public string Value { get; set; }
        }

        /// <summary>
        /// 搜索返回一个ini所有章节名称及键值【NoTest无调试使用】
        /// </summary>
        /// <param name="fileName">ini文件完整路径</param>
        /// <returns>返回所有的章节</returns>
        public Section[] GetSections(string fileName)
        {
            // A null or empty name returns an empty array, while the name of a file that does not
            // exist makes File.ReadAllLines throw.
            if (string.IsNullOrEmpty(fileName))
            {
                return Enumerable.Empty<Section>().ToArray();
            }

            string[] lines = File.ReadAllLines(fileName, Encoding.UTF8);

            var sections = new List<Section>();
            Section currentSection = null;

            foreach (string s in lines)
            {
                // A header line loses every leading '[' and trailing ']', so "[Main]" becomes
                // section "Main"; lines before the first header are skipped because currentSection
                // is still null.
                if (s.StartsWith("["))
                {
                    currentSection = new Section(s.Trim('[', ']'));
                    sections.Add(currentSection);
                }

                if (currentSection != null && s.Contains('='))
                {
                    // For "Port = 80" the item gets Key "Port" and Value "80", with the
                    // surrounding spaces trimmed.
                    string[] val = s.Split('=');
                    currentSection.Items.Add(new Item(val[0].Trim(), val[1].Trim()));
                }
            }

            return sections.ToArray();
        }

        /// <summary>
        /// 搜索返回ini指定章节名称下键值
        /// </summary>
        /// <param name="fileName">ini文件完整路径</param>
        /// <param name="sectionName">章节名称</param>
        /// <returns>返回指定章节名称下的键值</returns>
        public Item[] GetItems(string fileName, string sectionName)
        {
            // Returns null, not an empty array, when no section has exactly that name; with
            // duplicate section names the first one wins.
            return GetSections(fileName).FirstOrDefault(x => x.Name == sectionName)?.Items?.ToArray();
        }
        #endregion
    }
}
