namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// What XxControllerHwController.SetHwLock does with a controller's lock; each mode goes out
    /// as its request method (GET, PUT, DELETE).
    /// </summary>
    public enum HwlockMode
    {
        HwGetLock,
        HwLock,
        HwUnLock,
    }
}
