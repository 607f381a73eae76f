namespace Commom.Helper
{
    /// <summary>
    /// 字符串扩展
    /// </summary>
    public static class StrExtension
    {
        /// <summary>
        /// 空字符串转换为“---”
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <returns></returns>
        public static string NullStrToLines(this string str)
        {
            // Whitespace-only strings also become "---".
            if (string.IsNullOrWhiteSpace(str))
            {
                return "---";
            }
            // Other strings are returned untrimmed.
            return str;
        }

        /// <summary>A copy of the string (a new instance with the same characters); null stays null.</summary>
        public static string DeepCopy(this string str)
        {
            return str == null ? null : new string(str.ToCharArray());
        }
    }
}
