/*
 * Collects log messages from any thread into a shared queue and hands them to writers from one
 * background loop. The static constructor registers a TxtLogWriter and runs InitAppConfig, which
 * reads the log settings and deletes expired day folders. It then starts a thread-pool loop that
 * dequeues each message and passes it to every registered writer. The WriteLog overloads all build
 * a MsgInfo and funnel into WriteLog(MsgInfo), which filters by AllowLog before enqueuing under a
 * lock. Helpers for directory listing, stack-trace logging, history cleanup and JSON records use
 * the same root path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Common.ConfigAPPSet;

namespace Common.Log
{
    /// <summary>
    /// 自动保存日志文件
    /// <para/> 添加引用Common.Log.dll后，在欲实现日志功能的类中只需要调用【LogHelper.WriteLog(caption, ex, ErrLevel.Error)】,即能实现日志功能
    /// </summary>
    public class LogHelper
    {
        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        static LogHelper()
        {
            // Static field initializers have already run here, so the defaults for AllowLog,
            // LogRootPath, LogSize and LogSaveTime are in place before the configuration overrides
            // them.
            try
            {
                // Registered before anything can be dequeued; the worker reads this list for every
                // message, in list order.
                srLogWriters.Add(new TxtLogWriter());

                // Errors in configuration or cleanup are caught here so the worker below still
                // starts. The error text is queued with the MsgInfo defaults, Error level and the
                // HotTemp folder, and is written once the worker runs.
                try
                {
                    InitAppConfig();
                }
                catch (Exception ex)
                {
                    WriteLog(new MsgInfo()
                    {
                        Caption = "日志初始化错误。",
                        Content = ex.Message
                    });
                }

                //启动写入操作，后台线程处理这个任务
                ThreadPool.QueueUserWorkItem(state =>
                {
                    // Single consumer: this loop runs for the life of the process, taking one
                    // message per pass and sleeping 30 ms whenever the queue is empty.
                    MsgInfo msg = null;
                    while (true)
                    {
                        if (srExceptionStringQueue.Count > 0)
                        {
                            // Dequeue uses the same lock that WriteLog holds for Enqueue, so
                            // producers on other threads and this consumer never touch the queue
                            // at the same time.
                            lock (srExceptionStringQueue)
                            {
                                msg = srExceptionStringQueue.Dequeue();
                            }
                            if (msg == null)
                            {
                                continue;
                            }
                            // Writers run outside the lock, so callers of WriteLog are not held up
                            // by file I/O.
                            foreach (var writer in srLogWriters)
                            {
                                writer.WriteLogInfo(msg);
                            }
                            msg = null;
                        }
                        else
                        {
                            // Polling interval; a message enqueued during the sleep waits up to
                            // about 30 ms before it is written.
                            Thread.Sleep(30);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                WriteLog(new MsgInfo()
                {
                    Caption = "日志初始化错误。",
                    Content = ex.Message
                });
            }
        }

        /// <summary>
        /// Overrides the static defaults from the application settings; a missing, empty or
        /// non-numeric value keeps the default. It then removes day folders older than LogSaveTime.
        /// </summary>
        private static void InitAppConfig()
        {
            string allowLog = AppConfigHelp.GetLogAllowLevel();
            // Stored as given; WriteLog compares it case-insensitively against "no", "all" or a
            // level name.
            if (!string.IsNullOrEmpty(allowLog)) AllowLog = allowLog;  //允许日志

            string logPath = AppConfigHelp.GetLogRootPath();
            string appType = System.Configuration.ConfigurationManager.AppSettings["appType"];
            // The root moves only when this setting parses to exactly 1. In that case, appType 1
            // selects one fixed subfolder of the user's ApplicationData folder and any other value
            // selects another. Otherwise LogRootPath stays the current directory.
            if (!string.IsNullOrEmpty(logPath) && int.TryParse(logPath, out int temp) && temp == 1) //日志根目录
            {
                if (!string.IsNullOrEmpty(appType) && int.TryParse(appType, out temp) && temp == 1)
                {
                    LogRootPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TalreRex\\CreativePixels";
                }
                else
                {
                    LogRootPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TalreRex\\CabinetTool";
                }
            }

            //读取日志保存时间
            string saveTime = AppConfigHelp.GetLogSaveTime();
            if (!string.IsNullOrEmpty(saveTime))
            {
                if (int.TryParse(saveTime, out int dayNum))
                {
                    // Number of days to keep, with no range check: 0 removes every day folder
                    // older than today, and a negative value removes today's folder as well.
                    LogSaveTime = dayNum;
                }
            }
            //读取日志文件大小
            string fileSize = AppConfigHelp.GetLogSize();
            if (!string.IsNullOrEmpty(fileSize))
            {
                if (int.TryParse(fileSize, out int tempFileSize))
                {
                    //若小于10，或者大于100，则设置为10M
                    if (tempFileSize < 10 || tempFileSize > 100)
                        tempFileSize = 10;
                    // Megabytes per file before TxtLogWriter rolls it over; e.g. 5 or 150 become
                    // 10, while 50 is kept.
                    LogSize = tempFileSize;
                }
            }

            //清理日志文件数据
            string[] years = GetFilePath(LogRootPath + @"\Log");
            // Walks Log\year\month\day as TxtLogWriter lays it out. GetFilePath returns bare
            // folder names, so any year or month folder name is accepted, and null means that
            // folder does not exist.
            DateTime today = DateTime.Today;
            if (years != null)
            {
                for (int i = 0; i < years.Length; i++)
                {
                    //获取月份文件夹
                    string[] months = GetFilePath(LogRootPath + @"\Log\" + years[i]);
                    if (months != null)
                    {
                        for (int k = 0; k < months.Length; k++)
                        {
                            //获取对应日期目录下日志数据
                            string[] files = GetFilePath(LogRootPath + @"\Log\" + years[i] + @"\" + months[k]);
                            if (files != null)
                            {
                                for (int j = 0; j < files.Length; j++)
                                {
                                    // Only folders named exactly yyyyMMdd are considered; any
                                    // other name is skipped.
                                    if (DateTime.TryParseExact(files[j], "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out DateTime result))
                                    {
                                        double diffDays = (today - result.Date).TotalDays;
                                        // Whole days between today and the folder's date. With
                                        // LogSaveTime 7, a folder 8 days old gives 8 > 7 and is
                                        // removed; one 7 days old is kept.
                                        if (diffDays > LogSaveTime)
                                        {
                                            // Recursive, so the subfolders and rolled files go
                                            // too. An exception here ends the cleanup; it is
                                            // logged and the worker thread is still queued.
                                            Directory.Delete(LogRootPath + @"\Log\" + years[i] + @"\" + months[k] + @"\" + files[j], true);
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        #endregion

        #region 变量属性
        /// <summary>
        /// 维护一个写日志的队列
        /// </summary>
        private static readonly Queue<MsgInfo> srExceptionStringQueue = new Queue<MsgInfo>();
        /// <summary>
        /// Filled once in the static constructor; the worker passes each message to every entry.
        /// </summary>
        private static readonly List<ILogWriter> srLogWriters = new List<ILogWriter>();
        /// <summary>
        /// 日志文件夹位置，配置文件中有
        /// </summary>
        public static string LogRootPath = Directory.GetCurrentDirectory();
        /// <summary>
        /// 可输出的日志等级，配置文件中有
        /// </summary>
        public static string AllowLog = "all";

        /// <summary>
        /// 日志文件大小，默认10MB
        /// </summary>
        public static int LogSize = 10;

        /// <summary>
        /// 日志保存时间，默认7天
        /// </summary>
        public static int LogSaveTime = 7;
        #endregion

        #region 公有函数
        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="exceptionTxt">MsgInfo错误类</param>
        public static void WriteLog(MsgInfo exceptionTxt)
        {
            // AllowLog "no" drops every message whatever its level.
            if(AllowLog.ToLower()=="no") return;
            // Null messages are ignored. Apart from "all", AllowLog must equal one level's Name(),
            // so it selects a single level rather than a threshold: "warn" lets through Warn and
            // synonyms such as Warning, but not Error.
            if (exceptionTxt != null && (AllowLog.ToLower() == "all" || AllowLog.ToLower() == exceptionTxt.ErrLevel.Name().ToLower()))
            {
                lock (srExceptionStringQueue)
                {
                    // Only enqueues. The write happens later on the worker thread, so this call
                    // returns before anything reaches disk.
                    srExceptionStringQueue.Enqueue(exceptionTxt);
                }
            }
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="caption">调用此函数的方法，放在哪里记录</param>
        /// <param name="log">日志内容</param>
        /// <param name="errLevel">错误级别，决定是否能在日志中打印</param>
        public static void WriteLog(string caption, string log, ErrLevel errLevel)
        {
            // Files under the HotTemp folder.
            WriteLog(new MsgInfo() { Caption = caption, Content = log, ErrLevel = errLevel, FileNamePath = PathEnum.HotTemp });
        }

        /// <summary>
        /// 添加日志（提示级别）
        /// </summary>
        public static void WriteLog(string caption, string log)
        {
            WriteLog(caption, log, ErrLevel.Info);
        }

        /// <summary>
        /// 在指定文件夹下添加日志
        /// </summary>
        public static void WriteLog(string caption, string log, ErrLevel errLevel, PathEnum pathEnum)
        {
            WriteLog(new MsgInfo() { Caption = caption, Content = log, ErrLevel = errLevel, FileNamePath = pathEnum });
        }

        /// <summary>
        /// 添加异常输出（错误级别）
        /// </summary>
        public static void WriteLog(string caption, Exception ex)
        {
            // Defaults to Error level and the HotTemp folder.
            WriteLog(caption, ex, ErrLevel.Error);
        }

        /// <summary>
        /// 在特定文件夹下写入日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        /// <param name="pathEnum">日志存储文件</param>
        public static void WriteInfo(string msg, PathEnum pathEnum)
        {
            // Caption stays null, which the text writer concatenates as empty.
            WriteLog(new MsgInfo() { Content = msg, ErrLevel = ErrLevel.Info, FileNamePath = pathEnum });
        }

        /// <summary>
        /// 添加异常输出
        /// </summary>
        /// <param name="caption">调用此函数的方法，放在哪里记录</param>
        /// <param name="ex">异常信息</param>
        /// <param name="errLevel">错误级别，决定是否能在日志中打印</param>
        /// <param name="pathEnum">默认为热调临时方法，保存路径可变更</param>
        public static void WriteLog(string caption, Exception ex, ErrLevel errLevel, PathEnum pathEnum = PathEnum.HotTemp)
        {
            // With ex null the content is just a line break; otherwise it is the message and the
            // stack trace on separate lines.
            WriteLog(new MsgInfo() { Caption = caption, Content = ex?.Message + Environment.NewLine + ex?.StackTrace, ErrLevel = errLevel, FileNamePath = pathEnum });
        }


        /// <summary>
        /// 指定目录获取文件目录
        /// </summary>
        /// <param name="directoryPath">文件夹路径</param>
        /// <returns>返回文件名集合</returns>
        public static string[] GetFileNames(string directoryPath)
        {
            //判断文件路径是否存在
            if (!IsExistDirectory(directoryPath))
            {
                // A missing directory throws here instead of returning an empty array.
                throw new FileNotFoundException();
            }
            //获取指定目录中的所有文件及子目录名称 到数据
            return Directory.GetFiles(directoryPath);
        }

        /// <summary>
        /// 判断文件夹是否存在
        /// </summary>
        /// <param name="directoryPath">文件夹路径</param>
        /// <returns>返回文件是否存在</returns>
        public static bool IsExistDirectory(string directoryPath)
        {
            //判断当前文件夹是否存在
            return Directory.Exists(directoryPath);
        }

        /// <summary>
        /// Returns the names, not full paths, of the immediate subfolders of path, or null when
        /// path does not exist. Callers either check for null or substitute an empty array.
        /// </summary>
        public static string[] GetFilePath(string path)
        {
            if (Directory.Exists(path))
            {
                string[] directoryNames = Directory.GetDirectories(path);
                String[] directoryNamesLast = new string[directoryNames.Length];
                for (int i = 0; i < directoryNames.Length; i++)
                {
                    directoryNamesLast[i] = Path.GetFileName(directoryNames[i]);
                }
                return directoryNamesLast;
            }
            else
                return null;
        }
        #endregion

        #region 调用堆栈打印
        /// <summary>
        /// 打印调用堆栈
        /// </summary>
        /// <param name="message">调用方备注</param>
        public static void LogStackTrace(string message)
        {
            try
            {
                // true asks for file, line and column where symbols are available; frame 0 is this
                // method itself.
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                string stackInfo = message + "\nStack Trace:\n";

                for (int i = 0; i < stackTrace.FrameCount; i++)
                {
                    System.Diagnostics.StackFrame frame = stackTrace.GetFrame(i);
                    var method = frame.GetMethod();
                    string fileName = frame.GetFileName();
                    int lineNumber = frame.GetFileLineNumber();
                    int columnNumber = frame.GetFileColumnNumber();
                    // Without symbols the file shows as [Unknown File] and the line and column as
                    // 0.
                    stackInfo += $"  at {method} in {fileName ?? "[Unknown File]"}:line {lineNumber}:{columnNumber}\n";
                }
                // Logged at Info, so an AllowLog of, for example, "error" drops it.
                WriteLog("LogStackTrace调用堆栈", stackInfo, ErrLevel.Info);
            }
            catch (Exception ex)
            {
                WriteLog("LogStackTrace获取堆栈信息异常", ex, ErrLevel.Error);
            }
        }
        #endregion

    
        #region 历史日志清理与 JSON 记录
        /// <summary>
        /// Deletes the day folders (Log\yyyy\MM\yyyyMMdd) under LogRootPath that are more than
        /// maxRemainDay days old, as the start-up cleanup does with LogSaveTime. Folders of other
        /// names are left alone; a folder that cannot be deleted now is tried again next time.
        /// </summary>
        public static void ClearHistoryLog(int maxRemainDay)
        {
            // Same age rule as the start-up cleanup, but with a caller-given day count; e.g.
            // maxRemainDay 30 keeps folders up to 30 days old.
            DateTime today = DateTime.Today;
            string logRoot = Path.Combine(LogRootPath, "Log");
            // A missing Log, year or month folder yields null from GetFilePath, which is replaced
            // by an empty array so that level of the loop does nothing.
            foreach (string year in GetFilePath(logRoot) ?? new string[0])
            {
                foreach (string month in GetFilePath(Path.Combine(logRoot, year)) ?? new string[0])
                {
                    string monthPath = Path.Combine(Path.Combine(logRoot, year), month);
                    foreach (string day in GetFilePath(monthPath) ?? new string[0])
                    {
                        if (DateTime.TryParseExact(day, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out DateTime date)
                            && (today - date.Date).TotalDays > maxRemainDay)
                        {
                            // Only IO and access errors are swallowed; any other exception
                            // propagates to the caller.
                            try
                            {
                                Directory.Delete(Path.Combine(monthPath, day), true);
                            }
                            catch (IOException)
                            {
                            }
                            catch (UnauthorizedAccessException)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records info under key as one JSON line {"Time":..., key: info} in folder\key.json;
        /// onlyLatest keeps just this record (the file is rewritten), otherwise the line is added.
        /// Failures are logged, not thrown.
        /// </summary>
        public static void RecordInfo_JSON(string info, string key, string folder, bool onlyLatest)
        {
            try
            {
                // Does nothing when the folder already exists.
                Directory.CreateDirectory(folder);
                // Timestamp is local time to the second. Key and info are escaped, e.g. info a"b
                // is stored as "a\"b", but the file name below uses key unescaped.
                string line = "{\"Time\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\",\"" + JsonEscape(key) + "\":\"" + JsonEscape(info) + "\"}" + Environment.NewLine;
                string file = Path.Combine(folder, key + ".json");
                if (onlyLatest)
                {
                    // Replaces any earlier content, leaving a single line.
                    File.WriteAllText(file, line);
                }
                else
                {
                    File.AppendAllText(file, line);
                }
            }
            catch (Exception ex)
            {
                // The failure goes to the normal log queue at Error level.
                WriteLog("RecordInfo_JSON", ex);
            }
        }

        /// <summary>
        /// Escapes text for use inside a JSON string literal; null or empty gives an empty string.
        /// </summary>
        private static string JsonEscape(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
