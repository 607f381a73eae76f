namespace ProgramInfo.Entity
{
    /// <summary>Kind of a firmware library entry.</summary>
    public enum ProgramFileType
    {
        接收卡程序 = 0,
    }
}
