namespace SelnoTor.LibManage
{
    /// <summary>
    /// Screen information written as JSON into the "screeninfo" entry of a screen file
    /// (<see cref="JsonFileOperation.UpdateScreen"/>).
    /// </summary>
    public class SCRInfo
    {
    }
}
