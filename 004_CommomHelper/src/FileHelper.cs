/*
 * Helpers for files and folders: sizing, copying, moving and deleting them, atomic and plain text
 * or byte writes, XML string serialization and zip extraction, nearly all logging through
 * LogHelper on failure. The write and copy methods create missing target folders before writing. A
 * second group of instance methods reads a CSV or Excel sheet of 0/1 cells into a list of row
 * dictionaries keyed "1", "2", … by column, with ParaseCutFile sniffing the file header and
 * extension to choose the parser. ExtractMatrixRegion and SupplementPumpedRowsAndCols then reshape
 * such lists, either by cropping a rectangle or by inserting rows and columns filled with "2".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.IO.Compression;
using Nova.DMLayer.Common;
using Common.Log;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.Linq;
using Microsoft.VisualBasic.FileIO;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;

namespace Commom.Helper
{
    public class FileHelper
    {
        /// <summary>
        /// 计算文件的大小
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static double GetFileSizeByMB(string filePath)
        {
            // A null or empty path yields 0 instead of an exception; any other path goes to
            // FileInfo, whose Length throws FileNotFoundException when the file is missing.
            if (string.IsNullOrEmpty(filePath)) return 0.0d;
            System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
            if (fi != null)
            {
                long sizevalue = fi.Length;
                // Converts bytes to megabytes in two 1024 steps, e.g. 1,572,864 bytes → 1536 KB →
                // 1.5 MB; the result is fractional, not rounded.
                double k = sizevalue / 1024.0d;//size是字节大小
                double m = k / 1024.0d;
                return m;

            }
            return 0.0d;
        }
        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="str"></param>
        public static void WriteFile(string fileName, string str)
        {
            // Passes a null encoding, so WriteFileAtomic falls back to UTF-8; its bool result is
            // dropped, so a failed write shows up only in the log.
            WriteFileAtomic(fileName, str, null);
        }

        /// <summary>
        /// 原子写入文本文件：先写临时文件，再替换目标文件，减少升级过程中的半写入状态。
        /// </summary>
        public static bool WriteFileAtomic(string fileName, string content, System.Text.Encoding encoding = null)
        {
            // An empty path is logged as a warning and reported as false before any temp file is
            // named.
            if (string.IsNullOrEmpty(fileName))
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "FileHelper.WriteFileAtomic",
                    Content = "文件路径为空，跳过写入。",
                    ErrLevel = ErrLevel.WARN,
                });
                return false;
            }

            encoding = encoding ?? Encoding.UTF8;
            // The temp file sits next to the target, e.g. "cfg.xml.tmp." plus 32 hex digits, so
            // the later Replace or Move stays inside one folder; the GUID keeps concurrent writers
            // from sharing a temp name.
            var tempFile = fileName + ".tmp." + Guid.NewGuid().ToString("N");

            try
            {
                // Creating the parent first lets the temp file be opened even when the target's
                // folder doesn't exist yet.
                CreateDirectory(Path.GetDirectoryName(fileName));

                // FileShare.None holds the temp file exclusively while it is being filled.
                using (var stream = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var writer = new StreamWriter(stream, encoding))
                {
                    writer.Write(content ?? string.Empty);
                    writer.Flush();
                    // Flush(true) asks the OS to push the bytes to disk, so the swap below only
                    // happens after the new content has been flushed.
                    stream.Flush(true);
                }

                // File.Replace needs an existing destination and File.Move needs a missing one,
                // hence the branch; the null backup name means the old content is not kept.
                if (File.Exists(fileName))
                {
                    File.Replace(tempFile, fileName, null);
                }
                else
                {
                    File.Move(tempFile, fileName);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "FileHelper.WriteFileAtomic",
                    Content = string.Format("写入失败。Path={0}, Temp={1}, Length={2}, Error={3}",
                        fileName, tempFile, content?.Length ?? 0, ex.Message),
                    ErrLevel = ErrLevel.ERROR
                });

                // The leftover temp file is removed in its own guarded block, so a failed delete
                // is logged without hiding the original error, and the method still returns false.
                try
                {
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                }
                catch (Exception deleteEx)
                {
                    LogHelper.WriteLog("FileHelper.WriteFileAtomic", deleteEx, ErrLevel.ERROR, PathEnum.Log);
                }

                return false;
            }
        }
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="oldPath"></param>
        /// <param name="newPath"></param>
        /// <returns></returns>
        public static bool CopyToFile(string oldPath, string newPath)
        {
            // A missing source returns false; errors from creating the folder or copying are not
            // caught here and reach the caller. An existing target is overwritten.
            if (File.Exists(oldPath))
            {
                //如果目标文件夹不存在创建新的
                CreateDirectory(Path.GetDirectoryName(newPath));
                System.IO.FileInfo fi = new FileInfo(oldPath);
                fi.CopyTo(newPath, true);
                return true;
            }
            return false;
        }
        //移动文件夹
        public static void MoveDirectory(string oldDir, string newDir)
        {
            // A missing source folder is a silent no-op; DirectoryInfo.MoveTo throws if newDir
            // already exists.
            if (Directory.Exists(oldDir))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(oldDir);
                directoryInfo.MoveTo(newDir);
            }
        }



        /// <summary>
        /// 文件夹考本
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destFolder"></param>
        public static bool CopyFolder(string sourceFolder, string destFolder)
        {
            try
            {
                // isSuccess is ANDed with each subfolder's result, so one failed subtree makes the
                // whole call false while its remaining siblings are still copied.
                bool isSuccess = true;
                //如果目标路径不存在,则创建目标路径
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }
                //得到原文件根目录下的所有文件
                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string name = Path.GetFileName(file);
                    string dest = Path.Combine(destFolder, name);
                    // Files already in the destination are overwritten.
                    File.Copy(file, dest, true);//复制文件
                }
                //得到原文件根目录下的所有文件夹
                string[] folders = Directory.GetDirectories(sourceFolder);
                foreach (string folder in folders)
                {
                    string name = Path.GetFileName(folder);
                    string dest = Path.Combine(destFolder, name);
                    isSuccess &= CopyFolder(folder, dest);//构建目标路径,递归复制文件
                }
                return isSuccess;
            }
            catch (System.Exception ex)
            {
                // An exception at this level stops copying the rest of this folder; files copied
                // before it stay in place.
                LogHelper.WriteLog(new MsgInfo { Content = "复制失败," + ex.Message + "，destFolder=" + destFolder });
                return false;
            }
        }

        public static string MakeValidFileName(string name)
        {
            // Builds a character class from the platform's invalid file-name characters;
            // Regex.Escape keeps characters such as '\' from acting as regex syntax.
            string invalidNameChars = new string(Path.GetInvalidFileNameChars());
            string newName = Regex.Escape(invalidNameChars);
            // The first alternative matches a run of invalid characters followed by trailing dots
            // at the end of the name, the second any run of invalid characters; each match becomes
            // one "_". On Windows "a:*b" → "a_b" and "report..." → "report_".
            string invalidReStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", newName);
            return Regex.Replace(name, invalidReStr, "_");
        }
        /// <summary>
        /// The Write File From Bytes.
        /// </summary>
        /// <param name="fileName">The File Name.</param>
        /// <param name="bytes">The Bytes.</param>
        public static void WriteFileFromBytes(string fileName, byte[] bytes)
        {
            // Creates the parent folder, then WriteAllBytes creates or overwrites the file;
            // failures are not caught.
            CreateDirectory(Path.GetDirectoryName(fileName));
            File.WriteAllBytes(fileName, bytes);
        }
        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="directoryPath">文件夹路径</param>
        /// <returns></returns>
        public static string[] GetFileNames(string directoryPath)
        {
            // A missing directory is reported as FileNotFoundException; only top-level files are
            // returned.
            if (!IsExistDirectory(directoryPath))
                throw new FileNotFoundException();
            return Directory.GetFiles(directoryPath);
        }
        /// <summary>
        /// 判断文件夹是否存在
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public static bool IsExistDirectory(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }
        /// <summary>
        /// 获取指定目录及子目录的所有文件路径
        /// </summary>
        /// <param name="directoryPath">目标目录名</param>
        /// <param name="searchPattern">文件扩展名(*.txt,Rec*.*,*.*),注意是*.*不是*</param>
        /// <param name="isSearchChild">是否搜索子目录</param>
        /// <returns>String List</returns>
        public static string[] GetFileNames(string directoryPath, string searchPattern, bool isSearchChild)
        {
            if (IsExistDirectory(directoryPath))
            {
                try
                {
                    // The pattern goes straight to Directory.GetFiles; isSearchChild chooses
                    // between the top folder alone and the whole tree.
                    if (!isSearchChild)
                        return Directory.GetFiles(directoryPath, searchPattern, System.IO.SearchOption.TopDirectoryOnly);
                    return Directory.GetFiles(directoryPath, searchPattern, System.IO.SearchOption.AllDirectories);
                }
                catch (IOException ex)
                {
                    // has no right.
                    LogHelper.WriteLog("FileHelper.GetFileNames", ex, ErrLevel.ERROR, PathEnum.Log);
                    // Only IOException and its subclasses are logged here; either way the
                    // exception reaches the caller, and a missing directory throws
                    // FileNotFoundException below.
                    throw;
                }
            }

            throw new FileNotFoundException();
        }
        /// <summary>
        /// 获取所有文件夹文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetAllFilePath(string path)
        {
            // Collects full paths from the folder itself, its direct subfolders and their direct
            // subfolders, three levels in all; files deeper than that are not listed.
            List<string> result = new List<string>();
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(path);
                
                //文件
                FileInfo[] files = dirInfo.GetFiles();
                foreach (FileInfo file in files)
                {
                    result.Add(file.FullName);
                }
                //目录
                DirectoryInfo[] dirs = dirInfo.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    FileInfo[] files1 = dir.GetFiles();
                    foreach (FileInfo file in files1)
                    {
                        result.Add(file.FullName);
                    }
                    DirectoryInfo[] dirs2 = dir.GetDirectories();
                    foreach (DirectoryInfo file2 in dirs2)
                    {
                        FileInfo[] files3 = file2.GetFiles();
                        foreach (FileInfo file in files3)
                        {
                            result.Add(file.FullName);
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // On an error the paths gathered before it are still returned, after logging.
                LogHelper.WriteLog("FileHelper.GetAllFilePath", e, ErrLevel.ERROR, PathEnum.Log);
                return result;
            }
        }

        /// <summary>
        /// 复制文件(不重复命名)
        /// </summary>
        /// <param name="oldPath"></param>
        /// <param name="dicPath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool CopyFile(string oldPath, string dicPath, string fileName)
        {
            try
            {
                if (!File.Exists(oldPath)) return false;
                CreateDirectory(dicPath);
                // File.Copy without overwrite throws if the target name exists; that is caught,
                // logged and reported as false, so an existing file is never replaced.
                File.Copy(oldPath, Path.Combine(dicPath, fileName));
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.CopyFile", ex, ErrLevel.ERROR, PathEnum.Log);
            }
            return false;
        }
        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="orignPath">原路径 d:\aa\ba.txt</param>
        /// <param name="newPath">新路径 D:\备份\ba.txt</param>
        /// <param name="overwrite">是否覆盖</param>
        /// <returns></returns>
        public static bool CopyFile(string orignPath, string newPath, bool overwrite)
        {
            try
            {
                if (!File.Exists(orignPath)) return false;
                CreateDirectory(Path.GetDirectoryName(newPath));
                // Unlike the other overload, failures are logged and then rethrown; false means
                // only that the source was missing.
                File.Copy(orignPath, newPath, overwrite);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.CopyFile", ex, ErrLevel.ERROR, PathEnum.Log);
                throw;
            }
        }

        /// <summary>
        /// 根据日志清除指定的日志记录
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="time"></param>
        public static bool DeleteFileByTime(string dir, int time)
        {
            try
            {
                DirectoryInfo dirs = new DirectoryInfo(dir);
                // Age is measured from creation time in whole days: with time = 7, a log created 7
                // days 1 hour ago is deleted, one created 6 days 23 hours ago is kept. Only *.log
                // files are removed.
                FileInfo[] dirFiles = dirs.GetFiles("*.log", System.IO.SearchOption.AllDirectories);
                foreach (FileInfo fi in dirFiles)
                {
                    TimeSpan sp = DateTime.Now - fi.CreationTime;
                    if (sp.Days >= time)
                        File.Delete(fi.FullName);
                }
                // After the logs are deleted, every subfolder with no files and no folders
                // anywhere below it is removed; a folder whose only content is empty subfolders
                // counts as non-empty while those still exist. The root dir itself is never
                // deleted.
                DirectoryInfo[] subDirs = dirs.GetDirectories("*", System.IO.SearchOption.AllDirectories);
                foreach (DirectoryInfo eveDir in subDirs)
                {
                    if (eveDir.GetFiles("*", System.IO.SearchOption.AllDirectories).Count() == 0 //没有子文件
                        && eveDir.GetDirectories("*", System.IO.SearchOption.AllDirectories).Count() == 0)//没有子目录
                    {
                        Directory.Delete(eveDir.FullName);//删除
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.DeleteFileByTime", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }


        }

        /// <summary>
        /// 解压Zip文件到目标目录中
        /// </summary>
        /// <param name="zip">zip文件路径</param>
        /// <param name="result">zip文件里包含的文件清单</param>
        /// <param name="directory">指定的解压目录,若为""则不解压</param>
        /// <returns></returns>
        public static bool UnzipToFlies(string zip, out List<string> result, string directory = "")
        {
            // result holds bare file names, with the folder part dropped, for every file entry,
            // including entries later skipped for pointing outside the target; an empty directory
            // makes the call a listing only.
            result = new List<string>();
            try
            {
                if (!File.Exists(zip))
                {
                    return false;
                }
                bool isUnzip = !string.IsNullOrEmpty(directory);
                if (isUnzip)
                {
                    // Extraction first deletes the whole target folder, so anything already in it
                    // is lost even if extraction later fails.
                    if (Directory.Exists(directory))
                    {
                        //清空目标文件夹
                        Directory.Delete(directory, true);
                    }
                    Directory.CreateDirectory(directory);
                }

                using (Stream stream = File.OpenRead(zip))
                {
                    using (ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(stream))
                    {
                        ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
                        string fileName = "";
                        while ((theEntry = s.GetNextEntry()) != null)
                        {
                            // Folder marker entries, whose names end in a separator, have no file
                            // name and are skipped.
                            fileName = Path.GetFileName(theEntry.Name);
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                result.Add(fileName);
                                if (isUnzip)
                                {
                                    // Each entry path is resolved against the target and checked
                                    // to stay under it, so a name such as "../x.dll" is logged and
                                    // skipped instead of written outside.
                                    string targetPath = Path.GetFullPath(Path.Combine(directory, theEntry.Name));
                                    if (!IsPathInsideDirectory(targetPath, directory))
                                    {
                                        LogHelper.WriteLog(new MsgInfo { Content = "跳过解压目录之外的条目: " + theEntry.Name });
                                        continue;
                                    }
                                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                                    if (!string.IsNullOrEmpty(directoryName))
                                    {
                                        // Subfolders named in the entry path are created first,
                                        // since File.Create does not create them.
                                        Directory.CreateDirectory(Path.Combine(directory, directoryName));
                                    }
                                    if (fileName != String.Empty)
                                    {
                                        using (FileStream streamWriter = File.Create(targetPath))
                                        {
                                            int size = 2048;
                                            byte[] data = new byte[2048];
                                            while (true)
                                            {
                                                // ZipInputStream.Read returns the current entry's
                                                // decompressed bytes and 0 at its end, so this loop
                                                // writes exactly one entry per file in 2 KB chunks.
                                                size = s.Read(data, 0, data.Length);
                                                if (size > 0)
                                                {
                                                    streamWriter.Write(data, 0, size);
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.UnzipToFlies", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
            // true means the archive was read to its end; skipped out-of-range entries do not turn
            // the result false.
            return true;

        }

        private static bool IsPathInsideDirectory(string fullPath, string baseDirectory)
        {
            // A trailing separator is forced onto the base so a sibling that only shares the
            // prefix fails: with base "C:\out", "C:\output\a.txt" does not start with "C:\out\".
            // The comparison ignores case.
            string basePath = Path.GetFullPath(baseDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }



        /// <summary>
        /// The Serialize.
        /// </summary>
        /// <typeparam name="T">.</typeparam>
        /// <param name="serializeData">The Serialize Data.</param>
        /// <param name="serializedString">The Serialized String.</param>
        /// <returns>The System.Boolean.</returns>
        public static bool Serialize<T>(T serializeData, out string serializedString)
        {
            // On failure serializedString stays empty and false is returned after logging.
            serializedString = string.Empty;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // A new XmlSerializer for T is built on each call; the stream's bytes are
                    // decoded as UTF-8 into the output string.
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    xmlSerializer.Serialize(ms, serializeData);
                    serializedString = Encoding.UTF8.GetString(ms.ToArray());
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.Serialize", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
        }
        /// <summary>
        /// The Deserialize.
        /// </summary>
        /// <typeparam name="T">.</typeparam>
        /// <param name="serializedString">The Serialized String.</param>
        /// <param name="deserializedData">The Deserialized Data.</param>
        /// <returns>The System.Boolean.</returns>
        public static bool Deserialize<T>(string serializedString, out T deserializedData)
        {
            // On failure deserializedData stays default(T); a null input makes Encoding.GetBytes
            // throw, which is caught and yields false.
            deserializedData = default(T);
            try
            {
                // The string is re-encoded as UTF-8 bytes, the same encoding Serialize decodes
                // with.
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(serializedString)))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    deserializedData = (T)xmlSerializer.Deserialize(ms);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.Deserialize", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
        }

        /// <summary>
        /// Writes the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="writeContent">Content of the write.</param>
        /// <returns></returns>
        public static bool WriteFile(string fileName, Encoding encoding, string writeContent)
        {
            // If the parent folder can't be created the write stops with false; a bare file name
            // yields an empty folder path, which CreateDirectory rejects.
            if (!CreateDirectory(Path.GetDirectoryName(fileName)))
                return false;
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // handles off it during the write.
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs, encoding);
                sw.Write(writeContent);
                sw.Flush();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.WriteFile", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
            finally
            {
                // Closing the writer before the stream lets it flush first; doing both in finally
                // covers success, failure and early return alike.
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        /// <summary>
        /// Reads the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="readContent">Content of the read.</param>
        /// <returns></returns>
        public static bool ReadFile(string fileName, Encoding encoding, out string readContent)
        {
            readContent = string.Empty;

            // A missing file returns false with empty content, without logging.
            if (!File.Exists(fileName))
                return false;

            FileStream fs = null;
            StreamReader sr = null;

            try
            {
                // FileShare.Read allows other readers but not writers; the given encoding decodes
                // the bytes unless StreamReader finds a byte-order mark naming another one.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(fs, encoding);
                readContent = sr.ReadToEnd();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.ReadFile", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        /// <summary>
        /// The write file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="writeContent">The write content.</param>
        /// <returns>The System.Boolean.</returns>
        public static bool WriteFile(string fileName, byte[] writeContent)
        {
            // Same folder rule as the text overload; a null array throws inside the try and is
            // logged and returned as false.
            if (!CreateDirectory(Path.GetDirectoryName(fileName)))
                return false;
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                fs.Write(writeContent, 0, writeContent.Length);
                fs.Flush();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.WriteFile", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        /// <summary>
        /// The read file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="readContent">The read content.</param>
        /// <returns>The System.Boolean.</returns>
        public static bool ReadFile(string fileName, out byte[] readContent)
        {
            // readContent starts as an empty array, so callers get a non-null value on every
            // failure path.
            readContent = new byte[0];

            if (!File.Exists(fileName))
                return false;

            FileStream fs = null;
            List<byte[]> list = new List<byte[]>();
            long len = 0;
            int size = 1024;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                int readsize = 0;
                // Reads 1 KB chunks until a read returns fewer than 1024 bytes: a 2500-byte file
                // gives 1024, 1024, 452, so len is 2500 with three chunks kept; a 2048-byte file
                // ends with a read of 0.
                do
                {
                    byte[] data = new byte[size];
                    readsize = fs.Read(data, 0, size);
                    len += readsize;
                    list.Add(data);
                } while (readsize >= size);
                readContent = new byte[len];
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == list.Count - 1)
                    {
                        // Only the last chunk is partial, so it copies len % size bytes: 2500 %
                        // 1024 = 452 at offset 2048; for 2048 bytes the trailing empty chunk
                        // copies 0.
                        Array.Copy(list[i], 0, readContent, size * i, len % size);
                    }
                    else
                    {
                        Array.Copy(list[i], 0, readContent, size * i, size);

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.ReadFile", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        /// <summary>
        /// The create directory.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <returns>The System.Boolean.</returns>
        public static bool CreateDirectory(string directory)
        {
            // An existing folder is accepted as is; creation errors, including a null or empty
            // path, are logged and returned as false so the write methods can stop early.
            if (Directory.Exists(directory))
                return true;
            try
            {
                Directory.CreateDirectory(directory);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FileHelper.CreateDirectory", ex, ErrLevel.ERROR, PathEnum.Log);
                return false;
            }
        }

        /// <summary>
        /// 解析文件：
        /// 默认第一行为关键词（货架/要素）：如果为要素，则第一列不获取
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="rowCount"></param>
        /// <param name="colCount"></param>
        /// <param name="points"></param>
        /// <param name="isHasOtherNum"></param>
        /// <returns></returns>
        public bool ParaseCutFile(string fileName, out int rowCount,out int colCount,out List<object> points,out bool isHasOtherNum)
        {
            // Every output is reset first, so each return path, the exception path included,
            // leaves them defined.
            points = new List<object>();
            rowCount = 0;
            colCount = 0;
            isHasOtherNum = false;
            // The header is checked before the extension, so a workbook renamed to .csv still goes
            // to the Excel parser; the stream is opened with FileShare.ReadWrite only to read
            // those first bytes.
            try
            {
                // 检测文件格式
                string extension = System.IO.Path.GetExtension(fileName)?.ToLower();

                // 根据文件格式调用不同的解析方法
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // 根据文件头检测实际格式
                    ExcelFileType headerType = DetectExcelTypeByHeader(fs);

                    // 如果是Excel格式，使用Excel解析
                    if (headerType == ExcelFileType.Xls || headerType == ExcelFileType.Xlsx)
                    {
                        // The Excel parser opens its own stream while this one is still open. When
                        // the header isn't recognized, the extension decides below: .csv and also
                        // .xls or .xlsx go to ParaseCsvFile.
                        return ParaseExcelFile(fileName, out rowCount, out colCount, out points, out isHasOtherNum);
                    }
                }

                // 根据扩展名判断
                if (extension == ".csv")
                {
                    // CSV文件解析
                    return ParaseCsvFile(fileName, out rowCount, out colCount, out points, out isHasOtherNum);
                }
                else if (extension == ".xls" || extension == ".xlsx")
                {
                    // Excel文件解析
                    return ParaseCsvFile(fileName, out rowCount, out colCount, out points, out isHasOtherNum); //利用ParaseCsvFile里的方法解析
                }
                else
                {
                    // Reached for any extension other than .csv, .xls or .xlsx; ToLower makes that
                    // check case-insensitive, and a file without an extension also ends here.
                    LogHelper.WriteLog(new MsgInfo() { Content = "不支持的文件格式: " + extension });
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Errors opening the file or thrown out of the parsers are logged and reported as
                // false.
                LogHelper.WriteLog(new MsgInfo() { Content = "解析文件异常Error: " + ex.Message });
                return false;
            }
        }

        /// <summary>
        /// 解析CSV文件
        /// </summary>
        private bool ParaseCsvFile(string fileName, out int rowCount, out int colCount, out List<object> points, out bool isHasOtherNum)
        {
            points = new List<object>();
            rowCount = 0;
            colCount = 0;
            isHasOtherNum = false;

            try
            {
                // The delimiter is sniffed in a separate pass over the file before parsing starts.
                string delimiter = DetectCsvDelimiter(fileName);
                // TextFieldParser handles quoted fields, so a quoted value that contains the
                // delimiter stays one field.
                using (TextFieldParser parser = new TextFieldParser(fileName))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(delimiter);

                    while (!parser.EndOfData)
                    {
                        string[] colValues = parser.ReadFields(); // 获取每行点
                        if (colValues == null) continue;

                        //更新去除尾部空列
                        int actualRowColCount = colValues.Length;// 实际列数为非空元素数量（从末尾开始往前找） 
                        // Trailing blank fields are dropped before counting, so "1,0,," counts as
                        // 2 columns; a row that is entirely blank is skipped and not counted.
                        while (actualRowColCount > 0 && string.IsNullOrWhiteSpace(colValues[actualRowColCount - 1]))
                        {
                            actualRowColCount--;
                        }
                        if (actualRowColCount == 0) continue;//跳过这一行

                        System.Collections.Generic.IDictionary<string, Object> valDic = new System.Dynamic.ExpandoObject();

                        for (int j = 0; j < actualRowColCount; j++)
                        {
                            // Each kept cell must be exactly "0" or "1" after trimming and is
                            // stored under its 1-based column number, e.g. "1,0" gives
                            // {"1":"1","2":"0"}.
                            string rowVal = colValues[j]?.Trim() ?? string.Empty;
                            //针对第一行 存在字母关键词
                            bool isRowValsEmpty = string.IsNullOrEmpty(string.Join("", colValues.Take(actualRowColCount))); //判断当前行是否全部为空
                            if (isRowValsEmpty) { continue; }  //如果当前行全部为空则跳过
                            else if (rowVal == "0" || rowVal == "1")
                            {
                                valDic[string.Format("{0}", j + 1)] = rowVal;
                            }
                            //提示判断 1.判断是否只有一列，且值为 0 1
                            else
                            {
                                // The first cell that isn't 0/1, an empty cell between values
                                // included, ends parsing: in a one-column row the call fails,
                                // otherwise isHasOtherNum is set and true is returned with only
                                // earlier rows in points. A header row "Shelf,A,B" returns true
                                // with no points.
                                if (actualRowColCount == 1 && (rowVal != "0" && rowVal != "1"))
                                {
                                    return false;
                                }
                                isHasOtherNum = true;
                                return true;
                            }
                        }
                        points.Add(valDic);

                        // colCount tracks the widest accepted row, and rowCount counts only rows
                        // added to points.
                        colCount = Math.Max(colCount, actualRowColCount);
                        rowCount++;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Content = "解析CSV文件异常Error: " + ex.Message });
                return false;
            }
        }


        /// <summary>
        /// 嗅探CSV文件的分隔符
        /// 策略：读取前N行，优先选择能被解析得到最多列数的常见分隔符（逗号/分号/制表符/竖线）
        /// </summary>
        private string DetectCsvDelimiter(string fileName)
        {
            // Defaults to comma; a candidate replaces the current pick only when it gives strictly
            // more columns, so on a tie the earlier candidate wins and a file with no candidate
            // delimiter stays on comma.
            string detectedDelimiter = ",";
            int maxColCount = 1;
            string[] candidateDelimiters = { ",", ";", "\t", "|" };

            try
            {
                // 读取前20行样本用于判断（完全空白行不作为样本）
                List<string> sampleLines = new List<string>(20);
                // Up to 20 lines are read; blank ones count toward that limit but are not sampled.
                // UTF-8 is assumed unless a byte-order mark names another encoding.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader reader = new StreamReader(fileStream, Encoding.UTF8, true))
                {
                    int lineReadCount = 0;
                    while (lineReadCount < 20)
                    {
                        string line = reader.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            sampleLines.Add(line);
                        }
                        lineReadCount++;
                    }
                }

                foreach (string currentDelimiter in candidateDelimiters)
                {
                    int currentMaxColCount = 1;
                    foreach (string line in sampleLines)
                    {
                        // Each candidate scores the most fields any single sample line splits
                        // into, e.g. "1;0;1" scores 3 for ";" and 1 for ",".
                        int currentColCount = currentDelimiter == "\t"
                            ? line.Split('\t').Length
                            : line.Split(new string[] { currentDelimiter }, StringSplitOptions.None).Length;

                        currentMaxColCount = Math.Max(currentMaxColCount, currentColCount);
                    }

                    // 取最大值作为当前分隔符的判定
                    if (currentMaxColCount > maxColCount)
                    {
                        maxColCount = currentMaxColCount;
                        detectedDelimiter = currentDelimiter;
                    }
                }
            }
            catch (Exception ex)
            {
                // A read failure is logged and leaves the comma default.
                LogHelper.WriteLog("FileHelper.DetectCsvDelimiter", ex, ErrLevel.ERROR, PathEnum.Log);
            }

            return detectedDelimiter;
        }

        /// <summary>
        /// 解析Excel文件
        /// </summary>
        private bool ParaseExcelFile(string fileName, out int rowCount, out int colCount, out List<object> points, out bool isHasOtherNum)
        {
            points = new List<object>();
            rowCount = 0;
            colCount = 0;
            isHasOtherNum = false;
            
            try
            {
                // DetectExcelTypeByHeader consumes up to 8 bytes of this stream, which is why
                // Position is set back to 0 before a workbook is built.
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    IWorkbook workbook;
                    //提前获取文件头
                    ExcelFileType detectedType = DetectExcelTypeByHeader(fs);

                    // 重置流位置到开头
                    fs.Position = 0;

                    if (detectedType == ExcelFileType.Xlsx)
                    {
                        workbook = new XSSFWorkbook(fs);
                    }
                    else if (detectedType == ExcelFileType.Xls)
                    {
                        workbook = new HSSFWorkbook(fs);
                    }
                    else
                    {
                        // 未知格式先按xlsx解析，失败再按xls解析
                        try
                        {
                            // For an unrecognized header XSSF is tried first; its failure is
                            // logged, the stream rewound and HSSF tried, and a second failure goes
                            // to the outer catch.
                            workbook = new XSSFWorkbook(fs);
                        }
                        catch (Exception xlsxEx)
                        {
                            LogHelper.WriteLog("FileHelper.ParaseExcelFile", xlsxEx, ErrLevel.ERROR, PathEnum.Log);
                            fs.Position = 0;
                            workbook = new HSSFWorkbook(fs);
                        }
                    }

                    try
                    {
                        // Only the first sheet is read.
                        ISheet sheet = workbook.GetSheetAt(0);
                        if (sheet == null)
                        {
                            return false;
                        }

                        // LastRowNum is the 0-based index of the last row, hence <=; missing rows
                        // are skipped and not counted.
                        for (int rowIdx = 0; rowIdx <= sheet.LastRowNum; rowIdx++)
                        {
                            IRow row = sheet.GetRow(rowIdx);
                            if (row == null) continue;

                            IDictionary<string, object> valDic = new System.Dynamic.ExpandoObject();
                            bool hasValue = false;      // 当前行是否存在非空单元格
                            int actualRowColCount = 0;  // 当前行最后一个0/1值所在的列数

                            // NPOI's LastCellNum is one past the last cell index, so < covers
                            // every cell; missing cells read as "".
                            for (int colIdx = 0; colIdx < row.LastCellNum; colIdx++)
                            {
                                ICell cell = row.GetCell(colIdx);
                                string cellVal = "";
                                if (cell != null)
                                {
                                    switch (cell.CellType)
                                    {
                                        case CellType.Numeric:
                                            if (DateUtil.IsCellDateFormatted(cell))
                                            {
                                                cellVal = cell.DateCellValue.ToString();
                                            }
                                            else
                                            {
                                                // Whole numbers lose their decimal part in text, so
                                                // a numeric 1.0 becomes "1" and passes the 0/1 test
                                                // while 0.5 stays "0.5".
                                                double numVal = cell.NumericCellValue;
                                                if (numVal == Math.Floor(numVal))
                                                {
                                                    cellVal = ((int)numVal).ToString();
                                                }
                                                else
                                                {
                                                    cellVal = numVal.ToString();
                                                }
                                            }
                                            break;
                                        case CellType.String:
                                            cellVal = cell.StringCellValue;
                                            break;
                                        case CellType.Boolean:
                                            // Booleans map to "1" and "0", so TRUE/FALSE cells
                                            // count as points.
                                            cellVal = cell.BooleanCellValue ? "1" : "0";
                                            break;
                                        case CellType.Formula:
                                            try
                                            {
                                                // Formulas use their cached numeric result,
                                                // normalized like plain numbers; a formula with a
                                                // non-numeric result throws here and falls back to
                                                // its string value.
                                                cellVal = cell.NumericCellValue.ToString();
                                                double formulaVal = cell.NumericCellValue;
                                                if (formulaVal == Math.Floor(formulaVal))
                                                {
                                                    cellVal = ((int)formulaVal).ToString();
                                                }
                                            }
                                            catch (Exception formulaEx)
                                            {
                                                LogHelper.WriteLog("FileHelper.ParaseExcelFile", formulaEx, ErrLevel.ERROR, PathEnum.Log);
                                                cellVal = cell.StringCellValue;
                                            }
                                            break;
                                        default:
                                            cellVal = "";
                                            break;
                                    }
                                }

                                cellVal = cellVal?.Trim() ?? "";
                                if (!string.IsNullOrEmpty(cellVal))
                                {
                                    hasValue = true;
                                }

                                // Only "0"/"1" values get a key, so blank cells leave gaps in the
                                // row; actualRowColCount records the column of the last 0/1 value.
                                if (cellVal == "0" || cellVal == "1")
                                {
                                    valDic[string.Format("{0}", colIdx + 1)] = cellVal;
                                    actualRowColCount = Math.Max(actualRowColCount, colIdx + 1);
                                }
                                else if (!string.IsNullOrEmpty(cellVal))
                                {
                                    //只有一列且值不为0/1
                                    if (row.LastCellNum == 1)
                                    {
                                        // A non-0/1 value in a row whose only cell is column 1
                                        // fails the parse; in wider rows the next lines stop
                                        // parsing with isHasOtherNum set and the earlier rows
                                        // kept, as in the CSV parser.
                                        return false;
                                    }
                                    isHasOtherNum = true;
                                    return true;
                                }
                            }

                            // Rows with no non-empty cell are left out of points and counts.
                            if (hasValue)
                            {
                                points.Add(valDic);
                                colCount = Math.Max(colCount, actualRowColCount);
                                rowCount++;
                            }
                        }
                        return true;
                    }
                    finally
                    {
                        // Closing in finally releases the workbook on the early returns inside the
                        // loop as well.
                        workbook.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures building the workbook, including HSSF after XSSF failed, land here as
                // false.
                LogHelper.WriteLog(new MsgInfo() { Content = "解析Excel文件异常Error: " + ex.Message });
                return false;
            }
        }
        /// <summary>
        /// Excel文件类型枚举
        /// </summary>
        private enum ExcelFileType
        {
            Unknown,    // 未知类型
            Xls,        // 文件头为OLE格式
            Xlsx        // 文件头为ZIP格式
        }

        /// <summary>
        /// 根据文件头检测实际Excel格式（scb为xls，xlsx）
        /// </summary>
        /// <param name="fs">文件流</param>
        /// <returns>实际文件类型</returns>
        private ExcelFileType DetectExcelTypeByHeader(FileStream fs)
        {
            // The stream is read from its current position and left advanced by up to 8 bytes, so
            // callers that reuse it must rewind it.
            if (fs == null || !fs.CanRead)
            {
                return ExcelFileType.Unknown;
            }

            byte[] headerBytes = new byte[8];
            int bytesRead = fs.Read(headerBytes, 0, headerBytes.Length);

            // Fewer than 2 bytes can't match either signature.
            if (bytesRead < 2)
            {
                return ExcelFileType.Unknown;
            }

            // XLSX（OpenXML）是 ZIP 压缩包，文件头为 PK 0x03 0x04
            bool isZipHeader = headerBytes[0] == 0x50 && headerBytes[1] == 0x4B;
            // Only the first two bytes are checked, so any ZIP-based file, not just a workbook, is
            // reported as Xlsx.
            if (isZipHeader)
            {
                return ExcelFileType.Xlsx;
            }

            // XLS（BIFF）文件头为 D0 CF 11 E0 A1 B1 1A E1
            bool isOleHeader = headerBytes[0] == 0xD0 && headerBytes[1] == 0xCF &&
                headerBytes[2] == 0x11 && headerBytes[3] == 0xE0;
            // Four of the eight OLE signature bytes are compared; when only 2 or 3 bytes were
            // read, the unread slots stay 0 and the check fails.
            if (isOleHeader)
            {
                return ExcelFileType.Xls;
            }

            return ExcelFileType.Unknown;
        }

        /// <summary>
        /// 将点位数据按照给定范围"裁剪"到许多行列数据
        /// 这个方法的作用是：从原始货架的点位数据中，按指定的矩形范围"截取"出一块矩形的点位数据，
        /// 注意该方法是给模块管理界面完整的模块选中用，区别于拖动选择
        /// </summary>
        /// <param name="points">原始点位列表（每个元素是一个 Dictionary<string, object>，键为"1"，"2"...对"列"的键）。</param>
        /// <param name="left">裁剪左边界（0-based，含）对应代表文件格式是列起始（即第一列）。</param>
        /// <param name="top">裁剪上边界（0-based，含）对应代表文件格式是行起始（即第一行）。</param>
        /// <param name="width">裁剪宽度（列数）</param>
        /// <param name="height">裁剪高度（行数）</param>
        /// <returns>裁剪出的新的点位列表，结构与原始一致，但行列为指定的范围</returns>
        public List<object> ExtractMatrixRegion(List<object> points, int left, int top, int width, int height)
        {
            List<object> croppedPoints = new List<object>();
            // Null or empty input and non-positive sizes both return a new empty list, never null.
            if (points == null || points.Count == 0)
            {
                return croppedPoints;
            }

            // 范围校验：宽高一定要为正且>=1
            if (width <= 0 || height <= 0)
            {
                return croppedPoints;
            }

            // 计算裁剪区域的行列下标范围（为了语义方便用 半开区间 [r0, r1) 和 [c0, c1)）
            int bottom = top + height;
            // bottom and right are exclusive ends; e.g. top 1 with height 2 covers rows 1 and 2.
            int right = left + width;

            int totalRows = points.Count;
            int totalCols = 0;
            // 计算原始矩阵的总列数（从所有行中取最大列数）
            // 通常所有行列数相同，这里取最大值，防止万一真的存在不同行列数的情况（保守处理）
            for (int i = 0; i < totalRows; i++)
            {
                // The source width is the largest numeric key over all dictionary rows; rows that
                // aren't dictionaries and non-numeric keys are ignored.
                var rowDict = points[i] as IDictionary<string, object>;
                if (rowDict != null)
                {
                    foreach (var key in rowDict.Keys)
                    {
                        int keyNum;
                        if (int.TryParse(key, out keyNum))
                        {
                            totalCols = Math.Max(totalCols, keyNum);
                        }
                    }
                }
            }

            // 将选区范围裁剪到合法的范围内，防止越界访问
            int r0 = Math.Max(0, top);
            // The selection is clamped to the grid: on 5 rows by 4 columns, left 2, top 1, width
            // 3, height 2 gives rows 1–2 and columns 2–3 (keys "3" and "4"), because right = 5 is
            // cut to 4.
            int r1 = Math.Min(totalRows, bottom);
            int c0 = Math.Max(0, left);
            int c1 = Math.Min(totalCols, right);

            // 如果裁剪后无效区域（比如全在外面），直接返回空
            if (r0 >= r1 || c0 >= c1)
            {
                // A selection lying wholly outside the grid yields an empty list.
                return croppedPoints;
            }

            // 计算新区域的"行数/列数
            int newRows = r1 - r0;   // 行数
            int newCols = c1 - c0;   // 列数

            // 依次拷贝选区范围内的每一行
            for (int rowIdx = r0; rowIdx < r1; rowIdx++)
            {
                var srcRow = points[rowIdx] as IDictionary<string, object>;
                // Output rows are plain Dictionary objects rather than ExpandoObject, but they
                // still satisfy IDictionary<string, object>.
                var targetRow = new Dictionary<string, object>();

                if (srcRow != null)
                {
                    // 遍历当前行，拷贝选区范围内的列（从c0到c1）
                    int newColNum = 1;
                    for (int colIdx = c0; colIdx < c1; colIdx++)
                    {
                        // Output columns are renumbered from "1", so source key "3" becomes "1" in
                        // the example above; a missing source key is filled with "0".
                        string origKey = string.Format("{0}", colIdx + 1);                   // 原始位图的列键（从1开始，+1），不存在的键补0
                        if (srcRow.ContainsKey(origKey))
                        {
                            targetRow[string.Format("{0}", newColNum)] = srcRow[origKey];
                        }
                        else
                        {
                            targetRow[string.Format("{0}", newColNum)] = "0";
                        }
                        newColNum++;
                    }
                }
                else
                {
                    // 如果原本行不存在，根据预期长度全部补0
                    for (int colNum = 1; colNum <= newCols; colNum++)
                    {
                        // A source row that isn't a dictionary becomes a row of "0" as wide as the
                        // selection.
                        targetRow[string.Format("{0}", colNum)] = "0";
                    }
                }
                croppedPoints.Add(targetRow);
            }

            return croppedPoints;
        }

        /// <summary>
        /// 根据标记的需要补全的行、列索引，补全模块的全部点位数据，补全的点位值为 “2”
        /// 例如：A列（idx 0）补全值为2，第4行（idx 3）为补全值2，其余点位维持在建模页面中选择的点位状态
        /// 注意
        /// - rowPumpIndices：原始行索引（从 0 开始）需要补全。
        /// - colPumpIndices：原始列索引（从 0 开始）需要补全。
        /// </summary>
        /// <param name="modulePoints">原始模块点位列表。</param>
        /// <param name="pumpedRowIndices">原始行索引（从 0 开始）需要补全。</param>
        /// <param name="pumpedColIndices">原始列索引（从 0 开始）需要补全。</param>
        /// <returns>补全后的新点位列表。</returns>
        public List<object> SupplementPumpedRowsAndCols(List<object> modulePoints, List<int> pumpedRowIndices, List<int> pumpedColIndices)
        {
            // When nothing is to be inserted, the same list instance is returned, not a copy; both
            // index lists must be non-null because their Count is read.
            if (modulePoints == null || modulePoints.Count == 0)
            {
                return modulePoints;
            }
            // 如果没有需要补全的行列，直接返回原始点位列表
            if (pumpedRowIndices.Count == 0 && pumpedColIndices.Count == 0)
            {
                return modulePoints;
            }

            // 计算补全后的最终预期长宽
            // 补全后的行数
            int totalNewRows = modulePoints.Count + pumpedRowIndices.Count;
            // 补全后的列数：由于列数相同，取第一行即可
            var firstRow = modulePoints[0] as IDictionary<string, object>;
            // The source width is the first row's key count, so every row is taken to be that
            // wide.
            int originalCols = firstRow.Count;
            // Indices are positions in the output matrix, not the source; each listed index adds
            // one row or column, so duplicates or out-of-range values enlarge the output without
            // ever being matched.
            int totalNewCols = originalCols + pumpedColIndices.Count;

            int originalRowCount = modulePoints.Count;
            int originalColCount = 0;
            if (originalRowCount > 0)
            {
                var rowDict = modulePoints[0] as IDictionary<string, object>;
                if (rowDict != null)
                {
                    originalColCount = rowDict.Count;
                }
            }

            List<object> completedPoints = new List<object>();
            int originalRowIdx = 0;

            // 逐行构建最终矩阵
            for (int currentRowIdx = 0; currentRowIdx < totalNewRows; currentRowIdx++)
            {
                // 当前行若需要补全，则整行都补 "2"
                if (pumpedRowIndices.Contains(currentRowIdx))
                {
                    // A listed row is "2" across the full new width. Example: source [[a,b],[c,d]]
                    // with rows {0} and cols {1} becomes [[2,2,2],[a,2,b],[c,2,d]].
                    var pumpedRow = new Dictionary<string, object>();
                    for (int colNum = 1; colNum <= totalNewCols; colNum++)
                    {
                        pumpedRow[string.Format("{0}", colNum)] = "2";
                    }
                    completedPoints.Add(pumpedRow);
                }
                else
                {
                    var newRowDict = new Dictionary<string, object>();
                    // 当前行不需要整体补全，则需要判断是否需要逐点补全
                    // 从原始矩阵获取这一行的数据
                    if (originalRowIdx < originalRowCount)
                    {
                        // A source row that isn't a dictionary still uses up one source index but
                        // yields an empty row dictionary.
                        var origRow = modulePoints[originalRowIdx] as IDictionary<string, object>;
                        if (origRow != null)
                        {
                            // Source columns are used in order and the inserted positions are
                            // skipped, so the n-th non-inserted output column takes source key n.
                            int origColCounter = 1;     // 用于获取原始数据的列键（一直累积增加）
                            // 逐列处理，确定是补全还是使用原始值
                            for (int currentColIdx = 0; currentColIdx < totalNewCols; currentColIdx++)
                            {
                                if (pumpedColIndices.Contains(currentColIdx))
                                {
                                    // 注意：这是需要补全点位的列，直接标记为"2"
                                    newRowDict[string.Format("{0}", currentColIdx + 1)] = "2";
                                }
                                else
                                {
                                    string origKey = string.Format("{0}", origColCounter);
                                    if (origRow.ContainsKey(origKey))
                                    {
                                        // 原键 origColCounter：逐个插入原始的值
                                        newRowDict[string.Format("{0}", currentColIdx + 1)] = origRow[origKey];
                                    }
                                    else
                                    {
                                        // 比如出现根据 origColCounter 找不到元素的情况则标记0
                                        newRowDict[string.Format("{0}", currentColIdx + 1)] = "0";
                                    }
                                    origColCounter++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // 如果意外地没有原始行（例如总行数对不上），整行补0，用于极端保险，不太容易发生
                        for (int colNum = 1; colNum <= totalNewCols; colNum++)
                        {
                            // When source rows run out, as when a duplicated row index inflates
                            // the count, the row is filled with "0".
                            newRowDict[string.Format("{0}", colNum)] = "0";
                        }
                    }

                    completedPoints.Add(newRowDict);
                    // The source index advances only for rows that were not inserted.
                    originalRowIdx++;   // 标记已经处理了一个原始行
                }
            }

            return completedPoints;
        }
    }
}
