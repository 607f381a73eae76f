namespace Common.Model
{
    /// <summary>
    /// One entry of the hardware list file (ArrayOfHardwareInfo).
    /// </summary>
    public class HardwareInfo
    {
    }
}
