using System;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Array helpers.
    /// </summary>
    public static class ArrayUtils
    {
        /// <summary>
        /// Copies the first length items of source into target from targetIndex on.
        /// </summary>
        public static void Copy<T>(T[] source, int length, T[] target, int targetIndex)
        {
            Array.Copy(source, 0, target, targetIndex, length);
        }

        /// <summary>
        /// The items from start up to, not including, end.
        /// </summary>
        public static T[] Slice<T>(this T[] source, int start, int end)
        {
            T[] result = new T[end - start];
            Array.Copy(source, start, result, 0, result.Length);
            return result;
        }
    }
}
