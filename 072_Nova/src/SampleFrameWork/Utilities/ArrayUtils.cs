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

        /// <summary>A new array: the items of source, then item (the items themselves, not copies).</summary>
        public static T[] AppendRefrence<T>(this T[] source, T item)
        {
            T[] result = new T[(source?.Length ?? 0) + 1];
            source?.CopyTo(result, 0);
            result[result.Length - 1] = item;
            return result;
        }

        /// <summary>A new array: the items of source, then those of items.</summary>
        public static T[] AppendRefrence<T>(this T[] source, T[] items)
        {
            T[] result = new T[(source?.Length ?? 0) + (items?.Length ?? 0)];
            source?.CopyTo(result, 0);
            items?.CopyTo(result, source?.Length ?? 0);
            return result;
        }

        /// <summary>The items from start up to, not including, end (to the last item when end is left out).</summary>
        public static T[] SliceRefrence<T>(this T[] source, int start, int end = -1)
        {
            if (end < 0)
            {
                end = source.Length;
            }
            return source.Slice(start, end);
        }

        /// <summary>A new array holding the items of source; the target's own items are dropped.</summary>
        public static T[] CopyRefrence<T>(this T[] target, T[] source)
        {
            T[] result = new T[source?.Length ?? 0];
            source?.CopyTo(result, 0);
            return result;
        }
    }
}
