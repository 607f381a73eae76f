/*
 * Reads simple tables from files. From an .xlsx file it reads, through EPPlus, the first column or
 * the first two rows of the first worksheet. From a text file it reads the first comma-separated
 * field of each line. On any exception each reader logs it and returns null, so callers get either
 * a result or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;

namespace Commom.Helper
{
    /// <summary>
    /// Excel相关帮助类
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// 读Xlxs只读第一列
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static List<string> ReadXlsxColOne(string file)
        {
            try
            {
                List<string> listStr = new List<string>();
                // LicenseContext is a static EPPlus setting, so this assignment affects the whole
                // process; it is set before the package is created.
                ExcelPackage.LicenseContext = LicenseContext.Commercial;//值0和1分别对应Commercial和NonCommercial属性
                using (ExcelPackage excelPackage = new ExcelPackage(file))
                {
                    var farStWorksheet = excelPackage.Workbook.Worksheets.FirstOrDefault();
                    if (farStWorksheet != null)
                    {
                        // Column A is read from row 1 down, and the first empty cell ends the
                        // list, so values after a gap are not returned.
                        for (int row = 1; row <= farStWorksheet.Dimension.Rows; row++)
                        {
                            object o = farStWorksheet.Cells[row, 1].Value;
                            if (o == null) break;
                            listStr.Add(o.ToString()); 
                        }
                    }
                }
                return listStr;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ExcelHelper.ReadXlsxColOne", ex);
                return null;
            }
        }

        /// <summary>
        /// 读Xlxs只读第一行数据:键为第一行数据 值为第二行数据
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ReadXlsxRowOne(string file)
        {
            try
            {
                Dictionary<string, string> dicStr = new Dictionary<string, string>();
                ExcelPackage.LicenseContext = LicenseContext.Commercial;//值0和1分别对应Commercial和NonCommercial属性
                using (ExcelPackage excelPackage = new ExcelPackage(file))
                {
                    var farStWorksheet = excelPackage.Workbook.Worksheets.FirstOrDefault();

                    #region 解密只读后开启修改只能解决锁定的问题，并不改变原本保存的excel文件（通过保存解除）
                    if (farStWorksheet.Protection.IsProtected)
                    {
                        farStWorksheet.Protection.IsProtected = false;
                    }
                    // Only columns 1 to 21 of the first two rows are unlocked.
                    for (var i = 1; i < 22; i++)
                    {
                        farStWorksheet.Cells[1, i].Style.Locked = false;
                        farStWorksheet.Cells[2, i].Style.Locked = false;
                    }
                    #endregion

                    if (farStWorksheet != null)
                    {
                        // Row 1 gives keys and row 2 values, column by column: A1 "Name" with A2
                        // "X" adds Name → X. The first column missing either cell ends the read.
                        for (int column = 1; column <= farStWorksheet.Dimension.Columns; column++)
                        {
                            object o = farStWorksheet.Cells[2, column].Value;
                            object key = farStWorksheet.Cells[1, column].Value;
                            if (o == null || key == null) break;
                            // A repeated key makes Add throw, so the whole call returns null
                            // rather than a partial dictionary.
                            dicStr.Add(key.ToString(), o.ToString());
                        }
                    }
                }
                return dicStr;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ExcelHelper.ReadXlsxRowOne", ex);
                return null;
            }
        }

        /// <summary>
        /// 读Csv只读第一列
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static List<string> ReadCsvColOne(string file)
        {
            try
            {
                string[] data = File.ReadAllLines(file); // 读取文件中的所有行
                var str = new List<string[]>();
                foreach (var line in data)
                {
                    var items = line.Split(',');//使用逗号分隔符将每行拆分为一个数组
                    str.Add(items);
                }

                // Each line yields one entry: "a,b,c" gives "a", a line without commas gives the
                // whole line, and an empty line gives an empty string.
                var result = str.Select(r => r[0]).ToList();
                return result;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("ExcelHelper.ReadCsvColOne", ex);
                return null;
            }        
        }
    }
}
