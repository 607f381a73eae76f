using System;

namespace LangStrResource
{
    /// <summary>
    /// The interface language in use; tells its listeners when it changes.
    /// </summary>
    public class LangParamsValue
    {
        public static LangParamsValue Instance { get; } = new LangParamsValue();

        public string CurLang { get; private set; }

        public event EventHandler LangChanged;

        public void SetLangChange(string lang)
        {
            CurLang = lang;
            LangChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
