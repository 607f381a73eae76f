namespace SI.ControllerMode.XxController.XCenter
{
    /// <summary>
    /// An irregular cabinet's configuration read back through X-Center. XCenterService is a stub
    /// in the code, so no field is read yet.
    /// </summary>
    public class IrregularCabinetReadInfo
    {
    }
}
