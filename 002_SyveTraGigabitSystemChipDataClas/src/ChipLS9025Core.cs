/*
 * Holds the LS9025 constants: gamma buffer size, default 16-scan mode and gamma table separators.
 * It also loads the point-correction (PM) template file into a byte buffer that is cached for the
 * life of the process. SelectTemplate hands out the same file path that the extended property
 * opens as its template.
 */
using System;
using System.IO;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// ChipLS9025模块的类/系列
    /// </summary>    
    public static class ChipLS9025Core
    {
        #region ---常量

        /// <summary>
        /// Gamma缓存字节数
        /// </summary>
        public const int GammaBufferLen = 256;

        /// <summary>
        /// 默认扫描方式：16扫
        /// </summary>
        public const ScanType DefaultScanType = ScanType.ScanType16;
        
        #endregion

        #region ---成员变量

        // --非公有--

        /// <summary>
        /// Gamma表中数据之间的分隔字符
        /// </summary>
        public const char GammaDivide = '*';

        /// <summary>
        /// Gamma表中范围分隔字符
        /// </summary>
        public const char GammaRangeDivide = '#';

        /// <summary>
        /// Gamma表Table分隔字符
        /// </summary>
        public const char GammaTableDivide = ',';

        /// <summary>
        /// 点修Pm数据缓存
        /// </summary>
        private static string m_FirstPmOutPath = Constants.PMDataFolder + "pm_9025.dat";

        /// <summary>
        /// Pm数据.
        /// </summary>
        private static byte[] pmBuffer = null;

        #endregion

        #region ---方法
        
        /// <summary>
        /// 获取模板文件中的PM数据
        /// </summary>
        /// <returns></returns>
        internal static byte[] GetPMDataBytes()
        {
            // The file is parsed only on the first call. Later calls return the same array, so a
            // caller that changes its contents changes what every later caller sees.
            if (pmBuffer == null)
            {
                // Line breaks are stripped and the text is split on commas. Each token is read as
                // hexadecimal, and only the first DataLength tokens are used, so a file with fewer
                // tokens throws IndexOutOfRangeException.
                var reader = File.OpenText(m_FirstPmOutPath).ReadToEnd().Trim().Replace("\r\n", "").Split(',');
                pmBuffer = new byte[Constants.DataLength * 2];
                var aa = 0;

                for (var i = 0; i < Constants.DataLength; i++)
                {
                    var data = Convert.ToInt32(reader[i], 16);

                    // Each value is stored low byte first, so the token 1A2B becomes 0x2B then
                    // 0x1A; bits above the lowest 16 are dropped by the casts.
                    pmBuffer[aa++] = (byte) data;
                    pmBuffer[aa++] = (byte) (data >> 8);
                }
            }

            return pmBuffer;
        }
       
        /// <summary>
        /// 取得模板文件
        /// </summary>
        /// <param name="decodeType">数据组合类型</param>
        /// <returns></returns>
        internal static string SelectTemplate(DecodeType decodeType)
        {
            // The decode type is not consulted; every type gets the same file.
            return m_FirstPmOutPath;
        }
        #endregion
    }
}
