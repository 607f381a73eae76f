using SelnoTor.Bin;

namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Builds the bin-form blocks the chip plug-ins hand to the packet layer. In this namespace
    /// because every caller imports it (010 names SendPackage without SelnoTor.Bin, and Block as
    /// SelnoTor.Bin.Block).
    /// </summary>
    public static class SendPackage
    {
        /// <summary>A block writing data at the register address, with its timings in milliseconds.</summary>
        public static Block GetBlock(byte[] data, uint registerAddr, int sleepTime = 0, int timeout = 0, int afterTimeout = 0)
        {
            return new Block
            {
                RegisterAddr = registerAddr,
                Data = data,
                SleepTime = sleepTime,
                OverTime = timeout,
                AfterOverTime = afterTimeout
            };
        }
    }
}
