namespace Controls.MessageBox
{
    /// <summary>Icon of a Nova message box (InFormation is a spelling of Information).</summary>
    public enum NovaMessageBoxImage
    {
        Information = 0,
        InFormation = Information,
        Warning = 1,
        Question = 2,
        OK = 3,
        Error = 4,
        ErrorX = 5
    }
}
