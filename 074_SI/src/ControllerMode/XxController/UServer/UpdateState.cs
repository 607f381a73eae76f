namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// One cabinet of GET /unico/v1/cabinet/states-progress: status 0 unknown, 1 done, 2 failed,
    /// 3 updating.
    /// </summary>
    public class UpdateState
    {
        public int status { get; set; }
    }
}
