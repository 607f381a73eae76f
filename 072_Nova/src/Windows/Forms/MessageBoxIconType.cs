namespace Nova.Windows.Forms
{
    /// <summary>Icon of a <see cref="CustomMessageBox"/>; Warn, Alert and Warning are one icon.</summary>
    public enum MessageBoxIconType
    {
        Information = 0,
        Question = 1,
        Query = Question,
        Warning = 2,
        Warn = Warning,
        Alert = Warning,
        Error = 3,
        Inform = Information,
        Others = Information,
        Infomation = Information,
        Success = Information,
    }
}
