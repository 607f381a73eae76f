namespace Common.Public.Enums
{
    /// <summary>
    /// The single colour whose gamma values a COB gamma command (050's ICobGammaCommand) carries.
    /// No line names a member.
    /// </summary>
    public enum ColorEunm
    {
    }
}
