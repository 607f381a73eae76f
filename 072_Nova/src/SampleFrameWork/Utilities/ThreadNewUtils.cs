using System.Threading;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Thread helpers.
    /// </summary>
    public static class ThreadNewUtils
    {
        /// <summary>
        /// Blocks the calling thread for milliseconds, sleeping in slices of at most step ms.
        /// </summary>
        public static void Delay(int milliseconds, int step = 10)
        {
            if (step <= 0)
            {
                step = 10;
            }
            while (milliseconds > 0)
            {
                int slice = milliseconds < step ? milliseconds : step;
                Thread.Sleep(slice);
                milliseconds -= slice;
            }
        }
    }
}
