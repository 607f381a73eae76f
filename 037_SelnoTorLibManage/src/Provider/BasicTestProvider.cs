/*
 * Writes raw spreadsheet bytes into the temp folder at LibCommon.BASICTESTS_TEMP and later empties
 * that folder; the two methods share nothing but that path. SaveTempFile creates the folder on
 * demand and returns the written path, or null if the write fails.
 */
using System;
using System.IO;
using System.Linq;
using Common.Log;

namespace SelnoTor.LibManage.Provider
{
    public static class BasicTestProvider
    {
        static BasicTestProvider()
        {
        }

        /// <summary>
        /// 导出文件夹名称
        /// </summary>
        public const string ExportFolderName = "CabinetAdjustData/DisplayMarkInfo/BasicTest";
        /// <summary>
        /// 把原始文件数组数据写入Temp文件
        /// </summary>
        /// <param name="buffer">原始文件数组</param>
        /// <param name="tempName">要保存的文件名</param>
        /// <returns></returns>
        public static string SaveTempFile(byte[] buffer,string tempName)
        {
            //1. 确认路径是否存在，
            if (!Directory.Exists(LibCommon.BASICTESTS_TEMP))
            {
                Directory.CreateDirectory(LibCommon.BASICTESTS_TEMP);
            }
            //2. 把原始数据保存到xlsx文件里
            try
            {
                // Whatever extension tempName has is replaced with .xlsx, so "report.bin" becomes
                // "report.xlsx"; a later save with the same base name overwrites the earlier file.
                string tempFile = Path.Combine(LibCommon.BASICTESTS_TEMP,Path.GetFileNameWithoutExtension(tempName) + ".xlsx");
                File.WriteAllBytes(tempFile,buffer);
                return tempFile;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("BasicTestProvider.SaveTempFile",e,ErrLevel.Leve_0,PathEnum.Log);
            }
            // Reached only when the write threw, so callers must handle null rather than an
            // exception.
            return null;
        }


        /// <summary>
        /// 清除缓存的临时文件
        /// </summary>
        public static void ClearTempFiles()
        {
            if (!Directory.Exists(LibCommon.BASICTESTS_TEMP))
            {
                return;
            }
            string[] files = Directory.GetFiles(LibCommon.BASICTESTS_TEMP);
            if (files == null || !files.Any())
            {
                return;
            }
            foreach (var file in files)
            {
                // Each delete has its own try, so one locked or failing file is logged and the
                // remaining files are still deleted.
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog("BasicTestProvider.ClearTempFiles",e,ErrLevel.Leve_0,PathEnum.Log);
                }
            }
        }
    }
}
