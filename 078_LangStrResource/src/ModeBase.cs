namespace LangStrResource
{
    /// <summary>
    /// Language strings: the text for a key from the current language's tables, or the default
    /// text when the key has none.
    /// </summary>
    public static class ModeBase
    {
        public static string GetLangStrEx(this string defaultText, string key)
        {
            return key != null && LangParamsValue.Instance.Strings.TryGetValue(key, out string text) ? text : defaultText;
        }

        public static string GetResource(string key, string defaultText)
        {
            return GetLangStrEx(defaultText, key);
        }
    }
}
