namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// One entry of GET /api/v1/device/cabinet/displayparams. No caller reads a field yet.
    /// </summary>
    public class XServerDisplayParams
    {
    }
}
