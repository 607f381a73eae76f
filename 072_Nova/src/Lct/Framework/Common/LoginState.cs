namespace Nova.Lct.Framework.Common
{
    /// <summary>Login state of an asynchronous device session.</summary>
    public enum LoginState
    {
        Login = 0,
        Logout = 1,
        /// <summary>The logged-in device is no longer held by the device service.</summary>
        Disconnect = 2
    }
}
