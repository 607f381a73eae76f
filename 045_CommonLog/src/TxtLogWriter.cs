/*
 * Turns each queued MsgInfo into one text line and appends it to a file per day, folder and level
 * under LogHelper.LogRootPath. WriteLogInfo builds the directory and file prefix into mLogFile.
 * VtLog then adds the level suffix, rolls the file over once it exceeds LogHelper.LogSize
 * megabytes, and appends the line.
 */
using System;
using System.IO;
using System.Text;

namespace Common.Log
{
    /// <summary>
    /// 文件写入日志
    /// </summary>
    public class TxtLogWriter : ILogWriter
    {
        /// <summary>
        /// Path prefix that is set and cleared within each WriteLogInfo call; it is instance state,
        /// so calls on one instance must not overlap.
        /// </summary>
        private string mLogFile;

        public TxtLogWriter()
        {
        }

        /// <summary>
        /// 日志文件写入
        /// </summary>
        /// <param name="text">日志文件内容</param>
        /// <param name="err">日志级别</param>
        private void VtLog(string text, ErrLevel err)
        {
            // With a PathEnum folder the prefix is empty, giving e.g. ...\HotTemp\_Info.log; with
            // Unknown the prefix is the level name, giving ...\Info_Info.log.
            string logFile = mLogFile + "_" + err.Name() + ".log";
            if (File.Exists(logFile))
            {
                FileInfo fileInfo1 = new FileInfo(logFile);

                // LogSize 10 means more than 10485760 bytes. The full file is renamed to the first
                // free name with a number appended, e.g. _Info.log1 then _Info.log2, and a fresh
                // file is started.
                if (fileInfo1.Length > LogHelper.LogSize * 1024 * 1024)//大于LogSize兆
                {
                    int index = 1;
                    while (true)
                    {
                        if (File.Exists(logFile + index.ToString()))
                            index++;
                        else break;
                    }
                    fileInfo1.MoveTo(logFile + index.ToString());
                }
            }
            try
            {
                // Append creates the file if it is missing; ReadWrite sharing lets other readers
                // keep it open.
                using (FileStream fileStream = new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                    {
                        writer.Write(text + " " + System.DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff] ") + "\r\n");
                        writer.Close();
                    }

                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                // The failure is queued back through LogHelper as an Error entry.
                LogHelper.WriteLog("TxtLogWriter.VtLog", ex, ErrLevel.Error);
            }
        }

        public void WriteLogInfo(MsgInfo model)
        {
            mLogFile = "";
            // The date comes from the write time, not the message's AddTime, and the month has no
            // leading zero.
            string logPath = LogHelper.LogRootPath + "\\Log\\" + System.DateTime.Now.Year.ToString() + "\\" + System.DateTime.Now.Month.ToString() + "\\" + System.DateTime.Now.ToString("yyyyMMdd");

            if (model.FileNamePath != PathEnum.Unknown)
                logPath = logPath + "\\" + model.FileNamePath.ToString();
            else mLogFile = model.ErrLevel.Name();

            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            mLogFile = logPath + "\\" + mLogFile;

            // Synonyms share these six values; any other value throws.
            switch (model.ErrLevel)
            {
                case ErrLevel.Info: this.VtLog("[INFO] " + model.AddTime + " => " + model.Caption + " " + model.Content, model.ErrLevel); break;
                case ErrLevel.Debug: this.VtLog("[DEBUG] " + model.AddTime + " => " + model.Caption + " " + model.Content, model.ErrLevel); break;
                case ErrLevel.Warn: this.VtLog("[WARN] " + model.AddTime + " => " + model.Caption + " " + model.Content, model.ErrLevel); break;
                case ErrLevel.Error: this.VtLog("[ERROR] " + model.AddTime + " => " + model.Caption + " " + model.Content, model.ErrLevel); break;
                case ErrLevel.Status: this.VtLog("[STATUS] " + model.AddTime + " => " + model.Caption + " " + model.Content, model.ErrLevel); break;
                case ErrLevel.Test: this.VtLog("[Test] " + model.AddTime + " => " + model.Caption + " " + model.Content, model.ErrLevel); break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            mLogFile = "";    //使用完指针清空，默认为空。
        }

    }
}
