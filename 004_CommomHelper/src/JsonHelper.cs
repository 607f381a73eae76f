/*
 * Wraps Newtonsoft.Json to turn objects into JSON text and back, read and save files, and look up
 * or edit values by path inside parsed JSON trees. The static constructor gives both static
 * settings objects the same converters before any member is used: byte arrays go through
 * JsonByteArrayConverter and dates use a fixed second-precision format. FromJson drops the whole
 * result on a field error, while FromJsonSafe logs each bad field and keeps going.
 * GetJsonProperties returns paths in the dotted form that GetFieldValue and SetFieldValue walk,
 * with each array index as its own segment, such as "c.[0].d".
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Common.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Commom.Helper
{
    public static class JsonHelper
    {
        // ✅ 序列化配置（忽略无法序列化项）
        private static readonly Newtonsoft.Json.JsonSerializerSettings srJsonSettings =
            new Newtonsoft.Json.JsonSerializerSettings
            {
                MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore,  // 忽略缺失成员
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,         // 忽略Null值
                ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore  // 防止循环引用
            };
        /// <summary>
        /// Has the same options as srJsonSettings plus an Error handler. FromJsonSafe uses it, so a
        /// field that fails to convert is logged and skipped and the whole call does not fail.
        /// </summary>
        private static readonly Newtonsoft.Json.JsonSerializerSettings srJsonSettingsWithErrorHandling =
            new Newtonsoft.Json.JsonSerializerSettings
            {
                MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore,  // 忽略缺失成员
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,         // 忽略Null值
                ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore,  // 防止循环引用
                Error = HandleDeserializationError
            };

        static JsonHelper()
        {            

            // Both settings objects share this one instance. The format has no fraction or offset,
            // so written dates lose milliseconds and time-zone information.
            var timeConverter = new IsoDateTimeConverter
            {
                DateTimeFormat = "yyyy-MM-dd HH:mm:ss"
            };

            // ToJson and the FromJson methods read these converter lists on every call. Adding
            // them here ensures they are in place before any of those calls.
            srJsonSettings.Converters.Add(new JsonByteArrayConverter());
            srJsonSettings.Converters.Add(timeConverter);

            srJsonSettingsWithErrorHandling.Converters.Add(new JsonByteArrayConverter());
            srJsonSettingsWithErrorHandling.Converters.Add(timeConverter);
        }

        /// <summary>
        /// 错误处理方法
        /// </summary>
        /// <param name="sender">JsonConvert对象</param>
        /// <param name="args">事件参数</param>
        private static void HandleDeserializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args)
        {
            // Records the failing member's path, its name and the error text so a partly bad
            // payload can be traced. CurrentObject can be null, which is why ?. is used.
            var info = new MsgInfo
            {
                Caption = "JSON反序列化字段错误",
                Content = $"Path: {args.ErrorContext.Path}\n" +
                          $"Member: {args.ErrorContext.Member}\n" +
                          $"Error: {args.ErrorContext.Error.Message}\n" +
                          $"当前对象: {args.CurrentObject?.GetType().Name}",
                ErrLevel = (ErrLevel)1
            };
            LogHelper.WriteLog(info);

            // 继续反序列化（忽略错误字段）
            args.ErrorContext.Handled = true;
        }

        #region json与obj的转换

        /// <summary>
        /// Returns null both for a null object and when serialization throws (the exception is
        /// logged), so a null result can mean either. When imageQualityFile is true, the text also
        /// goes through ToJsonByImageQuality.
        /// </summary>
        public static string ToJson(this object obj, bool imageQualityFile = false)
        {
            try
            {
                if (obj == null)
                    return null;

                if (!imageQualityFile)
                    return Newtonsoft.Json.JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.None, srJsonSettings);


                string strJson = Newtonsoft.Json.JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.None, srJsonSettings);

                return ToJsonByImageQuality(strJson);
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("JsonHelper.ToJson", e, ErrLevel.Error, PathEnum.Log);
                return null;
            }
        }

        /// <summary>
        /// 改为图像数据类型（官方规定）
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private static string ToJsonByImageQuality(this string json)
        {
            // Removes the quotes around bracketed strings: {"Data":"[1,2]"} becomes
            // {"Data":[1,2]}. This turns the string form that JsonByteArrayConverter writes into a
            // real JSON number array.
            return json.Replace("\"[", "[").Replace("]\"", "]");
        }

        /// <summary>
        /// 将指定对象保存为JSON格式的文件
        /// </summary>
        /// <param name="content">要保存的 JSON 字符串内容。若为空且文件是 .txt，则中断写入并记录日志。</param>
        /// <param name="fileName">JSON文件的完整路径</param>
        /// <returns>保存成功返回true，失败返回false</returns>
        public static bool ToSaveFromJson(this string content, string fileName)
        {
            // 若内容为空且文件是文本类型（如 folderTree.txt），则中断并记录日志。
            if (string.IsNullOrEmpty(content) && Path.GetExtension(fileName).Equals(".txt", StringComparison.OrdinalIgnoreCase))
            {
                // Only .txt targets are refused when the content is empty, and the extension check
                // ignores case. Empty content for any other extension continues and is still
                // written.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "JsonHelper.ToSaveFromJson",
                    Content = "文件夹树保存已中断：内容为空。Path=" + fileName,
                    ErrLevel = (ErrLevel)3
                });
                return false;
            }

            // The content is logged before the write is attempted, so the log keeps it even if the
            // write then fails.
            LogToSaveFromJsonContent(content, fileName);
            // The result comes directly from FileHelper.WriteFileAtomic. A false result is logged
            // with the content length (0 for null) and returned to the caller.
            bool result = FileHelper.WriteFileAtomic(fileName, content);
            if (!result)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "JsonHelper.ToSaveFromJson",
                    Content = "保存失败。Path=" + fileName + ", Length=" + (content?.Length ?? 0),
                    ErrLevel = (ErrLevel)3
                });
            }
            return result;
        }

        /// <summary>
        /// 将即将写入的 JSON（转为字符串后）记录到日志，便于排查「文件夹树主工程混乱」等情况。
        /// </summary>
        /// <param name="content">已即将写入的 JSON 字符串</param>
        /// <param name="fileName">目标文件路径</param>
        private static void LogToSaveFromJsonContent(string content, string fileName)
        {
            // Local time to the millisecond marks when the save began. The file name and the
            // content are written as two separate log entries.
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string jsonForLog = FormatContentAsJsonForLog(content);
            LogHelper.WriteLog("JsonHelper.ToSaveFromJson", "[" + timestamp + "] fileName=" + fileName, (ErrLevel)3);
            LogHelper.WriteLog("JsonHelper.ToSaveFromJson", Environment.NewLine + "jsonContent=" + jsonForLog, (ErrLevel)3);
        }

        /// <summary>将字符串转为可记录日志的 JSON（解析为 JToken 后格式化，解析失败则原样返回）。</summary>
        /// <param name="content">待格式化的字符串内容</param>
        private static string FormatContentAsJsonForLog(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return "(empty)";
            }
            try
            {
                // Parsing and rewriting with Formatting.None puts valid JSON on one line, so an
                // indented multi-line object is logged as {"a":1}.
                return Newtonsoft.Json.Linq.JToken.Parse(content).ToString(Newtonsoft.Json.Formatting.None);
            }
            catch (Exception ex)
            {
                // The parse failure is logged as an error before the raw text is used instead.
                LogHelper.WriteLog("JsonHelper.FormatContentAsJsonForLog", ex, ErrLevel.Error, PathEnum.Log);
                return content;
            }
        }

        /// <summary>判断给定字符串是否为 Base64 格式字符串（允许补 = 结尾）。</summary>
        /// <param name="s">待判断的字符串</param>
        private static bool IsBase64String(string s)
        {
            // Trimming first keeps surrounding whitespace from breaking the length test. A string
            // passes when its length is a multiple of 4 and it contains only letters, digits, +
            // and /, with up to three = at the end. For example, "AQI=" passes and "AQI" (length
            // 3) fails.
            s = s.Trim();
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }

        /// <summary>
        /// 将json字符串序列化为指定对象类型（JSON转对象）
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="json">来自Http请求的数据包（JSON字符串）</param>
        /// <returns>指定 T 类型的对象，如解析异常则返回null</returns>
        public static T FromJson<T>(this string json) where T : class, new()
        {
            // Because T is constrained to a class, default is null, so both empty input and a
            // failed parse return null.
            if (string.IsNullOrEmpty(json))
                return default;

            try
            {
                // srJsonSettings has no Error handler, so the first field that fails to convert
                // throws, and the catch below drops the whole result.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, srJsonSettings);
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("JsonHelper.FromJson", e, ErrLevel.Error, PathEnum.Log);
                return default;
            }
        }

        /// <summary>
        /// Works like FromJson but uses srJsonSettingsWithErrorHandling. HandleDeserializationError
        /// logs bad fields and leaves them unset. Only an error that still escapes reaches the
        /// catch, which logs the type and both exception messages.
        /// </summary>
        public static T FromJsonSafe<T>(this string json) where T : class, new()
        {
            if (string.IsNullOrEmpty(json))
                return default;

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, srJsonSettingsWithErrorHandling);
            }
            catch (Exception e)
            {
                var info = new MsgInfo
                {
                    Caption = "JSON反序列化完全失败",
                    Content = $"Type: {typeof(T).FullName}\n" +
                              $"Exception: {e.Message}\n" +
                              $"InnerException: {e.InnerException?.Message}",
                    ErrLevel = ErrLevel.Error
                };
                LogHelper.WriteLog(info);
                return default;
            }
        }

        /// <summary>
        /// 将JSON字符串反序列化为指定类型，字段错误时继续解析
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="json">JSON字符串</param>
        /// <param name="errorCount">输出参数：字段错误数量</param>
        public static T FromJsonSafe<T>(this string json, out int errorCount) where T : class, new()
        {
            // Set to zero first so that every exit, including empty input, leaves a defined count.
            // On total failure it stays 0 even if some field errors were counted before the
            // exception.
            errorCount = 0;

            if (string.IsNullOrEmpty(json))
                return default;

            // 创建临时计数器
            int tempErrorCount = 0;

            // The settings are built on each call because the Error lambda captures this call's
            // local counter. A shared static settings object would mix counts between concurrent
            // calls.
            try
            {
                // ✅ 使用临时Settings，带计数功能
                var settingsWithCounting = new Newtonsoft.Json.JsonSerializerSettings
                {
                    MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore,
                    NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                    ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore,
                    Error = (sender, args) =>
                    {
                        // Runs once for each field error Newtonsoft reports. Setting Handled =
                        // true lets deserialization continue, so two mistyped fields give
                        // errorCount 2 and an object with those two fields unset.
                        tempErrorCount++;  // 计数并输出字段错误日志
                        var info = new MsgInfo
                        {
                            Caption = "JSON反序列化字段错误",
                            Content = $"Path: {args.ErrorContext.Path}\n" +
                                    $"Member: {args.ErrorContext.Member}\n" +
                                    $"Error: {args.ErrorContext.Error.Message}",
                            ErrLevel = (ErrLevel)1
                        };
                        LogHelper.WriteLog(info);
                        args.ErrorContext.Handled = true;
                    }
                };

                // 复用原有的转换器
                settingsWithCounting.Converters.Add(new JsonByteArrayConverter());
                // Uses the same converter types and date format as the static settings, so this
                // overload reads byte arrays and dates the same way FromJson does.
                settingsWithCounting.Converters.Add(new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" });

                // 直接反序列化，无需Clone
                var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settingsWithCounting);

                // ✅ 返回错误数量
                errorCount = tempErrorCount;

                // ✅ 如果同时有错误和结果，发汇总日志
                if (tempErrorCount > 0)
                {
                    // A summary entry is written only when at least one field failed. A clean
                    // parse logs nothing.
                    var summaryInfo = new MsgInfo
                    {
                        Caption = "JSON反序列化完成（有警告）",
                        Content = $"Type: {typeof(T).FullName}\n" +
                                $"错误字段数: {tempErrorCount}",
                        ErrLevel = (ErrLevel)1
                    };
                    LogHelper.WriteLog(summaryInfo);
                }

                return obj;
            }
            catch (Exception e)
            {
                // 完全失败：记录致命错误
                var info = new MsgInfo
                {
                    Caption = "JSON反序列化完全失败",
                    Content = $"Type: {typeof(T).FullName}\n" +
                            $"Exception: {e.Message}",
                    ErrLevel = ErrLevel.Error
                };
                LogHelper.WriteLog(info);
                return default;
            }
        }

        /// <summary>
        /// 获取JSON文件的全部内容
        /// </summary>
        /// <param name="filePath">JSON文件路径</param>
        /// <returns>文件的全部文本内容</returns>
        public static string GetJsonFile(string filePath)
        {
            string jsonContent = string.Empty;
            // OpenOrCreate creates a missing file as an empty file, so "" is returned instead of
            // an exception. ReadWrite sharing allows other open handles on the file. Other IO
            // errors are not caught here.
            using (var fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                // 创建文件流读取对象并设置UTF-8编码
                using (StreamReader sr = new StreamReader(fileStream, Encoding.UTF8))
                {
                    //将json数据文件内容读取为字符串并返回
                    jsonContent = sr.ReadToEnd().ToString();
                }
            }
            return jsonContent;
        }

        /// <summary>
        /// 获取JSON内容中的全部属性
        /// </summary>
        /// <param name="json">JSON文本内容</param>
        /// <returns>属性路径列表（带[]或.表示层级）</returns>
        public static List<string> GetJsonProperties(this string json)
        {
            List<string> lst = new List<string>();

            // Empty input gives an empty list. Invalid JSON, or a root that is not an object (an
            // array root makes JObject.Parse throw), is logged and also gives an empty list.
            if (string.IsNullOrEmpty(json))
                return lst;

            try
            {
                //解析JSON
                var jObj = JObject.Parse(json);
                //获取属性
                GetJsonPropertiesRecursive(jObj, "", lst);
            }
            catch (Exception e)
            {
                // The exception is logged as its serialized JSON, not just its message.
                LogHelper.WriteLog("JsonHelper.GetJsonProperties",Newtonsoft.Json.JsonConvert.SerializeObject(e), ErrLevel.Error);

                return lst;
            }

            return lst;
        }

        /// <summary>
        /// 递归遍历 JSON 结构并收集属性路径
        /// </summary>
        /// <param name="token">当前 JSON 节点</param>
        /// <param name="prefix">当前属性路径前缀</param>
        /// <param name="result">输出属性列表</param>
        private static void GetJsonPropertiesRecursive(JToken token, string prefix, List<string> result)
        {
            // Worked example for {"a":{"b":1},"c":[{"d":2}]}: "a" is skipped because it holds an
            // object, then "a.b" and "c" are added, then "c.[0]" and "c.[0].d". The prefix "c."
            // already ends in a dot, which is why a dot appears before each index.
            if (token.Type == JTokenType.Object)
            {
                var obj = (JObject)token;
                foreach (var prop in obj.Properties())
                {
                    var propPath = prefix + prop.Name;

                    // 非对象的值才加入列表
                    if (prop.Value.Type != JTokenType.Object)
                    {
                        result.Add(propPath);
                    }

                    // 递归处理嵌套
                    GetJsonPropertiesRecursive(prop.Value, propPath + ".", result);
                }
            }
            else if (token.Type == JTokenType.Array)
            {
                var arr = (JArray)token;
                int index = 0;
                foreach (var item in arr)
                {
                    var itemPath = $"{prefix}[{index}]";

                    // Every array element is listed, whether or not it is an object. Object-valued
                    // properties appear only through their children.
                    result.Add(itemPath);

                    // Scalar tokens match neither branch and add nothing, because the caller has
                    // already added their path.
                    GetJsonPropertiesRecursive(item, itemPath + ".", result);
                    index++;
                }
            }
        }

        /// <summary>
        /// 根据路径获取 JSON 某个字段的值
        /// </summary>
        /// <param name="token">JSON 节点（通常传入 JObject.Parse 的结果）</param>
        /// <param name="targetPath">字段路径，例如 "a.b[0].c"</param>
        /// <returns>找到的值（JToken），找不到返回 null</returns>
        public static JToken GetFieldValue(JToken token, string targetPath)
        {
            // 将路径拆分为层级
            var segments = targetPath.Split('.');
            // Each segment is either a whole index such as "[0]" or a property name. So
            // "a.b.[0].c" walks a, b, element 0, then c, while a segment like "b[0]" is looked up
            // as a property literally named b[0].
            var current = token;
            foreach (var segment in segments)
            {
                // A non-numeric index such as "[x]" makes int.Parse throw, and nothing here
                // catches it.
                if (segment.StartsWith("[") && segment.EndsWith("]"))
                {
                    // 数组索引
                    var index = int.Parse(segment.Trim('[', ']'));
                    // An index at or past the end of the array, or an index used on something that
                    // is not an array, ends the walk with null.
                    if (current.Type == JTokenType.Array && index < ((JArray)current).Count())
                    {
                        current = current[index];
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // 属性名
                    if (current.Type == JTokenType.Object)
                    {
                        var obj = (JObject)current;
                        // A property holding JSON null is a JValue, not a C# null, so it is found
                        // and returned. Only an absent name returns null here.
                        if (obj[segment] != null)
                        {
                            current = obj[segment];
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return current;
        }

        /// <summary>
        /// 根据路径修改json中的字段值
        /// 注：必须调用：string newJson = root.ToString(Formatting.Indented);并重新保存文件，否则无效果
        /// </summary>
        /// <param name="token">JSON数据结构内容</param>
        /// <param name="targetPath">需要修改的数据路径和key值，例如："a.b[0].c"</param>
        /// <param name="newValue">需要修改为的新值</param>
        /// <returns>True = 字段成功，false = 字段不存在或路径无法访问</returns>
        public static bool SetFieldValue(JToken token, string targetPath, JToken newValue)
        {
            // Walks the path like GetFieldValue, but it only replaces a property that already
            // exists at the last segment and never adds one. Example: "c.[0].d" with value 5 on
            // {"c":[{"d":2}]} changes d to 5 and returns true.
            var segments = targetPath.Split('.');
            var current = token;

            for (int i = 0; i < segments.Length; i++)
            {
                var seg = segments[i];

                if (seg.StartsWith("[") && seg.EndsWith("]"))
                {
                    // 处理数组索引
                    var index = int.Parse(seg.Trim('[', ']'));
                    if (current.Type == JTokenType.Array && index < ((JArray)current).Count())
                    {
                        current = current[index];
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // 处理属性名
                    if (current.Type == JTokenType.Object)
                    {
                        var obj = (JObject)current;

                        // 如果是最后一层，直接覆盖
                        if (obj[seg] != null)
                        {
                            if (i == segments.Length - 1)
                            {
                                // Assigning through the parent JObject edits the caller's tree in
                                // place. Assigning to current would only change the local
                                // variable.
                                obj[seg] = newValue;
                                return true;
                            }
                            else
                            {
                                current = obj[seg]; // 继续往下走
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // 当前 current 不是 JObject
                        // 如果是最后一层，可以直接用 JObject 的索引器赋值
                        if (i == segments.Length - 1 && current is JObject jObj)
                        {
                            jObj[seg] = newValue;
                            return true;
                        }

                        return false;
                    }
                }
            }

            // Reached when the path ends on an index segment, such as "c.[0]". The element is
            // found but nothing is assigned, so the result is false.
            return false;
        }
        #endregion
    }
}
