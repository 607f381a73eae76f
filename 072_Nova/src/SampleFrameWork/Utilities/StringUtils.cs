using System;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>String helpers.</summary>
    public static class StringUtils
    {
        /// <summary>The parts of <paramref name="text"/> between the separators, empty parts dropped; null for null text.</summary>
        public static string[] Split(string text, string separator)
        {
            if (text == null)
            {
                return null;
            }
            return text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
