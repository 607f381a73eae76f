using System;

namespace Nova.Lct.Framework.Common
{
    /// <summary>
    /// Questions about the connected devices that the framework cannot answer alone. The main
    /// window sets VerifyModelIDIsAsync (from the hardware table) before it connects the proxy.
    /// </summary>
    public static class DeviceStateQuerier
    {
        /// <summary>True when the sending card model (model id) is an asynchronous device.</summary>
        public static Func<int, bool> VerifyModelIDIsAsync { get; set; }

        /// <summary>Asks VerifyModelIDIsAsync; false while nobody has set it.</summary>
        public static bool IsAsyncModel(int modelId)
        {
            Func<int, bool> verify = VerifyModelIDIsAsync;
            return verify != null && verify(modelId);
        }
    }
}
