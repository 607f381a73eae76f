namespace SI.ControllerMode.XxController.XCenter
{
    /// <summary>
    /// Which correction coefficients to read or write through X-Center. XCenterService is a stub
    /// in the code, so no field is read yet.
    /// </summary>
    public class CoefficientInfo
    {
    }
}
