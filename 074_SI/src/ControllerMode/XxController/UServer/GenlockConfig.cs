namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// Body item of PUT /unico/v1/ledscreen/sync-lock: the screen's frame rate.
    /// </summary>
    public class GenlockConfig
    {
        public float frameRate { get; set; }

        public byte syncLockType { get; set; }

        public int ledScreenID { get; set; }
    }
}
