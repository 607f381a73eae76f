/*
 * Contract for log sinks; LogHelper's worker calls WriteLogInfo per message.
 */
namespace Common.Log
{
    public interface ILogWriter
    {
        void WriteLogInfo(MsgInfo msg);
    }
}
