/*
 * Averages several equal-length byte coefficient blocks element by element into one block. Its
 * length comes from FourColorProtocolAddresses.BatchCoefficientLength. It returns false, with avg
 * left null, on null data, a count below one, a non-positive length or data too short.
 */
using System;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Algorithm
{
    /// <summary>
    /// 多矩阵逐点补偿系数按元素做平均。
    /// </summary>
    public static class BatchCoefAverager
    {
        public static bool TryAverage(byte[] data, int matrixCount, out byte[] avg)
        {
            avg = null;
            int perMatrixLength = FourColorProtocolAddresses.BatchCoefficientLength;
            if (data == null || matrixCount < 1 || perMatrixLength <= 0)
            {
                return false;
            }

            // Matrix m occupies bytes [m*length, (m+1)*length). Any bytes past the last matrix are
            // ignored.
            if (data.Length < perMatrixLength * matrixCount)
            {
                return false;
            }

            avg = new byte[perMatrixLength];
            for (int i = 0; i < perMatrixLength; i++)
            {
                int sum = 0;
                for (int m = 0; m < matrixCount; m++)
                {
                    // The int sum cannot exceed 255 per matrix.
                    sum += data[i + m * perMatrixLength];
                }

                // Rounds half away from zero, so 3 and 4 average to 3.5 and give 4. The mean of
                // bytes always fits in a byte.
                avg[i] = (byte)Math.Round(sum / (double)matrixCount, MidpointRounding.AwayFromZero);
            }

            return true;
        }
    }
}
