namespace SI.ControllerMode.XxController.XCenter
{
    /// <summary>
    /// A correction-coefficient record exchanged with X-Center. XCenterService is a stub in the
    /// code, so no field is read yet.
    /// </summary>
    public class CorrectionCoefficientModel
    {
    }
}
