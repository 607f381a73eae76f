namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// Body item of PUT /unico/v1/screen/dynamic-booster.
    /// </summary>
    public class DynamicBoosterConfig
    {
        public int screenID { get; set; }

        public int enable { get; set; }

        public int level { get; set; }
    }
}
