namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// One screen output of an X controller, as GET /api/v1/screen/output lists them: the frame
    /// rate the screen runs at.
    /// </summary>
    public class XServerScreenInfo
    {
        public float CurrentFrameRate { get; set; }
    }
}
