using System;
using System.Linq;

namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Helpers for the magic-gray coefficient tables.
    /// </summary>
    public static class MGExecuteHelper
    {
        /// <summary>
        /// Expands each colour's PAM index table through its PAM table: entry i is lut[idx[i]].
        /// </summary>
        public static Tuple<byte[], byte[], byte[]> MergePamLut(byte[] idxR, byte[] idxG, byte[] idxB, byte[] lutR, byte[] lutG, byte[] lutB)
        {
            return Tuple.Create(idxR.Select(i => lutR[i]).ToArray(), idxG.Select(i => lutG[i]).ToArray(), idxB.Select(i => lutB[i]).ToArray());
        }
    }
}
