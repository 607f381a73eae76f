namespace SelnoTor.Bin
{
    /// <summary>Builds the bin-form blocks the chip plug-ins hand to the packet layer.</summary>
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
