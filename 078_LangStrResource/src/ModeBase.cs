using System.Windows;

namespace LangStrResource
{
    /// <summary>
    /// Language strings: the text for a key from the loaded language resources, or the default
    /// text when the key has none.
    /// </summary>
    public static class ModeBase
    {
        public static string GetLangStrEx(string defaultText, string key)
        {
            return Application.Current?.TryFindResource(key) as string ?? defaultText;
        }

        public static string GetResource(string key, string defaultText)
        {
            return GetLangStrEx(defaultText, key);
        }
    }
}
