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
    }
}
