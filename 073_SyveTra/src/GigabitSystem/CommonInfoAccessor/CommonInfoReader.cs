using System;
using System.Threading;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>
    /// What the common-information accessors share: whether the port can be read at all, and
    /// running a read off the caller's thread with its callback called exactly once.
    /// </summary>
    internal static class CommonInfoReader
    {
        /// <summary>True when the proxy is registered and holds a sending card on portName.</summary>
        public static bool CanRead(ILCTServerBaseProxy proxy, string portName)
        {
            return proxy != null && proxy.IsRegisted && !string.IsNullOrEmpty(portName)
                && proxy.EquipmentTable != null && proxy.EquipmentTable.ContainsKey(portName);
        }

        /// <summary>Runs read on a pool thread and hands its result to callback (a failed read if it throws).</summary>
        public static void Run(object accessor, Func<CommonInfoCompeleteArgs> read, LoadCommonInfoCompeleteCallBack callback)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                CommonInfoCompeleteArgs args;
                try
                {
                    args = read();
                }
                catch (Exception)
                {
                    args = new CommonInfoCompeleteArgs(CommonInfoCompeleteResult.ReadFailed, null);
                }
                callback?.Invoke(accessor, args);
            });
        }
    }
}
