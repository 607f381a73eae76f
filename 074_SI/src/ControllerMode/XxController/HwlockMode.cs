namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// What XxControllerHwController.SetHwLock does with a controller's lock; the name goes out
    /// as the request method.
    /// </summary>
    public enum HwlockMode
    {
        HwGetLock,
        HwLock,
        HwUnLock,
    }
}
