/*
 * ILogWriter implementation whose WriteLogInfo returns without writing the message.
 */
namespace Common.Log
{
    /// <summary>
    /// Sql写入日志文件
    /// </summary>
    public class SqlLogWriter : ILogWriter
    {
        public void WriteLogInfo(MsgInfo msg)
        {
        }
    }
}
