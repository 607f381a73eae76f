namespace SyveTra.GigabitSystem.Common
{
    /// <summary>The kinds of login whose password a password file holds (the entry's Type attribute is the name).</summary>
    public enum PasswordLogType
    {
        /// <summary>The advanced user login.</summary>
        Advanced
    }
}
